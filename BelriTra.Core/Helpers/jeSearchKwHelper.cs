/*
 * Renders a keyword search box for MVC views. The extension builds a POST form that holds a title
 * span, a text input and a submit button, and it returns the form as one HTML string.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Util;

namespace BelriTra.Core.Helpers
{
    public static class jeSearchKwHelper
    {
        public static MvcHtmlString jeSearchKw(this HtmlHelper html, string action, string searchTitle, string searchButton)
        {
            string srch = String.Empty;

            // With no action, the helper returns an empty string, so the view renders nothing.
            if (!String.IsNullOrEmpty(action))
            {
                TagBuilder div = new TagBuilder("form");
                div.Attributes.Add("action", action);
                div.Attributes.Add("method", "post");
                div.Attributes.Add("class", "search-form-class");

                TagBuilder label = new TagBuilder("span");
                label.Attributes.Add("class", "search-title-class");
                // searchTitle goes in as markup rather than encoded text, so any tags in it are
                // rendered.
                label.InnerHtml = searchTitle;

                TagBuilder txtBox = new TagBuilder("input");
                txtBox.Attributes.Add("type", "text");
                txtBox.Attributes.Add("id", "search-text");
                // The server receives the typed text under this field name; the ids are fixed
                // strings, so every call emits the same ids.
                txtBox.Attributes.Add("name", "search-text-name");
                txtBox.Attributes.Add("class", "search-text-class");

                TagBuilder btn = new TagBuilder("input");
                btn.Attributes.Add("type", "submit");
                btn.Attributes.Add("id", "search-button");
                btn.Attributes.Add("name", "search-button-name");
                btn.Attributes.Add("value", searchButton);

                div.InnerHtml = label.ToString() +
                    txtBox.ToString() +
                    btn.ToString();

                srch = div.ToString();
            }
           
            return MvcHtmlString.Create(srch);
        }
    }
}
