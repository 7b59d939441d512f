/*
 * Parses template text that embeds variables written as [{ name : format }], or [( ... )], into
 * key strings and JSON-like pairs. KeyParser and KeyParserToJSONString scan the same way: they
 * find the next opening marker, then the next closing marker after it, cut out the key and
 * continue on the rest of the text. KeyParser returns sorted, distinct keys. KeyParserToJSONString
 * keeps document order and duplicates, and pairs each key with its {"name":"format"} form from
 * JSONizeKeyVal. ConvertKeyValueToKeyData turns those pairs into numbered KeyDataModel items, and
 * KeyEvaluator runs one key and a value through KeyDataModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BelriTra.Core.Extensions;

namespace BelriTra.Core.Inet
{
    public static class StringConfigExtensions
    {

        /// <summary>
        /// Returns null for null or empty input, and an empty list when no complete marker pair
        /// exists. With the defaults, on "a [{x}] b [{y:z}]" the start is 2 and the end is 5, so
        /// Substring(2, 5+2-2) gives "[{x}]". Scanning then resumes on " b [{y:z}]". The cut length
        /// uses startKey.Length for the closing marker too, so both markers must be the same
        /// length, as they are in every call here.
        /// </summary>
        public static List<string> KeyParser(this object obj, string startKey="[{",string endKey="}]")
        {
            if (obj == null) return null;
            // A non-string obj throws InvalidCastException here.
            var sourceStr = (string)obj;
            if (!string.IsNullOrEmpty(sourceStr))
            {
                List<string> list = new List<string>();

                var restOfStr = sourceStr;
                var startIndex = restOfStr.IndexOf(startKey);
                var endIndex = restOfStr.IndexOf(endKey, startIndex + 1);
                while (startIndex > -1)
                {
                    if (startIndex > -1 && endIndex > 0)
                    {
                        string keyValue = restOfStr.Substring(startIndex, endIndex + (startKey.Length)-(startIndex));
                        list.Add(keyValue);
                        restOfStr = restOfStr.Substring(endIndex + startKey.Length, restOfStr.Length - (endIndex + startKey.Length));
                        startIndex = restOfStr.IndexOf(startKey);
                        endIndex = restOfStr.IndexOf(endKey, startIndex + 1);
                    }
                    else
                    {
                       startIndex = -1;
                    }
                }
                // Keys come back in culture-sensitive string order with duplicates removed, not in
                // document order.
                return  list.OrderBy(p => p).Distinct().ToList();
            }
            return null;
        }

        /// <summary>
        /// The variables of the text: [{ ... }] when isCurly, else the older [( ... )]
        /// </summary>
        public static List<string> KeyParser(this object obj, bool isCurly)
        {
            return isCurly ? obj.KeyParser("[{", "}]") : obj.KeyParser("[(", ")]");
        }

        /// <summary>
        /// The variable's name: the request field that holds its value
        /// </summary>
        public static string GetKeyVariable(this string key)
        {
            // Needs a key of at least four characters with two marker characters at each end. "[{
            // amount : N2 }]" gives "amount", and a key with no colon gives its whole trimmed
            // inner text.
            return key.Substring(2, key.Length - 4).Split(':')[0].Trim();
        }

        /// <summary>
        /// The value as the key's format makes it, as KeyDataModel.CalculatedValue without its span
        /// </summary>
        public static string KeyEvaluator(this string key, string value)
        {
            var keyData = new KeyDataModel { CalculatedUserKeyValue = key.JSONizeKeyVal(), InputValue = value };
            string calculated = keyData.CalculatedValue;
            // A null or empty calculation falls back to the raw value. Otherwise only a span tag
            // at the very start and a closing span at the very end are removed, so inner markup
            // stays.
            return string.IsNullOrEmpty(calculated) ? value : Regex.Replace(calculated, "^<span[^>]*>|</span>$", string.Empty);
        }

        /// <summary>
        /// Same scan as KeyParser, but with fixed [{ }] markers and no sorting or de-duplication,
        /// so a variable used twice yields two pairs in the order they appear.
        /// </summary>
        public static List<KeyValueModel> KeyParserToJSONString(this object obj)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            if (obj == null) return null;

            var sourceStr = (string)obj;
            var startKey = "[{";
            var endKey = "}]";
            
            if (!string.IsNullOrEmpty(sourceStr))
            {
                List<KeyValueModel> list = new List<KeyValueModel>();

                var restOfStr = sourceStr;
                var startIndex = restOfStr.IndexOf(startKey) ;
                var endIndex = restOfStr.IndexOf(endKey, startIndex + 1) ;
                while (startIndex > -1)
                {
                    var pair = new KeyValueModel();
                    if (startIndex > -1 && endIndex > 0)
                    {
                        
                        // (endIndex + 2) - startIndex covers the key through its two-character
                        // closing marker; a start of 2 and an end of 5 give length 5.
                        var keyValue = restOfStr.Substring(startIndex, (endIndex + 2) - startIndex);

                        pair.Key = keyValue;
                        pair.Value = keyValue.JSONizeKeyVal();
                        
                        list.Add(pair);
                        restOfStr = restOfStr.Substring(endIndex+2, restOfStr.Length - (endIndex+2));
                        startIndex = restOfStr.IndexOf(startKey);
                        endIndex = restOfStr.IndexOf(endKey, startIndex + 1);
                    }
                    else
                    {
                        startIndex = -1;
                    }
                }
                
                return list;

            }
            return null;
        }

        /// <summary>
        /// Example: "[{ amount : {0:N2} }]" trims to "amount : {0:N2}". KeyParser with single
        /// braces finds "{0:N2}", and its colon becomes _;_. The split then yields "amount " and "
        /// {0_;_N2}", which are quoted and restored to {"amount":"{0:N2}"}. A key with no colon
        /// gives {"amount":""}, and text after a second top-level colon is dropped.
        /// </summary>
        public static string JSONizeKeyVal(this object obj)
        {
            if (obj == null) return null;
            var keyVal = (string)obj;
            keyVal = keyVal.Trim();
            String desiredKeyVal = keyVal.Substring(2,keyVal.Length-4).Trim();
            
            
            List<string> list =KeyParser(desiredKeyVal,"{","}") ?? new List<string>();
            foreach (var p in list)
            {
                // The placeholder hides colons inside brace groups from the split below; they are
                // turned back into colons after quoting.
                desiredKeyVal = desiredKeyVal.Replace(p, p.Replace(":", "_;_"));
            }
            string[] pairArray = desiredKeyVal.Split(new char[] { ':' });
            if (pairArray.Length == 1)
                desiredKeyVal = AddQoute(pairArray[0]) + ":\"\"";

            if (pairArray.Length > 1)
                desiredKeyVal = AddQoute(pairArray[0]) + ":" + AddQoute(pairArray[1]);
            desiredKeyVal="{" + desiredKeyVal.Replace("_;_",":") + "}";
            return desiredKeyVal;
        }

        /// <summary>
        /// Collapses each whitespace run to one space and trims, then adds a double quote at
        /// whichever end lacks one, so text already in quotes is not quoted twice. Blank input
        /// gives an empty quoted string.
        /// </summary>
        private static string AddQoute(string obj)
        {
            if (obj == null) return null;
            var jsonItem = obj;
            jsonItem = Regex.Replace(jsonItem, @"\s+", " ").TrimStart().TrimEnd();
            if (jsonItem.Length < 1) return "\"\"";

            if (jsonItem.Substring(0, 1) != "\"")
                jsonItem = "\"" + jsonItem;
            if (jsonItem.Substring(jsonItem.Length - 1, 1) != "\"")
                jsonItem = jsonItem + "\"";
            return jsonItem;
        }

        /// <summary>
        /// obj must be a List&lt;KeyValueModel&gt;, or the cast throws. Ids count from 1 in input
        /// order before sorting, so they record each pair's original position. The result is
        /// ordered by KeyDataModel.UniqueKey, and isUnique keeps one item per UniqueKey.
        /// </summary>
        public static List<KeyDataModel> ConvertKeyValueToKeyData(this object obj,bool isUnique=false)
        {
            if (obj == null) return null;

            var keyValue = (List<KeyValueModel>)obj;
            var list = new List<KeyDataModel>();
            if (keyValue == null)
                return null;

            int itemCounter=0;
            foreach (var p in keyValue)
            {
                var keyData = new KeyDataModel();
                keyData.UserKeyValue = p.Key;
                keyData.CalculatedUserKeyValue = p.Value;
                
                itemCounter++;
                keyData.Id = itemCounter;
                list.Add(keyData);
            }
            if (isUnique)
                return list.OrderBy(p => p.UniqueKey).DistinctBy(p => p.UniqueKey).ToList();
            else
                return list.OrderBy(p => p.UniqueKey).ToList();
        }
    }
}
