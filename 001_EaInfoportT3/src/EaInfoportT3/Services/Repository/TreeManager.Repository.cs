/*
 * Builds, caches and serves the per-repository tree of packages, elements and diagrams, and
 * toggles artefacts in shared and favourite views. GetRepository keeps one build task per
 * repository in the memory cache under "Tree_" plus the repository id. It then fills either that
 * cached root or a single node looked up by guid. GetViewRepository builds a separate root from a
 * view's artefacts by calling GetRepository once per artefact. GetRepositoryTreeView chooses
 * between those two, works out the user's claims along the node's path and passes them to
 * RecurseTreeItem. Asynchronous calls are awaited with .Result throughout, so every public method
 * here blocks its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.RepositoryViews;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels7;
using Calvovia.EA.Services.Repository;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.EntArch;
using EaInfoportT3.Models.RepoTreeNode.Branch;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        public IBackgroundTaskQueue Queue { get; }
        public readonly DbmsRepository _repository;
        private readonly EnterpriseArchitectStoreFactoryRepositories _eaStoreFactory;
        private readonly EnterpriseArchitectCacheFactoryRepositories _eaCacheFactory;
        private readonly ILogger _logger;
        private readonly IMemoryCache _memoryCache;
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly IDiskCache _diskCache;
        private readonly IConfiguration _configuration;
        private readonly InfoportManager _infoportManager;
        private readonly DcomRepository _dcomRepository;
        private readonly DynamicDetailManager _dynamicDetailManager;
        private readonly RepositoryViewManager RepositoryViewManager;
        private readonly ModelManager ModelManager;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly IOptions<DcomRepositoryOptions> _options;
        private readonly InfoportEntArchDbService _infoportEntArchDbService;
        private readonly ICalvoviaEntArchCanvasSettings _calvoviaEntArchCanvasSettings;
        private const string XMI_VERSION = "1.1";

        /// <summary>
        /// Only stores the injected services. The logger is typed to DbmsRepository, so entries
        /// written from this class appear under that category.
        /// </summary>
        public TreeManager(DbmsRepository dbmsRepository, EnterpriseArchitectStoreFactoryRepositories eaStoreFactory,
            EnterpriseArchitectCacheFactoryRepositories eaCacheFactory, ILogger<DbmsRepository> logger,
            IMemoryCache memoryCache, InfoportManager infoportManager, IWebHostEnvironment hostingEnvironment,
            IDiskCache diskCache, IConfiguration configuration, DcomRepository dcomRepository, IBackgroundTaskQueue queue,
            IServiceScopeFactory serviceScopeFactory, ModelManager modelManager,
            DynamicDetailManager dynamicDetailManager, RepositoryViewManager repositoryViewManager, IOptions<DcomRepositoryOptions> options,
            InfoportEntArchDbService infoportEntArchDbService, ICalvoviaEntArchCanvasSettings calvoviaEntArchCanvasSettings)
        {
            _repository = dbmsRepository;
            _eaStoreFactory = eaStoreFactory;
            _eaCacheFactory = eaCacheFactory;
            _logger = logger;
            _memoryCache = memoryCache;
            _infoportManager = infoportManager;
            _hostingEnvironment = hostingEnvironment;
            _diskCache = diskCache;
            _configuration = configuration;
            _dcomRepository = dcomRepository;
            ModelManager = modelManager;
            _serviceScopeFactory = serviceScopeFactory;
            _dynamicDetailManager = dynamicDetailManager;
            RepositoryViewManager = repositoryViewManager;
            Queue = queue;
            _options = options;
            _infoportEntArchDbService = infoportEntArchDbService;
            _calvoviaEntArchCanvasSettings = calvoviaEntArchCanvasSettings;
        }

        /// <summary>
        /// Check whether the current user is an owner of a package
        /// </summary>
        /// <param name="guid">Guid of the Package</param>
        /// <param name="user">The current user</param>
        /// <returns></returns>
        public bool IsOwner(string guid, ApplicationUser user)
        {
            // The direct cast passes null through, which the next line turns into false. A guid
            // that resolves to a non-package branch throws InvalidCastException instead of
            // returning false.
            var package = (RepoTreeBranchPackage)GetDetail(user.RepositoryId, guid, DetailProperty.None, true, false, false);
            if (package == null) return false;

            // The claims come back as a flags value. HasFlag is true whenever the Owner bit is
            // set, whatever other bits accompany it.
            var userUclaims = ModelManager.SolvePackageClaims(user.RepositoryId, user, package, this).Result;

            return userUclaims.HasFlag(ModelClaimFlag.Owner);
        }

        /// <summary>
        /// An empty guid returns the cached root for the repository. Any other guid returns the
        /// node GetNode finds, filled to the given depth.
        /// </summary>
        public RepoTreeBranch GetRepository(int repo, string guid = "", int deep = int.MaxValue, bool force = false)
        {
            RepoTreeBranch node;
            // The cache stores the Task rather than the finished tree, so concurrent callers for
            // the same repository share one build instead of each starting their own. The entry
            // has no expiry set here, so it lives until it is evicted, replaced or its build fails.
            var branchTask = _memoryCache.GetOrCreate("Tree_" + repo,
                entry =>
                {
                    // Logged only when the factory runs, that is when no task is cached for this
                    // repository.
                    _logger.LogInformation("    {method} Reload repository tree started",
                        "TreeManager.GetRepository");
                    return Task.Run(() =>
                    {
                        var root = new RepoTreeBranchRoot();
                        // The build runs on the thread pool inside the cached task. Later callers
                        // block on that same task rather than repeating the fill.
                        FillPackage(repo, root, deep, force);
                        return root;
                    });
                });
            RepoTreeBranchRoot branch;
            try
            {
                // Task.Result blocks until the shared build finishes and rethrows a failure
                // wrapped in an AggregateException.
                branch = branchTask.Result;
            }
            catch
            {
                // Dropping the entry means the next call starts a fresh build instead of receiving
                // the same faulted task again.
                _memoryCache.Remove("Tree_" + repo);
                throw;
            }
            if (string.IsNullOrEmpty(guid))
            {
                node = branch;
                // Every call fills the shared cached root again with this call's deep and force.
                // Callers asking for different depths therefore all work on one root object.
                FillPackage(repo, (RepoTreeBranchRoot)node, deep, force);
            }
            else
            {
                // If GetNode yields null, none of FillNode's type patterns match a null value, so
                // nothing is filled and null is returned. GetViewRepository checks for that null.
                node = GetNode(repo, guid, false);
                FillNode(repo, node, deep, force);
            }

            return node;
        }

        /// <summary>
        /// Same result shape as GetRepository, but it always starts a new build and overwrites the
        /// cached task instead of reusing one. A failed build stays in the cache.
        /// </summary>
        public RepoTreeBranch CreateRepositoryMemory(int repo, string guid = "", int deep = int.MaxValue,
            bool force = false)
        {
            RepoTreeBranch node;
            var root = Task.Run(() =>
            {
                var root = new RepoTreeBranchRoot();
                FillPackage(repo, root, deep, force);
                return root;
            });
            _memoryCache.Set("Tree_" + repo, root);
            // Reads back the task just stored and blocks until the new tree is built.
            var branch = _memoryCache.Get<Task<RepoTreeBranchRoot>>("Tree_" + repo)
                .Result;
            if (string.IsNullOrEmpty(guid))
            {
                node = branch;
                FillPackage(repo, (RepoTreeBranchRoot)node, deep, force);
            }
            else
            {
                node = GetNode(repo, guid, false);
                FillNode(repo, node, deep, force);
            }

            return node;
        }

        /// <summary>
        /// Assembles a fresh root holding only the artefacts listed for one view. Each artefact is
        /// filled through GetRepository, so the cached repository tree is still built or reused
        /// first.
        /// </summary>
        public RepoTreeBranch GetViewRepository(int repo, string guid = "", int deep = int.MaxValue,
            bool force = false, int view = 0)
        {
            var root = new RepoTreeBranchRoot
            {
                Diagrams = new List<RepoTreeBranchDiagram>(),
                Elements = new List<RepoTreeBranchElement>(),
                Packages = new List<RepoTreeBranchPackage>()
            };

            // The view lookup is needed only to tell personal views apart by their UserId.
            var repositoryView = RepositoryViewManager.FindByIdAsync(view).Result;
            // Short circuit deep if view is personal
            if (repositoryView.UserId != null ) deep = 0;

            // Each entry pairs a DetailKind with an artefact guid. Kinds other than the three
            // handled below are skipped by the switch.
            var artifacts = _infoportManager.GetViewArtefacts(view);
            foreach (var (kind, artefact) in artifacts)
            {
                switch (kind)
                {
                    case DetailKind.Diagram:
                        // Each case casts directly to the kind the view records. A guid that
                        // resolves to a different branch type throws InvalidCastException.
                        var diagram = (RepoTreeBranchDiagram)GetRepository(repo, artefact, deep, force);
                        if (diagram != null) root.Diagrams.Add(diagram);
                        break;
                    case DetailKind.Element:
                        var element = (RepoTreeBranchElement)GetRepository(repo, artefact, deep, force);
                        if (element != null)
                        {
                            if (deep == 0)
                            {
                                // At depth 0 the element is rebuilt from its identifying fields,
                                // icon name and Leafs. The node placed under this root is then a
                                // new object, not the one held in the cached tree.
                                element = new RepoTreeBranchElement(element.Parent, element.Guid, element.ID,
                                    element.ParentID, element.Name, element.Type, element.Stereotype,
                                    element.PackageID, element.DiagramID, element.TPos, element.NType)
                                {
                                    IconName = element.IconName,
                                    Leafs = element.Leafs
                                };
                            }

                            root.Elements.Add(element);
                        }


                        break;
                    case DetailKind.Package:
                        var package = (RepoTreeBranchPackage)GetRepository(repo, artefact, deep, force);
                        if (package != null)
                        {
                            if (deep == 0)
                            {
                                package = new RepoTreeBranchPackage(package.Parent, package.Guid, package.ID,
                                    package.ParentID, package.Name, package.Type, package.Stereotype, package.Flags,
                                    package.IsControlled)
                                {
                                    IconName = package.IconName,
                                    Leafs = package.Leafs
                                };
                            }

                            root.Packages.Add(package);
                        }

                        break;
                }
            }

            return root;
        }

        /// <summary>
        /// Toggles an artefact in the user's favourite views. If any favourite view holds it, it is
        /// removed; otherwise it is added.
        /// </summary>
        public void SwitchFavourite(int repo, ApplicationUser user, RepoTreeBranch artefact)
        {
            // Node types other than the three tested fall back to default(DetailKind). They are
            // then matched and stored under that value.
            var kind = artefact is RepoTreeBranchDiagram ? DetailKind.Diagram :
                artefact is RepoTreeBranchElement ? DetailKind.Element :
                artefact is RepoTreeBranchPackage ? DetailKind.Package :
                default(DetailKind);
            var guid = artefact.Guid;
            
            var personalViews = _infoportManager.GetUserFavouriteViews(user, repo);

            RepositoryView repositoryView = null;
            // Stops at the first favourite view that lists this guid with the same kind. Any later
            // views listing it are left alone.
            foreach (var view in personalViews)
            {
                var artifacts = _infoportManager.GetViewArtefacts(view.ID);
                if (artifacts.Any(a => a.Artefact == guid && a.Kind == kind))
                {
                    repositoryView = view;
                    break;
                }
            }

            if (repositoryView is null)
            {
                // New favourites always go into the user's first favourite view. A view is created
                // only when the user has none.
                repositoryView = personalViews.FirstOrDefault();
                // create new repo if no present in DB
                if (repositoryView is null) repositoryView = _infoportManager.CreateUserFavouriteView(user, repo);

                _infoportManager.InsertViewArtefact(repositoryView.ID, kind, guid);
            }
            else
            {
                _infoportManager.RemoveViewArtefact(repositoryView.ID, kind, guid);
            }
        }


        /// <summary>
        /// Toggles a shared view for one artefact. It returns true when a new view was created for
        /// it and false when a matching view was removed.
        /// </summary>
        public bool SwitchInfoportView(int repo, RepoTreeBranch artefact)
        {
            var kind = artefact is RepoTreeBranchDiagram ? DetailKind.Diagram :
                artefact is RepoTreeBranchElement ? DetailKind.Element :
                artefact is RepoTreeBranchPackage ? DetailKind.Package :
                default(DetailKind);

            var guid = artefact.Guid;
            var repositoryViews = _infoportManager.GetAllViews(repo);

            RepositoryView repositoryView = null;
            foreach (var view in repositoryViews)
            {
                var artifacts = _infoportManager.GetViewArtefacts(view.ID);
                if (artifacts.Any(a => a.Artefact == guid && a.Kind == kind))
                {
                    repositoryView = view;
                    break;
                }
            }
            
            // Each colour channel is drawn from 0 to 255 and formatted as HTML hex. For example,
            // channels 18, 52 and 86 give "#123456".
            var rnd = new Random();
            if (repositoryView is null)
            {
                repositoryView = new RepositoryView()
                {
                    Name = artefact.Name,
                    RepositoryId = repo,
                    Color = System.Drawing.ColorTranslator.ToHtml(
                        System.Drawing.Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)))
                };
                var id = RepositoryViewManager.CreateAsync(repositoryView).Result;

                _infoportManager.InsertViewArtefact(repositoryView.ID, kind, guid);
                return true;
            }

            // The matching view is deleted after its artefact entry is removed, whatever other
            // artefacts it may still list.
            _infoportManager.RemoveViewArtefact(repositoryView.ID, kind, guid);
            _infoportManager.RemoveViewByID(repositoryView.ID);
            return false;
        }

        /// <summary>
        /// Returns every view in the repository for which the user's first claim flag holds on at
        /// least one artefact's package path.
        /// </summary>
        public IList<RepositoryView> GetRepositoryViews(int repo, ApplicationUser user)
        {
            var viewList = new List<RepositoryView>();
            var repoViews = _infoportManager.GetAllViews(repo);
            foreach (var repoView in repoViews)
            {
                var elements = _infoportManager.GetViewArtefacts(repoView.ID);
                foreach (var (kind, artefact) in elements)
                {
                    // Resolves the artefact at depth 1. A null result means the guid no longer
                    // resolves in the tree.
                    var repo2 = GetRepository(repo, artefact, 1);
                    if (repo2 == null)
                    {
                        // An artefact that no longer resolves removes its entry and the whole
                        // view. The break stops examining a view that has just been deleted.
                        _infoportManager.RemoveViewArtefact(repoView.ID, kind, artefact);
                        _infoportManager.RemoveViewByID(repoView.ID);
                        break;
                    }

                    // The path comes from PathNode with an empty root, and the node itself is
                    // appended so its own claims are included in the check.
                    var path = PathNode(repo, repo2, "", true);
                    path.Add(repo2);
                    var userclaims = _infoportManager.GetPackageClaims(path, user, this);
                    if (userclaims.Item1)
                    {
                        // The first readable artefact adds the view. Breaking here keeps each view
                        // in the list at most once.
                        viewList.Add(repoView);
                        break;
                    }
                }
            }

            return viewList;
        }


        /// <summary>
        /// Like GetRepositoryViews but limited to the user's favourite views. An artefact that no
        /// longer resolves is only removed from the view, and the view itself is kept.
        /// </summary>
        public IList<RepositoryView> GetUserViews(int repo, ApplicationUser user)
        {
            var viewList = new List<RepositoryView>();
            var repoViews = _infoportManager.GetUserFavouriteViews(user, repo);
            foreach (var repoView in repoViews)
            {
                var elements = _infoportManager.GetViewArtefacts(repoView.ID);
                // loop until a accessible view is found
                foreach (var (kind, artefact) in elements)
                {
                    var repo2 = GetRepository(repo, artefact, 0);
                    if (repo2 == null)
                    {
                        _infoportManager.RemoveViewArtefact(repoView.ID, kind, artefact);
                        continue;
                    }

                    var path = PathNode(repo, repo2, "", true);
                    path.Add(repo2);
                    // Drops the path's first entry before the claims check, which
                    // GetRepositoryViews does not do.
                    path.RemoveAt(0);
                    var userclaims = _infoportManager.GetPackageClaims(path, user, this);

                    if (userclaims.Item1)
                    {
                        viewList.Add(repoView);
                        break;
                    }
                }
            }

            // ToList hands back a new list rather than viewList itself.
            return viewList.ToList();
        }
        public ListDataViewModelJson GetRepositoryListView(int repo, string guid = "", 
            string root = "", int deep = int.MaxValue, bool force = false, int view = 0, 
            ApplicationUser user = null, ClaimsPrincipal User =null)
        {
            // An empty guid is replaced by the Guid.Empty string before the lookup. A guid that
            // resolves to no node returns null to the caller.
            var node = GetNode(repo, string.IsNullOrEmpty(guid) ? Guid.Empty.ToString() : guid, false);
            if (node == null) return null;


            // True when a view is chosen and the caller gave no root to anchor the tree.
            var setViewKeepNodeSelected = (view != 0) && string.IsNullOrEmpty(root);
            var isPersonalView = _infoportManager.IsPersonalView(view);

            if (isPersonalView)
            {
                // Personal views are always built from the view itself with an empty guid, and the
                // caller's guid is echoed back unchanged.
                var repoList = GetRepositoryTreeView(repo, "", deep, force, view, user, User);
                var model = new ListDataViewModelJson
                {
                    Tree = repoList,
                    Guid = guid,
                    View = view
                };
                return model;
            }

            if (setViewKeepNodeSelected)
            {
                // set the repository to the parent of the first artefact in the view
                var viewNode = _infoportManager.GetViewArtefacts(view);
                // Anchors the tree at the parent of the view's first listed artefact, and that
                // parent's guid becomes the root.
                var firstNode = GetParent(repo, GetNode(repo, viewNode.FirstOrDefault().Artefact, false));
                root = firstNode.Guid;
            }

            // The path runs from root down to the node, and the node itself is appended as the
            // last entry.
            var nodes = PathNode(repo, node, root, true);
            nodes.Add(node);

            // Picks the second path entry when there is one. For a path [A, B, node] the selected
            // guid is B's; for a single-entry path it is that entry.
            var parent = nodes?.Count > 1 ? nodes[1] : nodes[0];
            if (setViewKeepNodeSelected)
            {
                var repoListView = GetRepositoryTreeView(repo, "", deep, force,view,user,User);
                var viewModel = new ListDataViewModelJson
                {
                    Tree = repoListView,
                    Guid = parent.Guid,
                    View = view
                };

                return viewModel;
            }

            // Without a view anchor, the tree is built from the first path entry. The second entry
            // is reported as the selected guid.
            var repoList2 = GetRepositoryTreeView(repo, nodes[0].Guid, deep, force,view,user,User);
            var model2 = new ListDataViewModelJson
            {
                Tree = repoList2,
                Guid = parent.Guid,
                View = view
            };
            return model2;
        }


        public IList<TreeViewNodeJson> GetRepositoryTreeView(int repo, string guid = "", int deep = int.MaxValue, bool force = false, int view = 0, ApplicationUser user = null, ClaimsPrincipal User = null)
        {
            // A guid, or no view at all, goes through the repository tree. Only a view id with an
            // empty guid builds the view's separate root.
            var node = view == 0 || !string.IsNullOrEmpty(guid)
                ? GetRepository(repo, guid, deep, force)
                : GetViewRepository(repo, guid, deep, force, view);

            var repoTreeViewList = new List<TreeViewNodeJson>();
            // These flags stay false for an empty guid or the literal guid compared below. In that
            // case RecurseTreeItem receives no claims at all.
            var ownership = false;
            var readClaim = false;
            var writeClaim = false;
            var signOverClaim = false;
            var userOClaim = false;
            if (!string.IsNullOrEmpty(guid) && guid != null && guid != "00000000-0000-0000-0000-000000000000")
            {
                if (node is RepoTreeBranchPackage package)
                {
                    var items = PathNode(repo, package, "", true);
                    items.Add(package);
                    // That entry is removed from the path before claims are solved. Single would
                    // throw if it appeared more than once.
                    if (items.Select(p => p.Guid).Contains("00000000-0000-0000-0000-000000000000"))
                    {
                        var rootNode = items.Single(p => p.Guid == "00000000-0000-0000-0000-000000000000");
                        items.Remove(rootNode);
                    }

                    // If the removed entry was the only one on the path, no claims are solved and
                    // every flag stays false.
                    if (items.Count > 0)
                    {
                        // Tuple positions 2 to 6 map, in order, onto ownership, read, write,
                        // sign-over and the user-O flag. The first position is only used by the
                        // view listings above.
                        var userclaims = _infoportManager.GetPackageClaims(items, user, this);
                        ownership = userclaims.Item2;
                        readClaim = userclaims.Item3;
                        writeClaim = userclaims.Item4;
                        signOverClaim = userclaims.Item5;
                        userOClaim = userclaims.Item6;
                    }
                }
                else if (node is RepoTreeBranchElement element)
                {
                    // For elements the path is passed as PathNode returns it, without the element
                    // appended, unlike the package branch above.
                    var userclaims = _infoportManager.GetPackageClaims(PathNode(repo, element, "", true),
                        user, this);
                    ownership = userclaims.Item2;
                    readClaim = userclaims.Item3;
                    writeClaim = userclaims.Item4;
                    signOverClaim = userclaims.Item5;
                    userOClaim = userclaims.Item6;
                }
            }
            repoTreeViewList.AddRange(RecurseTreeItem(repo, node, deep,
                user, User, ownership, readClaim, writeClaim, signOverClaim, userOClaim));
            return repoTreeViewList;
        }


        #region Repo Node Filling

        /// <summary>
        /// Dispatches on the node's runtime type to the matching fill method. A null node or any
        /// other branch type matches no case and is left unfilled.
        /// </summary>
        private void FillNode(int repo, RepoTreeBranch node, int deep, bool force)
        {
            switch (node)
            {
                case RepoTreeBranchDiagram tree:
                    FillDiagram(repo, tree, deep, force);
                    break;
                case RepoTreeBranchElement tree:
                    FillElement(repo, tree, deep, force);

                    break;
                case RepoTreeBranchPackage tree:
                    FillPackage(repo, tree, deep, force);
                    break;
                case RepoTreeBranchAttribute tree:
                    FillAttribute(repo, tree, deep, force);
                    break;
                case RepoTreeBranchOperation tree:
                    FillOperation(repo, tree, deep, force);
                    break;
            }
        }

        #endregion

        #region repositoryAuthorizeKeys

        /// <summary>
        /// Returns the same list instance it was given, after the store's SearchAllKeyTables has
        /// been run over it; no copy is made.
        /// </summary>
        public List<DetailAuthorizeKey> FillNamesIntoAuthorizeKeys(int repo, List<DetailAuthorizeKey> detailAuthorizeKeys)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);

            eaStore.SearchAllKeyTables(detailAuthorizeKeys);
            
            return detailAuthorizeKeys;
        }

        #endregion repositoryAuthorizeKeys 

        public string GetDiagramNameByGuid(int repoId, string eaGuid)
        {
            var eaStore = _eaStoreFactory.Resolve(repoId);
            // The generic argument selects lookup by guid string here. FindDiagramById uses the
            // int variant to look up by numeric id.
            var diagram = eaStore.LoadDiagramItemAsync<string>(eaGuid).Result;
            
            if (diagram == null) return null;
            
            return diagram.Name;
        }
        
        public RepoTreeBranchDiagram FindDiagramById(int repoId, int id)
        {
            var eaStore = _eaStoreFactory.Resolve(repoId);
            // Blocks on the store's load and returns its result unchanged, including null when
            // nothing is found.
            var diagram = eaStore.LoadDiagramItemAsync<int>(id).Result;

            return diagram;
        }
    }
}
