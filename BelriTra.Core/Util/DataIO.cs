/*
 * Lists the files that match a pattern in one directory, optionally including its subdirectories.
 * It maps each full file path to the folder that contains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace BelriTra.Core.Util
{
    public class DataIO
    {

        public static Dictionary<string, string> ReadFilesOnDir(string dir, string pattern, bool isSubDir)
        {
            Dictionary<string, string> fullPaths = new Dictionary<string, string>();

            string fullDir = AppDomain.CurrentDomain.BaseDirectory + dir; // base dir

            // A colon marks an absolute Windows path such as C:\data, which is then used as it is
            // instead of under the application base directory.
            if (!string.IsNullOrEmpty(dir) && dir.Contains(@":"))
            {
                fullDir = dir;
            }

            string[] foundFiles;

            if (isSubDir)
            {
                foundFiles = Directory.GetFiles(fullDir, pattern, SearchOption.AllDirectories);
            }
            else
            {
                foundFiles = Directory.GetFiles(fullDir, pattern);
            }

            foreach (string item in foundFiles)
            {
                // For example, C:\a\b.txt gives C:\a.
                string pathWithoutFile = item.Substring(0, item.LastIndexOf("\\"));
                fullPaths[item] = pathWithoutFile;
            }

            return fullPaths;
        }
    }
}
