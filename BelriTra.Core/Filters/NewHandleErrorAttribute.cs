/*
 * Extends MVC's HandleErrorAttribute. After the base handling it appends a JSON record to a daily
 * Error file under App_Data, holding the route's area, controller and action and the exception's
 * message, inner message, source, stack trace and Data entries. Any failure while logging is
 * swallowed.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Helpers;

namespace BelriTra.Core.Filters
{
    public class NewHandleErrorAttribute : HandleErrorAttribute
    {
        string logPath => AppDomain.CurrentDomain.BaseDirectory +
        String.Format(@"App_Data\DataStore\Logging\{0}\", DateTime.Now.Year);

        public override void OnException(ExceptionContext ctx)
        {
            // The base call runs first, so the standard error view handling has already been
            // applied if the logging below throws.
            base.OnException(ctx);

            try
            {
                var request = HttpContext.Current;
                string path = logPath + String.Format(@"Error\err_{0:yyyyMMdd}.txt", DateTime.Now);

                ExceptionModel exModel = new ExceptionModel(request.Request.Browser, request.Request);

                exModel.Area = (string)ctx.RouteData.Values["area"];
                exModel.Controller = (string)ctx.RouteData.Values["controller"];
                exModel.Action = (string)ctx.RouteData.Values["action"];

                if (ctx.Exception.InnerException != null)
                {
                    // Only the first inner exception's message is kept; deeper inner exceptions
                    // are not recorded.
                    exModel.InnerException = ctx.Exception.InnerException.Message;
                }
                exModel.Error = ctx.Exception.Message;
                exModel.Source = ctx.Exception.Source;
                exModel.StackTrace = ctx.Exception.StackTrace;
                // Data entries are flattened as key=value pairs, so { Id: 5, Mode: x } becomes
                // "Id=5, Mode=x".
                exModel.Data = string.Join(", ", ctx.Exception.Data.Cast<DictionaryEntry>().Select(p => p.Key + "=" + p.Value));

                JsonFileHelper.AppendToJsonStringFile(path, exModel);

            }
            catch { }
        }
    }

}
