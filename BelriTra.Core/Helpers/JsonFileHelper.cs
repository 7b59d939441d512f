using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.Script.Serialization;
using System.Text;


namespace BelriTra.Core.Helpers
{
  /// <summary>
  /// JSON IO File
  /// </summary>
  public class JsonFileHelper
  {
    /// <summary>
    /// Handle the Path string cosntuction
    /// </summary>
    /// <param name="path"></param>
    /// <param name="user"></param>
    /// <returns></returns>
    public static string PathCreate(string path, string user)
    {
      // user must be non-empty; "Data\$$subFolder$$\$$user$$.json" with user "Abc" becomes
      // "Data\a\Abc.json" under the app base directory.
      return AppDomain.CurrentDomain.BaseDirectory + path.TrimStart().TrimEnd()
          .Replace("$$subFolder$$", user.ToLower().Substring(0, 1))
          .Replace("$$user$$", user);
    }

    /// <summary>
    /// Generic Read of all file extensions as class type of JSon
    /// </summary>
    public static List<T> ReadFileAsJsonList<T>(string fileFullPath) where T: class
    {
      if (!string.IsNullOrEmpty(fileFullPath))
      {
        try
        {
          // Any read or parse failure returns null, the same as a missing file.
          return JsonFileListReader<T>(fileFullPath);
        }
        catch (Exception)
        {
          // unreadable file, fall through to null
        }
      }

      return null;
    }

    /// <summary>
    /// Generic Read of the newest matching file as class type of JSon
    /// </summary>
    public static List<T> ReadFileAsJsonList<T>(string filePath, string filePattern) where T : class
    {
      if (!string.IsNullOrEmpty(filePath))
      {
        // filePath must end with a separator because file names are appended to it directly.
        DirectoryInfo di = new DirectoryInfo(filePath);
        // The newest file by creation time wins; a missing folder throws, as nothing here catches
        // errors.
        FileInfo[] finalInfo =
            di.GetFiles(filePattern).OrderByDescending(p => p.CreationTime).ToArray();

        if (finalInfo.Count() > 0)
        {
          filePath += finalInfo.Take(1).SingleOrDefault().Name;

          return JsonFileListReader<T>(filePath);
        }
      }

      return null;
    }

    public static List<T> ReadAllFilesAsJsonList<T>(string filePath, string filePattern) where T : class
    {
      List<T> results = new List<T>();

      if (!string.IsNullOrEmpty(filePath))
      {
        DirectoryInfo di = new DirectoryInfo(filePath);
        FileInfo[] finalInfo =
            di.GetFiles(filePattern).OrderByDescending(p => p.CreationTime).ToArray();

        if (finalInfo.Count() > 0)
        {
          foreach (var path in finalInfo)
          {
            // Each file adds only its first entry, or null when it is empty; results stay newest
            // first.
            T found = JsonFileSingleReader<T>(filePath + path.Name);
            results.Add(found);
          }

          return results;
        }
      }

      return results; // empty list
    }

    /// <summary>
    /// Generic Read of all file extensions as class type of JSon
    /// </summary>
    public static T ReadFileAsJsonSingle<T>(string filePath) where T : class
    {
      if (!string.IsNullOrEmpty(filePath))
      {
        try
        {
          return JsonFileSingleReader<T>(filePath);
        }
        catch (Exception)
        {
          // unreadable file, fall through to default
        }
      }

      // Null on failure, since T is a class.
      return default(T);
    }

    /// <summary>
    /// Actual reader
    /// </summary>
    private static T JsonFileSingleReader<T>(string fileFullPath) where T : class
    {
      // Returns the first entry only; null when the file is missing or empty.
      List<T> tempModel = JsonFileListReader<T>(fileFullPath);
      if (tempModel != null)
        return tempModel.Take(1).SingleOrDefault();
      else
        return null;
    }

    /// <summary>
    /// Actual reader for list - wraps the content in an array block when missing
    /// </summary>
    private static List<T> JsonFileListReader<T>(string fileFullPath) where T : class
    {
      string json = string.Empty;

      if (File.Exists(fileFullPath))
      {
        json = File.ReadAllText(fileFullPath);

        // Files hold entries without outer brackets ("{a},\n{b}"), so they are wrapped here;
        // bracketed content is left alone.
        if (!json.EndsWith("}]"))
        {
          if (!json.StartsWith("["))
          {
            json = "[" + json + "]";
          }
        }

        JavaScriptSerializer js = new JavaScriptSerializer();
        List<T> modelBind = js.Deserialize<List<T>>(json);

        if (modelBind != null)
        {
          return modelBind;
        }
      }

      return null;
    }

