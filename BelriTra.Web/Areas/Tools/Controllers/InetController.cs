/*
 * Serves the Tools area's network utility pages and the JSON endpoints their scripts post to. All
 * address math is handed to the IPv4 and IPv6Address types in BelriTra.Core.Util.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Util;

namespace BelriTra.Web.Areas.Tools.Controllers
{
	public class InetController : Controller
	{
		public ActionResult Index()
		{
			return View();
		}

		public ActionResult Decryptor()
		{
			return View();
		}

		public ActionResult IPv4()
		{
			ViewBag.HostIP = Request.UserHostAddress;
			return View();
		}

		public ActionResult IPconverter()
		{
			ViewBag.HostIP = Request.UserHostAddress;
			// Reuses the IPv4 view, so both URLs render the same page with the caller's address
			// filled in.
			return View("IPv4");
		}

		public ActionResult pvToolsIndex()
		{
			return PartialView();
		}

		public ActionResult IPv6()
		{
			var model = new IPv6Address();
			return View(model);
		}

		[HttpPost]
		public ActionResult IPv6(string ipAddress)
		{
			var model = new IPv6Address();
			model = IPv6Address.Get(ipAddress);
			ViewBag.Error = "Please enter a valid IPv6 Address!";
			return View(model);
		}

		[HttpPost]
		public JsonResult pvGetIPDetails(string id, string ipMask, string callback)
		{
			// Only POST reaches these JSON actions, which fits Json's default refusal of GET
			// requests.
			var data = BelriTra.Core.Util.IPv4.GetIPNetwork(id, ipMask);
			return Json(data);
		}
		[HttpPost]
		public JsonResult pvGetIPSubnets(string id, string ipMask, string subnetMask, string callback)
		{
			BelriTra.Core.Util.IPv4.GetIPNetwork(id, ipMask);
			var data = BelriTra.Core.Util.IPv4.GetIPSubnets(id, ipMask, subnetMask);
			return Json(data);
		}
	}
}
