using System;
using System.Web;

namespace BelriTra.Core.WS
{
    public static class WebStringExtensions
    {
        /// <summary>
        /// The host of this request
        /// </summary>
        public static string GetDomain()
        {
            // Works only during an ASP.NET request, because HttpContext.Current is null outside
            // one.
            return HttpContext.Current.Request.Url.Host;
        }

        /// <summary>
        /// The host of the URL
        /// </summary>
        public static string DomainLocation(this string url)
        {
            // The Uri constructor throws for a relative or malformed URL, so url must be absolute.
            return new Uri(url).Host;
        }
    }
}
