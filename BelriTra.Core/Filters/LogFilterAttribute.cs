/*
 * Action filter that ends the response when DosKiller rejects a revisit. It redirects to the forms
 * login page when a new session starts while the browser still sends a session cookie, and logs
 * each executed action to a daily JSON text file under App_Data. Both the access log and the DoS
 * log go through Logger, which resolves the client's host name and uses the ASP.NET cache to log a
 * crawler host only once per hour.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.Security;
using BelriTra.Core.Helpers;

namespace BelriTra.Core.Filters
{
    public class LogFilterAttribute : ActionFilterAttribute, IActionFilter
    {
        /// <summary>
        /// Recomputed on every access, so the folder always follows the current year: the base
        /// directory plus App_Data\DataStore\Logging\&lt;year&gt;\.
        /// </summary>
        string logPath => AppDomain.CurrentDomain.BaseDirectory +
        String.Format(@"App_Data\DataStore\Logging\{0}\", DateTime.Now.Year);

        void IActionFilter.OnActionExecuted(ActionExecutedContext filterContext)
        {
            string path = logPath + String.Format(@"Access\log_{0:yyyyMMdd}.txt", DateTime.Now);
            Logger(path);
        }

        void IActionFilter.OnActionExecuting(ActionExecutingContext filterContext)
        {
            var ctx = HttpContext.Current;

            // A rejected revisit is logged to the Dos folder and the response is ended; in classic
            // ASP.NET Response.End aborts the request thread, so the session check below is not
            // reached.
            if (!DosKiller.IsValid(DosKiller.ActionTypeEnum.ReVisit))
            {

                string path = logPath + String.Format(@"Dos\dos_{0:yyyyMMdd}.txt", DateTime.Now);
                Logger(path);

                ctx.Response.End();
            }

            if (ctx.Session != null)
            {
                // A new session while the request still carries an ASP.NET_SessionId cookie is
                // treated as an expired session, and the user is sent to the login page.
                if (ctx.Session.IsNewSession)
                {
                    string cookie = ctx.Request.Headers["Cookie"];
                    if ((null != cookie) && (cookie.IndexOf("ASP.NET_SessionId") >= 0))
                    {
                        // path and query without the domain
                        string path = filterContext.HttpContext.Request.Url.PathAndQuery;
                        // The current path is URL-encoded into ReturnUrl, so /orders?id=5 becomes
                        // ?ReturnUrl=%2forders%3fid%3d5.
                        string querystring = String.Format("?ReturnUrl={0}", HttpUtility.UrlEncode(path));

                        string redirectOnSessionEndUrl = FormsAuthentication.LoginUrl + querystring;

                        if (ctx.Request.IsAuthenticated)
                        {
                            // Signing out removes the forms ticket, so the login page does not see
                            // the old session's user as still authenticated.
                            FormsAuthentication.SignOut();
                        }
                        // redirect to login page
                        RedirectResult redirectOnSessionEndResult = new RedirectResult(redirectOnSessionEndUrl);

                        // Setting Result short-circuits the action, and the redirect is returned
                        // in place of the action's output.
                        filterContext.Result = redirectOnSessionEndResult;
                    }
                }
            }

            base.OnActionExecuting(filterContext);
        }

        private static void Logger(string file)
        {
            try
            {
                int killer = 0;
                var ctx = HttpContext.Current;

                // Reverse DNS lookup on the client address. A failure here, or anywhere else in
                // the method, is swallowed by the empty catch, so logging cannot break the
                // request.
                string hostname = System.Net.Dns.GetHostEntry(ctx.Request.UserHostAddress).HostName;


                killer = (int)(ctx.Cache[hostname] ?? 0);

                if (ctx.Request.Browser.Crawler)
                {
                    killer++;

                    // Cache.Add keeps an existing entry rather than replacing it, so the stored
                    // value stays at 1 for 60 minutes from the first crawler hit, while the local
                    // killer keeps rising.
                    ctx.Cache.Add(hostname, killer, null, DateTime.Now.AddMinutes(60),
                        Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                
                // On the first crawler hit the cache is empty, so killer goes 0 to 1 and the
                // request is logged. A second hit within the hour reads 1 and raises killer to 2,
                // so it is skipped. Non-crawler requests read at most the 1 stored here and are
                // logged.
                if (killer <= 1)
                {
                    LoggingModel logData = new LoggingModel(ctx.Request.Browser, ctx.Request);
                    JsonFileHelper.AppendToJsonStringFile(file, logData);
                }
            }

            catch { }
        }
    }
}
