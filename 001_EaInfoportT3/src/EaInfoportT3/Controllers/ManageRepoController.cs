using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Named by the views only as the key of their localizer (IHtmlLocalizer&lt;ManageRepoController&gt;),
    /// and by the user screens for sorting and filtering their repository tables.
    /// </summary>
    public class ManageRepoController : Controller
    {
        private static string RepositoryField(Repository repository, string name) => name switch
        {
            "Name" => repository.Name,
            "Notes" => repository.Notes,
            _ => null
        };

        /// <summary>
        /// Sorts by Name or Notes (a null value as the empty string); any other column leaves the order.
        /// </summary>
        public static IList<Repository> RepositoryDataSort(CshtmlTableSetup InTableSetup, IList<Repository> InList, IHtmlLocalizer<ManageRepoController> localizer)
        {
            var name = InTableSetup.Sorting.Name;
            if (name != "Name" && name != "Notes")
            {
                return InList;
            }
            return InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                ? InList.OrderBy(x => RepositoryField(x, name) ?? string.Empty).ToList()
                : InList.OrderByDescending(x => RepositoryField(x, name) ?? string.Empty).ToList();
        }

        /// <summary>
        /// Filters by Name or Notes, case-insensitively, as the other tables filter.
        /// </summary>
        public static IList<Repository> RepositoryDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<Repository> InList, IHtmlLocalizer<ManageRepoController> localizer)
        {
            var key = InTableSetup.Key;
            if (key != "Name" && key != "Notes")
            {
                return InList;
            }
            var value = (InTableSetup.Value.Value ?? string.Empty).ToUpper();
            Func<Repository, string> field = x => (RepositoryField(x, key) ?? string.Empty).ToUpper();
            return InTableSetup.Value.Type switch
            {
                CshtmlTableFilteringType.equals => InList.Where(x => field(x).Equals(value)).ToList(),
                CshtmlTableFilteringType.not_equals => InList.Where(x => !field(x).Equals(value)).ToList(),
                CshtmlTableFilteringType.contains => InList.Where(x => field(x).Contains(value)).ToList(),
                CshtmlTableFilteringType.not_contains => InList.Where(x => !field(x).Contains(value)).ToList(),
                CshtmlTableFilteringType.starts_with => InList.Where(x => field(x).StartsWith(value)).ToList(),
                CshtmlTableFilteringType.ends_with => InList.Where(x => field(x).EndsWith(value)).ToList(),
                _ => InList
            };
        }
    }
}
