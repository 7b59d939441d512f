/*
 * Holds small experiments for the Exp area: a Code 39 barcode form, a countdown page, and actions
 * that return raw HTML strings. The barcode POST does not draw anything itself. It builds a URL to
 * Display, and the browser's request for that URL makes Display produce the JPEG bytes.
 * TimeZoneList reads the zones registered on the server, so its output depends on the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Extensions;
using BelriTra.Core.Models;
using System.Collections.ObjectModel;
using BelriTra.Core.ECommerce;

namespace BelriTra.Web.Areas.Exp.Controllers
{
    public class CSharpController : Controller
    {
        //
        // GET: /Exp/CSharp/	
        public ActionResult Index()
        {
            string path = @"c:\dev";
            List<string> ret = path.GetDir();
            return View();
        }

        /// <summary>
        /// Starts the form with the barcode text shown under the bars.
        /// </summary>
        public ActionResult BarCode()
        {
            BarcodeModel model = new BarcodeModel();
            model.ShowBarcodeText = true;
            return View(model);
        }

        [HttpPost]
        public ActionResult BarCode(BarcodeModel model)
        {
            // The bool is written as lowercase true/false so it binds back to Display's showText.
            // The ShowText and Thickness keys reach Display's parameters because MVC binding
            // ignores case. Height is not sent, so it stays at 75.
            string showBarCodeText = model.ShowBarcodeText ? "true" : "false";
            model.BarcodeImageUrl = String.Format("/Exp/csharp/Display?id={0}&ShowText={1}&Thickness={2}", HttpUtility.UrlEncode(model.BarcodeText), showBarCodeText, model.BarcodeThickness);
            return View(model);
        }

        public FileResult Display(string id, bool showText = true, int thickness = 1, int height = 75)
        {

            Barcode39Helper barCodeGenerateHelper = new Barcode39Helper();
            barCodeGenerateHelper.BarCodeText = id;
            barCodeGenerateHelper.Height = height;
            barCodeGenerateHelper.ShowBarCodeText = showText;
            // Thickness 2 maps to Medium and 3 to Large. Any other value, including the default 1,
            // keeps the helper's own default weight.
            if (thickness == 2)
            {
                barCodeGenerateHelper.BarCodeWeight = BarCodeWeight.Medium;
            }
            else if (thickness == 3)
            {
                barCodeGenerateHelper.BarCodeWeight = BarCodeWeight.Large;
            }

            byte[] barCodeBytes = barCodeGenerateHelper.Generate();
            return File(barCodeBytes, "image/jpeg");
        }


        public ActionResult Countdown()
        {
            var model = new CountdownModel();
            // The countdown target is one minute after the request, in UTC.
            model.EventStartUtc = DateTime.UtcNow.AddMinutes(1);
            return View(model);
        }


        public string InsertChar()
        {
            string msg = "ABCDEFG";
            // A break follows each character, so ABCDEFG becomes A<br />B<br />…G<br />, with
            // seven breaks in all.
            msg = string.Join("<br />", msg.ToCharArray()) + "<br />";
            return msg;
        }



        public string TimeZoneList()
        {
            // Iterate the time zones and list their values.
            StringBuilder sb = new StringBuilder();
            ReadOnlyCollection<TimeZoneInfo> tzCollection;
            tzCollection = TimeZoneInfo.GetSystemTimeZones();

            foreach (TimeZoneInfo tz in tzCollection)
            {
                sb.AppendFormat("{0}-{1}<br />", tz.Id, tz.DisplayName);
            }

            string est = "Eastern Standard Time";
            // Throws TimeZoneNotFoundException if the host has no zone with this id. BaseUtcOffset
            // is the standard offset, so during daylight time it differs from the offset applied
            // to nowInET.
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(est);
            DateTime nowInET = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo);
            sb.Append("offset= " + timeZoneInfo.BaseUtcOffset.ToString());
            sb.Append("<br />local time = " + nowInET.ToString());
            return sb.ToString();
        }
    }
}
