/*
 * Model wrapping a string-to-string dictionary of arbitrary key/value pairs.
 */
using System.Collections.Generic;

namespace BelriTra.Core.Inet
{
    public class KeyBagModel
    {
        public Dictionary<string, string> Bag { get; set; }
        
    }
}
