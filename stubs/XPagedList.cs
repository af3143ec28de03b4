// Stand-in for the X.PagedList package (not served here): the paged list the views bind to
// (IPagedList, IPagedList<T>, PagedList<T>, ToPagedList) with its paging computed for real.
using System.Collections;

namespace X.PagedList
{
    /// <summary>
    /// Only the four counts here; the package's interface also has HasPreviousPage, HasNextPage,
    /// IsFirstPage, IsLastPage and the first and last item numbers.
    /// </summary>
    public interface IPagedList
    {
        int PageNumber { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
        int PageCount { get; }
    }

    public interface IPagedList<out T> : IPagedList, IEnumerable<T>
    {
    }

    public class PagedList<T> : IPagedList<T>
    {
        private readonly List<T> _items;

        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            if (pageNumber < 1) throw new ArgumentOutOfRangeException(nameof(pageNumber));
            if (pageSize < 1) throw new ArgumentOutOfRangeException(nameof(pageSize));
            var all = superset as IQueryable<T> ?? (superset ?? Enumerable.Empty<T>()).AsQueryable();
            TotalItemCount = all.Count();
            PageNumber = pageNumber;
            PageSize = pageSize;
            PageCount = (TotalItemCount + pageSize - 1) / pageSize;
            _items = all.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public int PageNumber { get; }
        public int PageSize { get; }
        public int TotalItemCount { get; }
        public int PageCount { get; }
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
            => new PagedList<T>(superset, pageNumber, pageSize);
    }
}

namespace X.PagedList.Mvc.Core
{
    using System.Net;
    using System.Text;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Rendering;

    public static class HtmlHelperExtension
    {
        /// <summary>A list of links to the pages of <paramref name="list"/>, the current one marked active.</summary>
        public static IHtmlContent PagedListPager(this IHtmlHelper html, IPagedList list, Func<int, string> generatePageUrl)
        {
            var sb = new StringBuilder("<ul class=\"pagination\">");
            void Item(int page, string text, bool enabled, bool active = false)
            {
                sb.Append("<li class=\"page-item").Append(active ? " active" : "").Append(enabled ? "" : " disabled").Append("\">");
                if (enabled && !active)
                    sb.Append("<a class=\"page-link\" href=\"").Append(WebUtility.HtmlEncode(generatePageUrl(page))).Append("\">").Append(text).Append("</a>");
                else
                    sb.Append("<span class=\"page-link\">").Append(text).Append("</span>");
                sb.Append("</li>");
            }
            Item(list.PageNumber - 1, "&laquo;", list.PageNumber > 1);
            // Every page gets a link in this stub, however many there are; the package's default
            // pager shows at most ten page numbers.
            for (int page = 1; page <= list.PageCount; page++)
                Item(page, page.ToString(), true, page == list.PageNumber);
            Item(list.PageNumber + 1, "&raquo;", list.PageNumber < list.PageCount);
            return new HtmlString(sb.Append("</ul>").ToString());
        }
    }
}
