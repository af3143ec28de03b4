/*
 * Serves diagram pages and manages the diagram access keys of the signed-in user's repository.
 * Index shows a diagram image to anyone whose guid and key match a stored key. GetDiagram returns
 * a diagram URL as JSON to signed-in users whose role or package claims allow it. The two
 * GetDiagramAccessList actions list and delete keys. The listing passes the keys through
 * NewGetTableSetup, which merges the request's paging, sorting and search settings with the state
 * saved in TempData under the table name, applies the caller's sort and search delegates, and
 * stores the result in TempData and ViewBag.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Infoport.DiagramDetailKey;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Localization;
using System.Text.Json;
using EaInfoportT3.Extensions;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Every action needs a signed-in user unless it carries AllowAnonymous, as Index does.
    /// </summary>
    [Authorize]
    public class DiagramController : Controller
    {
        /// <summary>
        /// Supplies the access keys and diagram URLs, and deletes keys for the POST action.
        /// </summary>
        private readonly IDiagramDetailManager _diagramDetailManager;

        /// <summary>
        /// Resolves the signed-in user, whose RepositoryId scopes the lookups below, and checks the
        /// PublicKeys role.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        private readonly IAuthorizationService _authorizationService;

        private readonly IHtmlLocalizer<SharedResource> _sharedLocalizer;

        /// <summary>
        /// Both are used only by CanPublishKey, to find the diagram's node and its ancestors and to
        /// derive the package claims along that path.
        /// </summary>
        private readonly TreeManager _treeManager;
        private readonly InfoportManager _infoportManager;


        /// <summary>
        /// Description of constructor
        /// </summary>
        public DiagramController(
            IDiagramDetailManager diagramDetailManager,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            IAuthorizationService authorizationService,
            IHtmlLocalizer<SharedResource> sharedLocalizer,
            TreeManager treeManager, InfoportManager infoportManager)
        {
            _diagramDetailManager = diagramDetailManager;
            _userManager = userManager;
            _authorizationService = authorizationService;
            _sharedLocalizer = sharedLocalizer;
            _treeManager = treeManager;
            _infoportManager = infoportManager;

        }

        /// <summary>
        /// Gets the site for the chosen diagram.
        /// </summary>
        /// <param name="guid">Guid of the diagram</param>
        /// <param name="key">Origin of Url is used to secure that the url is the orginal url</param>
        /// <param name="repositoryId">The Repository the Guid belongs to, for an internal get, security</param>
        /// <returns> The view for the diagram, with the image of its access copy where the key shares it (to anyone, signed out too)</returns>
        [AllowAnonymous]
        public async Task<IActionResult> Index(string guid, string key, int repositoryId)
        {
            // The image is set only when a key is given and a single access entry of that
            // repository holds both this guid and this key. A wrong or missing key still renders
            // the view, just without ViewData["Image"].
            if (key != null && _diagramDetailManager.GetDiagramAcessList(repositoryId).Any(k => k.Guid == guid && k.Key == key))
                ViewData["Image"] = await _diagramDetailManager.GetDiagramDetailUrl(repositoryId, guid);
            return View();
        }

        /// <summary>
        /// Get target seen in src attribute of iframe
        /// The page for the diagram with guid is coded in quary string 
        /// <param name="guid"></param>
        /// </summary>
        public IActionResult GetDiagram(string guid)
        {
            // The user is read by blocking on the async call, and the same user supplies the
            // repository id used for the URL below.
            var user = _userManager.GetUserAsync(User).Result;
            // Members of PublicKeys skip the package check; every other user must pass
            // CanPublishKey for this guid.
            if (!_userManager.IsInRoleAsync(user, "PublicKeys").Result)
            {
                if (!CanPublishKey(guid))
                {
                    return InfoportController.ForbiddenView(this, InfoportController.View.Message, InfoportController.Access.Page);
                }
            }            
           
            // A null URL gets the same forbidden view as a failed permission check, so the
            // response does not show which of the two happened.
            var url = _diagramDetailManager.GetDiagramDetailUrl(user.RepositoryId, guid).Result;

            if (url is null)
            {
                return InfoportController.ForbiddenView(this, InfoportController.View.Message, InfoportController.Access.Page);
            }
            // The URL is sent back as a JSON value, not as a redirect.
            return Json(url);            
        }

        /// <summary>
        /// Looks up the node for guid in the user's repository, builds its ancestor path and asks
        /// InfoportManager for the package claims along that path. It returns false for an unknown
        /// guid. Otherwise it returns true only when neither the newPackage nor the security flag
        /// is set; the other five claims are not used.
        /// </summary>
        private bool CanPublishKey(string guid)
        {
            var user = _userManager.GetUserAsync(User).Result;
            var node = _treeManager.GetDetail(user.RepositoryId, guid);

            if (node is null)
            {
                return false;
            }

            var ancestors = _treeManager.PathNode(user.RepositoryId, node);
            // A package node counts as part of its own path, so it is appended after its
            // ancestors. Any other node is judged by its ancestors alone.
            if (node is RepoTreeBranchPackage)
            {
                ancestors.Add(node);
            }
            var (repo, security, selected, descendand, newPackage, move, security2) = _infoportManager.GetPackageClaims(ancestors, user, _treeManager);

            return !newPackage && !security;
        }



        /// <summary>
        /// Gets a all diagram detail keys for the user, listed with a paged system and sorting possibilities and seraching possibilities.
        /// </summary>
        public async Task<IActionResult> GetDiagramAccessList(TableSetupData tableSetupData, string message = "")
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                // authorize error
                return Unauthorized();
            }

            // Beyond sign-in, listing keys needs the RequireRepositoryTreeRole policy, and failing
            // it answers 401 rather than the forbidden view.
            var isGlobalAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole");
            if (!isGlobalAuthorized.Succeeded)
            {
                return Unauthorized();
            }

            // Newest keys come first; this order stays when no sort column is set or the sort type
            // is NO.
            var diagramAccessKeys = _diagramDetailManager.GetDiagramAcessList(user.RepositoryId).OrderByDescending(x => x.AuthorizeTimestamp).ToList();

            // Table has a set up with paging, sorting and searching
            const string tableName = "Repository_GetAccessKeysList";
            // The same name keys the saved state in TempData and in ViewBag.tableSetup.
            ViewData["TableSetupName"] = tableName;

            (TableSetup tableSetup, IList<DetailDiagramKey> pagedList) = this.NewGetTableSetup(tableName, diagramAccessKeys, tableSetupData, (inTableSetup, inList, tableName) =>
            {
                // Sort delegate. Guid and ArtefactName sort with null as an empty string. Type ASC
                // sorts ascending and any other type sorts descending. An unknown column leaves
                // the list as it is.
                return inTableSetup.Sorting.Name switch
                {
                    "Guid" => inList = inTableSetup.Sorting.Type == "ASC" ?
                                inList.OrderBy(x => x.Guid ?? "").ToList() :
                                inList.OrderByDescending(x => x.Guid ?? "").ToList(),
                    "ArtefactName" => inList = inTableSetup.Sorting.Type == "ASC" ?
                                inList.OrderBy(x => x.ArtefactName ?? "").ToList() :
                                inList.OrderByDescending(x => x.ArtefactName ?? "").ToList(),
                    "AuthorizeTimestamp" => inList = inTableSetup.Sorting.Type == "ASC" ?
                                inList.OrderBy(x => x.AuthorizeTimestamp).ToList() :
                                inList.OrderByDescending(x => x.AuthorizeTimestamp).ToList(),
                    _ => inList,
                };
            }, (inTableSetup, inList, tableName) =>
            {
                // Search delegate, called once for each saved column search. Matching ignores case
                // by upper-casing both sides, and null values or null search text count as empty.
                // Timestamps are compared as text in the localized DateTimeFormat. An unknown
                // column or type keeps every entry.
                return (inTableSetup.Key, inTableSetup.Value.Type) switch
                {
                    ("Guid", "equals") => inList = inList.Where(x => (x.Guid ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("Guid", "contains") => inList = inList.Where(x => (x.Guid ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("Guid", "starts_with") => inList = inList.Where(x => (x.Guid ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("Guid", "ends_with") => inList = inList.Where(x => (x.Guid ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),

                    ("ArtefactName", "equals") => inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("ArtefactName", "contains") => inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("ArtefactName", "starts_with") => inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("ArtefactName", "ends_with") => inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),

                    ("AuthorizeTimestamp", "equals") => inList = inList.Where(x => (x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value)).ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("AuthorizeTimestamp", "contains") => inList = inList.Where(x => (x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value)).ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("AuthorizeTimestamp", "starts_with") => inList = inList.Where(x => (x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value)).ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                    ("AuthorizeTimestamp", "ends_with") => inList = inList.Where(x => (x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value)).ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),

                    _ => inList,
                };
            });

            // pagedList holds every filtered and sorted key; ToPagedResult gets the clamped page
            // number and size from tableSetup.
            var viewModel = new DiagramAccessViewModel
            {
                DetailDiagramKeyList = pagedList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize)
            };
            // Holds SuccessRemove when the page is reached through the delete redirect, and an
            // empty string by default.
            ViewData["Message"] = message;
            return View(viewModel);
        }

        /// <summary>
        /// Deletes a dignram the user has an authorized url by number from the list; ids of keys of another repository are left
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> GetDiagramAccessList(int[] ids)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                // authorize error
                return Unauthorized();
            }

            var isGlobalAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole");
            if (!isGlobalAuthorized.Succeeded)
            {
                return Unauthorized();
            }
            // Only ids of keys in the user's repository are passed on. Ids of other repositories'
            // keys are dropped without an error, and if none match, DeleteDiagramAccess gets an
            // empty array.
            var repositoryKeyIds = _diagramDetailManager.GetDiagramAcessList(user.RepositoryId).Select(k => k.ID).ToList();
            await _diagramDetailManager.DeleteDiagramAccess(ids.Where(repositoryKeyIds.Contains).ToArray());

            // Redirecting to the GET action reloads the list with its saved paging, sorting and
            // search state, plus the removal message.
            return RedirectToAction("GetDiagramAccessList", new { message = "SuccessRemove" });
        }



        /// <summary>
        /// Applies a table's paging, sorting and searching to tableData. Returns the settings
        /// together with the filtered and sorted list, which is not yet cut to a page. State lasts
        /// between requests as JSON in TempData under tableName, so a request only needs to carry
        /// what changed. The caller supplies the column-specific sort and search logic through the
        /// two delegates.
        /// </summary>
        public (TableSetup TableSetup, IList<TKey> ListTableData) NewGetTableSetup<TKey>(string tableName, IList<TKey> tableData, TableSetupData tableSetupData, Func<TableSetup, IList<TKey>, string, IList<TKey>> filterSorting, Func<KeyValuePair<string, TableSearching>, IList<TKey>, string, IList<TKey>> filterSearching)
        {
            // Defaults used when no state is saved: page 1 with 10 rows.
            int tmpPageNumber = 1;
            int tmpPageSize = 10;
            TableSetup tableSetup = new();
            if (TempData.ContainsKey(tableName))
            {
                // Reading TempData marks the entry for removal at the end of the request. The
                // entry is written again at the end of this method so it lasts to the next
                // request.
                tableSetup = JsonSerializer.Deserialize<TableSetup>((string)TempData[tableName], JsonDefaults.Default);

                tmpPageNumber = tableSetup.Paging.PageNumber;
                tmpPageSize = tableSetup.Paging.PageSize;
            }
            // Paging is rebuilt on every call, so TotalCount is the count before any search
            // filter. Page number and size are set just below.
            tableSetup.Paging = new TablePaging
            {
                TotalCount = tableData.Count,
            };

            // Sets page and paging size, if not searching needs to know which page it is on and how large a page is, no searching allows defaults too
            if (string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // A page number is kept only while the page size is unchanged. With a saved size
                // of 10 on page 3, a request with size 10 and no page stays on page 3, but a
                // request with size 25 goes to page 1.
                tableSetup.Paging.PageNumber = (tableSetupData.Paging_pageSize ?? tmpPageSize) == tmpPageSize ? tableSetupData.Paging_pageNumber ?? tmpPageNumber : 1;
                tableSetup.Paging.PageSize = tableSetupData.Paging_pageSize ?? tmpPageSize;
            }
            else // if searching, search with new number of sites.
            {
                // Any search change starts again on page 1, since the old page may no longer exist
                // in the filtered list.
                tableSetup.Paging.PageNumber = 1;
                tableSetup.Paging.PageSize = tableSetupData.Paging_pageSize ?? tmpPageSize;
            }

            // searching
            if (!string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // The name "-" clears the searches on all columns at once.
                if (tableSetupData.Searching_name == "-") // Remove all searches on all columns
                {
                    tableSetup.Searching = [];
                }
                else if (tableSetup.Searching.ContainsKey(tableSetupData.Searching_name))
                {
                    // Type ALL on an already searched column removes its search; any other type
                    // replaces its type and value.
                    if (tableSetupData.Searching_type.ToUpper().Equals("ALL")) // Remove search for column named searchName
                    {
                        tableSetup.Searching.Remove(tableSetupData.Searching_name);
                    }
                    else // Update column search
                    {
                        tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                        tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                    }
                }
                else if (!tableSetupData.Searching_type.ToUpper().Equals("ALL")) // Add search for column with serachName
                {
                    // A new column search is added only when its type is not ALL, so ALL on a
                    // column with no search changes nothing.
                    tableSetup.Searching.Add(tableSetupData.Searching_name, new TableSearching());
                    tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                    tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                }
            }

            // sorting
            if (!string.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
            {
                // A sort request replaces the saved column and direction; without one, the saved
                // sort is applied again.
                tableSetup.Sorting.Name = tableSetupData.Sorting_name;
                tableSetup.Sorting.Type = tableSetupData.Sorting_type;
            }
            // Sorting
            if (tableSetup.Sorting.Name != "" && tableSetup.Sorting.Type != "NO")
            {
                // Sorting runs before searching. The filters only drop entries, and Where keeps
                // the sorted order.
                tableData = filterSorting(tableSetup, tableData, tableName);
            }
            // Searching, removes non relevant entries
            foreach (KeyValuePair<string, TableSearching> item in tableSetup.Searching)
            {
                // Each saved column search narrows the list further, so searches on several
                // columns combine as AND.
                tableData = filterSearching(item, tableData, tableName);
            }
            // After searching tableData has less site than current page.
            if (tableData.Count <= (tableSetup.Paging.PageNumber - 1) * tableSetup.Paging.PageSize)
            {
                // Moves a page past the end back to the last page. For 23 rows of size 10 on page
                // 5, 23 <= 40 holds, so the page becomes ceil(2.3) = 3. An empty list ends on page
                // 1 through Math.Max.
                tableSetup.Paging.PageNumber = (int)Math.Max(Decimal.One, Math.Ceiling(tableData.Count / (decimal)tableSetup.Paging.PageSize));
            }

            // backup data for relaod
            if (((IDictionary<String, Object>)TempData).ContainsKey(tableName))
            {
                ((IDictionary<String, Object>)TempData).Remove(tableName);
            }

            // ViewBag.tableSetup collects the setups of all tables built in this request, keyed by
            // table name, so a second table on the same view is added beside the first.
            Dictionary<string, TableSetup> dictionary = [];
            if (ViewBag.tableSetup == null)
            {
                ViewBag.tableSetup = dictionary;
            }
            else
            {
                dictionary = ViewBag.tableSetup;
            }
            // add tableName
            if (dictionary.ContainsKey(tableName))
            {
                dictionary[tableName] = tableSetup;
            }
            else
            {
                dictionary.Add(tableName, tableSetup);
            }
            ViewBag.tableSetup = dictionary;
            // Saving the setup again keeps it in TempData for this table's next request.
            TempData[tableName] = JsonSerializer.Serialize(tableSetup, JsonDefaults.Default);
            // The returned list is sorted and filtered but not paged; the caller cuts it to a
            // page.
            return (tableSetup, tableData);
        }
    }
}
