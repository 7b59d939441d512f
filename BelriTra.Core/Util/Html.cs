/*
 * Builds ordered lists of text labels for list-view pagers. One is a numbered page pager that
 * switches to a head, a sliding middle and a tail separated by '..' once there are more than ten
 * pages. The other is a letter pager. In both, "Previous"/"Prev" and "Next" can optionally bracket
 * the list.
 */
using System;
using System.Collections.Generic;

namespace BelriTra.Core.Util
{
    public class Html
    {

        /// <summary>
        /// Returns labels in display order. pageNo is clamped down to the page count but never
        /// raised, so zero or negative values fall through to the head-and-tail layout with five
        /// leading numbers.
        /// </summary>
        public static List<string> ListViewPager(int totalRows, int pageNo, int pageSize, bool isNextPrev)
        {
            int maxPages = 10;
            // Rounds up so a partial last page counts: 95 rows at 10 per page gives 10 pages. A
            // pageSize of zero makes the decimal division throw.
            int totalPages = (int)Math.Ceiling((decimal)totalRows / pageSize);
            int start = 1, grps = 0;
            int bgn = 0; int bnn = 0;
            var ls = new List<string>();
            if (pageNo > totalPages) pageNo = totalPages;

            if (isNextPrev)
            {
                ls.Add("Previous");
            }

            if (totalPages < 1)
            {
                // do nothing
            }
            else
            {
                if (totalPages <= maxPages)
                {
                    //  display full list
                    for (int i = start; i <= totalPages; i++)
                    {
                        ls.Add(i.ToString());
                    }
                }
                else
                {
                    // watch for front
                    if (pageNo < (maxPages - 2) && pageNo > 0)
                    {
                        bgn = 8;
                    }
                    else
                    {
                        bgn = 5;
                    }
                    // Worked example with 20 pages. Page 12 slides and gives 1-5 .. 11 12 13 .. 18
                    // 19 20. Page 17 or later goes to the next branch and gives 1-5 .. 15-20. Page
                    // 3 reaches the last branch and gives 1-8 .. 18 19 20.
                    if (pageNo >= (maxPages - 2) && pageNo < (totalPages - 3))
                    {
                        // middle numbers slides;
                        start = pageNo - 1;
                        grps = pageNo + 1;
                        bnn = totalPages - 2;
                    }
                    else if (pageNo >= (maxPages - 2) && pageNo > (totalPages - 4))
                    {
                        // Show last numbers
                        start = (totalPages - 5);
                        grps = totalPages;
                        bnn = 0;
                    }
                    else
                    {
                        // always show at least 3
                        start = totalPages - 2;
                        grps = totalPages;
                        bnn = 0;
                    }
                    for (int i = 1; i <= bgn; i++)
                    {
                        ls.Add(i.ToString());
                    }
                    ls.Add("..");
                    for (int i = start; i <= grps; i++)
                    {
                        ls.Add(i.ToString());
                    }
                    // bnn is non-zero only in the sliding case, so only that case adds a second
                    // '..' and the last three pages.
                    if (bnn > 0)
                    {
                        ls.Add("..");
                        for (int i = bnn; i <= totalPages; i++)
                        {
                            ls.Add(i.ToString());
                        }
                    }
                }
            }
            if (isNextPrev)
            {
                ls.Add("Next");
            }

            return ls;
        }
        /// <summary>
        /// Emits "All" followed by the characters for codes 65 to 90, A to Z. The optional leading
        /// label here is "Prev", not the "Previous" used by the page pager.
        /// </summary>
        public static List<string> ListAlphaViewPager(bool isNextPrev)
        {
            var ls = new List<string>();
            if (isNextPrev)
            {
                ls.Add("Prev");
            }
            ls.Add("All");
            for (int i = 65; i <= 90; i++)
            {
                ls.Add(Convert.ToChar(i).ToString());
            }
            if (isNextPrev)
            {
                ls.Add("Next");
            }
            return ls;
        }
    }
}
