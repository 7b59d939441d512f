using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BelriTra.Core.Util
{
    public static class DataCalc
    {
        private const string Base64Digits = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_";

        /// <summary>
        /// Pads the string with the character, to the left or to the right, up to the length
        /// </summary>
        public static string PadCharsToString(string source, int length, char character, bool isLeft)
        {
            // A length not above the source's length returns the source unchanged.
            return isLeft ? source.PadLeft(length, character) : source.PadRight(length, character);
        }

        public static string RepeatPattern(string pattern, int count)
        {
            // RepeatPattern("ab", 3) gives "ababab". A count of zero gives empty; a negative count
            // throws ArgumentOutOfRangeException.
            return new StringBuilder().Insert(0, pattern, count).ToString();
        }

        /// <summary>
        /// Drops the leading characters but keeps one when nothing else is left ("0db8" is "db8", "0000" is "0")
        /// </summary>
        public static string RemoveCharsFromString(string source, char character)
        {
            string rest = source.TrimStart(character);
            return rest.Length == 0 && source.Length > 0 ? character.ToString() : rest;
        }

        /// <summary>
        /// Eight hexadecimal digits as a dotted IPv4 address
        /// </summary>
        public static string HexToIP(string hex)
        {
            // "0a000001" is 167772161. Up to sixteen hex digits parse as Int64.
            return IPv4.DecToIP(Convert.ToInt64(hex, 16));
        }

        /// <summary>
        /// A dotted IPv4 address as eight lower-case hexadecimal digits
        /// </summary>
        public static string IPv4ToHex(string dotted)
        {
            return string.Concat(dotted.Split('.').Select(p => Convert.ToByte(p).ToString("x2")));
        }

        /// <summary>
        /// The number in URL-safe base-64 digits
        /// </summary>
        public static string Base64Encode(long number)
        {
            // The do-while makes 0 give "A", and 64 gives "BA". A negative number makes the index
            // negative and throws.
            string digits = string.Empty;
            do
            {
                digits = Base64Digits[(int)(number % 64)] + digits;
                number /= 64;
            }
            while (number > 0);
            return digits;
        }

        /// <summary>
        /// "1" to "12" as the month's name; anything else as it came
        /// </summary>
        public static string ConvertMonthIntToString(this string month, bool isShort)
        {
            int number;
            if (!int.TryParse(month, out number) || number < 1 || number > 12)
                return month;
            // Invariant names, whatever the server culture.
            DateTimeFormatInfo format = CultureInfo.InvariantCulture.DateTimeFormat;
            return isShort ? format.GetAbbreviatedMonthName(number) : format.GetMonthName(number);
        }

        public static string StripHtmlTags(string source)
        {
            // A lone "<" with no later ">" is kept.
            return Regex.Replace(source, "<[^>]*>", string.Empty);
        }
    }
}
