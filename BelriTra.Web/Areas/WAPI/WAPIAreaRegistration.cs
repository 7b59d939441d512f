/*
 * Registers the WAPI area with one conventional route, WAPI/{controller}/{action}/{id}, where
 * action defaults to Index and id may be left out.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.WAPI
{
	public class WAPIAreaRegistration : AreaRegistration
	{
		public override string AreaName
		{
			get
			{
				return "WAPI";
			}
		}

		public override void RegisterArea(AreaRegistrationContext context)
		{
			context.MapRoute("WAPI_default", "WAPI/{controller}/{action}/{id}", new { action = "Index", id = UrlParameter.Optional });
		}
	}
}
