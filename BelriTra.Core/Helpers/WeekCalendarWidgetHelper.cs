/*
 * Renders an MVC HTML snippet showing the week-of-year number for a date. The number comes from
 * the current culture's calendar, with weeks starting on Monday.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;

using BelriTra.Core.Screen;
using System.Globalization;

namespace BelriTra.Core.Helpers
{
    public static class DayCalendarWidgetHelper
    {
        public static MvcHtmlString DayCalendarWidget(this HtmlHelper helper, DateTime date)
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            // With FirstFullWeek, days before the year's first full Monday-started week belong to
            // the previous year's last week, so they get 52 or 53 rather than 1.
            int currentWeek = ci.Calendar.GetWeekOfYear(date,
                CalendarWeekRule.FirstFullWeek, DayOfWeek.Monday);

            var sb = new StringBuilder();
            sb.Append("<div class=\"week-calendar\">");
            sb.Append("    <div class=\"header\">");
            sb.Append("Week No");
            sb.Append("    </div>");
            sb.Append("    <div class=\"week\">");
            sb.Append(currentWeek);
            sb.Append("    </div>");
            sb.Append("</div>");
            // Create marks the markup as already encoded, so Razor outputs the divs instead of
            // escaping them.
            return MvcHtmlString.Create(sb.ToString());
        }


       
    }
}
