/*
 * Holds one page of a list or query along with the counts needed for navigation. The constructors
 * take a 1-based page number and store it 0-based in PageIndex, while PreviousPage and NextPage
 * give 1-based numbers for links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelriTra.Core.Helpers
{
    public class PagedList<T> : List<T>, IPagedList
    {
        #region IPagedList Members
        public int TotalCount { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }

        /// <summary>
        /// Counts the whole source, then materialises all of it before skipping. For example, index
        /// 3 with pageSize 10 gives PageIndex 2 and items 21 to 30, and an index of 0 or less
        /// clamps to the first page.
        /// </summary>
        public PagedList(IQueryable<T> source, int index, int pageSize)
        {
            index--;
            if (index < 0) index = 0;
            TotalCount = source.Count();
            PageSize = pageSize;
            PageIndex = index;
            this.AddRange(source.ToList().Skip(index * pageSize).Take(pageSize));
        }
        public PagedList(List<T> source, int index, int pageSize)
        {
            index--;
            if (index < 0) index = 0;
            TotalCount = source.Count();
            PageSize = pageSize;
            PageIndex = index;
            this.AddRange(source.ToList().Skip(index * pageSize).Take(pageSize));
        }

        public bool IsPreviousPage
        {
            get
            {
                return (PageIndex > 0);
            }
        }

        public bool IsNextPage
        {
            get
            {
                return ((PageIndex + 1) * PageSize < TotalCount);
            }
        }
        public int PreviousPage
        {
            get
            {
                // On the first page this returns 1 rather than 0.
                return (PageIndex > 0 ? PageIndex : 1);
            }
        }
        public int NextPage
        {
            get
            {
                return (PageIndex + 1 < TotalPages ? PageIndex + 2 : TotalPages);
            }
        }
        public int TotalPages
        {
            get
            {
                // Rounds up, so 25 items at size 10 give 3 pages; a PageSize of zero throws
                // DivideByZeroException.
                return (int)Math.Ceiling((decimal)TotalCount / PageSize);
            }
        }
        #endregion
    }

}
