/*
 * Extension methods that turn any object into JSON text and back with JavaScriptSerializer,
 * creating a new serializer on each call.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace BelriTra.Core.Extensions
{
    public static class JsonTextExtensions
    {
        public static string ToJsonString(this object obj)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(obj);
        }

        public static string ToJsonString(this object obj, int recursionDepth)
        {
            var serializer = new JavaScriptSerializer();
            // RecursionLimit caps how deeply nested the object graph may be, and Serialize throws
            // when the graph goes deeper.
            serializer.RecursionLimit = recursionDepth;
            return serializer.Serialize(obj);
        }

        /// <summary>
        /// The receiver must really be a string, because the cast throws InvalidCastException for
        /// any other type; FromJsonList below has the same rule.
        /// </summary>
        public static T FromJsonString<T>(this object obj)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<T>(((string)obj));
        }

        public static List<T> FromJsonList<T>(this object obj)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<List<T>>(((string)obj));
        }
    }
}
