using System;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Helpers;

namespace BelriTra.Core.Filters
{
    public class NewHandleErrorAttribute : HandleErrorAttribute
    {
        string logPath = AppDomain.CurrentDomain.BaseDirectory +
        String.Format(@"App_Data\DataStore\Logging\{0}\", DateTime.Now.Year);

        public override void OnException(ExceptionContext ctx)
        {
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
                    exModel.InnerException = ctx.Exception.InnerException.Message;
                }
                exModel.Source = ctx.Exception.Source;
                exModel.StackTrace = ctx.Exception.StackTrace;
                exModel.Data = ctx.Exception.Data.ToString();

                JsonFileHelper.AppendToJsonStringFile(path, exModel);

            }
            catch { }
        }
    }

}
