namespace EaInfoportT3.Models.Paging
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Resultatet af ToPagedResult og ToPagedResultAsync.
    /// Kan også oprettes direkte med en sekvens af elementer,
    /// et sideindeks og en sidestørrelse samt til slut en total itemCount for hele faggruppen.
    /// </summary>
    /// <typeparam name="T">Indholdstype</typeparam>
    public class PagedResult<T> : IPagedResult, IReadOnlyList<T>, X.PagedList.IPagedList<T>
    {
        /// <summary>
        /// Holds one page only, never the whole result set.
        /// </summary>
        private readonly IList<T> _items;

        /// <summary>
        /// Danner et resultat der repræsenterer en side med elementer for en bestemt faggruppe.
        /// </summary>
        /// <param name="pageItems">Liste (bør være meget kort)</param>
        /// <param name="pageNumber">1-baseret sideindex</param>
        /// <param name="pageSize">Sidestørrelse</param>
        /// <param name="totalItemCount">Totalt antal elementer på alle sider.</param>
        public PagedResult(IEnumerable<T> pageItems, int pageNumber, int pageSize, int totalItemCount)
        {
            // Each argument is checked so a page always has a valid number, size and non-negative
            // total.
            if (pageItems == null) throw new ArgumentNullException(nameof(pageItems));

            if (pageNumber < 1)
                throw new ArgumentOutOfRangeException(nameof(pageNumber), pageNumber, "Číslo stránky musí být alespoň 1.");

            if (pageSize < 1)
                throw new ArgumentOutOfRangeException(nameof(pageSize), pageSize, "Velikost stránky musí být alespoň 1.");

            if (totalItemCount < 0)
                throw new ArgumentOutOfRangeException(nameof(totalItemCount), totalItemCount, "Celkový počet položek nesmí být záporný.");

            // Reuses the list when given one, so later changes to that list show through this
            // result.
            _items = pageItems as IList<T> ?? pageItems.ToList();

            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
            // Rounds up, so 21 items at size 10 give 3 pages; zero items give 0 pages, not 1.
            PageCount = totalItemCount > 0 ? (int)Math.Ceiling(totalItemCount / (double)pageSize) : 0;
        }

        /// <summary>
        /// Cast succeeds for List&lt;T&gt; and arrays; another IList&lt;T&gt; that lacks
        /// IReadOnlyList&lt;T&gt; would throw here.
        /// </summary>
        public IReadOnlyList<T> Items => (IReadOnlyList<T>)_items;

        public int PageNumber { get; }
        public int PageSize { get; }
        public int TotalItemCount { get; }
        public int PageCount { get; }
        public bool HasPreviousPage => PageNumber > 1;
        public bool HasNextPage => PageNumber < PageCount;
        public bool IsFirstPage => PageNumber <= 1;
        /// <summary>
        /// With zero pages, page 1 counts as both first and last page.
        /// </summary>
        public bool IsLastPage => PageNumber >= PageCount;
        /// <summary>
        /// Page 3 at size 10 starts at item 21; an empty page reports 0.
        /// </summary>
        public int FirstItemOnPage => _items.Count > 0 ? ((PageNumber - 1) * PageSize) + 1 : 0;
        /// <summary>
        /// Uses the real count, so a short last page of 4 items on page 3 ends at 24.
        /// </summary>
        public int LastItemOnPage => _items.Count > 0 ? (PageNumber - 1) * PageSize + _items.Count : 0;
        public int Count => _items.Count;
        public T this[int index] => _items[index];
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
