/*
 * Renders an HTML select element of countries for MVC views. Each public overload passes null for
 * the options it lacks and calls BuildDropdown, which sets name and id to the element name and
 * adds class and data attributes only when given. It then marks as selected each option whose code
 * matches the default value, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;

using BelriTra.Core.GlobalData;

namespace BelriTra.Core.Helpers
{
    public static class DropDownGetCountryHelper
    {
        /// <summary>
        /// Build full list of the available countries input drop-down
        /// </summary>
        public static MvcHtmlString DropDownGetCountry(this HtmlHelper html, List<Country> countries, string element = ("Country"), string defaultValue = ("ca"), string css = null, string dataUrl = null, string dataDest = null)
        {
            return BuildDropdown(countries, element, defaultValue, css, dataUrl, dataDest);
        }

        public static MvcHtmlString DropDownGetCountry(this HtmlHelper html, List<Country> countries, string element = ("Country"), string defaultValue = ("ca"), string css = null)
        {
            return BuildDropdown(countries, element, defaultValue, css, null, null);
        }

        public static MvcHtmlString DropDownGetCountry(this HtmlHelper html, List<Country> countries, string element = ("Country"), string defaultValue = ("ca"))
        {
            return BuildDropdown(countries, element, defaultValue, null, null, null);
        }
        /// <summary>
        /// BuildDropdown
        /// </summary>
        private static MvcHtmlString BuildDropdown(List<Country> countries, string element = ("Country"), string defaultValue = ("ca"), string css = null, string dataUrl = null, string dataDest = null)
        {
            // A null default would make the ToLower comparison below throw, so it falls back to
            // "ca", the same as when the argument is omitted.
            if (defaultValue == null)
            {
                defaultValue = "ca";
            }
            var select = new TagBuilder("select");
            var sb = new StringBuilder();
            select.Attributes.Add("name", element);
            select.Attributes.Add("id", element);
            if (!string.IsNullOrEmpty(css))
            {
                select.Attributes.Add("class", css);
            }
            // The data-destUrl and data-destElement attributes are only written into the markup
            // here; nothing in this helper reads them.
            if (!string.IsNullOrEmpty(dataUrl))
            {
                select.Attributes.Add("data-destUrl", dataUrl);
            }
            if (!string.IsNullOrEmpty(dataDest))
            {
                select.Attributes.Add("data-destElement", dataDest);
            }
            foreach (var item in countries)
            {
                // Example: with defaultValue "CA" and an item whose CtryCode is "ca", both
                // lowercase to "ca", so that option gets selected="selected"; for other items the
                // argument is null, which AppendFormat writes as nothing.
                sb.AppendFormat("<option value='{0}' {1}>{2}</option>", item.CtryCode, (item.CtryCode.ToLower() == defaultValue.ToLower()) ? " selected=\"selected\"" : null, item.Ctry);
            }

            select.InnerHtml = sb.ToString();
            // Returning MvcHtmlString makes the view write this markup as is instead of encoding
            // it again.
            return MvcHtmlString.Create(select.ToString());
        }
    }
}
