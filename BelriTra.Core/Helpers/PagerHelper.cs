/*
 * Renders pagination as an unordered list for MVC views. Each overload takes the labels from
 * Html.ListViewPager and turns them into list items: '..' as inactive text, the current page as
 * active text, and Previous, Next and other page numbers as links built by passing urlTemplate
 * through String.Format. The template therefore takes the page number at {0}, and any literal
 * brace in it must be doubled. The second and third overloads add data-ajax attributes so that an
 * unobtrusive Ajax script replaces the element with the given id. The third works from raw counts
 * instead of an IPagedList. Nothing is written when there is at most one page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;

namespace BelriTra.Core.Helpers
{
    public static class PagerHelper
    {
        public static MvcHtmlString Pager(this HtmlHelper helper,
                                                    IPagedList pagedList,
                                                    string urlTemplate)
        {
            StringBuilder sb = new StringBuilder();
            int TotalCount = pagedList.TotalCount;
            int PageSize = pagedList.PageSize;
            // PageIndex is 0-based, but ListViewPager and the rendered labels use 1-based numbers.
            int CurrentPage = pagedList.PageIndex + 1;

            if (pagedList.TotalPages > 1)
            {
                // The loop expects each label to be '..', 'Previous', 'Next' or a page number; any
                // other label falls into the last branch and is rendered as a link.
                List<string> ListView = BelriTra.Core.Util.Html.ListViewPager(TotalCount, CurrentPage, PageSize, true);

                sb.Append("<ul class='pagination-je'>");
                foreach (string s in ListView)
                {
                    if (s == "..")
                    {
                        sb.AppendFormat("<li class='inactive'>{0}</li>", s);
                    }
                    else if (s == "Previous")
                    {
                        // The template is concatenated into the format string, so {0} in it
                        // receives PreviousPage and {1} becomes the text 'Previous'. For example,
                        // template '/list?page={0}' on page 3 gives href '/list?page=2'.
                        sb.AppendFormat("<li><a href='" + urlTemplate + "'>{1}</a></li>", pagedList.PreviousPage, s);
                    }
                    else if (s == "Next")
                    {
                        // On the last page NextPage equals TotalPages, so Next then links to the
                        // current page.
                        sb.AppendFormat("<li><a href='" + urlTemplate + "'>{1}</a></li>", pagedList.NextPage, s);
                    }
                    else
                    {
                        // Labels are compared as text, so the current page is recognised by its
                        // decimal string.
                        if (s == CurrentPage.ToString())
                        {
                            sb.AppendFormat("<li class='active'>{0}</li>", s);
                        }
                        else
                        {
                            // Here {0} supplies both the page number in the href and the link
                            // text.
                            sb.AppendFormat("<li><a href='" + urlTemplate + "'>{0}</a></li>", s);
                        }
                    }
                }
                sb.Append("</ul><br /><br />");
            }




            return MvcHtmlString.Create(sb.ToString());
        }

        public static MvcHtmlString Pager(this HtmlHelper helper,
                                          IPagedList pagedList,
                                          string urlTemplate,
                                          string targetElement)
        {
            StringBuilder sb = new StringBuilder();
            int TotalCount = pagedList.TotalCount;
            int PageSize = pagedList.PageSize;
            int CurrentPage = pagedList.PageIndex + 1;

            if (pagedList.TotalPages > 1)
            {
                List<string> ListView = BelriTra.Core.Util.Html.ListViewPager(TotalCount, CurrentPage, PageSize, true);

                sb.Append("<ul class='pagination-je'>");
                foreach (string s in ListView)
                {
                    if (s == "..")
                    {
                        sb.AppendFormat("<li class='inactive'>{0}</li>", s);
                    }
                    else if (s == "Previous")
                    {
                        // Argument {2} is the target element id, prefixed with # to form the
                        // selector in data-ajax-update.
                        sb.AppendFormat("<li><a data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{2}' href='" + urlTemplate + "'>{1}</a></li>", pagedList.PreviousPage, s, targetElement);                        
                    }
                    else if (s == "Next")
                    { 
                        sb.AppendFormat("<li><a data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{2}' href='" + urlTemplate + "'>{1}</a></li>", pagedList.NextPage, s, targetElement); 
                    }
                    else
                    {
                        if (s == CurrentPage.ToString())
                        {
                            sb.AppendFormat("<li class='active'>{0}</li>", s);
                        }
                        else
                        {                            
                            // In this branch the target id is {1}, not {2}, because only the label
                            // and the id are passed.
                            sb.AppendFormat("<li><a  data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{1}' href='" + urlTemplate + "'>{0}</a></li>", s, targetElement);
                        }
                    }
                }
                sb.Append("</ul><br /><br />");
            }

            return MvcHtmlString.Create(sb.ToString());
        }

        public static MvcHtmlString Pager(this HtmlHelper helper,
                                          bool isNonPaged,
                                          int totalCount,
                                          int pageSize,
                                          int pageIndex,
                                          string urlTemplate,
                                          string targetElement)
        {
            StringBuilder sb = new StringBuilder();
            int TotalCount = totalCount;
            int PageSize = pageSize;
            int CurrentPage = pageIndex + 1;
            // Uses the same rule as PagedList.PreviousPage with a 0-based pageIndex: the 1-based
            // previous page, or 1 on the first page.
            int Previous = (pageIndex > 0 ? pageIndex : 1);
            // Rounds up: 45 items at 20 per page give 3 pages, and a pageSize of 0 throws
            // DivideByZeroException.
            int TotalPages = (int)System.Math.Ceiling((decimal)totalCount / pageSize);
            // CurrentPage is 1-based, so page 2 of 3 gives Next 3, while page 3 of 3 keeps Next at
            // 3.
            int Next = (CurrentPage < TotalPages ? CurrentPage + 1 : TotalPages);

            if (TotalPages > 1)
            {
                List<string> ListView = BelriTra.Core.Util.Html.ListViewPager(TotalCount, CurrentPage, PageSize, true);

                sb.Append("<ul class='pagination-je'>");
                foreach (string s in ListView)
                {
                    if (s == "..")
                    {
                        sb.AppendFormat("<li class='inactive'>{0}</li>", s);
                    }
                    else if (s == "Previous")
                    {
                        sb.AppendFormat("<li><a data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{2}' href='" + urlTemplate + "'>{1}</a></li>", Previous, s, targetElement);
                    }
                    else if (s == "Next")
                    {
                        sb.AppendFormat("<li><a data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{2}' href='" + urlTemplate + "'>{1}</a></li>", Next, s, targetElement);
                    }
                    else
                    {
                        if (s == CurrentPage.ToString())
                        {
                            sb.AppendFormat("<li class='active'>{0}</li>", s);
                        }
                        else
                        {
                            sb.AppendFormat("<li><a  data-ajax='true' data-ajax-mode='replace' data-ajax-update='#{1}' href='" + urlTemplate + "'>{0}</a></li>", s, targetElement);
                        }
                    }
                }
                sb.Append("</ul><br /><br />");
            }

            return MvcHtmlString.Create(sb.ToString());
        }     

    }
}
