using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BelriTra.Core.Extensions
{
    public static class FolderExtensions
    {
        /// <summary>
        /// The sub-folders of the folder; none where it is missing
        /// </summary>
        public static List<string> GetDir(this string path)
        {
            // A missing folder gives an empty list rather than an exception.
            return Directory.Exists(path) ? Directory.GetDirectories(path).ToList() : new List<string>();
        }

        /// <summary>
        /// The files of the folder matching the pattern, with their full paths or names only; none where it is missing
        /// </summary>
        public static List<string> GetFiles(this string folder, string pattern, bool isSubFolders, bool isFullPath)
        {
            if (!Directory.Exists(folder))
                return new List<string>();
            // AllDirectories walks the whole tree. With isFullPath false, files of the same name
            // in different sub-folders show up as repeated names.
            return Directory.GetFiles(folder, pattern, isSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(p => isFullPath ? p : Path.GetFileName(p)).ToList();
        }
    }
}
