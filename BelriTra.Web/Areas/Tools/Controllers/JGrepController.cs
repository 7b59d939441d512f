/*
 * Serves a text search tool over files under the web application's base directory. The POST Index
 * action lists the files in a folder that match a wildcard pattern, filters each file's lines by
 * the posted keywords and returns one HTML fragment per file. GetWordInFile and DisplayFile then
 * render one file with its matches highlighted. Each action that takes a path prefixes it with
 * rootPath and passes it through InRoot, which throws when it resolves outside the base directory.
 * File text is escaped by Encode before any highlight spans are added, so only the inserted spans
 * act as markup.
 */
namespace BelriTra.Web.Areas.Tools.Controllers
{
 using System;
using System.Web.Mvc;
using System.Text;
using System.IO;
using System.Linq;
using BelriTra.Core.Extensions;
using BelriTra.Core.Inet;
using BelriTra.Core.Util;
using System.Collections.Generic;
using System.Text.RegularExpressions;
  using BelriTra.Core.Helpers;

    public class JGrepController : System.Web.Mvc.Controller
    {
        #region Members

        /// <summary>
        /// Background colours DisplayFile gives to successive keywords; the seventh keyword wraps
        /// back to the first colour.
        /// </summary>
        private string[] colors = new string[] { "Yellow", "#CCFF33", "Pink", "#FFCC99", "#CC66FF", "#669999" };
        /// <summary>
        /// Prefixed to every posted path; being empty, paths reach InRoot as posted and are
        /// resolved against the base directory.
        /// </summary>
        private string rootPath = "";

        /// <summary>
        /// Holds file lists keyed by folder plus pattern, so a repeat lookup with the same key on
        /// this cache skips the directory listing.
        /// </summary>
        InMemoryCache cache = new InMemoryCache();
        #endregion
        #region Index
        public ActionResult Index()
        {
            ViewBag.Pattern = "*.txt";
            ViewBag.Folder = @"C:\SampleUser01\data\Core";
            return View();

        }
        #endregion

        #region SearchPost
        [System.Web.Mvc.HttpPost]
        public ActionResult Index(string kw, string pattern, string folder)
        {
            ViewBag.Folder = folder;
            folder = rootPath + folder;
            // Called only for its check: the resolved path is discarded, but an out-of-root folder
            // throws before any file is listed, and the search below uses the unresolved folder.
            InRoot(folder);
            // Runs of whitespace become single spaces and the text is lowercased, so "Foo   AND
            // bar" reaches the search as "foo and bar", which the " and " test there recognises.
            kw = Regex.Replace(kw, @"\s+", " ").ToLower();
            ViewBag.Kw = kw;
            Dictionary<string, string> results = SearchLinesInFilePath(folder,pattern,kw) ;
            ViewBag.SearchResults = results;
            ViewBag.Kw = kw;
            ViewBag.Pattern = pattern;
            return View("Index_Post");

        }
        #endregion

        #region Index Calls
        [OutputCache(Duration = 1)]
        public ActionResult GetWordInFile(string path, string keys, string partial)
        {
            // Takes the text after the last backslash for the heading; a path with only forward
            // slashes keeps its whole text, since LastIndexOf gives -1 and the substring starts at
            // 0.
            string fileName = path.Substring(path.LastIndexOf("\\") + 1);
            ViewBag.Path = path;
            path = rootPath + path;

            ViewBag.Keys = keys;

            string[] theLines = System.IO.File.ReadAllLines(InRoot(path));

            StringBuilder strOut = new StringBuilder();
            foreach (string s in theLines)
            {
                // The match is case-sensitive and uses the trimmed keys as one phrase; lines
                // without it are left out of the output.
                if (s.Contains(keys.Trim()))
                {
                    // Splitting on the phrase and joining with the highlighted phrase marks every
                    // occurrence, and the pieces are encoded separately so the span's own markup
                    // stays live; line "a<x>a" with keys "x" gives "a&lt;", the span, then
                    // "&gt;a".
                    strOut.Append(string.Join("<span style='background-color:Yellow;font-weight:bold'>" + Encode(keys.Trim()) + "</span>", s.Split(new[] { keys.Trim() }, StringSplitOptions.None).Select(Encode)) + "\n");
                }

            }
            // Each kept line ended with \n, so every match shows on its own line after the <br />
            // swap.
            ViewBag.StringLines = "<h2>" + Encode(fileName) + "</h2><pre><code>" + strOut.ToString().Replace("\n", "<br />") + "</code></pre>";

            if (partial == "partial")
                return PartialView();
            return View();

        }

