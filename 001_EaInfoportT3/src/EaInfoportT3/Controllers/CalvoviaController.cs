/*
 * Gives MVC controllers a table helper that keeps each table's paging, sorting and search state
 * between requests as JSON in TempData. The helper merges that saved state with the current
 * request, runs caller-supplied sort and search delegates, clamps the page, and publishes the
 * setup in ViewBag. The controller also has helpers that copy identity errors into ModelState and
 * render shared status-code views. An action filter loads the signed-in user and their repository.
 * It redirects to login, or returns the not-found or forbidden view through that controller,
 * before the action runs, and otherwise passes user and repository to the action through
 * ModelState.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using Calvovia.AspNetCore.Enumeration;
using Microsoft.AspNetCore.Mvc.Filters;
using EaInfoportT3.Extensions;


namespace EaInfoportT3.Controllers
{

    public class CalvoviaController : Controller
    {

        /// <summary>
        /// Reads the saved setup under tableName and applies the request's paging, sort and search
        /// changes. It sorts and filters through the two delegates, then saves the setup back to
        /// TempData and ViewBag. Each delegate gets the current list plus the table name and
        /// returns the new list.
        /// </summary>
        public (CshtmlTableSetup, IList<TKey>) CshtmlTable<TKey>(string tableName, IList<TKey> tableData, CshtmlTableSetupData tableSetupData,
                                            Func<CshtmlTableSetup, IList<TKey>, string, IList<TKey>> filterSorting,
                                            Func<KeyValuePair<string, CshtmlTableSearching>, IList<TKey>, string, IList<TKey>> filterSearching)
        {
            /* HANDLE DATA */

            CshtmlTableSetup tableSetup = new CshtmlTableSetup();

            // These defaults are used when nothing is saved for this table, or when the saved JSON
            // cannot be read.
            int oldPageNumber = 1;
            int oldPageSize = 10;
            if (TempData.ContainsKey(tableName))
            {
                // A deserialization failure is swallowed, so the fresh setup and the defaults
                // above stay in effect.
                try
                {
                    tableSetup = JsonSerializer.Deserialize<CshtmlTableSetup>((string)TempData[tableName], JsonDefaults.Default)!;
                    oldPageNumber = tableSetup.Paging.PageNumber;
                    oldPageSize = tableSetup.Paging.PageSize;
                }
                catch {}
            }

            tableSetup.TableName = tableName;
            // Changing the page size restarts at page 1. With saved size 10 on page 3, a request
            // for size 25 gives page 1. A request with no size and no page stays on page 3.
            tableSetup.Paging = new CshtmlTablePaging
            {
                TotalCount = tableData.Count,
                PageNumber = (tableSetupData.Paging_pageSize ?? oldPageSize) != oldPageSize ? 1 : tableSetupData.Paging_pageNumber ?? oldPageNumber,
                PageSize = tableSetupData.Paging_pageSize ?? oldPageSize
            };


            // A sort name in the request replaces the saved sort. Without one, the saved sort is
            // kept and reapplied below.
            if (!String.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
            {
                tableSetup.Sorting = new CshtmlTableSorting
                {
                    Name = tableSetupData.Sorting_name,
                    Type = tableSetupData.Sorting_type
                };
            }

            // Sorting runs only when the setup has a sort name and a type other than none. This
            // covers a sort restored from TempData as well as a new one.
            if (!String.IsNullOrWhiteSpace(tableSetup.Sorting.Name) && tableSetup.Sorting.Type != CshtmlTableSortingType.none)
            {
                tableData = filterSorting(tableSetup, tableData, tableName);
            }



            // Any search change sends the user back to page 1, because the filtered row count may
            // change.
            if (!String.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {

                tableSetup.Paging.PageNumber = 1;

                // The name "none" with type none clears every search.
                if (tableSetupData.Searching_name == "none" && tableSetupData.Searching_type == CshtmlTableFilteringType.none)
                {
                    tableSetup.Searching = new Dictionary<string, CshtmlTableSearching>();
                }
                else if (tableSetupData.Searching_name == "none" && tableSetupData.Searching_type != CshtmlTableFilteringType.none)
                {
                    // The name "none" with a type removes every search whose key starts with that
                    // type's name. Keys are collected first because removing from a Dictionary
                    // while enumerating it throws.
                    IList<string> searchingRemove = new List<string>();
                    foreach (var table_searching in tableSetup.Searching.Cast<KeyValuePair<string, CshtmlTableSearching>>().Where(table_searching => table_searching.Key.StartsWith(tableSetupData.Searching_type.ToString())))
                    {
                        searchingRemove.Add(table_searching.Key);
                    }
                    foreach (var key in searchingRemove)
                    {
                        tableSetup.Searching.Remove(key);
                    }
                }
                else if (tableSetup.Searching.ContainsKey(tableSetupData.Searching_name))
                {
                    // A type whose name is ALL, in any case, drops the existing search. Any other
                    // type overwrites its type and value.
                    if (tableSetupData.Searching_type.ToString().ToUpper().Equals("ALL"))
                    {
                        tableSetup.Searching.Remove(tableSetupData.Searching_name);
                    }
                    else
                    {
                        tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                        tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                    }
                }
                else if (!tableSetupData.Searching_type.ToString().ToUpper().Equals("ALL"))
                {
                    // A new search key is added unless its type is ALL. An ALL for a key that is
                    // not present changes nothing.
                    tableSetup.Searching.Add(tableSetupData.Searching_name, new CshtmlTableSearching());
                    tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                    tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                }

            }

            // Each search delegate receives the output of the previous one, so the searches narrow
            // the list in turn.
            foreach (var searching in tableSetup.Searching)
            {
                tableData = filterSearching(searching, tableData, tableName);
            }


            if (tableData.Count <= (tableSetup.Paging.PageNumber - 1) * tableSetup.Paging.PageSize)
            {

                // Runs only when the current page starts at or past the end of the filtered rows,
                // for example when a search shrinks the result. It becomes the last page: 21 rows
                // at size 10 give ceiling(21 / 10) = 3, and 0 rows give page 1, so PageNumber
                // never drops below 1.
                tableSetup.Paging.PageNumber = (int)Math.Max(decimal.One, Math.Ceiling((decimal)tableData.Count / tableSetup.Paging.PageSize));
            }


            /* SAVE TEMP DATA */

            if (TempData.ContainsKey(tableName))
                TempData.Remove(tableName);


            /* UPDATE VIEWDATA / VIEWBAG VARIABLES */

            Dictionary<string, CshtmlTableSetup> tableSetups = new Dictionary<string, CshtmlTableSetup>();
            // Several tables rendered in one request share this ViewBag dictionary, each under its
            // own name.
            if (!(ViewBag.tableSetup == null))
                tableSetups = ViewBag.tableSetup;

            if (tableSetups.ContainsKey(tableName))
            {
                tableSetups[tableName] = tableSetup;
            }
            else
            {
                tableSetups.Add(tableName, tableSetup);
            }

            ViewBag.tableSetup = tableSetups;

            // The merged setup is stored again so the next request starts from it.
            TempData[tableName] = JsonSerializer.Serialize(tableSetup, JsonDefaults.Default);


            // The returned list is sorted and filtered but not cut to the current page.
            return new
            (
                tableSetup,
                tableData
            );
        }

        /// <summary>
        /// Method to add errors related to a failed IdentityResult instance
        /// under a single given key.
        /// </summary>
        public void AddErrorsOld(IdentityResult result, string key)
        {

            foreach (IdentityError error in result.Errors)
            {
                ModelState.AddModelError(key, error.Description);
            }

        }

        /// <summary>
        /// Method to add errors related to a failed IdentityResult instance,
        /// using the error code as the key for each instance of error.
        /// </summary>
        public void AddErrors(IEnumerable<IdentityError> errors)
        {
            foreach (IdentityError error in errors)
            {
                // Each error goes under its own Code key, so errors that share a code collect
                // under one ModelState entry.
                ModelState.AddModelError(error.Code, error.Description);
            }
        }
        
        /// <summary>
        /// The status code is set before the shared view is rendered, so the page and the HTTP
        /// status agree.
        /// </summary>
        public IActionResult SharedUnauthorizedView()
        {
            Response.StatusCode = 401;
            return View(GlobalCshtmlCodes.Unauthorized);
        }
        
        public IActionResult SharedForbiddenView()
        {
            Response.StatusCode = 403;
            return View(GlobalCshtmlCodes.Forbidden);
        }
        
        public IActionResult SharedNotFoundView()
        {
            Response.StatusCode = 404;
            return View(GlobalCshtmlCodes.NotFound);
        }
        
        public IActionResult SharedErrorView()
        {
            Response.StatusCode = 500;
            return View(GlobalCshtmlCodes.Error);
        }

    }

    /// <summary>
    /// Guards an action by requiring a signed-in user whose repository exists and is not deleted,
    /// plus an optional role.
    /// </summary>
    public class ActionFilterHeader : ActionFilterAttribute
    {
        public ApplicationRoles Role { get; set; }

        /// <summary>
        /// Setting this to false skips every check below and runs the action directly.
        /// </summary>
        public bool CheckUser { get; set; } = true;

        public override void OnActionExecuting(Microsoft.AspNetCore.Mvc.Filters.ActionExecutingContext context)
        {
            if (CheckUser)
            {
                // GetService returns null for an unregistered type. The null-forgiving cast then
                // only fails later, when the manager is used.
                var myUserManager = (ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>)context.HttpContext.RequestServices.GetService(typeof(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>))!;
                var myRepositoryManager = (RepositoryManager<Repository, ApplicationUser, ApplicationGroup>)context.HttpContext.RequestServices.GetService(typeof(RepositoryManager<Repository, ApplicationUser, ApplicationGroup>))!;

                // Result blocks the request thread until the async lookup finishes.
                ApplicationUser? appUser = myUserManager.GetUserAsync(context.HttpContext.User).Result;
                if (appUser == null)
                {
                    // The return URL holds only the controller and action names, for example
                    // "/Home/Index". Route parameters and the query string are lost.
                    context.Result = new RedirectToActionResult("Login", "Account", new { returnUrl = "/" + context.ActionDescriptor.RouteValues["controller"] + "/" + context.ActionDescriptor.RouteValues["action"] });
                    return;
                }
                Repository? appRepo = myRepositoryManager.FindByIdAsync(appUser.RepositoryId).Result;
                if (appRepo == null || appRepo.IsDeleted)
                {
                    // The cast assumes the guarded controller derives from CalvoviaController.
                    // If it does not, the cast throws.
                    context.Result = ((CalvoviaController)context.Controller).SharedNotFoundView();
                    return;
                }

                // The action reads the user and repository from ModelState under these fixed keys.
                // Marking the keys valid keeps them from making ModelState invalid.
                context.ModelState.SetModelValue("_ApplicationUserParam", appUser, appUser.ToString());
                context.ModelState.SetModelValue("_RepositoryParam", appRepo, appRepo.ToString());
                context.ModelState.MarkFieldValid("_ApplicationUserParam");
                context.ModelState.MarkFieldValid("_RepositoryParam");

                // With Role none any valid user passes. Otherwise IsInRoleRepoWithGroupsAsync must
                // accept the role's name for this repository, or the 403 view is returned.
                if (Role != ApplicationRoles.none)
                {
                    if (!myUserManager.IsInRoleRepoWithGroupsAsync(appUser, appRepo, Role.ToString()).Result)
                    {
                        context.Result = ((CalvoviaController)context.Controller).SharedForbiddenView();
                        return;
                    }
                }
            }
            // This is reached only when no check set a result, so the action then runs normally.
            base.OnActionExecuting(context);
        }
    }

}
