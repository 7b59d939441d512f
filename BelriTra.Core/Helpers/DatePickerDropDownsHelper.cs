using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Text;
using BelriTra.Core.Util;

namespace BelriTra.Core.Helpers
{
    public static class DatePickerDropDownsHelper
    {


        /// <summary>
        /// Html helper that creates three selection drop down boxes
        /// to select a date from.  Usage from within a view:
        /// 
        /// <%=Html.DatePickerDropDowns()%>
        /// <%=Html.DatePickerDropDowns("day", "month", "year", beginYear, endYear, "defaultDay", "defaultMonth", "defaultYear")%>
        /// </summary>
        /// <param name="html">Implisit parameter, added automatically when invoked
        /// in a view</param>
        /// <param name="dayName">Name of the day drop down box</param>
        /// <param name="monthName">Name of the month drop down box</param>
        /// <param name="yearName">Name of the year drop down box</param>
        /// <param name="beginYear">First year in the drop-down box range</param>
        /// <param name="endYear">Last year in the drop-down box range</param>
        /// <param name="sDay">Day selected by default, when not null or ""</param>
        /// <param name="sMonth">Month selected by default, when not null or ""</param>
        /// <param name="sYear">Year selected by default, when not null or ""</param>
        /// <returns>An html string whith all necessary html option tags</returns>
        public static MvcHtmlString DatePickerDropDowns(this HtmlHelper html,
            string dayName = "day", string monthName = "month", string yearName = "year",
            int? beginYear = null, int? endYear = null, string sDay = null, string sMonth = null, string sYear = null)
        {
            TagBuilder daySelect = new TagBuilder("select");
            TagBuilder monthSelect = new TagBuilder("select");
            TagBuilder yearSelect = new TagBuilder("select");

            int? defaultDay = null;
            int? defaultMonth = null;
            int? defaultYear = null;
            // Convert.ToInt32 throws on non-numeric text. Null or "" leaves no option preselected.
            if (!String.IsNullOrEmpty(sDay)) defaultDay = Convert.ToInt32(sDay);
            if (!String.IsNullOrEmpty(sMonth)) defaultMonth = Convert.ToInt32(sMonth);
            if (!String.IsNullOrEmpty(sYear)) defaultYear = Convert.ToInt32(sYear);

            daySelect.Attributes.Add("name", dayName);
            monthSelect.Attributes.Add("name", monthName);
            yearSelect.Attributes.Add("name", yearName);

            StringBuilder dayOptions = new StringBuilder();
            StringBuilder monthOptions = new StringBuilder();
            StringBuilder yearOptions = new StringBuilder();

            // Each list starts with a value-0 placeholder, so an untouched box posts 0.
            dayOptions.AppendFormat("<option value='{0}'>{1}</option>", "0", "Day");
            // Every month gets days 1 to 31, so an impossible date such as day 31 of month 2 can
            // be posted.
            for (int i = 1; i <= 31; i++)
                dayOptions.AppendFormat("<option value='{0}'{1}>{0}</option>",
                    i, (defaultDay.HasValue && defaultDay.Value == i ? @" selected=""selected""" : null));

            monthOptions.AppendFormat("<option value='{0}'>{1}</option>", "0", "Month");
            for (int i = 1; i <= 12; i++)
                monthOptions.AppendFormat("<option value='{0}'{1}>{2}</option>",
                    i, (defaultMonth.HasValue && defaultMonth.Value == i ? @" selected=""selected""" : null),
                        DataCalc.ConvertMonthIntToString(i.ToString(), true));

            yearOptions.AppendFormat("<option value='{0}'>{1}</option>", "0", "Year__");
            // By default the range is the current UTC year minus 100 through the current year,
            // which gives 101 options. If beginYear is greater than endYear, only the placeholder
            // is rendered.
            if (beginYear == null) beginYear = DateTime.UtcNow.Year - 100;
            if (endYear == null) endYear = DateTime.UtcNow.Year;
            for (int i = beginYear.Value; i <= endYear.Value; i++)
                yearOptions.AppendFormat("<option value='{0}'{1}>{0}</option>",
                    i, (defaultYear.HasValue && defaultYear.Value == i ? @" selected=""selected""" : null));


            // Option markup is assigned raw as inner HTML, so it is not encoded again.
            daySelect.InnerHtml = dayOptions.ToString();
            monthSelect.InnerHtml = monthOptions.ToString();
            yearSelect.InnerHtml = yearOptions.ToString();

            // Two-row table with the labels above and the three selects below.
            string strReturn = String.Format(@"<table class=""borderless""><tr><td>{0}</td><td>{1}</td><td>{2}</td></tr><tr><td>{3}</td><td>{4}</td><td>{5}</td></tr></table>",
                new object[] { "Day", "Month", "Year", 
                daySelect.ToString(TagRenderMode.Normal), 
                monthSelect.ToString(TagRenderMode.Normal), 
                yearSelect.ToString(TagRenderMode.Normal)
            });

            return MvcHtmlString.Create(strReturn);
        }
    }
}
