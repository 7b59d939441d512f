/*
 * Builds a ScreenContext for a named screen inside the current HTTP request. It looks up the
 * screen's ScreenData through a cache keyed on the lower-cased name, falling back to the screen
 * repository. It then records whether the screen was found and, if not, whether a membership user
 * of that name exists. Finally it fills in viewer details from the request's authentication state.
 * HttpContext.Current must be non-null for any of this.
 */
using System;
using System.Linq;
using BelriTra.Core.Helpers;
using System.Web;
using BelriTra.Core.Screen;
using System.Web.Security;

namespace BelriTra.Core.Repository
{
    public static class ScreenHelper
    {
        public static ScreenContext GetScreenContext(string screenName)
        {
            var unit = new UnitOfWorkScreen();
            var unitAcct = new UnitOfWorkAccount();
            return GetScreenContext(screenName, unit, unitAcct);
        }

        public static ScreenContext GetScreenContext(string screenName, UnitOfWorkScreen unit, UnitOfWorkAccount unitAcct)
        {
            InMemoryCache cache = new InMemoryCache();

            HttpContextBase hcb = HttpContext.Current.Request.RequestContext.HttpContext;
            ScreenContext scx = new ScreenContext(hcb);
            scx.ScreenName = screenName;
            if (unit != null && !String.IsNullOrEmpty(screenName))
            {
                //Get the screendata

                ScreenData sd = cache.Get<ScreenData>(screenName.ToLower() + ".screendata",
                   delegate() { return GetScreenData(screenName, unit); });

                if (sd != null)
                {
                    scx.IsValid = true;
                    scx.ScreenData = sd;
                    scx.CountryCode = sd.CountryCode;
                    scx.UserId = sd.UserId;
                }
                else
                {
                    scx.IsValid = false;
                    // When no screen data is found but a membership user has this name, the
                    // context is flagged as a member not yet activated.
                    if (Membership.GetUser(screenName) != null)
                    {
                        scx.IsMemberNotActivated = true;
                    }
                }
            }
            else
            {
                scx.IsValid = false;
            }
            // Runs on every path, so viewer fields are always filled. For an authenticated viewer
            // it replaces the UserId taken from the screen data with the viewer's own id.
            scx = GetViewer(scx);
            return scx;
        }
        private static ScreenContext GetViewer(ScreenContext scx)
        {
            if (HttpContext.Current.Request.IsAuthenticated)
            {
                scx.ViewerUserName = HttpContext.Current.User.Identity.Name;
                scx.UserId = (Guid)Membership.GetUser(scx.ViewerUserName).ProviderUserKey;
                scx.LayoutName = "Style01";
            }
            else
	        {
                scx.ViewerUserName = "Anonymous";
	        }
            return scx;
        }

        private static ScreenData GetScreenData(string screenName, UnitOfWorkScreen unit)
        {
            // Both sides are lower-cased, so the match ignores case. SingleOrDefault throws if
            // more than one screen matches.
            var sd = unit.screenRepository.Get().SingleOrDefault(p => p.ScreenName.ToLower() == screenName.ToLower());
            if (sd != null)
            {
                return sd;
            }
            else
                return null;

        }
    }
}
