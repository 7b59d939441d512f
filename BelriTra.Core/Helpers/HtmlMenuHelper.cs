/*
 * Renders a flat list of menu entries as nested HTML unordered lists for MVC views. The
 * HtmlMenuBuilder extensions return an empty string for null or empty input; otherwise they start
 * BuildMenuItems at the root level with a null parent id. BuildMenuItems takes the children of one
 * parent from MenuListHelper, sorted by SortOrder then Text, and recurses into each item that has
 * children, nesting a "submenu" list inside its li. UrlBuilder makes each href, either from the
 * item's route parts or from its Url.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using BelriTra.Core.Extensions;
using BelriTra.Core.Interfaces;

namespace BelriTra.Core.Helpers
{
    public static class HtmlMenuHelper
    {
        /// <summary>
        /// Build the Links from the list
        /// </summary>
        public static MvcHtmlString HtmlMenuBuilder(this HtmlHelper helper, IEnumerable<IMenu> menuList)
        {
            // Count() walks the whole sequence, and a null or empty list gives an empty string
            // rather than an empty ul.
            if (menuList == null || menuList.Count() == 0)
                return MvcHtmlString.Empty;

            // A null parent id selects the root items, whose ParentId is null.
            return MvcHtmlString.Create(BuildMenuItems(menuList, null, null));
        }

        public static MvcHtmlString HtmlMenuBuilder(this HtmlHelper helper, IEnumerable<IMenu> menuList, string cssClass)
        {
            if (menuList == null || menuList.Count() == 0)
                return MvcHtmlString.Empty;

            // The css class goes only on the outer ul, while nested lists always get "submenu".
            return MvcHtmlString.Create(BuildMenuItems(menuList, null, cssClass));
        }

        public static MvcHtmlString HtmlMenuBuilder(this HtmlHelper helper, IEnumerable<IMenu> menuList, string screenName, string cssClass)
        {
            if (menuList == null || menuList.Count() == 0)
                return MvcHtmlString.Empty;

            // The screen name is passed down to every level, so all hrefs in the tree share the
            // same prefix.
            return MvcHtmlString.Create(BuildMenuItems(menuList, null, screenName, cssClass));
        }

        /// <summary>
        /// Renders every item at one level, in the given order, with class "menu". It does not
        /// filter by parent and does not nest.
        /// </summary>
        public static string BuildMenuItems(IEnumerable<IMenu> menuList)
        {
            var htmlText = new TagBuilder("ul");
            htmlText.AddCssClass("menu");

            foreach (var menuItem in menuList)
            {
                var newList = new TagBuilder("li");
                var link = new TagBuilder("a");
                link.MergeAttribute("href", UrlBuilder(menuItem));
                // SetInnerText HTML-encodes the menu text.
                link.SetInnerText(menuItem.Text);
                // target="_blank" is added only when IsNewWindow is true. Null or false leave the
                // link opening in the same window.
                if (menuItem.IsNewWindow.HasValue)
                {
                    if (menuItem.IsNewWindow.Value && menuItem.IsNewWindow.HasValue)
                        link.MergeAttribute("target", "_blank");
                }
                newList.InnerHtml = link.ToString();

                // Each li is turned into a string and appended, so items keep the order of the
                // list.
                htmlText.InnerHtml += newList;
            }
            return htmlText.ToString();
        }

        public static string BuildMenuItems(IEnumerable<IMenu> menuList, Guid? parentId, string cssClass)
        {
            var htmlText = new TagBuilder("ul");
            if (!String.IsNullOrEmpty(cssClass))
            {
                htmlText.AddCssClass(cssClass);
            }
            // The children of parentId are chosen here, and the root call passes null.
            var childMenuList = MenuListHelper.GetChildMenuList(menuList, parentId);
            foreach (var menuItem in childMenuList)
            {
                var newList = new TagBuilder("li");
                var link = new TagBuilder("a");
                link.MergeAttribute("href", UrlBuilder(menuItem));
                link.SetInnerText(menuItem.Text);
                if (menuItem.IsNewWindow.HasValue)
                {
                    if (menuItem.IsNewWindow.Value && menuItem.IsNewWindow.HasValue)
                        link.MergeAttribute("target", "_blank");
                }
                newList.InnerHtml = link.ToString();

                // Example: A has child B, and B has child C. The result is ul > li A > ul.submenu
                // > li B > ul.submenu > li C.
                if (MenuListHelper.SiteLinkHasChildren(menuList, menuItem.MenuId))
                {
                    newList.InnerHtml += BuildMenuItems(menuList, menuItem.MenuId, "submenu");
                }

                htmlText.InnerHtml += newList;
            }
            return htmlText.ToString();
        }

        /// <summary>
        /// Build the Links from the list
        /// </summary>
        public static string BuildMenuItems(IEnumerable<IMenu> menuList, Guid? parentId, string screenName, string cssClass)
        {
            var htmlText = new TagBuilder("ul");
            if (!String.IsNullOrEmpty(cssClass))
            {
                htmlText.AddCssClass(cssClass);
            }

            // A null list gives an empty ul that carries only the css class.
            if (menuList != null)
            {
                var childMenuList = MenuListHelper.GetChildMenuList(menuList, parentId);
                foreach (var menuItem in childMenuList)
                {
                    var newList = new TagBuilder("li");
                    var link = new TagBuilder("a");
                    link.MergeAttribute("href", UrlBuilder(menuItem, screenName));
                    link.SetInnerText(menuItem.Text);
                    if (menuItem.IsNewWindow.HasValue)
                    {
                        if (menuItem.IsNewWindow.Value && menuItem.IsNewWindow.HasValue)
                            link.MergeAttribute("target", "_blank");
                    }
                    newList.InnerHtml = link.ToString();

                    if (MenuListHelper.SiteLinkHasChildren(menuList, menuItem.MenuId))
                    {
                        newList.InnerHtml += BuildMenuItems(menuList, menuItem.MenuId, screenName, "submenu");
                    }

                    htmlText.InnerHtml += newList;
                }
            }
            return htmlText.ToString();
        }

        /// <summary>
        /// The route form is used only when ActionName is set. Example: Area "Admin", Controller
        /// "Home", Action "Index" gives "/Admin/Home/Index". With no action, Url is used. With
        /// neither, the href is empty.
        /// </summary>
        private static string UrlBuilder(IMenu menu)
        {
            var sb = new StringBuilder();

            if (!String.IsNullOrEmpty(menu.ActionName))
            {
                if (!string.IsNullOrEmpty(menu.AreaName))
                {
                    sb.Append("/");
                    sb.Append(menu.AreaName);
                }
                if (!String.IsNullOrEmpty(menu.ControllerName))
                {
                    sb.Append("/");
                    sb.Append(menu.ControllerName);
                }
                sb.Append("/");
                sb.Append(menu.ActionName);
            }
            else if (!String.IsNullOrEmpty(menu.Url))
            {
                sb.Append(menu.Url);
            }
            return sb.ToString();
        }


        /// <summary>
        /// A non-empty Url wins outright. Otherwise the segments are screen name, controller,
        /// action, area, then a slug of Text. Example: screen "site1", Controller "Page", Action
        /// "View" and Text "About Us" give "/site1/Page/View/" followed by ToSlug of the text.
        /// </summary>
        private static string UrlBuilder(IMenu menu, string screenName)
        {
            var sb = new StringBuilder();
            if (!String.IsNullOrEmpty(menu.Url))
            {
                sb.Append(menu.Url);
            }
            else
            {
                if (!String.IsNullOrEmpty(screenName))
                {
                    sb.Append("/" + screenName);
                }
                if (!String.IsNullOrEmpty(menu.ControllerName))
                {
                    sb.Append("/");
                    sb.Append(menu.ControllerName);
                }
                if (!String.IsNullOrEmpty(menu.ActionName))
                {
                    sb.Append("/" + menu.ActionName);
                }
                if (!String.IsNullOrEmpty(menu.AreaName))
                {
                    sb.Append("/");
                    sb.Append(menu.AreaName);
                }

                if (!string.IsNullOrEmpty(menu.Text))
                {
                    sb.Append("/");
                    sb.Append(menu.Text.ToSlug());
                }
            }
            return sb.ToString();
        }
    }

    public static class MenuListHelper
    {
        /// <summary>
        /// Null sorts before any Guid value in the ordering. So this returns null whenever a root
        /// item exists, and also for an empty or null list; otherwise it returns the smallest
        /// ParentId.
        /// </summary>
        public static Guid? GetTopLevelParentId(IEnumerable<IMenu> menuList)
        {
            if (menuList != null)
            {
                var orderedList = menuList.OrderBy(i => i.ParentId);
                return orderedList.Select(i => i.ParentId).FirstOrDefault();
            }
            return null;
        }

        public static bool SiteLinkHasChildren(IEnumerable<IMenu> menuList, Guid id)
        {
            // The lifted comparison never matches a null ParentId, so root items are never counted
            // as children.
            return menuList.Any(i => i.ParentId == id);
        }

        public static IEnumerable<IMenu> GetChildMenuList(IEnumerable<IMenu> menuList, Guid? parentIdForChildren)
        {
            if (menuList != null)
            {
                // With a null parentIdForChildren, == on Guid? matches the items whose ParentId is
                // null.
                var filteredList = from i in menuList where i.ParentId == parentIdForChildren select i;
                // Text breaks ties between items with equal SortOrder. A null list returns null
                // rather than an empty sequence.
                return filteredList.OrderBy(i => i.SortOrder).ThenBy(i => i.Text);
            }
            return null;
        }
    }
}
