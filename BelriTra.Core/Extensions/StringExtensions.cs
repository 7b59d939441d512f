/*
 * Extension methods on object and DateTime that mostly cast the receiver to string and reshape the
 * text: URL slugs, delimited lists, tag stripping and trimming, key/value lookups, splitting on a
 * word, wrapping comments, words or quoted text in styled spans, converting line breaks and
 * indents to HTML, minifying and padding. Because most of them take object and cast it, a receiver
 * of another type throws InvalidCastException. The private helpers HtmlTagRemover,
 * ParseStringToList and GetKeyValue are each shared by several public methods. The only shared
 * state is the tick counter behind TickBased, which a lock guards.
 */
using BelriTra.Core.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;





namespace BelriTra.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The receiver must be a boxed long. The unboxing cast throws for a boxed int or any other
        /// type, and throws NullReferenceException for null.
        /// </summary>
        public static string ToBase64(this object obj)
        {
            return DataCalc.Base64Encode((long)obj);
        }

        /// <summary>
        /// Static, so every caller in the process shares this lock and the counter below it.
        /// </summary>
        private static readonly object tickLock = new object();
        /// <summary>
        /// Holds the last value handed out. It starts at 0, so the first call returns the date's
        /// own ticks.
        /// </summary>
        private static long lastTicks;

        /// <summary>
        /// The date's ticks, or one more than the last ones given where they would repeat them: an id of its own
        /// </summary>
        public static long TickBased(this DateTime date)
        {
            lock (tickLock)
            {
                // If two calls pass the same date with ticks T, the first returns T and the second
                // returns T+1. An earlier date also gets the last value plus one, so the results
                // strictly increase within the process.
                lastTicks = Math.Max(lastTicks + 1, date.Ticks);
                return lastTicks;
            }
        }


        /// <summary>
        /// Null or empty input gives an empty string. For example, " C# Rocks!  " becomes "c#
        /// rocks!", then "c#-rocks!", then "c-sharp-rocks!", and after the character filter it ends
        /// as "c-sharp-rocks".
        /// </summary>
        public static string ToSlug(this object obj)
        {
            string urlText = (string)obj;

            if (string.IsNullOrEmpty(urlText))
            {
                return string.Empty;
            }

            // remove all multiple spaces -- Regular Expressions
            string slug = Regex.Replace(urlText, @"\s+", " ").TrimStart().TrimEnd().ToLower();
            // now replace all spaces with hyphens
            slug = slug.Replace(" ", "-");
            // now spell out the sharp sign
            slug = slug.Replace("#", "-sharp");

            // remove all invalid chars        
            slug = Regex.Replace(slug, @"[^a-z0-9\-\/]", "");
            // replace multiple hyphens (-) with one hyphen       
            slug = Regex.Replace(slug, @"[\s-]+", "-").Trim();
            // restrict length
            slug = slug.Substring(0, slug.Length <= 255 ? slug.Length : 255).Trim();
            // After the filter only a-z, 0-9, hyphen and slash remain, so the encoding only turns
            // slashes into their percent form. The 255 limit is counted before this step.
            slug = HttpUtility.UrlEncode(slug);

            return slug.ToLower();
        }

        /// <summary>
        /// C# overload resolution picks this overload for a call that passes only the delimiter,
        /// because it needs no default values. That call keeps duplicates. Null gives null.
        /// </summary>
        public static List<string> ToListFromDelimited(this object obj, char delimiter)
        {
            if (obj != null)
                return ParseStringToList((string)obj, delimiter);
            else
                return null;
        }

        /// <summary>
        /// This overload is reached when the call omits the delimiter or passes isDistinct. An
        /// empty string makes the parser return null, which Distinct and ToList reject with
        /// ArgumentNullException.
        /// </summary>
        public static List<string> ToListFromDelimited(this object obj, char delimiter = ',', bool isDistinct = true)
        {
            IEnumerable<string> misc = new List<string>();

            if (obj != null)
            {
                if (isDistinct)
                    misc = ParseStringToList((string)obj, delimiter).Distinct();
                else
                    misc = ParseStringToList((string)obj, delimiter);

                return misc.ToList<string>();
            }
            else
                return null;
        }

        public static string HtmlRemoveTags(this object obj)
        {
            string t = (string)obj;

            return HtmlTagRemover(t);
        }

        /// <summary>
        /// Single pass that drops every character from '&lt;' through the next '&gt;'. Nesting is
        /// not counted, an unclosed '&lt;' drops the rest of the text, and a stray '&gt;' is
        /// dropped. "a&lt;b&gt;c&lt;/b&gt;" gives "ac". The buffer is sized to the source because
        /// the output is never longer.
        /// </summary>
        private static string HtmlTagRemover(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                char[] array = new char[source.Length];
                int arrayIndex = 0;
                bool inside = false;

                for (int i = 0; i < source.Length; i++)
                {
                    char let = source[i];
                    if (let == '<')
                    {
                        inside = true;
                        continue;
                    }
                    if (let == '>')
                    {
                        inside = false;
                        continue;
                    }
                    if (!inside)
                    {
                        array[arrayIndex] = let;
                        arrayIndex++;
                    }
                }
                return new string(array, 0, arrayIndex);
            }
            else
                return source;
        }

        /// <summary>
        /// Tags and '\n' are removed; '\r' is kept. The appended space means the last word also has
        /// a space after it, and short text comes back with that trailing space.
        /// </summary>
        public static string TrimToLength(this object obj, int length)
        {
            string text = HtmlTagRemover((string)obj).Replace("\n", "") + " ";

            if (text.Length > length)
            {
                // Cuts at the first space at or after the limit. With length 10, "hello wonderful
                // world " has its space at 15, giving "hello wonderful". A space more than 25 past
                // the limit makes the cut fall at the limit itself, capped at 180.
                int i = text.IndexOf(" ", length);

                if (i > length + 25)
                    i = length > 180 ? 180 : length;

                text = text.Substring(0, i);
            }

            return text;
        }

        /// <summary>
        /// Returns null for null or empty input.
        /// </summary>
        private static List<string> ParseStringToList(string obj, char delimiter)
        {
            if (!string.IsNullOrEmpty(obj))
            {
                IEnumerable<string> arrayParsed = new List<string>();
                List<string> arrayResult = new List<string>();
                string source = obj;

                // Runs of whitespace collapse to one space. Then trailing delimiters, and any
                // space before them, are stripped.
                source = Regex.Replace(source.Trim(), @"\s+", " ");


                while (source.Length > 0 && source.Substring(source.Length - 1, 1) == delimiter.ToString())
                    source = source.Substring(0, source.Length - 1).TrimEnd();


                if (source.Contains(delimiter))
                {
                    arrayParsed = source.Split(delimiter);
                }
                else
                    arrayParsed = new[] { source };

                foreach (string item in arrayParsed)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        // The empty check runs before trimming, so an item that is only a space,
                        // as in "a, ,b", adds an empty string. For ",a, b,,c ,," with ',' the
                        // result is a, b, c.
                        arrayResult.Add(item.TrimStart().TrimEnd());
                    }
                }

                return arrayResult;
            }
            else
                return null;
        }

        public static string AddRootDomain(this object obj)
        {
            string serv = HttpContext.Current.Request.ServerVariables["HTTP_HOST"];

            return string.Format("http://{0}/{1}", serv, (string)obj);
        }

        /// <summary>
        /// Joins a string array with no separator. Null gives an empty string, and null elements
        /// add nothing.
        /// </summary>
        public static string ToStringFromArray(this object obj)
        {
            string result = string.Empty;

            if (obj != null)
            {
                string item;
                foreach (var arr in (string[])obj)
                {
                    item = arr;
                    result += item;
                }
            }

            return result;
        }

        public static bool IsNumeric(this object obj)
        {
            if (obj != null)
            {
                // Accepts an optional sign, digits, and an optional single dot that must be
                // followed by a digit. "-12", "+.5" and "3.14" match, while "5.", "1e3" and
                // "1,000" do not.
                Regex isNumber = new Regex(@"^[-+]?[0-9]*\.?[0-9]+$");

                return isNumber.IsMatch((string)obj);
            }

            return false;
        }

        public static string GetKeyVal(this object obj, string keySign)
        {
            string source = (string)obj;
            string result = string.Empty;

            return GetKeyValue(source, keySign);
        }

        /// <summary>
        /// Collapses whitespace and reads the value starting one character after the first match of
        /// keySign. A quoted value runs to the next quote or the end. An unquoted value runs to the
        /// next space, which the appended space guarantees.
        /// </summary>
        private static string GetKeyValue(string str, string keySign)
        {
            str = Regex.Replace(str.Trim(), @"\s+", " ");
            int idx = str.IndexOf(keySign);
            string stringValue = string.Empty;

            if (idx >= 0)
            {
                string leftVal = str.Substring(idx + 1, str.Length - idx - 1).Trim() + " ";
                if (leftVal.IndexOf("\"") == 0)
                {
                    leftVal = leftVal.Substring(1, leftVal.Length - 1).Trim();

                    int nextCharIdx = leftVal.IndexOf("\"");

                    if (nextCharIdx < 0)
                        nextCharIdx = leftVal.Length;

                    stringValue = leftVal.Substring(0, nextCharIdx);
                }
                else
                {
                    stringValue = leftVal.Substring(0, leftVal.IndexOf(" "));
                }
            }

            // Underscores become spaces, so name=John_Smith age=3 with "=" gives "John Smith".
            // When no sign is found, the result is empty.
            return stringValue.Replace("_", " ").Trim();
        }

        /// <summary>
        /// The key is searched case-insensitively, and the value comes from the first keySign after
        /// it. "Age=5 Name=Bob" with key "name" gives "Bob". A missing key gives an empty string; a
        /// null or empty key searches the whole text.
        /// </summary>
        public static string GetKeyVal(this object obj, string keySign, string key)
        {
            string source = (string)obj;
            string result = string.Empty;

            source = source.Trim() + " ";

            string keyTemp = key?.ToLower();
            string sourceTemp = source.ToLower();

            if (!string.IsNullOrEmpty(key))
            {
                int keyIndex = sourceTemp.IndexOf(keyTemp);
                if (keyIndex >= 0)
                {
                    int offsetVal = key.Length;
                    string neededSubTemp = source.Substring(keyIndex, source.Length - keyIndex);
                    result = GetKeyValue(neededSubTemp, keySign);
                }
            }
            else
            {
                result = GetKeyValue(source, keySign);
            }

            return result;
        }

        public static string SplitBy(this object obj, string splitSign = "and", bool isRightSide = false)
        {
            string leftResult = string.Empty;
            string leftstr = Regex.Replace(((string)obj).Trim(), @"\s+", " ") + " ";
            // Matches the sign only as a whole word with a space on each side and is
            // case-sensitive, so a sign at the very start is never found. signLength covers the
            // sign plus both spaces.
            int idxLeft = leftstr.IndexOf(" " + splitSign.Trim() + " ");
            int signLength = splitSign.Trim().Length + 2;

            if (idxLeft >= 0)
            {
                if (isRightSide)
                {
                    // Splits at the first occurrence: "cats and dogs and birds" gives "cats" on
                    // the left and "dogs and birds" on the right. When there is no match, the left
                    // side is the whole text and the right side is empty.
                    leftResult = leftstr.Substring(idxLeft + signLength, leftstr.Length - idxLeft - signLength);
                }
                else
                {
                    leftResult = leftstr.Substring(0, idxLeft);
                }
            }
            else
            {
                if (!isRightSide)
                    leftResult = leftstr;
                else
                    leftResult = string.Empty;
            }

            return leftResult.Trim();
        }

        public static string ColorizeCommentsWith(this object obj, string[] chars, string style)
        {
            string text = string.Empty;

            if (obj != null)
            {
                string slt = (string)obj;
                string bgn = string.Empty;
                string end = string.Empty;
                string comm = string.Empty;
                int endIndex = 0;

                text = slt;
                // Ensures line comments have an end, and this added "\r\n" stays in the result.
                if (slt.IndexOf("\r\n") < 0)
                {
                    text = slt + "\r\n";
                }

                foreach (string item in chars)
                {
                    string chrItem = item;
                    int nextItem = text.IndexOf(chrItem);

                    if (nextItem > -1)
                    {
                        while (nextItem > -1)
                        {
                            bgn = text.Substring(0, nextItem);

                            if (chrItem == "/*")
                            {
                                endIndex = text.IndexOf("*/", nextItem) > 0 ? text.IndexOf("*/", nextItem) + 2 : text.Length;
                                end = text.Substring(endIndex, text.Length - endIndex);
                                comm = text.Substring(nextItem, endIndex - nextItem).Replace(chrItem, "(_)").Replace("*/", "(*)");
                                text = bgn + "<span style=\"" + style + "\">" + comm + "</span>" + end;
                            }
                            else
                            {
                                endIndex = text.IndexOf("\r\n") > -1 ? text.IndexOf("\r\n", nextItem) : text.Length;
                                if (endIndex < 0)
                                    endIndex = text.Length;
                                end = text.Substring(endIndex, text.Length - endIndex);
                                comm = text.Substring(nextItem, endIndex - nextItem).Replace(chrItem, "(_)");
                                text = bgn + "<span style=\"" + style + "\">" + comm + "</span>" + end;
                            }

                            nextItem = text.IndexOf(chrItem.Trim());
                        }
                    }

                    // Restores the placeholders after each marker's pass. Any "(_)" or "(*)"
                    // already in the input is turned into the marker as well.
                    text = text.Replace("(_)", chrItem).Replace("(*)", "*/");
                }
            }

            return text;
        }

        /// <summary>
        /// Words are matched case-insensitively through the lowercased copy. Each distinct spelling
        /// found is then wrapped everywhere at once, because Replace is case-sensitive.
        /// </summary>
        public static string ColorizeWordsWith(this object obj, string[] words, string[] styles)
        {
            string text = string.Empty;

            if (obj != null)
            {
                string slt = (string)obj;
                string stl = slt.ToLower();

                int styleIndex = 0;
                int numOfStyles = styles.Count();
                int numOfWords = words.Count();

                text = slt;

                // colorize the searching words
                foreach (string item in words)
                {
                    string keyword = item.ToLower().Trim();
                    int keywordFirstIndex = stl.IndexOf(keyword);
                    int keywordNextIndex = 0;

                    // Styles cycle, so words a, b, c with styles red, blue give a red, b blue and
                    // c red.
                    if (styleIndex >= numOfStyles || styleIndex >= numOfWords)
                        styleIndex = 0;

                    while (keywordFirstIndex >= 0)
                    {
                        // Positions come from the unchanged source rather than from text, so spans
                        // inserted earlier do not shift the search.
                        keywordNextIndex = stl.IndexOf(keyword, keywordNextIndex);
                        string source = slt.Substring(keywordNextIndex, keyword.Length);
                        if (slt.IndexOf(source, StringComparison.Ordinal) == keywordNextIndex) // a spelling met before is wrapped already
                            text = text.Replace(source, string.Format("<span style=\"{0}\">{1}</span>", styles[styleIndex], source));
                        keywordFirstIndex = stl.IndexOf(keyword, keywordNextIndex + source.Length);
                        keywordNextIndex = keywordNextIndex + source.Length;
                    }

                    styleIndex++;
                }

            }

            return text;
        }

        public static string ToQouteColorizer(this object obj, string color)
        {
            if (obj == null)
                return null;

            string stringTobeParsed = (string)obj;
            Regex regex = new Regex(@"""[^""\\]*(?:\\.[^""\\]*)*""");

            if (regex.IsMatch(stringTobeParsed))
            {
                // Only the first quoted run, which may contain backslash escapes, is taken.
                // Replace then wraps every copy of it: in say "hi" and "hi" both copies are
                // wrapped, while in "a" "b" only "a" is.
                string matchItem = regex.Match(stringTobeParsed).ToString();
                stringTobeParsed = stringTobeParsed.Replace(matchItem, "<span style=\"" + color + "\" >" + matchItem + "</span>");
            }

            return stringTobeParsed;
        }

        public static string ToHtml(this object obj)
        {
            if (obj == null)
                return null;

            string srcString = string.Empty;
            string res = string.Empty;
            StringBuilder resultString = new StringBuilder();

            // After normalising to "\r\n", splitting on '\n' leaves each line with its trailing
            // '\r'. That '\r' later becomes <br />.
            srcString = ((string)obj).Replace("\r\n", "\n").Replace("\n", "\r\n");

            string[] srcStringLines = srcString.Split('\n');

            foreach (var line in srcStringLines)
            {
                res = line;
                bool indentRest = true;
                int indentNum = 0;

                if (!string.IsNullOrEmpty(res))
                {
                    // Only the leading run of spaces turns into &nbsp;, and a line of only spaces
                    // is converted whole. "  a\nb" gives "&nbsp;&nbsp;a<br />b". Tabs are left as
                    // they are.
                    if (line.Substring(0, 1) == " ")
                    {
                        while (indentRest == true)
                        {
                            indentNum = indentNum + 1;

                            if (indentNum > line.Length - 1)
                            {
                                indentRest = false;
                            }
                            else
                            {
                                if (line.Substring(indentNum, 1) != " ")
                                    indentRest = false;
                            }
                        }
                        res = res.Substring(0, indentNum).Replace(" ", "&nbsp;") + res.Substring(indentNum, res.Length - indentNum);
                    }
                }
                resultString.Append(res);
            }

            // Single-line text gets one '\r', so the result always ends with a <br />.
            if (!resultString.ToString().Contains("\r"))
            {
                resultString.Append("\r");
            }

            return resultString.ToString().Replace("\r", "<br />");
        }

        public static string Minify(this object obj)
        {
            if (obj == null)
                return null;

            string resultString = (string)obj;

            resultString = Regex.Replace(resultString, @"/\*[\d\D]*?\*/", string.Empty);
            resultString = Regex.Replace(resultString, @"\s+", " ");

            return resultString;
        }

        /// <summary>
        /// Prepends the string maxLength minus length times, so "7", 3, "0" gives "007". A
        /// multi-character string overshoots maxLength, and longer input is never cut.
        /// </summary>
        public static string PadCharsToLeft(this object obj, int maxLength, string character)
        {
            if (obj == null)
                return null;

            string sourceString = (string)obj;

            if (sourceString.Length >= maxLength)
            {
                return sourceString;
            }
            else
            {
                int numOfChar = maxLength - sourceString.Length;
                string stringToBePadded = character.ToString();
                for (int i = 1; i < numOfChar; i++)
                {
                    stringToBePadded = stringToBePadded + character.ToString();
                }

                return stringToBePadded + sourceString;
            }
        }

        /// <summary>
        /// Mirrors PadCharsToLeft but appends, so "7", 3, "0" gives "700".
        /// </summary>
        public static string PadCharsToRight(this object obj, int maxLength, string character)
        {
            if (obj == null)
                return null;

            string sourceString = (string)obj;

            if (sourceString.Length >= maxLength)
            {
                return sourceString;
            }
            else
            {
                int numOfChar = maxLength - sourceString.Length;
                string stringToBePadded = character.ToString();
                for (int i = 1; i < numOfChar; i++)
                {
                    stringToBePadded = stringToBePadded + character.ToString();
                }

                return sourceString + stringToBePadded;
            }
        }
    }
}