        public ActionResult DisplayFile(string path, string keys, string partial)
        {
            ViewBag.Path = path;
            path = rootPath + path;
            // Every occurrence of "and" is removed, so "foo and bar" leaves foo and bar; keys are
            // escaped like the file lines below so a key such as a<b matches the encoded text
            // a&lt;b.
            keys = Encode(keys.Replace("and", ""));
            keys = Regex.Replace(keys, @"\s+", " ");

            Dictionary<string, string> keyColors = new Dictionary<string, string>();
            string[] arrKeys = keys.Split(' ');
            int colorChoice = 0;

            foreach (string a in arrKeys)
            {
                if (!string.IsNullOrEmpty(a))
                {
                    // An underscore stands for a space inside one key, so "new_york" highlights
                    // "new york"; a repeated key is overwritten with the next colour in turn.
                    keyColors[a.Trim().Replace("_", " ")] = string.Format("<span style='background-color:{0}; font-weight:bold'>{1}</span>", colors[colorChoice], a.Trim().Replace("_", " "));
                    if (colorChoice >= colors.Length - 1)
                    {
                        colorChoice = 0;
                    }
                    else
                    {
                        colorChoice++;
                    }

                }

            }

            string[] theLines = System.IO.File.ReadAllLines(InRoot(path));
            
            StringBuilder strOut = new StringBuilder();
            string line;
            foreach (string s in theLines)
            {

                line = Encode(s);
                foreach (string key in arrKeys)
                {
                    string primKey = key.Replace("_", " ");
                    // Empty entries from leading or trailing spaces are skipped, as string.Replace
                    // throws on an empty search string.
                    if (!string.IsNullOrEmpty(key))
                        line = line.Replace(primKey, keyColors[primKey]);
                }

                strOut.Append(line.ToQouteColorizer("color:#3399FF") + "\r\n");

            }

            // Single quotes, including those in the inserted span attributes, become double quotes
            // before comment colouring and HTML conversion.
            string coloredLines = strOut.Replace("'", "\"").ToString();
            coloredLines = coloredLines.ColorizeCommentsWith(new string[] { "/*" }, "color:#3399FF");
            ViewBag.Lines = coloredLines.ToHtml();
            if (partial == "partial")
                return PartialView();
            return View();
        }

        /// <summary>
        /// Wraps each distinct word of a line, found after stripping tags, in a span of class w,
        /// skipping words of two or fewer characters and a few common ones; a failure keeps the
        /// line built so far and appends an error note.
        /// </summary>
        private List<string> ClickableIt(List<string> lineStr)
        {
            List<string> retData = new List<string>();
            foreach (string s in lineStr)
            {
                string newS = s;
                string temp = Regex.Replace(DataCalc.StripHtmlTags(s), @"\s+", " ");
                string[] arrTemp = temp.Split(' ');

                try
                {
                    foreach (string s2 in arrTemp.Distinct())
                    {
                        string prep = s2.Trim();
                        if (
                            (!string.IsNullOrEmpty(prep)) && prep.Length > 2 &&
                            prep != "are" && prep != "the" && prep != "this" && prep != "set" &&
                            (!string.IsNullOrEmpty(prep))
                           )
                        {
                            newS = newS.Replace(prep.Trim(), "<span class='w'>" + prep.Trim() + "</span>");
                        }
                    }
                }
                catch
                {
                    newS += " <span sytle=\"color:Red\"> // ERROR ENCOUNTERED DURING CLICK INSERTION!</span>";
                }

                retData.Add(newS.Replace("'", "\"")); //Fix quote
            }
            return retData;
        }

