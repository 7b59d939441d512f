/*
 * Declares two paging contracts. IPagedList pages by a number and exposes a read-only total page
 * count. IPagedAlphaList pages by a character instead.
 */
namespace BelriTra.Core.Helpers
{
    public interface IPagedList
    {
        int TotalCount { get; set; }
        int PageIndex { get; set; }
        int PageSize { get; set; }
        bool IsPreviousPage { get; }
        bool IsNextPage { get; }
        int PreviousPage { get; }
        int NextPage { get; }
        int TotalPages { get; }

     
    }


    public interface IPagedAlphaList
    {
        int TotalCount { get; set; }
        /// <summary>
        /// Both the page index and its previous and next neighbours are chars, and unlike
        /// IPagedList there is no total page count.
        /// </summary>
        char PageIndex { get; set; }
        int PageSize { get; set; }
        bool IsPreviousPage { get; }
        bool IsNextPage { get; }
        char PreviousPage { get; }
        char NextPage { get; }
    }

}
