/*
 * Collects every line that contains any of the keys, ignoring case, each followed by up to countTo
 * lines after it, and returns them once each.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelriTra.Core.Inet
{
    /// <summary>
    /// SearchHelper - search a number of keys in a string of text
    /// </summary>
    public static class SearchHelper
    {
        public static List<string> Search(string[] lines, string[] keys, int countTo)
        {
            var sb = new List<string>();

            int i = 1;
            foreach (var s in lines)
            {
                int p = 0;
                foreach (string k in keys)
                {
                    if (s.ToLower().Contains(k.ToLower()))
                    {
                        p++;
                    }
                }
                if (p > 0)
                {
                    sb.Add(s);
                    if (countTo > 0)
                    {
                        var l = lines.Skip(i).Take(countTo).ToList();
                        sb.AddRange(l);
                    }
                }
                i++;
            }

            List<string> ls = new List<string>();
            // Distinct leaves overlapping context windows and repeated identical lines in the
            // result only once.
            ls = sb.Distinct().ToList();
            return ls;
        }
    }
}
