using System;
using System.Web;

namespace BelriTra.Core.Screen
{
    /// <summary>
    /// What a request knows of the screen it shows and of its viewer
    /// </summary>
    public class ScreenContext
    {
        /// <summary>
        /// Built for the request in httpContext; nothing of it is kept, as contexts are cached across requests
        /// </summary>
        public ScreenContext(HttpContextBase httpContext)
        {
        }

        public string ScreenName { get; set; }

        public bool IsValid { get; set; }

        public bool IsMemberNotActivated { get; set; }

        public ScreenData ScreenData { get; set; }

        public string CountryCode { get; set; }

        /// <summary>
        /// Guid.Empty until set. The strings and ScreenData stay null until set.
        /// </summary>
        public Guid UserId { get; set; }

        public string ViewerUserName { get; set; }

        public string LayoutName { get; set; }
    }
}
