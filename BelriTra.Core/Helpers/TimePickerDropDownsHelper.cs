/*
 * Extension on HtmlHelper that renders hour, minute and second select lists in a two-row table,
 * with labels above and dropdowns below. Each list opens with a placeholder option of value 0,
 * followed by 1 to 12 for hours and 1 to 59 for minutes and seconds. The option matching the
 * parsed string value is marked selected.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Web.Mvc;
using BelriTra.Core.Util;

namespace BelriTra.Core.Helpers
{
    public static class TimePickerDropDownsHelper
    {
        public static MvcHtmlString DatePickerDropDowns(this HtmlHelper html,
            string hourName = "Hour", string minName = "Min", string secName = "Sec",
            string sHour = "00", string sMin = "00", string sSec = "00")
        {
            TagBuilder hour = new TagBuilder("select");
            TagBuilder min = new TagBuilder("select");
            TagBuilder sec = new TagBuilder("select");

            int? valHr = null;
            int? valMi = null;
            int? valSe = null;

            // An empty string leaves the value null, so no option is preselected, and a
            // non-numeric string makes Convert.ToInt32 throw. The default "00" parses to 0, which
            // no loop option matches, so the placeholder shows.
            if (!string.IsNullOrEmpty(sHour)) valHr = Convert.ToInt32(sHour);
            if (!string.IsNullOrEmpty(sMin)) valMi = Convert.ToInt32(sMin);
            if (!string.IsNullOrEmpty(sSec)) valSe = Convert.ToInt32(sSec);

            hour.Attributes.Add("name", hourName);
            min.Attributes.Add("name", minName);
            sec.Attributes.Add("name", secName);

            StringBuilder hourBuilder = new StringBuilder();
            StringBuilder minBuild = new StringBuilder();
            StringBuilder secBuild = new StringBuilder();

            hourBuilder.AppendFormat("<option value='{0}'>{1}</option>", "0", "Hour");
            for (int i = 1; i <= 12; i++)
                hourBuilder.AppendFormat("<option value='{0}'{1}>{0}</option>", i, (valHr.HasValue && valHr.Value == i) ? " selected=\"selected\"" : null);

            minBuild.AppendFormat("<option value='{0}'>{1}</option>", "0", "Minute");
            for (int i = 1; i < 60; i++)
                minBuild.AppendFormat("<option value='{0}'{1}>{2}</option>", i, (valMi.HasValue && valMi.Value == i) ? " selected=\"selected\"" : null, i);

            secBuild.AppendFormat("<option value='{0}'>{1}</option>", "0", "Seconds");
            for (int i = 1; i < 60; i++)
                secBuild.AppendFormat("<option value='{0}'{1}>{2}</option>", i, (valSe.HasValue && valSe.Value == i) ? " selected=\"selected\"" : null, i);

            hour.InnerHtml = hourBuilder.ToString();
            min.InnerHtml = minBuild.ToString();
            sec.InnerHtml = secBuild.ToString();

            // The name arguments double as the label text in the first row. Each TagBuilder's
            // ToString renders the whole select element with its name attribute and options.
            string finalHtml = string.Format("<table class=\"borderless\"><tr><td>{0}</td><td>{1}</td><td>{2}</td></tr><tr><td>{3}</td><td>{4}</td><td>{5}</td></tr></table>",
                hourName, minName, secName,
                hour, min, sec
                );
            return MvcHtmlString.Create(finalHtml);

        }
    }
}
