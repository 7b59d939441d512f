using System.Linq;
using System.Text.RegularExpressions;

namespace BelriTra.Core.Inet
{
    public static class StringExtensions
    {
        /// <summary>
        /// The search words of the phrase: "and" and ">N" are not words; "_" joins words into one
        /// unless isUnderscoreKept
        /// </summary>
        public static string[] GetKeyWords(string phrase, bool isUnderscoreKept)
        {
            // A null phrase gives an empty array. "red AND blue_sky >5" gives "red" and "blue
            // sky".
            return Regex.Replace(phrase ?? string.Empty, @"\s+", " ").Trim().Split(' ')
                .Where(p => p.Length > 0 && p.ToLower() != "and" && !p.StartsWith(">"))
                .Select(p => isUnderscoreKept ? p : p.Replace("_", " "))
                .ToArray();
        }
    }
}
