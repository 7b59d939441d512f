/*
 * HTML helper extensions that build checkbox lists by string concatenation, encoding each name,
 * value, class and label before it is written. JeCheckBoxList renders a table whose Parent header
 * appears only when some item has a Parent. CheckBoxList renders bare inputs separated by line
 * breaks inside a div. Every checkbox in one call shares the given name, so the posted form sends
 * the values of the checked boxes under that single name.
 */
namespace BelriTra.Core.Helpers.Elements
{
    using System;
    using System.ServiceModel.Description;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;

    public static class CheckBoxListCustom
    {
        /// <summary>
        /// Builds a table with one row per item; a null item list yields only the header row.
        /// </summary>
        public static MvcHtmlString JeCheckBoxList(this HtmlHelper helper, string name, string css, string pageGuid, IEnumerable<JeSelectListItem> items)
        {
            StringBuilder sb = new StringBuilder();
            // Stays empty unless at least one item has a Parent, and only then does the header
            // gain a Parent column.
            string ParentColumn = String.Empty;
            sb.Append("<table class=\"checkboxlist\" >");
            
            // $$PARENT$$ is a placeholder that is filled after the loop, because whether any item
            // has a Parent is known only once every row has been written.
            sb.Append("<tr><th>Selected</th><th>Tag</th>$$PARENT$$</tr>");
            
            if (items != null)
            {
                foreach (JeSelectListItem item in items)
                {
                    sb.Append("<tr>");
                    sb.Append("<td>");
                    sb.Append("<input type=\"checkbox\" name=\"");
                    sb.Append(helper.AttributeEncode(name));
                    sb.Append("\" value=\"");
                    sb.Append(helper.AttributeEncode(item.Value));
                    sb.Append("\"");
                    if (item.Selected)
                        sb.Append(" checked=\"checked\"");

                    sb.Append(" class=\"");
                    sb.Append(helper.AttributeEncode(css));
                    sb.Append("\"");

                    sb.Append(" data-pageguid=\"");
                    sb.Append(helper.AttributeEncode(pageGuid));
                    sb.Append("\"");

                    sb.Append(" />");
                    sb.Append("</td><td>");
                    sb.Append(helper.Encode(item.Text));
                    sb.Append("</td>");
                    // Items without a Parent get no third cell.
                    if (item.Parent != null)
                    {
                        sb.Append("<td>" + helper.Encode(item.Parent) + "</td>");
                        ParentColumn = "<th>Parent</th>";
                    }
                    sb.Append("</tr>");
                }
            }
            sb.Append("</table>");
            sb.Replace("$$PARENT$$",ParentColumn);
            
            return MvcHtmlString.Create(sb.ToString());
        }

        /// <summary>
        /// Returns a plain string rather than an MvcHtmlString. Unlike JeCheckBoxList, a null item
        /// list throws NullReferenceException because it is enumerated directly.
        /// </summary>
        public static string CheckBoxList(
        this HtmlHelper helper,
        string name,
        IEnumerable<SelectListItem> items)
        {
            var sb = new StringBuilder();

            sb.Append("<div class=\"checkboxList\">");

            foreach (SelectListItem item in items)
            {
                sb.Append("<input type=\"checkbox\" name=\"");
                sb.Append(helper.AttributeEncode(name));
                sb.Append("\" value=\"");
                sb.Append(helper.AttributeEncode(item.Value));
                sb.Append("\"");
                if (item.Selected)
                    sb.Append(" checked=\"checked\"");
                sb.Append(" />");
                sb.Append(helper.Encode(item.Text));
                sb.Append("<br />");
            }

            sb.Append("</div>");

            return sb.ToString();
        }


    }

    /// <summary>
    /// A SelectListItem-like item with an optional Parent label, which JeCheckBoxList shows in its
    /// own column.
    /// </summary>
    public class JeSelectListItem
    {
        public JeSelectListItem()
        {
        }
        public string Value { get; set; }
        public string Text { get; set; }
        public bool Selected { get; set; }
        public string Parent { get; set; }
    }
}
