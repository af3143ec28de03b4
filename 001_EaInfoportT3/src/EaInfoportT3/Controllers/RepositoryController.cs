/*
 * Serves the repository tree page and the creation of package access rules. Index works out who
 * the caller is and which repository they want. The caller is found through a URL key (via
 * GetUser) or through the login cookie. If another assigned repository is asked for, Index
 * switches to it and redirects; otherwise it checks the role policies, fixes an invalid current
 * repository, and treats an empty tree as unauthorized. GetUser reports how the user was found:
 * login, a key for this exact element, or a key whose diagram links to the element.
 * PackageAccessCreate blocks until the model manager has stored the rule and written its audit
 * entry through a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.RepositoryViews;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Identity;
using EaInfoportT3.Services;
using System.Drawing;
using Calvovia.AspNetCore.ModelViewModels;
using EaInfoportT3.Data;
using Calvovia.VisitedDetailManage;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Models.RepositoryViewModels7;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Audit;
using EaInfoportT3.AuditLog;
using Microsoft.AspNetCore.Mvc.Localization;
using EaInfoportT3.DynamicDetail.DynamicItemsGet;
using Microsoft.AspNetCore.WebUtilities;

namespace EaInfoportT3.Controllers
{
    [Authorize(Policy = "RequireRepositoryTreeRole")]
    public partial class RepositoryController(
        InfoportDbContext infoportDbContext,
        IConfiguration configuration,
        IMemoryCache memoryCache,
        TreeManager treeManager,
        InfoportManager infoportManager,
        ILogger<RepositoryController> logger,
        ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository>
            userManager,
        SignInManager<ApplicationUser> signInManager,
        ModelManager modelManager,
        ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository> groupManager,
        RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup> repositoryManager,
        IAuthorizationService authorizationService,
        IHtmlLocalizer<SharedResource> sharedLocalizer, 
        IHtmlLocalizer<PublicationController> localizer,
        RepositoryViewManager repositoryViewManager,
        Services.Licence licence,
        VisitedDetailManager visitedDetailManager,
        NotificationManager notificationManager,
        IAuditServiceHTTPStatusCode auditServiceHTTPStatusCode,
        IAuditServicePackageAccess auditServicePackageAccess,
        IDynamicItemsManager dynamicItemsManager,
        IHtmlLocalizer<ApplicationRoles> applicationRolesLocalizer,
        EnterpriseArchitectStoreFactoryRepositories eaStoreFactory) : CalvoviaController
    {
        /// <summary>
        /// Index takes this lock while it checks the user's repository and loads the tree. It is an
        /// instance field, so it only orders work that runs on this same controller instance.
        /// </summary>
        private readonly object treeLock = new object();

        // The other pieces of the controller reach the constructor's services through these fields.
        private readonly InfoportDbContext _infoportDbContext = infoportDbContext;
        private readonly IConfiguration _configuration = configuration;
        private readonly IMemoryCache _memoryCache = memoryCache;
        private readonly TreeManager _treeManager = treeManager;
        private readonly InfoportManager _infoportManager = infoportManager;
        private readonly ILogger<RepositoryController> _logger = logger;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository> _userManager = userManager;
        private readonly SignInManager<ApplicationUser> _signInManager = signInManager;
        private readonly ModelManager _modelManager = modelManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository> _groupManager = groupManager;
        private readonly RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup> _repositoryManager = repositoryManager;
        private readonly IAuthorizationService _authorizationService = authorizationService;
        private readonly IHtmlLocalizer<SharedResource> _sharedLocalizer = sharedLocalizer;
        private readonly IHtmlLocalizer<PublicationController> _localizer = localizer;
        private readonly RepositoryViewManager _repositoryViewManager = repositoryViewManager;
        private readonly Services.Licence _licence = licence;
        private readonly VisitedDetailManager _visitedDetailManager = visitedDetailManager;
        private readonly NotificationManager _notificationManager = notificationManager;
        private readonly IAuditServiceHTTPStatusCode _auditServiceHTTPStatusCode = auditServiceHTTPStatusCode;
        private readonly IAuditServicePackageAccess _auditServicePackageAccess = auditServicePackageAccess;
        private readonly IDynamicItemsManager _dynamicItemsManager = dynamicItemsManager;
        private readonly IHtmlLocalizer<ApplicationRoles> _applicationRolesLocalizer = applicationRolesLocalizer;
        private readonly EnterpriseArchitectStoreFactoryRepositories _eaStoreFactory = eaStoreFactory;

        /// <summary>
        /// Only the listed properties are bound from the request. The response is 200 OK whatever
        /// the creation result is, because that result is discarded.
        /// </summary>
        public IActionResult PackageAccessCreate(
            [Bind("Package, Access, RepositoryId, DefaultReadAllowed, DefaultEditAllowed, ApproveRequired, DefaultPublicAllowed, DefaultReviewAllowed")] PackageAccess packageAccess)
        {
            // The lambda lets the model manager pass back its audit object, which is logged with
            // the current request's details. Reading .Result blocks until the task ends, so a
            // failure is thrown here wrapped in an AggregateException.
            _ = modelManager.CreatePackageAccessAsync(packageAccess,
                audit => { auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit); }).Result;
            return Ok();
        }

        /// <summary>
        /// The URLKEY scheme lets a request that carries a key reach this action. A view of 0 means
        /// no repository view was chosen.
        /// </summary>
        [Authorize(AuthenticationSchemes = "URLKEY")]
        public ActionResult Index(string guid, string key, int? repositoryId, int view, int type, ModelStyle modelStyle = ModelStyle.All, string message = "")
        {
            // These stay null or false when no view is given, so the page then shows no view name,
            // note or personal flag.
            string? repositoryViewName = null;
            string? repositoryViewNote = null;
            bool isPersonalView = false;
            if (view != 0)
            {
                // The same task is read twice; it completes once, so both reads share a single
                // lookup. An unknown id leaves the name and note null.
                Task<Calvovia.Models.Infoport.RepositoryView> repositoryView = repositoryViewManager.FindByIdAsync(view);
                repositoryViewName = repositoryView.Result?.Name;
                repositoryViewNote = repositoryView.Result?.Notes;
                isPersonalView = infoportManager.IsPersonalView(view);
            }

            // Repository selected
            if (repositoryId != null)
            {
                // Get user and authorize
                ApplicationUser? user = key != null ? GetUser(guid, key, view).user : null;
                // This fallback runs when no key was given or the key did not resolve. A user
                // found by key skips the role check below.
                if (user == null)
                {
                    user = userManager.GetUserAsync(User).Result;
                    if (user == null)
                    {
                        // The return URL keeps guid, view and repositoryId but not the key. For
                        // example, guid=abc, view=3, repositoryId=5 gives
                        // /Repository?guid=abc&view=3&repositoryId=5.
                        return RedirectToAction("Login", "Account", 
                            new { ReturnUrl = $"/Repository?guid={guid}{(view != 0 ? "&view=" + view : "")}&repositoryId={repositoryId}" });
                    }
                    // Failing the tree policy here returns 404 rather than 401.
                    if (!authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole").Result.Succeeded)
                    {
                        // The remote IP is logged, or the local IP when the remote one is missing.
                        auditServiceHTTPStatusCode.LogNotFound(user.UserName,
                            HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                        return NotFound();
                    }
                }
                // Change repository if authorized and not selected repository
                if (user.RepositoryId != repositoryId)
                {
                    IList<Calvovia.AspNetCore.Identity.Repository> assignedRepositories =
                        repositoryManager.GetAssignedReposInUserWithoutPortalAsync(user).Result;
                    if (!assignedRepositories.Any(r => r.Id == repositoryId.Value))
                    {
                        auditServiceHTTPStatusCode.LogUnauthorized(user.UserName,
                            HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                        return RedirectToAction("StatusCode", "Home", new { statusCode = 401 });
                    }
                    // The id is set on the loaded user, stored through the infoport manager, and
                    // the sign-in is refreshed so the cookie reflects it. The redirect keeps only
                    // guid and key, so the next request takes the path without a repositoryId, and
                    // view, type, style and message are dropped.
                    user.RepositoryId = repositoryId.Value;
                    infoportManager.SwitchRepository(user, repositoryId.Value);
                    signInManager.RefreshSignInAsync(user).Wait();
                    return RedirectToAction("Index", "Repository", new { guid, key});
                }

                // The requested repository is already current, so the page is rendered directly.
                return View(new RepositoryIndexModel
                {
                    ModelStyle = modelStyle, Type = type, RepositoryViewName = repositoryViewName,
                    RepositoryViewNote = repositoryViewNote,
                    ErrorMessage = message, IsPersonalView = isPersonalView
                });
            }

            // If no repository selected and not logged in
            if (!User.Claims.Any())
            {
                // A caller with no claims and neither key nor guid is sent to login. For example,
                // view=7 gives ReturnUrl /Repository?view=7.
                if (key == null && guid == null)
                {
                    if (view == 0)
                    {
                        return RedirectToAction("Login", "Account", new { ReturnUrl = "/Repository" });
                    }
                    return RedirectToAction("Login", "Account", new { ReturnUrl = "/Repository?view=" + view });
                }
                // If no key
                if (key == null)
                {
                    // A guid without a key also leads to login, and the guid is kept in the return
                    // URL.
                    return RedirectToAction("Login", "Account", new { ReturnUrl = "/Repository?guid=" + guid });
                }
                // With a key present the page is rendered without signing in. Type is left at its
                // default here.
                return View(new RepositoryIndexModel
                {
                    ModelStyle = modelStyle, RepositoryViewName = repositoryViewName, RepositoryViewNote = repositoryViewNote,
                    ErrorMessage = message, IsPersonalView = isPersonalView
                });
            }
            
            // Check if user is allowed to (not) view the repository
            if (!authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole").Result.Succeeded
                && !authorizationService.AuthorizeAsync(User, "RequireRepositoryViewRole").Result.Succeeded
                && view < 1)
            {
                // Only a caller with neither role and no view id (view < 1) is refused; any
                // positive view id lets the request through to the tree check.
                auditServiceHTTPStatusCode.LogUnauthorized(User?.Identity?.Name ?? "unidentified user",
                    HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return RedirectToAction("StatusCode", "Home", new { statusCode = 401 });
            }

            // The user is loaded from the current claims.
            lock (treeLock)
            {
                ApplicationUser user = userManager.GetUserAsync(User).Result;

                // Ensure user has a repository ID set
                IList<Calvovia.AspNetCore.Identity.Repository> repositoryIds =
                    repositoryManager.GetAssignedReposInUserWithoutPortalAsync(user).Result;
                // If the current repository is not among the assigned ones, the first assigned
                // repository is chosen. For example, with assigned ids [4, 9] and current id 2,
                // the switch goes to 4; with none assigned, it goes to 1.
                if (!repositoryIds.Select(r => r.Id).Contains(user.RepositoryId))
                {
                    // Set repository ID to correct, selected at create account will remember the previous repository selected
                    Calvovia.AspNetCore.Identity.Repository selectedRepository = repositoryIds.FirstOrDefault();
                    SwitchRepository(selectedRepository?.Id ?? 1);
                }
                
                // Try getting tree node json, if empty the user is not authorized to view the repository tree            
                IList<TreeViewNodeJson> treeViewNodesJson = 
                    treeManager.GetRepositoryTreeView(user.RepositoryId, "", 1, false, view, user, User);
                // An empty tree with no view selected means no readable nodes, so the request is
                // logged and refused. When a view is given, an empty tree still renders the page.
                if (treeViewNodesJson.Count == 0 && view == 0)
                {
                    auditServiceHTTPStatusCode.LogUnauthorized(user.UserName,
                        HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                    return View(GlobalCshtmlCodes.Unauthorized);
                }
            }
            
            return View(new RepositoryIndexModel
            {
                ModelStyle = modelStyle, Type = type, 
                RepositoryViewName = repositoryViewName, 
                RepositoryViewNote = repositoryViewNote, ErrorMessage = message,
                IsPersonalView = isPersonalView
            });
        }
        
        /// <summary>
        /// A login is only considered when key is null or empty; any non-empty key is resolved
        /// through the infoport manager. A login user must still hold the tree or view role unless
        /// view is 1 or more.
        /// </summary>
        private (ApplicationUser? user, GetUserKind usedUrlKind) GetUser(string guid, string key, int view = 0)
        {
            // When no user is found from the claims but the identity has a name, the user is
            // looked up by the id claim.
            ApplicationUser? user = string.IsNullOrEmpty(key) ? userManager.GetUserAsync(User).Result : null;
            if( user == null && string.IsNullOrEmpty(key) && User.Identity is {Name: not null})
            { 
                user = userManager.FindByIdAsync(userManager.GetUserId(User)!).Result;
            }
            
            if (user == null)
            {
                // With no login and no key there is nothing to identify the caller.
                if (string.IsNullOrEmpty(key))
                {
                    return (null, GetUserKind.Unknown);
                }
                (ApplicationUser, string guid) userAuthorized = infoportManager.UserAuthorizedByKey(key);
                // The key resolves to a user and to the element guid it was issued for.
                user = userAuthorized.Item1;
                if (user == null)
                {
                    return (null, GetUserKind.Unknown);
                }
                // For example, a key issued for guid A and a request for guid A gives FullKey.
                if (userAuthorized.guid == guid)
                {
                    return (userAuthorized.Item1, GetUserKind.FullKey);
                }
                (ICollection<DiagramPosition> diagramPositions, Point point) =
                    treeManager.GetDiagramPositions(userAuthorized.Item1.RepositoryId, userAuthorized.guid);
                // The diagram positions of the key's element are read from that user's repository.
                // If the requested guid is one of their targets, the key may be used to move on to
                // that element (LeaveKey); any other guid gives Unknown.
                if (diagramPositions.Any(p => p.TargetGUID == guid))
                {
                    return (userAuthorized.Item1, GetUserKind.LeaveKey);
                }
                return (null, GetUserKind.Unknown);
            }
            // The login path needs the tree role or the view role unless a view id of 1 or more is
            // given.
            if (!authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole").Result.Succeeded
                && !authorizationService.AuthorizeAsync(User, "RequireRepositoryViewRole").Result.Succeeded
                && view < 1)
            {
                return (null, GetUserKind.Unknown);
            }

            return (user, GetUserKind.Login);
        }
    }
}