        // A posted folder or file must lie under the web root, where DataIO looks; where paths have no drives (Mono), a "C:" is refused, as MONO_IOMAP would drop it
        private static string InRoot(string path)
        {
            // With base directory /app/, a posted "..\etc" resolves to /etc and throws, while
            // "data\x" becomes /app/data/x.
            string root = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
            string full = Path.GetFullPath(Path.Combine(root, path.Replace('\\', Path.DirectorySeparatorChar)));
            if (!full.StartsWith(root, StringComparison.Ordinal) || (Path.VolumeSeparatorChar != ':' && path.Contains(":")))
                throw new UnauthorizedAccessException(path + " is outside the web root");
            return full;
        }

        // A file's text as HTML text: its markup is shown, not run; quotes stay for the colorizers
        private static string Encode(string text)
        {
            // & is replaced first so the &lt; and &gt; produced next are not escaped again;
            // "a<b&c" becomes "a&lt;b&amp;c".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        #endregion

        #region EPC

        public ActionResult pvEpcTable()
        {
            return PartialView();
        }
        #endregion

/// <summary>
/// Builds one HTML fragment per file in dir matching pattern, holding only the lines that pass the
/// keyword search.
/// </summary>
private Dictionary<string,string> SearchLinesInFilePath(string dir, string pattern, string kw)
{


    kw = Regex.Replace(kw, @"\s+", " ");

    Dictionary<string, string> res = new Dictionary<string, string>();

    string[] keys = BelriTra.Core.Inet.StringExtensions.GetKeyWords(kw, false);

    string[] primary = new string[]{};
    string[] secondary = new string[]{};

    bool singleSearch = true;
    int filter = 0;

    if (kw.Contains(">"))
    {
        // A ">" in the query gives a number to SearchHelper.Search; a non-numeric value after it
        // leaves the filter at 0.
        int val = BelriTra.Core.Extensions.StringExtensions.IsNumeric(kw.GetKeyVal(">")) ? Convert.ToInt32(kw.GetKeyVal(">")) : 0;
        filter = val;
        
    }

    if (kw.Contains(" and "))
    {
        

        // With " and ", the query is split at "and" into two keyword sets: lines are searched with
        // the first set, then the survivors with the second.
        primary = BelriTra.Core.Inet.StringExtensions.GetKeyWords(kw.SplitBy("and", false),false);
        secondary = BelriTra.Core.Inet.StringExtensions.GetKeyWords(kw.SplitBy("and", true),false);
        singleSearch = false;
    }
    else
    {
        primary = keys;
    }

    List<string> lstData = new List<string>();

    // The key is the folder plus the pattern; both must match for it to get a cache hit

    List<string> filePaths =
        this.cache.Get<List<string>>(
            dir + pattern,
            () => { return DataIO.ReadFilesOnDir(dir, pattern, true).Keys.ToList(); });

    foreach (string file in filePaths)
    {

        string[] allLines = System.IO.File.ReadAllLines(file);

        lstData = SearchHelper.Search(allLines,primary,filter); 
        
        // The second pass runs only on lines kept by the first, so a kept line must satisfy both
        // sets.
        if(!singleSearch)
        lstData = SearchHelper.Search(lstData.ToArray(),secondary,filter); 


        StringBuilder sbStr = new StringBuilder();
        
        //Need to make sure the strings have quotes and such before doing styling

        foreach (var pStr in lstData)
            sbStr.Append(Encode(pStr).ToQouteColorizer("color:#0066FF") + "\r\n");

        // Every listed file gets an entry even when no line matched; word colouring uses the full
        // keyword list, not the split halves.
        res[file] =
            sbStr.ToString().ColorizeCommentsWith(new string[] { "//", "!", "##" }, "color:Green")
               .ColorizeWordsWith(keys, new string[] { "color:Green", "color:Red", "color:Blue" })
               .ToHtml();


    }
    return res;
}



}


}
