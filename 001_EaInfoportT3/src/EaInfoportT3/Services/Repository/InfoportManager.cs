/*
 * Acts as the service layer between controllers and the repository store (`_infoport`), the claim
 * resolver (`_modelManager`), the identity user manager, the licence settings and an in-memory
 * cache. It picks a tree-node icon in two ways: fixed keys for the root and top-level packages,
 * and otherwise a four-step fallback search over the icon rows. It turns the resolved claim flags
 * of a package into access answers, with admin roles bypassing the resolver. It hands access keys,
 * views, default diagrams and visited-artefact logging straight to `_infoport`. It also builds the
 * dynamic detail-page structures whose pages and bundles are cached for ten minutes under
 * `CACHE_KEYS` prefixes. Most callers block on async work with `.Result`, so the public methods
 * here are synchronous apart from `GetDetailPages`.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Controllers;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models;
using EaInfoportT3.Models.DynamicDetail;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using BundleItemDetails = EaInfoportT3.Models.DynamicDetail.DetailBundleItemWrap;
using BundleDetails = EaInfoportT3.Models.DynamicDetail.DetailBundleWrap;
using DynamicItemDetails  = EaInfoportT3.Models.DynamicDetailDynamicItems.DynamicItem;

namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// All state is injected through the constructor and kept in readonly fields, so one instance
    /// carries no per-call state other than what the shared `IMemoryCache` holds.
    /// </summary>
    public class InfoportManager
    {
        /// <summary>
        /// Store behind nearly every method: icons, authorized keys, views, visited artefacts and
        /// the detail page, bundle and item tables.
        /// </summary>
        private readonly DbmsInfoport _infoport;
        /// <summary>
        /// Used here only for the `AdminPortal` and `AdminRepository` role checks and for looking
        /// up a user by name when a key is redeemed.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository>  _userManager;
        /// <summary>
        /// Read only through its `Features` section, for the `Discusion` and `TreeRightRead`
        /// switches that add extra tabs in `GetPropertyBundlesWithItemsByUser`.
        /// </summary>
        private readonly Licence _licence;
        /// <summary>
        /// Supplies the `ModelClaimFlag` value for a package and user, which the three permission
        /// methods translate into booleans.
        /// </summary>
        private readonly ModelManager _modelManager;
        /// <summary>
        /// Holds detail pages, bundles and items, each entry expiring ten minutes after creation,
        /// so changes made in the store can take up to ten minutes to show.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// Values accepted after a top-level package's VICON flag. A value found here yields a
        /// numbered key such as `VICON3`, and any other value yields the plain `VICON` key.
        /// </summary>
        public readonly string[] VICONS = ["1", "2", "3", "4", "5"];
      
        public InfoportManager(DbmsInfoport dbmsInfoport, 
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository> userManager,
            Licence licence, ModelManager modelManager, IMemoryCache memoryCache)
        {
            _infoport = dbmsInfoport;
            _userManager = userManager;
            _licence = licence;
            _modelManager = modelManager;
            _memoryCache = memoryCache;
        }
      
        internal string GetIcon(Calvovia.EA.Models.RepositoryNode.RepoTreeBranch node)
        {
            // Starts empty so the `IsNullOrEmpty` guard lets lookup step 1 run.
            string icon = "";
            
            // Return the icon of the Variation Point package
            if (node is RepoTreeBranchPackage package)
            {
                // ROOT NODE
                if (package?.Parent.Parent == null)
                {
                    // A package with no grandparent is treated as the tree root and gets its own
                    // key without touching the icon table.
                    return "ROOT";
                }

                // Check for child package in ROOT and give a special icon
                if ((package.Parent.Parent as RepoTreeBranch)?.Name == "Repository")
                {
                    // Is it a VICON category?
                    var flagItems = package.Flags.SplitToDictionary(';');
                    // Packages whose grandparent is named `Repository` never reach the table
                    // lookup. They return `VICON<n>`, `VICON`, `PCK_VER` or `VICON` in the order
                    // checked, so a flagged package wins over a controlled one.
                    if (flagItems.TryGetValue("VICON", out var viconType))
                    {
                        // Example: a flag value of `3` returns `VICON3`, while a value of `9` is
                        // not in `VICONS` and returns plain `VICON`.
                        if (VICONS.Contains(viconType))
                        {
                            // The result is built from the flag value itself, so it always matches
                            // one of the five listed entries.
                            return $"VICON{viconType}";
                        }

                        // A VICON flag with an unrecognised value still gets a category icon
                        // rather than the table lookup.
                        return $"VICON";
                    }
                    // Is it Controlled (belongs to a model like a PCK)
                    if (package.IsControlled)
                    {
                        // Reached only when no VICON flag exists, so a controlled package that
                        // also has a VICON flag keeps the VICON key.
                        return $"PCK_VER";
                    }
                    // Regular packages get the VICON icon
                    if (!flagItems.ContainsKey("VICON"))
                    {
                        // At this point the VICON key is known to be absent, so every remaining
                        // top-level package returns here.
                        return $"VICON";
                    }
                }
            }

            // Find the type to seek the icon in DB with {0_"Element"/"Diagram"}
            string iconType = node is RepoTreeBranchDiagram ? "DIAGRAM" : "ELEMENT";

            // Find the artefact type with {1_"BUC", "NodeA"...}
            string artefactTypeType = node.Type?.ToUpperInvariant() ?? "";

            // Find the Stereotype
            string stereotype = node is RepoTreeBranchDiagram diagram ? "" : node.Stereotype;

            // Find it Diagram type
            var diagramType = (node as RepoTreeBranchDiagram)?.Stereotype ?? "";

            // Find the ObjectType with {3_8}
            int nType = (node as RepoTreeBranchElement)?.NType ?? 0;


            // Format the stereotype
            if (!string.IsNullOrEmpty(stereotype))
            {
                // The node stereotype is upper-cased before matching, so icon rows must store
                // stereotypes in upper case to match in steps 1 and 2.
                stereotype = stereotype.ToUpper();
            }

            // The full icon list is fetched on every call and then filtered in memory by the four
            // steps below.
            var iconsList = _infoport.GetIcons();

            // Conditions to seek the icon: artefactTypeType(type), iconType(Type), nType, stereotype
            // 1. Seek using all parameters {1_"BUC"} {0_"Element1} {3_8} {2_2}
            if(string.IsNullOrEmpty(icon)) icon = iconsList.Where(i => 
                                                        i.TypeType == artefactTypeType && 
                                                        i.Name == iconType && 
                                                        i.NType == nType && 
                                                        i.Stereotype == stereotype)
                                                        .Select(i => i.IconName)
                                                        .FirstOrDefault();

            // 2. Seek without diagram stereotype, only element compatible {1_"BUC"} {0_"Element1} {3_8} {2_""}
            if (string.IsNullOrEmpty(icon) && nType == 8) icon = iconsList.Where(i =>
                                                                i.TypeType == artefactTypeType &&
                                                                i.Name == iconType &&
                                                                i.NType == 0 &&
                                                                i.Stereotype == stereotype)
                                                                .Select(i => i.IconName)
                                                                .FirstOrDefault();

            // 3. Seek without Stereotype {1_"BUC"} {0_"Element1} {3_8} {2_""}
            if (string.IsNullOrEmpty(icon)) icon = iconsList.Where(i => 
                                                    i.TypeType == artefactTypeType && 
                                                    i.Name == iconType && 
                                                    i.NType == nType && 
                                                    i.Stereotype == "")
                                                    .Select(i => i.IconName)
                                                    .FirstOrDefault();

            // 4. Seek without Stereotype and ObjectType and compatibility for Diagram {1_"BUC"} {0_"Element1} {3_0} {2_""}
            if (string.IsNullOrEmpty(icon)) icon = iconsList.Where(i => 
                                                    i.TypeType == artefactTypeType && 
                                                    i.Name == iconType && 
                                                    i.NType == 0 && 
                                                    i.Stereotype == "")
                                                    .Select(i => i.IconName)
                                                    .FirstOrDefault();


            // `FirstOrDefault` yields null when no row matches. A matched row with an empty
            // `IconName` also lets the next step run. Either way the caller gets an empty string,
            // never null.
            return icon ?? "";
        }

        /// <summary>
        /// Returns seven flags (read, edit, delete, review, owner, baseline, structure-edit) for
        /// the deepest package found in `nodePath`. An admin gets every flag except structure-edit.
        /// </summary>
        internal (bool readAccess, bool editAccess, bool deleteAccess, bool reviewAccess, bool ownerAccess, bool baselineAccess, bool structureEditAccess) 
            GetPackageClaims(List<RepoTreeBranch> nodePath, ApplicationUser user, TreeManager treeManager)
        {
            if (user is null)
            {
                // Without a user nothing is granted, not even read.
                return (false, false, false, false, false, false, false);
            }
            // The role checks block on the async identity calls. Either admin role skips claim
            // resolution entirely.
            if ((_userManager.IsInRoleAsync(user, "AdminPortal").Result 
                                        || _userManager.IsInRoleAsync(user, "AdminRepository").Result
                                        ))
            {
                // Admins get `structureEditAccess` false, because that flag marks the restricted
                // structure-only case rather than an extra right.
                return (true, true, true, true, true, true, false);
            }

            // Read starts granted and is removed only when the resolved flag is exactly `None`;
            // every other flag leaves it true.
            bool readAccess = true;
            bool editAccess = false;
            bool deleteAccess = false;
            bool reviewAccess = false;
            bool ownerAccess = false;
            bool baselineAccess = false;
            bool structureEditAccess = false;

            // Non-package nodes such as elements or diagrams are dropped so the claims come from
            // the last package in the path.
            List<RepoTreeBranch> subNodePath = new();
            foreach (var node in nodePath)
            {
                if(node is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage nodePackage)
                {
                    subNodePath.Add(node);
                }
            }

            // `Last()` throws `InvalidOperationException` when `nodePath` holds no package, so
            // callers must pass a path containing at least one package. The resolver is async and
            // is awaited by blocking on `.Result`.
            ModelClaimFlag fClaimFlag = _modelManager.SolvePackageClaims(user.RepositoryId, user, (RepoTreeBranchPackage)subNodePath.Last(), treeManager)
                .Result;

            // `Equals` is used, so only a flag value of exactly `None` removes read access.
            if (fClaimFlag.Equals(ModelClaimFlag.None))
            {
                readAccess = false;
            }
            // Structure-edit is set only when the flag is exactly `Structured`; a combination such
            // as `Structured|Edit` leaves it false.
            if (fClaimFlag.Equals(ModelClaimFlag.Structured))
            {
                structureEditAccess = true;
            }

            // Owner implies edit, and the same pattern follows for delete and review. Example:
            // `Edit|Review` gives read, edit and review true with delete, owner and baseline
            // false.
            if (fClaimFlag.HasFlag(ModelClaimFlag.Edit) || fClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                editAccess = true;
            }

            if (fClaimFlag.HasFlag(ModelClaimFlag.Delete) || fClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                deleteAccess = true;
            }

            if (fClaimFlag.HasFlag(ModelClaimFlag.Review) || fClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                reviewAccess = true;
            }

            if (fClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                ownerAccess = true;
            }

            // Baseline access is never implied by Owner; it needs its own bit.
            if (fClaimFlag.HasFlag(ModelClaimFlag.Baseline))
            {
                baselineAccess = true;
            }

            return (readAccess, editAccess, deleteAccess, reviewAccess, ownerAccess, baselineAccess, structureEditAccess);
        }


        /// <summary>
        /// Gives a single yes or no on whether the user may use the package at the end of
        /// `nodePath`, with the same null-user, admin and path rules as `GetPackageClaims`.
        /// </summary>
        internal bool IsPackageAllowed(List<RepoTreeBranch> nodePath, ApplicationUser user, ClaimsPrincipal User, TreeManager treeManager)
        {
            if (user is null)
            {
                return false;
            }
            if ((_userManager.IsInRoleAsync(user, "AdminPortal").Result
                             || _userManager.IsInRoleAsync(user, "AdminRepository").Result
                             ))
            {
                return true;
            }

            // Any resolved flag other than the two rejected below allows the package.
            bool returnValue = true;

            List<RepoTreeBranch> subNodePath = new();
            foreach (var node in nodePath)
            {
                if(node is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage nodePackage)
                {
                    subNodePath.Add(node);
                }
            }

            // As in `GetPackageClaims`, the path must contain a package or `Last()` throws.
            ModelClaimFlag fClaimFlag = _modelManager.SolvePackageClaims(user.RepositoryId, user, (RepoTreeBranchPackage)subNodePath.Last(), treeManager)
                .Result;

            if (fClaimFlag.Equals(ModelClaimFlag.None))
            {
                return false;
            }

            // A package resolved to exactly `Structured` is refused here, matching the case where
            // `GetPackageClaims` grants only structure-edit.
            if (fClaimFlag == ModelClaimFlag.Structured)
            {
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Tests one `ModelClaimFlag` against the resolved flags of the deepest package in the
        /// path. Null users get false and admins always get true.
        /// </summary>
        internal bool IsPackageByFlag(ModelClaimFlag claimFlag, List<RepoTreeBranch> nodePath, ApplicationUser user, ClaimsPrincipal User, TreeManager treeManager)
        {
            if (user is null)
            {
                return false;
            }
            if ((_userManager.IsInRoleAsync(user, "AdminPortal").Result
                             || _userManager.IsInRoleAsync(user, "AdminRepository").Result
                             ))
            {
                return true;
            }

            bool returnValue = false;

            List<RepoTreeBranch> subNodePath = new();
            foreach(var node in nodePath)
            {
                if(node is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage nodePackage)
                {
                    subNodePath.Add(node);
                }
            }

            ModelClaimFlag fClaimFlag = _modelManager.SolvePackageClaims(user.RepositoryId, user, (RepoTreeBranchPackage)subNodePath.Last(), treeManager)
                .Result;

            // `HasFlag` needs every bit of `claimFlag` to be present, so passing a combined flag
            // demands all of its parts.
            if (fClaimFlag.HasFlag(claimFlag))
            {
                return true;
            }
            return returnValue;
        }

        /// <summary>
        /// Redeems an authorization key. It returns the user with `RepositoryId` set to the
        /// repository stored with the key, together with the guid stored with the key, or `(null,
        /// null)` when the key is unknown.
        /// </summary>
        public (ApplicationUser user, string guid) UserAuthorizedByKey(string key)
        {
            var (userName, repoId, guid) =  _infoport.GetUserNameAuthorizedByKey(key);
            if (userName != null)
            {
                var user = _userManager.FindByNameAsync(userName).Result;
                // FindByNameAsync returns null when the stored name no longer exists. The key is
                // then refused like an unknown key.
                if (user == null)
                {
                    return (null, null);
                }
                // Overwrites the repository on the loaded user object so later calls that read
                // `user.RepositoryId`, such as claim resolution, use the key's repository. This
                // method does not save the change.
                user.RepositoryId = repoId;
                return (user, guid);
            }
            return (null, null);
        }

        /// <summary>
        /// Creates a new random key and stores it against the user, the given guid and the user's
        /// current `RepositoryId`, with audit data. The returned key is what `UserAuthorizedByKey`
        /// later accepts.
        /// </summary>
        public string GetUserAuthorizeKey(string guid, ApplicationUser user, BasicAuditInformation basicAuditInformation)
        {
            // The key is a new GUID in its default hyphenated form wrapped in braces, and is
            // generated fresh on every call.
            string key = @"{" + Guid.NewGuid().ToString() + "}";
            _infoport.AddAuthorizedKey(user, guid, key, user.RepositoryId, basicAuditInformation);
            return key;
        }

        /// <summary>
        /// Lists the authorized keys stored for one repository.
        /// </summary>
        public List<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> GetIDNameGuidInAuthorizedKeys(int RepoId)
        {
            return _infoport.GetIDNameGuidInAuthorizedKeys(RepoId);
        }

        /// <summary>
        /// Lists the authorized keys of one repository that `_infoport` reports for deleted users,
        /// separately from `GetIDNameGuidInAuthorizedKeys`.
        /// </summary>
        public List<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> GetIDNameGuidInAuthorizedKeysForDeletedUsers(int RepoId)
        {
            return _infoport.GetIDNameGuidInAuthorizedKeysForDeletedUsers(RepoId);
        }

        /// <summary>
        /// Deletes keys by their row IDs, passing audit data to the store.
        /// </summary>
        public void RemoveKeysByIDs(List<int> IDs, BasicAuditInformation basicAuditInformation)
        {
            _infoport.RemoveAuthorizedKeysByIDs(IDs, basicAuditInformation);
        }

        public List<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> GetKeysByIDs(List<int> IDs)
        {
            // `ToList` materialises the store's result so the caller gets its own list.
            return _infoport.GetAuthorizedKeysByIDs(IDs).ToList();
        }

        /// <summary>
        /// Hands the listed keys to the given user through the store and returns its success flag.
        /// </summary>
        public bool ConvertAccessKeysToUser(IList<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> keysWithIds, ApplicationUser applicationUserWithId)
        {
            return _infoport.ConvertAccessKeysToUser(keysWithIds, applicationUserWithId);
        }

        public string GetNameByUserId(string id)
        {
            return _infoport.GetNameByUserId(id);
        }

        /// <summary>
        /// Delegates changing the user's current repository to the store.
        /// </summary>
        internal void SwitchRepository( ApplicationUser user, int repo)
        {
            _infoport.SwitchRepository(user, repo);
        }

        /// <summary>
        /// Records that the user opened an artefact, identified by guid and kind, in the given
        /// repository.
        /// </summary>
        public void LogVisitedArtefact(ApplicationUser user, int repo, string guid, Calvovia.Models.Infoport.DetailKind detailKind )
        {
            _infoport.LogVisitedArtefact(user, repo, guid, detailKind);
        }

        public void DeleteVisitedArtefacts()
        {
        }


        /// <summary>
        /// Returns the artefacts of a view as kind and guid pairs.
        /// </summary>
        public System.Collections.Generic.IList<(Calvovia.Models.Infoport.DetailKind Kind, string Artefact)> GetViewArtefacts(int view)
        {
            return _infoport.GetViewArtefacts(view);
        }

        public bool IsPersonalView(int viewId) 
        {
            return _infoport.IsPersonalView(viewId);
        }

        /// <summary>
        /// Delegates creating a favourites view for the user in a repository to the store.
        /// </summary>
        public Calvovia.Models.Infoport.RepositoryView CreateUserFavouriteView(ApplicationUser user, int repo)
        {
            return _infoport.CreateUserFavouriteView(user, repo);
        }

        public Calvovia.Models.Infoport.RepositoryView CreateInfoportView(int repo)
        {
            return _infoport.CreateInfoportView(repo);
        }

        /// <summary>
        /// Saves a view object. `SetDefaulDiagramToView` and `RemoveDefaulDiagramForView` also use
        /// it after changing the default diagram.
        /// </summary>
        public Microsoft.AspNetCore.Identity.IdentityResult UpdateView(Calvovia.Models.Infoport.RepositoryView repositoryView)
        {
            return _infoport.UpdateView(repositoryView);
        }

        public System.Collections.Generic.IList<Calvovia.Models.Infoport.RepositoryView> GetUserFavouriteViews(ApplicationUser user, int repo)
        {
            return _infoport.GetUserFavouriteViews(user, repo);
        }

        internal System.Collections.Generic.IList<Calvovia.Models.Infoport.RepositoryView> GetAllViews(int repo)
        {
            return _infoport.GetAllViews(repo);
        }

        /// <summary>
        /// Adds one artefact to a view and returns the store's integer result.
        /// </summary>
        internal int InsertViewArtefact(int  view, Calvovia.Models.Infoport.DetailKind kind, string  guid)
        {
            return _infoport.InsertViewArtefact(view, kind, guid);
        }

        internal void RemoveViewArtefact(int view, Calvovia.Models.Infoport.DetailKind kind, string guid)
        {
            _infoport.RemoveViewArtefact(view, kind, guid);
        }

        internal Microsoft.AspNetCore.Identity.IdentityResult RemoveViewByID(int view)
        {
            return _infoport.RemoveViewByID(view);
        }

        /// <summary>
        /// Loads the view, sets its default diagram guid and saves the whole view back.
        /// </summary>
        public Microsoft.AspNetCore.Identity.IdentityResult SetDefaulDiagramToView(int viewID, string guid)
        {
            var view = _infoport.FindByViewID(viewID);
            view.DefaultDiagramGuid = guid;
            return _infoport.UpdateView(view);
        }

        /// <summary>
        /// Clears the default diagram of the view by setting it to null; the `guid` argument is not
        /// compared with the current value.
        /// </summary>
        public Microsoft.AspNetCore.Identity.IdentityResult RemoveDefaulDiagramForView(int viewID, string guid)
        {
            var view = _infoport.FindByViewID(viewID);
            view.DefaultDiagramGuid = null;
            return _infoport.UpdateView(view);
        }

        /// <summary>
        /// Returns null when the view is not found or has no default diagram.
        /// </summary>
        public string GetDefaultDiagramInView(int viewID)
        {
            var view = _infoport.FindByViewID(viewID);

            return view?.DefaultDiagramGuid;
        }

        /// <summary>
        /// Returns the detail pages for the first non-null scope in the order user, group,
        /// repository, system regid, filtered by kind, type and stereotype, and caches the list for
        /// ten minutes.
        /// </summary>
        public async Task<List<DetailPageWrap>> GetDetailPages(
            ApplicationUser user,
            ApplicationGroup group,
            Calvovia.AspNetCore.Identity.Repository repository,
            Calvovia.Models.Infoport.Regid regid,
            bool hierarchy,
            Calvovia.Models.Infoport.DetailKind kind = Calvovia.Models.Infoport.DetailKind.Unknown,
            string type = null,
            string stereotype = null)
        {
            // The key concatenates every argument without separators. Example: user `u1`, no
            // group, no repository or regid, hierarchy true, kind `Element`, no type or stereotype
            // gives the prefix followed by `u100TrueElement`, since null ids add nothing and
            // missing numeric ids add `0`.
            string cacheKey = CACHE_KEYS.DetailPages +
                user?.Id +
                group?.Id +
                (repository?.Id ?? 0) + (regid?.ID ?? 0) +
                hierarchy +
                kind + 
                type +
                stereotype;
            // The shared `CACHE_KEYS.CancellationTokenDynamicDetailStore` is passed with this
            // entry, as with the three page-ID helpers at the end of the class.
            var list = await _memoryCache.GetOrCreateAsync(cacheKey, async entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                List<DetailPageWrap> innerList = new List<DetailPageWrap>();
                // Only one scope is queried. When a user is given, any group, repository or regid
                // is ignored.
                if (user != null)
                {
                    innerList = _infoport.GetDetailPagesByUser(user, hierarchy, kind, type, stereotype);
                }
                else if(group != null)
                {
                    innerList = _infoport.GetDetailPagesByGroup(group, hierarchy, kind, type, stereotype);
                }
                else if (repository != null)
                {
                    innerList = _infoport.GetDetailPagesByRepository(repository, hierarchy, kind, type, stereotype);
                }
                else if (regid != null)
                {
                    innerList = _infoport.GetDetailPagesBySystem(regid, hierarchy, kind, type, stereotype);
                }

                // The store calls are synchronous; `Task.FromResult` only wraps the result for the
                // async factory. When every scope is null an empty list is cached.
                return await Task.FromResult(innerList);
            }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
            return list;
        }

        public List<List<string>> GetDetailBundlesWithItemsByUser(ApplicationUser user = null,
            Calvovia.Models.Infoport.DetailKind kind= Calvovia.Models.Infoport.DetailKind.Unknown,
            string type = null,
            string stereotype = null)
        {
            // This takes only the first matching page. With no page at all there are no rows.
            var detailBundles = GetDetailPages(user, null, null, null, true, kind, type, stereotype).Result.FirstOrDefault();
            // Only the ID of the first page is used; its bundle rows come from the page-ID cache.
            return detailBundles == null ? new List<List<string>>() : GetDetailBundlesWithItemsByPageIdCached(detailBundles.ID).Result;
        }

        public List<List<DynamicItemDetails>> GetDetailBundlesWithItemsByUserWithoutHeader(ApplicationUser user = null,
            Calvovia.Models.Infoport.DetailKind kind= Calvovia.Models.Infoport.DetailKind.Unknown,
            string type = null,
            string stereotype = null)
        {
            // Same page choice as `GetDetailBundlesWithItemsByUser`, but it returns the body
            // bundle rows as item objects instead of strings.
            var detailBundles = GetDetailPages(user, null, null, null, true, kind, type, stereotype).Result.FirstOrDefault();
            return detailBundles == null ? new List<List<DynamicItemDetails>>() : GetDetailBundlesNotHeaderWithItemsByPageIdCached(detailBundles.ID).Result;
        }

        public List<List<DynamicItemDetails>> GetDetailBundlesWithItemsWithoutHeaderDefault(
                                                            Calvovia.Models.Infoport.DetailKind kind = Calvovia.Models.Infoport.DetailKind.Unknown,
                                                            string type = null,
                                                            string stereotype = null)
        {
            // Uses the system regid with the lowest ID. The page list here comes straight from the
            // store and bypasses the `GetDetailPages` cache, while the bundle rows are still
            // cached.
            var detailBundle = _infoport.Regids.OrderBy(r => r.ID).FirstOrDefault();
            var detailBundles = _infoport.GetDetailPagesBySystem(detailBundle, true, kind, type, stereotype).FirstOrDefault();
            // Takes the first system page for the kind, type and stereotype, with hierarchy on.
            return GetDetailBundlesNotHeaderWithItemsByPageIdCached(detailBundles.ID).Result;
        }

        public List<List<string>> GetDetailBundlesWithItemsByUserJustHeader(ApplicationUser user = null,
            Calvovia.Models.Infoport.DetailKind kind= Calvovia.Models.Infoport.DetailKind.Unknown,
            string type = null,
            string stereotype = null)
        {
            // Returns only the header bundle rows of the user's first matching page, or an empty
            // list when no page matches.
            var detailBundles = GetDetailPages(user, null, null, null, true, kind, type, stereotype).Result.FirstOrDefault();
            return detailBundles == null ? new List<List<string>>() : GetDetailBundlesHeaderWithItemsByPageIdCached(detailBundles.ID).Result;
        }

        /// <summary>
        /// Caches bundle items per bundle ID with the synchronous `GetOrCreate`. Unlike the page-ID
        /// helpers, no shared token is passed with the entry.
        /// </summary>
        public List<BundleItemDetails> GetDetailItemsByBundle(int id)
        {
            var result = _memoryCache.GetOrCreate(CACHE_KEYS.GetDetailItemsByBundle + id.ToString(), (entry) =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                var result = _infoport.GetDetailItemsByBundle(id);
                return result;
            });
            return result;
        }

        /// <summary>
        /// Caches bundles per page ID in the same way as `GetDetailItemsByBundle`.
        /// </summary>
        public List<BundleDetails> GetDetailBundlesByPage(int id)
        {
            var result = _memoryCache.GetOrCreate(CACHE_KEYS.GetDetailBundlesByPage + id.ToString(), (entry) =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                var result = _infoport.GetDetailBundlesByPage(id);
                return result;
            });
            return result;
        }
        
        /// <summary>
        /// Returns the first header row of the first page for `kind`.
        /// `GetPropertyBundlesWithItemsByUser` reads each entry of that row as the name of a
        /// `DetailKind` tab.
        /// </summary>
        public List<string> GetPageDetailHeaders(ApplicationUser user = null, Calvovia.Models.Infoport.DetailKind kind= Calvovia.Models.Infoport.DetailKind.Unknown)
        {
            var detail = GetDetailPages(user, null, null, null, true, kind, null, null).Result;
            // Needs at least one page for the kind, since `FirstOrDefault().ID` is read directly.
            var details = GetDetailBundlesHeaderWithItemsByPageIdCached(detail.FirstOrDefault().ID).Result;
            // Only row 0 is returned, so the header result must contain at least one row.
            return details[0];
        }

        /// <summary>
        /// Builds the detail tabs for an artefact kind. Each pair holds a tab name and a tuple of
        /// (header row, body rows), and tabs that carry no data, such as `Discussion` and
        /// `Permission`, hold nulls. Kinds with no branch below return null.
        /// </summary>
        public List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>>
                 GetPropertyBundlesWithItemsByUser(
                                         ApplicationUser user = null,
                                         System.Security.Claims.ClaimsPrincipal User = null,
                                         Calvovia.Models.Infoport.DetailKind kind = Calvovia.Models.Infoport.DetailKind.Unknown,
                                         string type = null,
                                         string stereotype  = null)
        {
            // Diagrams get no data tabs. Their list is empty unless the `Discusion` feature is on.
            if(kind == Calvovia.Models.Infoport.DetailKind.Diagram)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> diagramList = new();
                // The `false` default means a missing `Discusion` setting leaves the tab out. The
                // same holds for every licence check below.
                if (_licence.GetSection("Features").GetValue<bool>("Discusion", false))
                {
                    diagramList.Add(new KeyValuePair<string, Tuple<List<string>,
                                        List<List<DynamicItemDetails>>>>("Discussion", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }
                return diagramList;
            }

            // Example: if the `_DetailPageElement` header row lists kind names A and B, the result
            // is tab A, tab B, then `Discussion` when the feature is enabled.
            if(kind == Calvovia.Models.Infoport.DetailKind.Element)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> elementList = new();
                foreach(var page in GetPageDetailHeaders(user, Calvovia.Models.Infoport.DetailKind._DetailPageElement))
                {
                    // `Enum.Parse` is case-sensitive and throws `ArgumentException` when a header
                    // entry is not a `DetailKind` member name, so header rows must contain exact
                    // enum names.
                    var details = GetDetailPages(user, null, null, null, true, (Calvovia.Models.Infoport.DetailKind)System.Enum.Parse(typeof(Calvovia.Models.Infoport.DetailKind), page), type, stereotype).Result;
                    var detailBundlesHeader = GetDetailBundlesHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    var detailBundlesNotHeader = GetDetailBundlesNotHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    // Only the first header row is used as the tab's column headings, paired with
                    // all of its non-header bundle rows.
                    Tuple<List<System.String>, List<List<DynamicItemDetails>>> page1 = new(detailBundlesHeader[0], detailBundlesNotHeader);
                    elementList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>(page, page1));
                }
                if(_licence.GetSection("Features").GetValue<bool>("Discusion", false))
                {
                    elementList.Add(new KeyValuePair<string, Tuple<List<string>,
                                        List<List<DynamicItemDetails>>>>("Discussion", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }

                return elementList;
            }

            // Package and Model share this branch, but only Package loads data pages. A Model gets
            // just the optional `Discussion` and `Permission` tabs.
            if(kind == Calvovia.Models.Infoport.DetailKind.Package || kind == Calvovia.Models.Infoport.DetailKind.Model)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> packageList = new();
                if(kind == Calvovia.Models.Infoport.DetailKind.Package)
                {
                    foreach (var page in GetPageDetailHeaders(user, Calvovia.Models.Infoport.DetailKind._DetailPagePackage))
                    {
                        var details = GetDetailPages(user, null, null, null, true, (Calvovia.Models.Infoport.DetailKind)System.Enum.Parse(typeof(Calvovia.Models.Infoport.DetailKind), page), type, stereotype).Result;
                        var detailBundlesHeader = GetDetailBundlesHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                        var detailBundlesNotHeader = GetDetailBundlesNotHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                        Tuple<List<System.String>, List<List<DynamicItemDetails>>> page1 = new(detailBundlesHeader[0], detailBundlesNotHeader);
                        packageList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>(page, page1));
                    }
                }

                if(_licence.GetSection("Features").GetValue<bool>("Discusion", false))
                {
                    packageList.Add(new KeyValuePair<string, Tuple<List<string>,
                                        List<List<DynamicItemDetails>>>>("Discussion", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }

                // The `Permission` tab appears after `Discussion` and only for packages or models
                // when `TreeRightRead` is enabled.
                if (_licence.GetSection("Features").GetValue<bool>("TreeRightRead", false))
                {
                    packageList.Add(new KeyValuePair<string, Tuple<List<string>,
                                        List<List<DynamicItemDetails>>>>("Permission", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }
                return packageList;
            }
            
            // Scenarios use a single fixed `StructuredScenario` page instead of a header row. Type
            // and stereotype filters are not passed, and no `Discussion` tab is added.
            if(kind == Calvovia.Models.Infoport.DetailKind.StructuredScenario)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> scnList = new();
                foreach(var page in new string[] {"StructuredScenario"})
                {
            
                    var details = GetDetailPages(user, null, null, null, true, (Calvovia.Models.Infoport.DetailKind)System.Enum.Parse(typeof(Calvovia.Models.Infoport.DetailKind), page), null, null).Result;
                    var detailBundlesHeader = GetDetailBundlesHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    var detailBundlesNotHeader = GetDetailBundlesNotHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    Tuple<List<System.String>, List<List<DynamicItemDetails>>> page1 = new(detailBundlesHeader[0], detailBundlesNotHeader);
                    scnList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>(page, page1));
                }
                return scnList;
            }

            // Attribute and Operation follow the Element pattern, reading their tab names from
            // `_DetailPageAttribute` and `_DetailPageOperation`.
            if(kind == Calvovia.Models.Infoport.DetailKind.Attribute)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> attrList = new();
                foreach(var page in GetPageDetailHeaders(user, Calvovia.Models.Infoport.DetailKind._DetailPageAttribute))
                {
                    var details = GetDetailPages(user, null, null, null, true, (Calvovia.Models.Infoport.DetailKind)System.Enum.Parse(typeof(Calvovia.Models.Infoport.DetailKind), page), type, stereotype).Result;
                    var detailBundlesHeader = GetDetailBundlesHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    var detailBundlesNotHeader = GetDetailBundlesNotHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    Tuple<List<System.String>, List<List<DynamicItemDetails>>> page1 = new(detailBundlesHeader[0], detailBundlesNotHeader);
                    attrList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>(page, page1));
                }
                if(_licence.GetSection("Features").GetValue<bool>("Discusion", false))
                {
                    attrList.Add(new KeyValuePair<string, Tuple<List<string>,
                                        List<List<DynamicItemDetails>>>>("Discussion", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }

                return attrList;
            }

            if(kind == Calvovia.Models.Infoport.DetailKind.Operation)
            {
                List<KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>> operList = new();
                foreach(var page in GetPageDetailHeaders(user, Calvovia.Models.Infoport.DetailKind._DetailPageOperation))
                {
                    var details = GetDetailPages(user, null, null, null, true, (Calvovia.Models.Infoport.DetailKind)System.Enum.Parse(typeof(Calvovia.Models.Infoport.DetailKind), page), type, stereotype).Result;
                    var detailBundlesHeader = GetDetailBundlesHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    var detailBundlesNotHeader = GetDetailBundlesNotHeaderWithItemsByPageIdCached(details.FirstOrDefault().ID).Result;
                    Tuple<List<System.String>, List<List<DynamicItemDetails>>> page1 = new(detailBundlesHeader[0], detailBundlesNotHeader);
                    operList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>(page, page1));
                }
                if(_licence.GetSection("Features").GetValue<bool>("Discusion", false))
                {
                    operList.Add(new KeyValuePair<string, Tuple<List<System.String>, List<List<DynamicItemDetails>>>>("Discussion", new Tuple<List<System.String>, List<List<DynamicItemDetails>>>(null, null)));
                }
                return operList;
            }


            // Kinds not handled above return null rather than an empty list, so callers must test
            // for null.
            return null;
        }

        /// <summary>
        /// Caches all bundle rows of a page as strings, keyed by prefix plus page ID for ten
        /// minutes.
        /// </summary>
        private async Task<List<List<string>>> GetDetailBundlesWithItemsByPageIdCached(int id)
        {
            var list = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.GetDetailBundlesWithItemsByPageId + id.ToString(), async entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                var result = _infoport.GetDetailBundlesWithItemsByPageId(id);
                return await Task.FromResult(result);
            }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
            return list;
        }

        /// <summary>
        /// Caches the non-header bundle rows of a page as item objects. The separate key prefix
        /// keeps this entry apart from the header and full variants for the same page ID.
        /// </summary>
        private async Task<List<List<DynamicItemDetails>>> GetDetailBundlesNotHeaderWithItemsByPageIdCached(int id)
        {
            var list = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.GetDetailBundlesNotHeaderWithItemsByPageId + id.ToString(), async entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                var result = _infoport.GetDetailBundlesNotHeaderWithItemsByPageId(id);
                return await Task.FromResult(result);
            }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
            return list;
        }

        /// <summary>
        /// Caches the header bundle rows of a page. Callers such as `GetPageDetailHeaders` then
        /// read row 0 from the result.
        /// </summary>
        private async Task<List<List<string>>> GetDetailBundlesHeaderWithItemsByPageIdCached(int id)
        {
            var list = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.GetDetailBundlesHeaderWithItemsByPageId + id.ToString(), async entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10);
                var result = _infoport.GetDetailBundlesHeaderWithItemsByPageId(id);
                return await Task.FromResult(result);
            }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
            return list;
        }
    }
}
