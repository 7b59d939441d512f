/*
 * Serves a stylesheet per screen under the action name site.css. The route id picks a screen
 * context through a cache, and that context's stored CSS is minified and returned. If the context
 * has no CSS, the bundled content\site.css file is read and minified instead.
 */
#region Using
using System;
using System.Web.Mvc;
using System.IO;

using BelriTra.Core.Account;
using BelriTra.Core.Repository;
using BelriTra.Core.Screen;
using BelriTra.Core.Helpers;
using BelriTra.Core.Extensions;

#endregion

namespace BelriTra.Web.Areas.Screen.Controllers
{
    public class ThemeController : Controller
    {
        private InMemoryCache cache = new InMemoryCache();

        public ActionResult Index()
        {
            return View();
        }

        [ActionName("site.css")]
        public ContentResult UserCss(string id = "application")
        {
            // This default survives only when no screen context is found; css is then "body{}",
            // which is not empty, so the file fallback is skipped.
            string css = "body{}";

            // The key lowercases the id ("Blue" becomes "blue.screen.ctx"), so ids that differ
            // only in case share one entry, but the loader still gets the id as given.
            ScreenContext scx = cache.Get<ScreenContext>(id.ToLower() + ".screen.ctx", () => ScreenHelper.GetScreenContext(id));

            if (scx != null)
            {
                css = scx.ScreenData == null ? null : scx.ScreenData.Css;

                if (!String.IsNullOrEmpty(css))
                {
                    // The replacement is case-sensitive and also changes "script" inside longer
                    // words.
                    css = css.Replace("script", "text");
                    css = css.Minify();
                }
            }
            
            if (String.IsNullOrEmpty(css))
            {
                // If reading the file throws, the exception is swallowed and css stays null or
                // empty, so the response body is empty.
                try
                {
                    string filePath = System.AppDomain.CurrentDomain.BaseDirectory + String.Format("content\\site.css");

                    css = System.IO.File.ReadAllText(filePath);

                    css = css.Minify();
                }
                catch
                { }
            }

            return Content(css, "text/css");
        }
    }
}
