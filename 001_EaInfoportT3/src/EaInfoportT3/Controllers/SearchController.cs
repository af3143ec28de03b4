/*
 * Serves the repository search pages: an entry form, a result list, redirects to single artefacts,
 * lists of recently discussed elements and recent problems, and a discussion view. Each action
 * except ArtefactTooltip first loads the signed-in ApplicationUser, checks the
 * RequireRepositoryTreeRole policy, and then works only inside that user's RepositoryId. The Path
 * and Guid search kinds resolve one artefact and redirect to the Repository controller's Index.
 * The list kinds run a SearchManager query, drop rows the user may not see through
 * SearchFilterClass, and pass the rows to the CshtmlTable helper with SearchSort and SearchFilter
 * as callbacks before paging them into SearchMV.Data. When an artefact is missing or unreadable,
 * the user goes back to Index or List with a CshtmlMessages value in the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.SearchFilter;
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc.Localization;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Models.Paging;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The class-level attribute only requires an authenticated caller. The finer role check is the
    /// RequireRepositoryTreeRole policy, which each action evaluates itself through
    /// _authorizationService so that a failure returns 401 from inside the action.
    /// </summary>
    [Authorize]
    public class SearchController : CalvoviaController
    {
        /// <summary>
        /// Runs the query behind each list-style search kind: SearchSimple, SearchExact,
        /// SearchDiagram, SearchRecentlyDiscussedElements and SearchRecentProblems. Every query is
        /// scoped by the user's RepositoryId.
        /// </summary>
        private readonly SearchManager _searchManager;
        /// <summary>
        /// Resolves the ApplicationUser for the current principal. Its RepositoryId selects the
        /// repository that every lookup and search runs against.
        /// </summary>
        private readonly UserManager<ApplicationUser> _userManager;
        /// <summary>
        /// Returns, per DetailKind, the detail bundles valid for a user. Their item names become
        /// SearchMV.BundleData, the list of column or option names the views work with.
        /// </summary>
        private readonly Calvovia.AspNetCore.DynamicDetail.DynamicDetailManager _dynamicDetailManager;
        private readonly Calvovia.AspNetCore.Model.ModelManager _modelManager;
        /// <summary>
        /// Handles single-artefact work: repository and path lookup, fetching basic details by
        /// guid, the per-user readability check and loading discussions. Every redirect to an
        /// artefact passes through its IsArtefactReadable first.
        /// </summary>
        private readonly TreeManager _treeManager;
        /// <summary>
        /// Evaluates named policies on demand: RequireRepositoryTreeRole in every guarded action,
        /// and RequireAdministratorRepositoryRole to build the administrator flag passed when
        /// loading discussions.
        /// </summary>
        private readonly Microsoft.AspNetCore.Authorization.IAuthorizationService _authorizationService;
        /// <summary>
        /// Translates raw EaObjectType keys into display text. SearchSort and SearchFilter compare
        /// the translated text, not the stored key, so sorting and filtering on that column follow
        /// the current UI culture. It is typed to ModelController, so it reads that controller's
        /// resource strings.
        /// </summary>
        private readonly IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> _modelLocalizer;
        /// <summary>
        /// Only its "DateTimeFormat" entry is used. It formats the Created and Modified dates into
        /// text before filter matching, so a date filter must be typed in that localized format.
        /// </summary>
        private readonly IHtmlLocalizer<SharedResource> _sharedLocalizer;
        private readonly ILogger _logger;
        /// <summary>
        /// Trims search results to the rows the user may read, and takes the Decorate flag along.
        /// Each list path applies it before sorting, filtering and paging, so page counts reflect
        /// only visible rows.
        /// </summary>
        private readonly SearchFilterClass _searchFilter;

        /// <summary>
        /// All dependencies come from the DI container and are only stored. The constructor does no
        /// work, so the order of construction does not matter.
        /// </summary>
        public SearchController(
            SearchManager searchManager,
            UserManager<ApplicationUser> userManager,
            Calvovia.AspNetCore.DynamicDetail.DynamicDetailManager dynamicDetailManager,
            Calvovia.AspNetCore.Model.ModelManager modelManager,
            TreeManager treeManager,
            IAuthorizationService authorizationService,
            IHtmlLocalizer<ModelController> modelLocalizer,
            IHtmlLocalizer<SharedResource> sharedLocalizer,
            ILogger<SearchController> logger,
            SearchFilterClass searchFilter)
        {
            _searchManager = searchManager;
            _userManager = userManager;
            _dynamicDetailManager = dynamicDetailManager;
            _modelManager = modelManager;
            _treeManager = treeManager;
            _authorizationService = authorizationService;
            _modelLocalizer = modelLocalizer;
            _sharedLocalizer = sharedLocalizer;
            _logger = logger;
            _searchFilter = searchFilter;
        }

        /// <summary>
        /// Shows the search entry form. It echoes the incoming search fields back into a fresh
        /// SearchMV, so a redirect carrying a Message (for example from List) re-renders the form
        /// with the user's phrase and options kept. BundleData holds the search-type names the
        /// user's bundles allow, followed by the two fixed recent-list entries.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Index(SearchMV searchData)
        {
            try
            {
                // The [S] start, [E] error and [F] finish markers bracket each request, so a log
                // reader can pair the lines of one action. The finally block below writes [F] even
                // after an early return or a caught exception.
                _logger.LogInformation("[S] Controller: " + this.GetType().Name + ", Action: Index, Type: GET");

                //Get the myApplicationUser
                ApplicationUser appUser = await _userManager.GetUserAsync(User);

                // GetUserAsync yields null when the principal maps to no stored user. The action
                // then stops with 401 before any repository access, because RepositoryId is needed
                // for everything that follows.
                if (appUser == null)
                {
                    return Unauthorized();
                }

                // A second gate beyond [Authorize]: the user must satisfy the
                // RequireRepositoryTreeRole policy. Failing it returns the same 401 as a missing
                // user, so the two cases are indistinguishable to the client.
                var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
                if (!isAuthorized)
                {
                    return Unauthorized();
                }

                // Only the six form fields are copied. TableSetupData, Data and BundleData start
                // from whatever SearchMV's initializers give, so stale table state from the query
                // string does not reach the form view.
                SearchMV mv = new SearchMV
                {
                    Phrase = searchData.Phrase,
                    Kind = searchData.Kind,
                    Exact = searchData.Exact,
                    CaseSensitivity = searchData.CaseSensitivity,
                    Decorate = searchData.Decorate,
                    Message = searchData.Message
                };

                //Get bundle data
                DetailBundleDetailItem_CollectionWrapper bundleDetailItem = await _dynamicDetailManager.GetValidHeaderForUser(appUser, DetailKind._SearchType);
                // The loops flatten the bundles in enumeration order. If an item name appears in
                // more than one bundle, it is added once per bundle, because nothing removes
                // duplicates.
                foreach (DetailBundle detailBundle in bundleDetailItem.DetailBundles)
                {
                    foreach (DetailBundle_DetailItem detailItem in detailBundle.DetailBundle_DetailItems)
                    {
                        mv.BundleData.Add(detailItem.DetailItem.Name);
                    }
                }
                // These two names are appended after the bundle-derived ones, so they are present
                // for every user whatever their bundle setup. They match the
                // RecentlyDiscussedElements search kind and the RecentProblems action of this
                // controller.
                mv.BundleData.Add("RecentlyDiscussedElements");
                mv.BundleData.Add("RecentProblems");

                // The form view receives mv, the freshly built copy, not the bound searchData.
                return View(mv);
            }
            catch (Exception exception)
            {
                // Any exception from user lookup, policy evaluation or bundle loading ends here.
                // It is logged with the full exception, and the client gets a bare 500 with no
                // detail.
                _logger.LogError(exception, "[E] Controller: " + this.GetType().Name + ", Action: Index, Type: GET");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
            finally
            {
                // This runs on every exit path, including the early 401 returns, so every [S] line
                // has a matching [F] line.
                _logger.LogInformation("[F] Controller: " + this.GetType().Name + ", Action: Index, Type: GET");
            }
        }

        /// <summary>
        /// Runs the chosen search kind. An empty phrase goes back to Index. Path and Guid each
        /// resolve a single artefact and redirect to it. Simple, Extend, Diagram and
        /// RecentlyDiscussedElements render a paged, permission-filtered table in the List view,
        /// and any other kind yields 404. The cshtmlTableSetupData argument carries the table's
        /// sorting, filtering and paging state from the query string.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> List(CshtmlTableSetupData cshtmlTableSetupData, SearchMV searchData)
        {
            try
            {
                // Same start, error and finish logging as Index, tagged with the List action name.
                _logger.LogInformation("[S] Controller: " + this.GetType().Name + ", Action: List, Type: GET");

                //Get the myApplicationUser
                ApplicationUser appUser = await _userManager.GetUserAsync(User);

                // Same user resolution and 401 handling as Index. The RepositoryId obtained here
                // scopes every branch below.
                if (appUser == null)
                {
                    return Unauthorized();
                }

                // The policy check comes before the phrase check, so an unauthorized caller gets
                // 401 even when sending an empty phrase.
                var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
                if (!isAuthorized)
                {
                    return Unauthorized();
                }

                // The bundle data loaded into this copy uses DetailKind._SearchResult, the
                // result-column set, unlike Index, which uses _SearchType.
                SearchMV mv = new SearchMV
                {
                    Kind = searchData.Kind,
                    Phrase = searchData.Phrase,
                    Exact = searchData.Exact,
                    CaseSensitivity = searchData.CaseSensitivity,
                    Decorate = searchData.Decorate,
                    Message = searchData.Message
                };

                //Get bundle data
                DetailBundleDetailItem_CollectionWrapper bundleDetailItem = await _dynamicDetailManager.GetValidHeaderForUser(appUser, DetailKind._SearchResult);
                foreach (DetailBundle detailBundle in bundleDetailItem.DetailBundles)
                {
                    foreach (DetailBundle_DetailItem detailItem in detailBundle.DetailBundle_DetailItems)
                    {
                        mv.BundleData.Add(detailItem.DetailItem.Name);
                    }
                }

                // Null and "" are both treated as empty, but a phrase of only spaces passes this
                // check. For Simple, Extend and Diagram, such a phrase reaches the search manager
                // as "" after Trim. For the RecentlyDiscussedElements kind, the untrimmed phrase
                // goes to Convert.ToInt32.
                if (string.IsNullOrEmpty(searchData.Phrase))
                {
                    // The phrase, kind and flags go back as route values, so Index re-renders the
                    // form as the user left it, with SearchPhraseEmpty as its message.
                    return RedirectToAction(nameof(Index), new
                    {
                        searchData.Phrase,
                        searchData.Kind,
                        searchData.Exact,
                        searchData.CaseSensitivity,
                        searchData.Decorate,
                        Message = CshtmlMessages.SearchPhraseEmpty
                    });
                }

                //Kind is path
                if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.Path)
                {
                    //Get repository
                    RepoTreeBranch repo = _treeManager.GetRepository(appUser.RepositoryId, string.Empty, 0, false);

                    //Split phrase and clean
                    string[] parts;
                    // The split sits in its own try, so that any exception while splitting the
                    // phrase is reported as "path not found" rather than as a 500 from the outer
                    // catch.
                    try
                    {
                        // The phrase is split on dots that are followed by an even number of
                        // double quotes up to the end of the text, that is, on dots outside quoted
                        // segments. Quotes are then stripped from each part's ends. Example:
                        // Model."Pkg.A".Cls becomes three parts: Model, Pkg.A and Cls, so names
                        // that contain dots can be quoted.
                        parts = System.Text.RegularExpressions.Regex.Split(searchData.Phrase.Trim(), @"\.(?=(?:[^""]*""[^""]*"")*[^""]*$)").Select(part => part.Trim('"')).ToArray();
                    }
                    catch
                    {
                        // The redirect back to Index keeps the user's input and shows
                        // SearchPathNotFound.
                        return RedirectToAction(nameof(Index), new
                        {
                            searchData.Phrase,
                            searchData.Kind,
                            searchData.Exact,
                            searchData.CaseSensitivity,
                            searchData.Decorate,
                            Message = CshtmlMessages.SearchPathNotFound
                        });
                    }

                    //Search by path
                    string guid = _treeManager.FindByEaPath(appUser.RepositoryId, repo, parts);
                    // FindByEaPath returns null when the parts do not lead to an element of the
                    // repository. The user is then sent back to the form with SearchPathNotFound.
                    // A found path still has to pass the readability check before any redirect.
                    if (guid == null)
                    {
                        //Show error message
                        return RedirectToAction(nameof(Index), new
                        {
                            searchData.Phrase,
                            searchData.Kind,
                            searchData.Exact,
                            searchData.CaseSensitivity,
                            searchData.Decorate,
                            Message = CshtmlMessages.SearchPathNotFound
                        });
                    }
                    else
                    {
                        //Check if readable
                        var artefactIsReadable = await _treeManager.IsArtefactReadable(appUser, guid);
                        // A path can resolve to an artefact the user may not open. That case gets
                        // its own message, YouHaventPermissionShowArtefact, so the user can tell
                        // "not found" from "not allowed".
                        if (!artefactIsReadable)
                        {
                            //Show error message
                            return RedirectToAction(nameof(Index), new
                            {
                                searchData.Phrase,
                                searchData.Kind,
                                searchData.Exact,
                                searchData.CaseSensitivity,
                                searchData.Decorate,
                                Message = CshtmlMessages.YouHaventPermissionShowArtefact
                            });
                        }

                        // On success, the action leaves the search entirely and opens the artefact
                        // in the Repository controller's Index, with the guid FindByEaPath
                        // returned.
                        return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid });
                    }
                }
                //Kind is Guid
                else if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.Guid)
                {
                    //Get artifact
                    RepoTreeBranch artefact = _treeManager.GetDetail<string>(appUser.RepositoryId, searchData.Phrase.Trim(), DetailProperty.Basic);

                    // The phrase is first tried exactly as typed, after Trim. Only when that finds
                    // nothing is it retried wrapped in braces. Example: typing 1234-ab fails as
                    // is, then succeeds as {1234-ab} if the repository stores guids with braces.
                    // Users can therefore paste a guid with or without braces.
                    if (artefact == null)
                    {
                        // Both spellings query DetailProperty.Basic, which is enough here because
                        // only the artefact's Guid is used afterwards.
                        artefact = _treeManager.GetDetail<string>(appUser.RepositoryId, "{" + searchData.Phrase.Trim() + "}", DetailProperty.Basic);

                        // Neither the plain nor the braced form matched. The user returns to the
                        // form with SearchGuidNotFound.
                        if (artefact == null)
                        {
                            //Show error message
                            return RedirectToAction(nameof(Index), new
                            {
                                searchData.Phrase,
                                searchData.Kind,
                                searchData.Exact,
                                searchData.CaseSensitivity,
                                searchData.Decorate,
                                Message = CshtmlMessages.SearchGuidNotFound
                            });
                        }
                        else
                        {
                            //Check if readable
                            var artefactIsReadable = await _treeManager.IsArtefactReadable(appUser, artefact.Guid);
                            // The readability check uses artefact.Guid, the value as stored, not
                            // the typed phrase.
                            if (!artefactIsReadable)
                            {
                                // The user may not read the artefact, so the action goes back to
                                // the form with the permission message instead of opening it.
                                return RedirectToAction(nameof(Index), new
                                {
                                    searchData.Phrase,
                                    searchData.Kind,
                                    searchData.Exact,
                                    searchData.CaseSensitivity,
                                    searchData.Decorate,
                                    Message = CshtmlMessages.YouHaventPermissionShowArtefact
                                });
                            }

                            // The redirect target uses the braced spelling, the form that matched
                            // the second lookup.
                            return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = "{" + searchData.Phrase.Trim() + "}" });
                        }
                    }
                    else
                    {
                        //Check if readable
                        var artefactIsReadable = await _treeManager.IsArtefactReadable(appUser, artefact.Guid);
                        // The first lookup matched the phrase as typed, and the same readability
                        // rule applies before the redirect.
                        if (!artefactIsReadable)
                        {
                            return RedirectToAction(nameof(Index), new
                            {
                                searchData.Phrase,
                                searchData.Kind,
                                searchData.Exact,
                                searchData.CaseSensitivity,
                                searchData.Decorate,
                                Message = CshtmlMessages.YouHaventPermissionShowArtefact
                            });
                        }

                        // The typed spelling (trimmed, without added braces) is the one forwarded
                        // to the Repository controller, because it is the form that matched.
                        return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = searchData.Phrase.Trim() });
                    }
                }
                //Kind is Simple
                else if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.Simple)
                {
                    //SearchManager
                    IList<IDictionary<string, object>> result = _searchManager.SearchSimple(appUser.RepositoryId, searchData.Phrase.Trim(), searchData.CaseSensitivity, searchData.Exact);

                    //Get list of search
                    (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
                    "SearchList",
                    result = await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate),
                    cshtmlTableSetupData,
                    (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
                    (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
                    );

                    // By this point, result has been reassigned to the permission-filtered rows,
                    // and items holds those rows after CshtmlTable applied the SearchSort and
                    // SearchFilter callbacks. ToPagedResult cuts out the page that
                    // tableSetup.Paging selects. The page is computed after filtering, so page
                    // counts never include rows hidden by permissions.
                    searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

                    //Pass new StandardTabel
                    searchData.TableSetupData = tableSetup;

                    // The List view gets the bound searchData, now carrying the paged Data and the
                    // TableSetupData produced by CshtmlTable, so the next request can send the
                    // table state back.
                    return View(searchData);
                }
                //Kind is extend
                else if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.Extend)
                {
                    //SearchManager
                    IList<IDictionary<string, object>> result = _searchManager.SearchExact(appUser.RepositoryId, searchData.Phrase.Trim(), searchData.CaseSensitivity, searchData.Exact);

                    //Get list of search
                    (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
                    "SearchList",
                    result = await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate),
                    cshtmlTableSetupData,
                    (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
                    (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
                    );

                    // This branch differs from Simple only in the query: SearchExact instead of
                    // SearchSimple, with the same phrase, case and exactness flags. The permission
                    // filtering, table processing and paging are the same.
                    searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

                    //Pass new StandardTabel
                    searchData.TableSetupData = tableSetup;

                    // Same List view and model shape as the Simple branch, so the view does not
                    // need to know which query produced the rows.
                    return View(searchData);
                }
                //Kind is diagram
                else if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.Diagram)
                {
                    //SearchManager
                    IList<IDictionary<string, object>> result = _searchManager.SearchDiagram(appUser.RepositoryId, searchData.Phrase.Trim());

                    //Get list of search
                    (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
                    "SearchList",
                    result = await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate),
                    cshtmlTableSetupData,
                    (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
                    (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
                    );

                    // Diagram search passes only the trimmed phrase. The Exact and CaseSensitivity
                    // flags the user set have no effect on this kind, though they are still echoed
                    // back in searchData.
                    searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

                    //Pass new StandardTabel
                    searchData.TableSetupData = tableSetup;
                    // The diagram results go through the same List view and table setup as the
                    // element searches.
                    return View(searchData);
                }
                //Kind is RecentlyDiscussedElements
                else if (searchData.Kind == Calvovia.AspNetCore.Search.SearchType.RecentlyDiscussedElements)
                {
                    //SearchManager
                    IList<IDictionary<string, object>> result = await _searchManager.SearchRecentlyDiscussedElements(appUser.RepositoryId, Convert.ToInt32(searchData.Phrase));

                    //Get list of search
                    (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
                    "SearchList",
                    result = await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate),
                    cshtmlTableSetupData,
                    (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
                    (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
                    );

                    // For this kind, the phrase is parsed with Convert.ToInt32 before the search.
                    // Non-numeric text throws FormatException, which the outer catch turns into a
                    // 500, not a form message.
                    searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

                    //Pass new StandardTabel
                    searchData.TableSetupData = tableSetup;
                    // Unlike the RecentDiscussedArtefacts action, this branch does not run
                    // Distinct over the filtered rows before paging.
                    return View(searchData);
                }

                // Reached only when Kind matches none of the six handled SearchType values. The
                // client gets 404.
                return NotFound();
            }
            catch (Exception exception)
            {
                // Exceptions from any branch end here, including search manager failures, parse
                // errors and casts inside the sort or filter callbacks when CshtmlTable invokes
                // them. Each is logged with the full exception and answered with a bare 500.
                _logger.LogError(exception, "[E] Controller: " + this.GetType().Name + ", Action: List, Type: GET");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
            finally
            {
                _logger.LogInformation("[F] Controller: " + this.GetType().Name + ", Action: List, Type: GET");
            }
        }

        /// <summary>
        /// Opens one artefact picked from a result list. The search fields travel along so that a
        /// failure can return the user to the same List query with a message. On success, it
        /// redirects to the Repository controller's Index with the guid unchanged.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> RedirectToArtefact(SearchMV searchData, string guid)
        {
            try
            {
                // Same start, error and finish logging pattern as the other guarded actions.
                _logger.LogInformation("[S] Controller: " + this.GetType().Name + ", Action: RedirectToArtefact, Type: GET");

                //Get the myApplicationUser
                ApplicationUser appUser = await _userManager.GetUserAsync(User);

                // A missing user stops the action with 401 before the guid is looked up.
                if (appUser == null)
                {
                    return Unauthorized();
                }

                // The same RequireRepositoryTreeRole gate as the search actions applies before any
                // artefact is looked up.
                var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
                if (!isAuthorized)
                {
                    return Unauthorized();
                }

                // This copy of the search fields is built but not passed anywhere below. The
                // redirects use searchData directly.
                SearchMV mv = new SearchMV
                {
                    Kind = searchData.Kind,
                    Phrase = searchData.Phrase,
                    Exact = searchData.Exact,
                    CaseSensitivity = searchData.CaseSensitivity,
                    Decorate = searchData.Decorate,
                    Message = searchData.Message
                };

                // The guid is looked up exactly as received. There is no retry with braces as in
                // List's Guid branch, because the value comes from a result row rather than from
                // typing.
                RepoTreeBranch artefact = _treeManager.GetDetail<string>(appUser.RepositoryId, guid, DetailProperty.Basic);

                // A failed lookup sends the user to List, not Index, so the previous search runs
                // again and the ArtefactDoesntExist message travels as a route value. If the
                // carried phrase is empty, List itself redirects on to Index with
                // SearchPhraseEmpty.
                if (artefact == null)
                {
                    return RedirectToAction(nameof(List), new
                    {
                        searchData.Phrase,
                        searchData.Kind,
                        searchData.Exact,
                        searchData.CaseSensitivity,
                        searchData.Decorate,
                        Message = CshtmlMessages.ArtefactDoesntExist
                    });
                }
                else
                {
                    //Check if readable
                    var artefactIsReadable = await _treeManager.IsArtefactReadable(appUser, artefact.Guid);
                    // The readability check uses the stored artefact.Guid, so a guid that exists
                    // but is hidden from this user never reaches the Repository redirect.
                    if (!artefactIsReadable)
                    {
                        // An unreadable artefact also returns the user to List with the search
                        // intact, this time with YouHaventPermissionShowArtefact.
                        return RedirectToAction(nameof(List), new
                        {
                            searchData.Phrase,
                            searchData.Kind,
                            searchData.Exact,
                            searchData.CaseSensitivity,
                            searchData.Decorate,
                            Message = CshtmlMessages.YouHaventPermissionShowArtefact
                        });
                    }

                    // Redirects with the guid parameter as received, which the lookup above has
                    // just proven to exist.
                    return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid });
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "[E] Controller: " + this.GetType().Name + ", Action: RedirectToArtefact, Type: GET");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
            finally
            {
                _logger.LogInformation("[F] Controller: " + this.GetType().Name + ", Action: RedirectToArtefact, Type: GET");
            }
        }

        /// <summary>
        /// Ignores the guid and returns an empty 200 response. It does no user or policy check of
        /// its own beyond the class-level [Authorize], and because nothing is awaited, the async
        /// method completes synchronously.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> ArtefactTooltip(string guid)
        {
            return Ok();
        }

        /// <summary>
        /// Lists recently discussed elements as a paged table, much like List's
        /// RecentlyDiscussedElements branch. Differences: there is no try/catch, so exceptions
        /// propagate to the framework's pipeline, and Distinct runs over the filtered rows. The
        /// phrase must be integer text, since Convert.ToInt32 parses it.
        /// </summary>
        public async Task<IActionResult> RecentDiscussedArtefacts(CshtmlTableSetupData cshtmlTableSetupData, SearchMV searchData)
        {
            // Only the [S] line is written here. With no finally block, there is no [F] line and
            // no [E] line on failure.
            _logger.LogInformation("[S] Controller: " + this.GetType().Name + ", Action: List, Type: GET");

            //Get the myApplicationUser
            ApplicationUser appUser = await _userManager.GetUserAsync(User);

            // A missing user returns 401 before any bundle or search work.
            if (appUser == null)
            {
                return Unauthorized();
            }

            // The same RequireRepositoryTreeRole gate as List, checked before the phrase is looked
            // at.
            var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
            if (!isAuthorized)
            {
                return Unauthorized();
            }

            // Bundle data for DetailKind._SearchResult is gathered into this copy, which the view
            // below does not receive. The view is rendered with searchData.
            SearchMV mv = new SearchMV
            {
                Kind = searchData.Kind,
                Phrase = searchData.Phrase,
                Exact = searchData.Exact,
                CaseSensitivity = searchData.CaseSensitivity,
                Decorate = searchData.Decorate,
                Message = searchData.Message
            };

            //Get bundle data
            DetailBundleDetailItem_CollectionWrapper bundleDetailItem = await _dynamicDetailManager.GetValidHeaderForUser(appUser, DetailKind._SearchResult);
            foreach (DetailBundle detailBundle in bundleDetailItem.DetailBundles)
            {
                foreach (DetailBundle_DetailItem detailItem in detailBundle.DetailBundle_DetailItems)
                {
                    mv.BundleData.Add(detailItem.DetailItem.Name);
                }
            }

            // As in List, a null or empty phrase goes back to the form with SearchPhraseEmpty,
            // before the phrase is parsed as an integer.
            if (string.IsNullOrEmpty(searchData.Phrase))
            {
                return RedirectToAction(nameof(Index), new
                {
                    searchData.Phrase,
                    searchData.Kind,
                    searchData.Exact,
                    searchData.CaseSensitivity,
                    searchData.Decorate,
                    Message = CshtmlMessages.SearchPhraseEmpty
                });
            }

            //SearchManager
            IList<IDictionary<string, object>> result = await _searchManager.SearchRecentlyDiscussedElements(appUser.RepositoryId, Convert.ToInt32(searchData.Phrase));

            //Get list of search
            (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
            "SearchList",
            result = (await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate)).Distinct().ToList(),
            cshtmlTableSetupData,
            (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
            (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
            );

            // Distinct uses the rows' default equality, so it removes only rows that compare equal
            // under that rule before sorting, filtering and paging. The page count is then based
            // on the deduplicated list.
            searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

            //Pass new StandardTabel
            searchData.TableSetupData = tableSetup;
            // Renders this action's own view with the paged Data and TableSetupData set on
            // searchData.
            return View(searchData);
        }

        /// <summary>
        /// Same flow as RecentDiscussedArtefacts, but it uses SearchRecentProblems and the
        /// DetailKind._SearchRecentProblems bundle set. The phrase is again parsed with
        /// Convert.ToInt32, and with no try/catch, a non-numeric phrase or any other exception
        /// propagates to the framework.
        /// </summary>
        public async Task<IActionResult> RecentProblems(CshtmlTableSetupData cshtmlTableSetupData, SearchMV searchData)
        {
            // As in RecentDiscussedArtefacts, there is only a start log line, with no matching
            // finish or error line.
            _logger.LogInformation("[S] Controller: " + this.GetType().Name + ", Action: List, Type: GET");

            //Get the myApplicationUser
            ApplicationUser appUser = await _userManager.GetUserAsync(User);

            // A missing user returns 401 before any bundle or search work.
            if (appUser == null)
            {
                return Unauthorized();
            }

            // The same RequireRepositoryTreeRole gate as the other list actions.
            var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
            if (!isAuthorized)
            {
                return Unauthorized();
            }

            SearchMV mv = new SearchMV
            {
                Kind = searchData.Kind,
                Phrase = searchData.Phrase,
                Exact = searchData.Exact,
                CaseSensitivity = searchData.CaseSensitivity,
                Decorate = searchData.Decorate,
                Message = searchData.Message
            };

            //Get bundle data
            DetailBundleDetailItem_CollectionWrapper bundleDetailItem = await _dynamicDetailManager.GetValidHeaderForUser(appUser, DetailKind._SearchRecentProblems);
            foreach (DetailBundle detailBundle in bundleDetailItem.DetailBundles)
            {
                foreach (DetailBundle_DetailItem detailItem in detailBundle.DetailBundle_DetailItems)
                {
                    mv.BundleData.Add(detailItem.DetailItem.Name);
                }
            }

            // An empty phrase goes back to Index with SearchPhraseEmpty. A non-empty phrase must
            // parse as an integer further down.
            if (string.IsNullOrEmpty(searchData.Phrase))
            {
                return RedirectToAction(nameof(Index), new
                {
                    searchData.Phrase,
                    searchData.Kind,
                    searchData.Exact,
                    searchData.CaseSensitivity,
                    searchData.Decorate,
                    Message = CshtmlMessages.SearchPhraseEmpty
                });
            }

            //SearchManager
            IList<IDictionary<string, object>> result = await _searchManager.SearchRecentProblems(appUser.RepositoryId, Convert.ToInt32(searchData.Phrase));

            //Get list of search
            (CshtmlTableSetup tableSetup, IList<IDictionary<string, object>> items) = CshtmlTable(
            "SearchList",
            result = (await _searchFilter.FilterItemsByPermissions(result, appUser, searchData.Decorate)).Distinct().ToList(),
            cshtmlTableSetupData,
            (CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList, string tableName) => SearchSort(inTableSetup, inList),
            (inTableSetup, inList, tableName) => SearchFilter(inTableSetup, inList)
            );

            // Rows are permission-filtered and deduplicated with Distinct before the table helper
            // runs, so paging counts only the distinct visible rows.
            searchData.Data = items.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);

            //Pass new StandardTabel
            searchData.TableSetupData = tableSetup;
            // Renders this action's own view with the paged Data and TableSetupData set on
            // searchData.
            return View(searchData);
        }


        /// <summary>
        /// Shows the discussions and their replies for one artefact. Here the local named artefact
        /// holds the signed-in ApplicationUser, not a tree node. An unreadable guid yields 401
        /// directly, not a redirect with a message as in the search actions.
        /// </summary>
        public async Task<IActionResult> DiscussionsView(string guid)
        {

            // A missing user returns 401 before the readability check.
            var artefact = await _userManager.GetUserAsync(User);

            if (artefact == null)
            {
                return Unauthorized();
            }

            // The same RequireRepositoryTreeRole gate as the search actions.
            var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded;
            if (!isAuthorized)
            {
                return Unauthorized();
            }

            //Check if readable
            var artefactIsReadable = await _treeManager.IsArtefactReadable(artefact, guid);
            // The readability check is the only guard tied to this guid. A guid the user may not
            // read, or one that matches no artefact, is refused here with 401 before any
            // discussion is loaded.
            if (!artefactIsReadable)
            {
                return Unauthorized();
            }

            // The last argument is whether the user also satisfies
            // RequireAdministratorRepositoryRole, evaluated by blocking on Result. The repository
            // id, guid and user are passed along to GetDiscussionsListWithReplies.
            List <DiscussionItemViewModelWithReplies> discussions = _treeManager.GetDiscussionsListWithReplies(artefact.RepositoryId,guid,artefact, _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole").Result.Succeeded);

            return View(discussions);
        }


        /// <summary>
        /// The sort callback given to CshtmlTable. It orders the rows by the column that
        /// inTableSetup.Sorting.Name names, ascending or descending by Sorting.Type. Each branch
        /// builds a new list, so the caller's list is not reordered in place. An unknown column
        /// name returns the rows in their incoming order.
        /// </summary>
        private IList<IDictionary<string, object>> SearchSort(CshtmlTableSetup inTableSetup, IList<IDictionary<string, object>> inList)
        {
            // Column names are matched exactly and case-sensitively, so "name" sorts nothing. Each
            // string column maps a null cell to empty text, which places those rows first when
            // ascending and last when descending.
            if (inTableSetup.Sorting.Name == "Name")
            {
                // Keys are compared as objects through the default comparer, so string cells order
                // by culture-aware string comparison.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Name"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Name"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Type")
            {
                // The Type column sorts the same way as Name, with null cells treated as empty
                // text.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Type"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Type"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Stereotype")
            {
                // The Stereotype column sorts the same way as Name, with null cells treated as
                // empty text.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Stereotype"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Stereotype"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Notes")
            {
                // The Notes column sorts the same way, comparing the whole notes text.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Notes"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Notes"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "GUID")
            {
                // GUID cells are compared as text, not as numeric guids, so the order follows
                // their characters, braces included.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["GUID"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["GUID"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Author")
            {
                // The Author column sorts the same way as Name, with null cells treated as empty
                // text.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Author"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Author"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Created")
            {
                // Created is cast to DateTime, so it sorts chronologically rather than as text.
                // Unlike the string columns, there is no null fallback: a missing or non-DateTime
                // cell throws when the sort runs.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => (DateTime)x["Created"]).ToList() : inList.OrderByDescending(x => (DateTime)x["Created"]).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Modified")
            {
                // Modified sorts chronologically through the same DateTime cast, with the same
                // requirement that every row hold a DateTime.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => (DateTime)x["Modified"]).ToList() : inList.OrderByDescending(x => (DateTime)x["Modified"]).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Version")
            {
                // Version is compared as text, so "10" sorts before "9" in ascending order.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Version"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Version"] ?? string.Empty).ToList();
            }
            else if (inTableSetup.Sorting.Name == "EaObjectType")
            {
                // Rows are ordered by the localized display name of their EaObjectType, so the
                // order follows the UI language. Example: two keys whose translations are "Class"
                // and "Activity" sort as Activity, Class, whatever the raw keys are. A null
                // EaObjectType cell throws on ToString.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => _modelLocalizer[x["EaObjectType"].ToString()].Value).ToList() : inList.OrderByDescending(x => _modelLocalizer[x["EaObjectType"].ToString()].Value).ToList();
            }
            else if (inTableSetup.Sorting.Name == "Package")
            {
                // The Package column sorts the same way as Name, with null cells treated as empty
                // text.
                inList = inTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? inList.OrderBy(x => x["Package"] ?? string.Empty).ToList() : inList.OrderByDescending(x => x["Package"] ?? string.Empty).ToList();
            }

            // The reordered list, or the untouched one if no column matched.
            return inList;
        }

        /// <summary>
        /// The filter callback given to CshtmlTable. Each call applies one column condition: the
        /// entry's key names the column, and its value holds the operator Type and the filter text
        /// Value. Matching is case-insensitive because both sides are upper-cased before comparing.
        /// A null filter text counts as empty, so contains, starts_with and ends_with then keep
        /// every row.
        /// </summary>
        private IList<IDictionary<string, object>> SearchFilter(KeyValuePair<string, CshtmlTableSearching> inTableSetup, IList<IDictionary<string, object>> inList)
        {
            // Column keys are matched exactly. An unknown key, or an operator outside the six
            // handled cases, leaves the list unchanged.
            if (inTableSetup.Key == "Name")
            {
                // Each case below rebuilds the list with Where, so only the rows passing the
                // operator remain. Null cells compare as empty text.
                switch (inTableSetup.Value.Type)
                {
                    // Equality after upper-casing. Example: the filter text "myclass" keeps a row
                    // named "MyClass", because both sides become "MYCLASS".
                    case CshtmlTableFilteringType.equals:
                        {
                            // A null Name cell becomes empty text, so an empty filter text with
                            // equals keeps exactly the rows whose name is null or empty.
                            inList = inList.Where(x => (x["Name"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    // The complement of equals. Rows with a null name are kept unless the filter
                    // text is also empty.
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Name"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    // Substring test. Example: the filter text "cls" drops "MyClass", because
                    // "MYCLASS" does not contain "CLS", while "class" keeps it.
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Name"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    // The complement of contains. An empty filter text removes every row, because
                    // every text contains the empty string.
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Name"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    // Prefix test on the upper-cased name, using culture-sensitive StartsWith.
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Name"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    // Suffix test on the upper-cased name, mirroring starts_with.
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Name"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Type")
            {
                // The Type column uses the same six operators as Name, with null cells treated as
                // empty text and case ignored.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Type"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Type"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Type"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Type"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Type"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Type"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Stereotype")
            {
                // The Stereotype column uses the same six operators as Name. A row without a
                // stereotype matches as empty text.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Stereotype"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Stereotype"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Stereotype"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Stereotype"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Stereotype"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Stereotype"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Notes")
            {
                // The Notes column uses the same six operators as Name, so contains is the
                // practical way to search within notes text.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Notes"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Notes"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Notes"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Notes"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Notes"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Notes"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "GUID")
            {
                // GUID cells are matched as text, so a partial guid works with contains or
                // starts_with, and braces in the stored value count as characters.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["GUID"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["GUID"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["GUID"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["GUID"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["GUID"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["GUID"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Author")
            {
                // The Author column uses the same six operators as Name, with null cells treated
                // as empty text.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Author"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Author"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Author"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Author"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Author"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Author"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Created")
            {
                // Dates are first rendered with the localized DateTimeFormat and then matched as
                // text. The filter text must therefore follow that display format, and a partial
                // value such as the leading day part works with starts_with.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            // The DateTime cast has no null fallback, so a row without a Created
                            // value throws here when the filter runs.
                            inList = inList.Where(x => ((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => ((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => ((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => ((DateTime)x["Created"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Modified")
            {
                // Modified is matched through the same localized text rendering as Created, and
                // carries the same requirement that the cell hold a DateTime.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => ((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => ((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => ((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => ((DateTime)x["Modified"]).ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Version")
            {
                // Version is matched as plain text with the same six operators, so "1.2" contains
                // "1." but does not equal "1.20".
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Version"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Version"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Version"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Version"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Version"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Version"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "EaObjectType")
            {
                // The filter text is compared with the localized display name of EaObjectType, the
                // same text SearchSort uses, so users filter by what they see rather than by the
                // stored key.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            // The raw key is converted with ToString before localization, so a
                            // null EaObjectType cell throws rather than matching as empty.
                            inList = inList.Where(x => _modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !_modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => _modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !_modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => _modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => _modelLocalizer[x["EaObjectType"].ToString()].Value.ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }
            else if (inTableSetup.Key == "Package")
            {
                // The Package column uses the same six operators as Name, with null cells treated
                // as empty text.
                switch (inTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        {
                            inList = inList.Where(x => (x["Package"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_equals:
                        {
                            inList = inList.Where(x => !(x["Package"] ?? string.Empty).ToString().ToUpper().Equals((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.contains:
                        {
                            inList = inList.Where(x => (x["Package"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.not_contains:
                        {
                            inList = inList.Where(x => !(x["Package"] ?? string.Empty).ToString().ToUpper().Contains((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.starts_with:
                        {
                            inList = inList.Where(x => (x["Package"] ?? string.Empty).ToString().ToUpper().StartsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                    case CshtmlTableFilteringType.ends_with:
                        {
                            inList = inList.Where(x => (x["Package"] ?? string.Empty).ToString().ToUpper().EndsWith((inTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                            break;
                        }
                }
            }

            // The filtered list, or the incoming one if the key or operator matched no branch.
            return inList;
        }
    }
}
