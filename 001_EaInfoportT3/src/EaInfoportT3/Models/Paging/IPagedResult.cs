namespace EaInfoportT3.Models.Paging
{
    /// <summary>
    /// Interface that bypass error with unknown type as TElement in PagedResult
    /// </summary>
    public interface IPagedResult
    {
        /// <summary>
        /// Page numbering base is set by the implementing class.
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// Gets the page size of this <see cref="T:PagedResult`1" />
        /// </summary>
        /// <value>The page size.</value>
        int PageSize { get; }

        /// <summary>
        /// Gets the total item count of this <see cref="T:PagedResult`1" />
        /// </summary>
        /// <value>The total item count.</value>
        int TotalItemCount { get; }

        /// <summary>
        /// Gets the total page count of this <see cref="T:PagedResult`1" />
        /// </summary>
        /// <value>The total page count.</value>
        int PageCount { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has previous page.
        /// </summary>
        /// <value><c>true</c> if this instance has previous page; otherwise, <c>false</c>.</value>
        bool HasPreviousPage { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has next page.
        /// </summary>
        /// <value><c>true</c> if this instance has next page; otherwise, <c>false</c>.</value>
        bool HasNextPage { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is first page.
        /// </summary>
        /// <value><c>true</c> if this instance is first page; otherwise, <c>false</c>.</value>
        bool IsFirstPage { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is last page.
        /// </summary>
        /// <value><c>true</c> if this instance is last page; otherwise, <c>false</c>.</value>
        bool IsLastPage { get; }

        /// <summary>
        /// Gets the first item on this page.
        /// </summary>
        /// <value>The first item.</value>
        int FirstItemOnPage { get; }

        /// <summary>
        /// Gets the last item on this page.
        /// </summary>
        /// <value>The last item.</value>
        int LastItemOnPage { get; }
    }
}