    /// <summary>
    /// Serialize and Write as New File
    /// </summary>
    public static void SaveJsonStringFile<T>(string filePath, List<T> model) where T : class
    {
      JavaScriptSerializer js = new JavaScriptSerializer();
      StringBuilder json = new StringBuilder();
      js.Serialize(model, json);
      // Puts each entry on its own line; whitespace between elements does not affect parsing.
      json.Replace("},", "},\n");

      if (json != null)
      {
        // Stored without brackets so later appends can add ",\n{...}" and stay readable.
        var jsonString = RemoveArrayBlock(json.ToString());

        // filePath must contain a backslash; the folder is the part before the last one.
        string dirPath = filePath.Substring(0, filePath.LastIndexOf(@"\"));

        if (!Directory.Exists(dirPath))
        {
          try
          {
            Directory.CreateDirectory(filePath.Substring(0, filePath.LastIndexOf(@"\")));
          }
          catch
          {
            throw new Exception("Failed to create new directory");
          }
        }
        // Overwrites any existing file.
        File.WriteAllText(filePath, jsonString.ToString());
      }
    }

    /// <summary>
    /// Serialize and Write as New File
    /// </summary>
    public static void SaveJsonStringFileSingle<T>(string filePath, T model) where T : class
    {
      JavaScriptSerializer js = new JavaScriptSerializer();
      StringBuilder json = new StringBuilder();
      js.Serialize(model, json);
      json.Replace("},", "},\n");

      if (json != null)
      {
        // A single object has no brackets, so this leaves it unchanged.
        var jsonString = RemoveArrayBlock(json.ToString());

        string dirPath = filePath.Substring(0, filePath.LastIndexOf(@"\"));

        if (!Directory.Exists(dirPath))
        {
          try
          {
            Directory.CreateDirectory(filePath.Substring(0, filePath.LastIndexOf(@"\")));
          }
          catch
          {
            throw new Exception("Failed to create new directory");
          }
        }
        File.WriteAllText(filePath, jsonString.ToString());
      }
    }


    /// <summary>
    /// Serialize and append to the file, creating it when missing
    /// </summary>
    public static void AppendToJsonStringFile<T>(string filePathName, T model) where T : class
    {
      JavaScriptSerializer js = new JavaScriptSerializer();
      StringBuilder json = new StringBuilder();
      js.Serialize(model, json);
      json.Replace("},", "},\n");

      if (json != null)
      {
        var jsonString = RemoveArrayBlock(json.ToString());

        string dirPath = filePathName.Substring(0, filePathName.LastIndexOf(@"\"));
        // new file
        if (!Directory.Exists(dirPath))
        {
          try
          {
            Directory.CreateDirectory(filePathName.Substring(0, filePathName.LastIndexOf(@"\")));
          }
          catch
          {
            throw new Exception("Failed to create new directory");
          }
        }
        // Update - should be in valid format, as just one entry
        if (File.Exists(filePathName))
        {
          // The ",\n" separator keeps the file a comma list that the reader wraps into an array.
          File.AppendAllText(filePathName, ",\n" + jsonString);
        }
        else // New File
        {
          File.WriteAllText(filePathName, jsonString.ToString());
        }
      }
    }

    /// <summary>
    /// Clear Array Block 
    /// </summary>
    /// <returns></returns>
    private static string RemoveArrayBlock(string json)
    {
      string jsonModified = string.Empty;

      if (!string.IsNullOrEmpty(json))
      {
        jsonModified = json.TrimStart().TrimEnd();
        if (json.Substring(json.Length - 2, 2) == "}]")
        {
          if (json.Substring(0, 1) == "[")
          {
            // Drops the first and last characters: "[{a},{b}]" becomes "{a},{b}".
            jsonModified = json.Substring(1, json.Length - 2);
          }
        }
      }

      return jsonModified;
    }
  }
}
