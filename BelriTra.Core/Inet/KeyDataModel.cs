/*
 * Model for one key entry. CalculatedUserKeyValue holds a JSON object, and its last pair gives
 * UniqueKey and UserValue. UserValue decides how the user's InputValue is turned into
 * CalculatedValue: a value with braces makes it a text area whose lines fill the brace tokens, a
 * value with parentheses adds a signed integer to the input, and any other value passes the input
 * through. All derived properties are recomputed on every read, and reading UserValue can set
 * InputValue, so the order of reads matters. KeySaveModel groups these entries under a file name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using BelriTra.Core.Extensions;

namespace BelriTra.Core.Inet
{
    public class KeyDataModel
    {

        string _spanStart = "<span style=\"font-weight:bold;color:Blue\">";
        string _spanEnd = "</span>";

        [Key]
        public int Id { get; set; }

        public string UserKeyValue { get; set; }

        public string CalculatedUserKeyValue { get; set; }

        public string InputValue { get; set; }

        /// <summary>
        /// Reading this has a side effect: when the value contains neither '{' nor '(' and
        /// InputValue is empty, the value is copied into InputValue. IsTextArea and CalculatedValue
        /// both read UserValue, so they can change InputValue too.
        /// </summary>
        public string UserValue 
        { 
            get {
                _UserValue = String.Empty;
                if (!String.IsNullOrEmpty(CalculatedUserKeyValue))
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // The stored JSON is wrapped so it deserializes into KeyBagModel:
                    // {"host":"srv1"} becomes {"Bag":{"host":"srv1"}}, giving the value "srv1". If
                    // there are several pairs, the loop leaves the last one.
                    var json = "{\"Bag\":" + CalculatedUserKeyValue + "}";
                    KeyBagModel result = serializer.Deserialize<KeyBagModel>(json);
                    foreach (KeyValuePair<string, string> kvp in result.Bag)
                    {
                        _UserValue = kvp.Value;
                    }
                }

                // do not populate the InputValue when there is a String Format
                if (!String.IsNullOrEmpty(_UserValue))
                {
                    if (!Regex.IsMatch(_UserValue, @"{|\(") && String.IsNullOrEmpty(InputValue))
                    {
                        InputValue = _UserValue;
                    }
                }
                return _UserValue;
            } 
        }

        public string UniqueKey
        {
            get {
                _UniqueKey = String.Empty;
                if (!String.IsNullOrEmpty(CalculatedUserKeyValue))
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var json = "{\"Bag\":" + CalculatedUserKeyValue + "}";
                    KeyBagModel result = serializer.Deserialize<KeyBagModel>(json);
                    foreach (KeyValuePair<string, string> kvp in result.Bag)
                    {
                        // As in UserValue, the last key wins, so {"host":"srv1"} gives UniqueKey
                        // "host".
                        _UniqueKey = kvp.Key;
                    }
                }
                return _UniqueKey;
            }
        }
        public bool IsTextArea
        {
            get {
                    // UserValue is at least String.Empty, never null, so the regex always has
                    // input; any '{' selects the text-area path.
                    if (Regex.IsMatch(UserValue, "{")) { return true;}
                    return false;
            }
        }


        public string CalculatedValue
        {
            get
            {
                // reformat or calulate format for Curly brace format usage and llteral calculated positive and negative integer
                _CalculatedValue = String.Empty;
                if (!IsTextArea) { 
                    if (!String.IsNullOrEmpty(InputValue))
                    {
                        // Either parenthesis selects the arithmetic path, and the whole UserValue
                        // is then passed to GetIntVar as the formula.
                        if (Regex.IsMatch(UserValue, @"\(|\)"))
                        {
                            _CalculatedValue = CalculateValue(InputValue, UserValue);
                        }
                        else
                        {
                            _CalculatedValue = InputValue;
                        }
                    }
                }
                else
                {
                    if (UserValue.Contains("{"))
                    {
                        if (!String.IsNullOrEmpty(InputValue))
                        {
                            _CalculatedValue = CalculateCurly(UserValue, InputValue);
                        }
                    }
                }
                // An empty result stays empty, so callers can test for it. Anything else is
                // HTML-encoded before the span is added, so input text cannot add markup while the
                // bold blue span still renders.
                return String.IsNullOrEmpty(_CalculatedValue) ? _CalculatedValue : _spanStart + HttpUtility.HtmlEncode(_CalculatedValue) + _spanEnd;
            }
        }

        /// <summary>
        /// Parses the whole formula as a signed integer after removing the brackets. Any minus
        /// makes it negative and a plus is dropped, so "(-3)" becomes "-3", then 3 * -1 = -3. The
        /// result is 0 when there is no '('. Convert.ToInt32 throws FormatException if any other
        /// text remains, for example "(x)".
        /// </summary>
        private int GetIntVar(string str)
        {
            if (String.IsNullOrEmpty(str) || !str.Contains("("))
                return 0;
            else
            {
                str = str.Replace("(", "").Replace(")", "");

                if (str.Contains("-"))
                {
                    return Convert.ToInt32(str.Replace("-", "").Trim()) * -1;
                }
                else
                    return Convert.ToInt32(str.Replace("+", "").Trim());
            }
        }

        private string CalculateValue(string input, string formula)
        {
            if (String.IsNullOrEmpty(input))
                return null;
            else
            {
                string _input = input;
                int calculatedIntegerValue = GetIntVar(formula);

                if (input.Contains("."))
                {
                    string inString = input.Substring(0, input.LastIndexOf("."));
                    string decimalString = input.Substring(input.LastIndexOf(".") + 1, input.Length - input.LastIndexOf(".") - 1);

                    if (decimalString.IsNumeric())
                    {
                        int decVal = Convert.ToInt32(decimalString);

                        _input = inString + "." + (decVal + calculatedIntegerValue).ToString();
                    }
                }

                // This check uses the original input, so when IsNumeric accepts the whole string,
                // input + n replaces any dotted result from above.
                if (input.IsNumeric())
                {
                    _input = (Convert.ToInt32(input) + calculatedIntegerValue).ToString();
                }

                return _input;
            }
        }

        /// <summary>
        /// Builds one output per '\n'-separated input line, each starting from the full format. The
        /// comma-separated fields replace the tokens from KeyParser in order. A token containing :u
        /// upper-cases its field, :l lower-cases it and :c capitalizes it; the checks are
        /// case-insensitive and later ones win. With tokens {0:u} and {1:c}, the line "ab, cD"
        /// fills them with "AB" and "Cd".
        /// </summary>
        private string CalculateCurly(string format, string input)
        {
            string _input = format;

            if (!String.IsNullOrEmpty(input))
            {
                string[] inStrings = input.Split('\n');
                StringBuilder inSb = new StringBuilder();

                foreach (string s in inStrings)
                {
                    string forthisLine = format;

                    if (!String.IsNullOrEmpty(s))
                    {

                        string[] commaSplits = s.Split(',');

                        List<string> formatBraces = StringConfigExtensions.KeyParser(format, "{", "}");

                        int idx = 0;

                        foreach (string c in commaSplits)
                        {
                            // Fields beyond the number of tokens are dropped, and tokens left
                            // without a field stay in the line as written.
                            if (idx >= formatBraces.Count) break;

                            string input4this = c
                                                .Trim();

                            string formatter = formatBraces[idx].ToLower();

                            if (formatter.Contains(":u")) input4this = c.Trim().ToUpper();
                            if (formatter.Contains(":l")) input4this = c.Trim().ToLower();
                            // The length guard is needed because Substring(0, 1) throws on an
                            // empty field.
                            if (formatter.Contains(":c") && c.Trim().Length > 0)
                            {
                                input4this = c
                                            .Trim()
                                            .Substring(0, 1).ToUpper()
                                            + c.Trim().Substring(1, c.Trim().Length - 1).ToLower();
                            }

                            // replace
                            forthisLine = forthisLine.Replace(formatBraces[idx], input4this);
                            idx++;
                        }
                    }

                    // Lines are appended with no separator, so the outputs run together, and an
                    // empty input line adds the unfilled format.
                    inSb.Append(forthisLine);
                }

                _input = inSb.ToString();

            }

            return _input;
        }

        /// <summary>
        /// These backing fields are reset at the start of each getter, so they carry nothing from
        /// one read to the next.
        /// </summary>
        private string _UserValue;
        private string _UniqueKey;
        private string _CalculatedValue;
    }

    /// <summary>
    /// Saved set of key entries for one file, keyed by a Guid and linked through MopId.
    /// </summary>
    public class KeySaveModel
    {
        [Key]
        public Guid Id { get; set; }

        public Guid MopId { get; set; }

        public String FileName { get; set; }

        public List<KeyDataModel> KeyData { get; set; }
    }
}
