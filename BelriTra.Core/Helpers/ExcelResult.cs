/*
 * MVC result that sends XMLStream as the whole response body. FileName and XMLStream must be set
 * before MVC executes the result.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Core.Helpers
{
    /// <summary>
    /// Writes the XML stream to the response as an Excel file attachment.
    /// </summary>
    public class ExcelResult : ActionResult
    {
        public string XMLStream { get; set; }
        public string FileName { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            // Buffering followed by Clear discards any output already buffered, so only this body
            // is sent.
            context.HttpContext.Response.Buffer = true;
            context.HttpContext.Response.Clear();
            context.HttpContext.Response.AddHeader("content-disposition",
                                                   "attachment; filename=\"" + FileName + "\"");
            context.HttpContext.Response.ContentType = "application/excel";
            context.HttpContext.Response.Write(XMLStream);

        }
    }
}
