/*
 * Manages per-package permissions for users and groups in a repository, on top of a claim store,
 * user and group stores and per-repository architecture stores. Listing methods turn a single
 * access flag into a string and query the claim store, or gather the users and groups holding the
 * "TREE" role and keep those whose resolved package claims have, or lack, the flag. Change methods
 * toggle each entity's access on a package, clear the same access on the packages returned as
 * affected by that change, and then flush cached claims. Package-access records are created, read,
 * updated or deleted through the claim store, and both the keyed claim cache and the shared memory
 * cache are flushed on writes.
 */
namespace Calvovia.AspNetCore.Model
{
    using Calvovia.AspNetCore.Identity;
    using Calvovia.EA.Models.RepositoryNode;
    using Calvovia.Infoport.Forest.EnterpriseArchitect;
    using Calvovia.Models.Audit;
    using InfoportModel = Calvovia.Models.Infoport;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.Extensions.Caching.Memory;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using static Calvovia.Infoport.Forest.EnterpriseArchitect.EnterpriseArchitectStore;
    using EaInfoportT3.EntArch;
    using EaInfoportT3.Extensions;
    using EaInfoportT3.Services.EaDcom;
    using EaInfoportT3.Services.Repository;
    using EaInfoportT3.AspNetCore.Cache;
    using EaInfoportT3.Models.Repository;
    using EaInfoportT3.Helpers;

    public partial class ModelManager
    {
        /// <summary>
        /// Injected services kept only as private fields; unlike the protected store properties
        /// below, they are not reachable from subclasses.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly InfoportEntArchDbService _infoportEntArchDbService;
        private readonly DcomRepository _dcomRepository;
        private readonly ILogger _logger;
        #region ModelManager

        #region Fields

        /// <summary>
        /// Disposal flag, read by the ThrowIfDisposed guard that the public methods in this file
        /// call first.
        /// </summary>
        private bool _disposed;

        private MemoryCacheWrapper<IList<PackageRecord>> _cachedDatoPackageRecords;
        /// <summary>
        /// Claim cache whose keys join repository id, package guid and entity id, e.g. repo 3,
        /// package "{P}" and user "u1" give "3{P}u1"; entries can also be cancelled as a group by
        /// user id.
        /// </summary>
        private MemoryCacheWrapper<ModelClaimFlag> _cachedDatoClaims;

        #endregion

        #region Constructor, Dispose

        /// <summary>
        /// Every dependency is stored as given; only memoryCache is checked for null, so a missing
        /// cache fails here, while other missing services fail later, on first use.
        /// </summary>
        public ModelManager(IModelClaimStore modelClaimStore, IUserStore<ApplicationUser> userStore, IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> groupStore, IMemoryCache memoryCache, EnterpriseArchitectStoreFactoryRepositories enterpriseArchitectStoreFactory, IModelValidator modelValidator, DcomRepository dcomRepository, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, ILogger<ModelManager> logger, IConfiguration configuration, MemoryCacheWrapper<IList<PackageRecord>> cachedDatoPackageRecords, MemoryCacheWrapper<ModelClaimFlag> cachedDatoClaims, InfoportEntArchDbService infoportEntArchDbService)
        {
            ModelClaimStore = modelClaimStore;
            EnterpriseArchitectStoreFactory = enterpriseArchitectStoreFactory;
            UserStore = userStore;
            GroupStore = groupStore;
            UserManager = userManager;
            ModelValidator = modelValidator;
            _dcomRepository = dcomRepository;
            _logger = logger;
            _configuration = configuration;
            MemoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));

            _cachedDatoPackageRecords = cachedDatoPackageRecords;
            _cachedDatoClaims = cachedDatoClaims;
            _infoportEntArchDbService = infoportEntArchDbService;
        }

        #endregion

        #region Properties

        protected IModelClaimStore ModelClaimStore { get; private set; }
        protected EnterpriseArchitectStoreFactoryRepositories EnterpriseArchitectStoreFactory { get; private set; }
        /// <summary>
        /// Token passed to the store calls; it is virtual and returns None here, so a subclass can
        /// override it to make these operations cancellable.
        /// </summary>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;
        protected IUserStore<ApplicationUser> UserStore { get; private set; }
        protected IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> GroupStore { get; private set; }
        protected ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> UserManager { get; private set; }


        protected IMemoryCache MemoryCache { get; set; }

        public IModelValidator ModelValidator { get; set; }


        #endregion

        #region Methods

        #region User Specific

        /// <summary>
        /// Lists user ids holding one access kind on a package; the claim store answers the query
        /// directly, with no resolution through groups or the tree.
        /// </summary>
        public virtual async Task<IList<string>> GetUserIdsInRepositoryByAccessAsync(int repoId, RepoTreeBranchPackage package, ModelClaimFlag modelAccess)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            // The flag must convert to exactly one string (one access kind); a combination or an
            // empty value is rejected with ArgumentNullException, and the single string becomes
            // the store's access key.
            var modelAcsses = modelAccess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAccess));
            }

            return await ModelClaimStore.GetUserIdsInRepositoryByAccessAsync(repoId, package, modelAcsses[0], CancellationToken);
        }


        /// <summary>
        /// Returns the users who could be granted the access: the role and group members whose
        /// resolved claims on the package do not yet contain every bit of modelAcess.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredUserIdsInRepositoryByPermissionForAddAsync(Repository repository, RepoTreeBranchPackage package, ModelClaimFlag modelAcess, TreeManager TreeManager)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            var modelAcsses = modelAcess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAcess));
            }
            List<ApplicationUser> returnUsers = new List<ApplicationUser>();

            // Cast to the role-by-repository store interface; an injected user store that does not
            // implement it throws InvalidCastException here.
            IList<ApplicationUser> users = await ((IApplicationUserRoleRepoStore<ApplicationUser, Repository>)UserStore).GetUsersInRoleRepoAsync(repository, "TREE", false, CancellationToken);
            returnUsers.AddRange(users);
            // Members of groups holding the "TREE" role in the repository are added, so users with
            // only group-based membership are included too.
            var groups = await this.GroupStore.GetGroupsInRepoByRoleAsync(repository, "TREE", CancellationToken);
            foreach (var group in groups)
            {
                var groupUsers = await GroupStore.GetUsersAsync(group, false, CancellationToken);
                returnUsers.AddRange(groupUsers);
            }
            // Removes users reached both directly and through one or more groups, according to
            // ApplicationUser's equality, so each user is resolved once.
            returnUsers = returnUsers.Distinct().ToList();
            List<string> userIds = new List<string>();
            foreach (var user in returnUsers)
            {
                // The repository id is set on each user object before its claims are resolved for
                // this repository.
                user.RepositoryId = repository.Id;

                var tmp = await this.SolvePackageClaims<ApplicationUser>(repository.Id, user, package, TreeManager);
                // HasFlag is true only when all bits of modelAcess are set in the resolved claims,
                // so a user with only some of the bits still counts as lacking it and is listed.
                if (!(tmp.HasFlag(modelAcess)))
                {
                    userIds.Add(user.Id);
                }
            }
            return userIds;
        }


        /// <summary>
        /// Mirror of the add filter: lists users whose resolved claims already contain the access,
        /// i.e. the ones it can be removed from.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredUserIdsInRepositoryByPermissionForRemoveAsync(Repository repository, RepoTreeBranchPackage package, ModelClaimFlag modelAcess, TreeManager TreeManager)
        {
            ThrowIfDisposed();
            if (package == null)
            {
                throw new ArgumentNullException(nameof(package));
            }

            var modelAcsses = modelAcess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException("packageAcess");
            }

            List<ApplicationUser> returnUsers = new List<ApplicationUser>();
            IList<ApplicationUser> users = await ((IApplicationUserRoleRepoStore<ApplicationUser, Repository>)UserStore).GetUsersInRoleRepoAsync(repository, "TREE", false, CancellationToken);
            returnUsers.AddRange(users);
            var groups = await this.GroupStore.GetGroupsInRepoByRoleAsync(repository, "TREE", CancellationToken);
            foreach (var group in groups)
            {
                var groupUsers = await GroupStore.GetUsersAsync(group, false, CancellationToken);
                returnUsers.AddRange(groupUsers);
            }
            returnUsers = returnUsers.Distinct().ToList();

            List<string> userIds = new List<string>();
            foreach (var user in returnUsers)
            {
                user.RepositoryId = repository.Id;
                var tmp = await this.SolvePackageClaims<ApplicationUser>(repository.Id, user, package, TreeManager);
                if (tmp.HasFlag(modelAcess))
                {
                    userIds.Add(user.Id);
                }
            }
            return userIds;
        }

        /// <summary>
        /// For a user or a group, removes the given access from each package that
        /// GetAffectedPackagesByUser or GetAffectedPackagesByGroup returns for the selected
        /// package, and evicts the matching claim cache entry; any other entity type is ignored.
        /// </summary>
        private void ResetSpecificPermissionForSpecificEntity<Entity>(int repoId, Entity entity, string selectedGuid, string packageAccess, Action<Audit> actionLog)
        {
            ApplicationUser user = entity as ApplicationUser;
            if (user != null)
            {
                //Reset For Inherited Users Access
                List<string> tmpGuids = GetAffectedPackagesByUser(repoId, selectedGuid, user, packageAccess).Result.ToList();
                // The async lookups are blocked on with Result and Wait, since this method is
                // synchronous; a fault inside them surfaces here wrapped in AggregateException.
                foreach (string guid in tmpGuids)
                {
                    ModelClaimStore.RemoveFromAccessToUserInPackageAsync(user, guid, packageAccess, repoId, actionLog, CancellationToken).Wait();
                    // Same key pattern as the direct change, so each affected package's cached
                    // claims for this user are recomputed on next read.
                    _cachedDatoClaims.FlushValue(repoId + guid + user.Id);
                }
            }
            else
            {
                //Reset For Inherited Group Users Access
                ApplicationGroup group = entity as ApplicationGroup;
                if (group != null)
                {
                    List<string> tmpGuids = GetAffectedPackagesByGroup(repoId, selectedGuid, group, packageAccess).Result.ToList();
                    foreach (string guid in tmpGuids)
                    {
                        // The group overload of the store call takes no repository id, unlike the
                        // user overload above.
                        ModelClaimStore.RemoveFromAccessToGroupInPackageAsync(group, guid, packageAccess, actionLog, CancellationToken).Wait();
                        _cachedDatoClaims.FlushValue(repoId + guid + group.Id);
                    }
                }
            }
        }


        /// <summary>
        /// Remove or Add For Users To A Package
        /// </summary>
        public virtual async Task<IdentityResult> AddToPermissionUsersInPackageAsync(IList<ApplicationUser> users, int repoId, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            // Delegates to the toggle below, so whether access is added or removed depends on each
            // user's current state, not on which wrapper was called.
            IdentityResult result = await SpinToPermissionUsersInPackageAsync(users, repoId, package, modelAccess, actionLog);
            return result;
        }

        /// <summary>
        /// For each user, flips one access on the package: removed if the store reports it held,
        /// added otherwise, then cleanup and cache eviction run for that user before the shared
        /// caches are cleared.
        /// </summary>
        public virtual async Task<IdentityResult> SpinToPermissionUsersInPackageAsync(IList<ApplicationUser> users, int repoId, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(users);
            ProjectCheckHelper.ArgumentNullCheck(package);
            var packageAcess = modelAccess.ToStringArray();

            // Exactly one access kind is accepted per call, as in the listing methods.
            if (packageAcess.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAccess));
            }

            foreach (ApplicationUser user in users)
            {
                var isUserInAccess = await ModelClaimStore.IsInAccessUserAsync(user, package, packageAcess[0], repoId, CancellationToken);

                if (isUserInAccess)
                {
                    await ModelClaimStore.RemoveFromAccessToUserInPackageAsync(user, package, packageAcess[0], repoId, actionLog, CancellationToken);
                }
                else
                {
                    await ModelClaimStore.AddToAccessToUserInPackageAsync(user, package, packageAcess[0], repoId, actionLog, CancellationToken);
                }
                // Runs after the direct toggle, in both the add and the remove branch, so the
                // access is cleared on the affected packages whichever way the toggle went.
                ResetSpecificPermissionForSpecificEntity(repoId, user, package.Guid, packageAcess[0], actionLog);
                _cachedDatoClaims.FlushValue(repoId + package.Guid + user.Id);
            }

            // The shared user structure cache is dropped even for an empty user list, since the
            // removal sits outside the loop.
            MemoryCache.Remove("UserPackageStructureClaims");
            // Also cancels every cached claim grouped under each user's id, covering entries for
            // other packages that the key-based evictions above do not reach.
            foreach (ApplicationUser user in users)
                FlushUserPackageClaimsCache(user);
            return IdentityResult.Success;
        }



        /// <summary>
        /// Same toggle as the add wrapper; calling it for a user who lacks the access grants it.
        /// </summary>
        public virtual async Task<IdentityResult> RemoveFromPermissionUsersInPackageAsync(IList<ApplicationUser> users, int repoId, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            IdentityResult result = await SpinToPermissionUsersInPackageAsync(users, repoId, package, modelAccess, actionLog);
            return result;
        }
        #endregion

        #region Group Specific


        /// <summary>
        /// Get PackageIds Groups
        /// </summary>
        public virtual async Task<IList<string>> GetGroupIdsInRepositoryByPermissionAsync(int repoId, RepoTreeBranchPackage package, ModelClaimFlag modelAccess)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            var modelAcsses = modelAccess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAccess));
            }

            var x = await ModelClaimStore.GetGroupIdsInRepositoryByAccessAsync(repoId, package, modelAcsses[0], CancellationToken);
            return x;

        }

        /// <summary>
        /// Returns the groups of the repository whose resolved claims on the package lack the
        /// access, i.e. candidates for granting it; unlike the user version, no role filter is
        /// applied.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredGroupIdsInRepositoryByPermissionForAddAsync(Repository repository, RepoTreeBranchPackage package, ModelClaimFlag modelAcess, TreeManager TreeManager)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            var modelAcsses = modelAcess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAcess));
            }

            // The groups are listed from the repository rather than by role, and no repository id
            // is set on them before resolution.
            IList<ApplicationGroup> groups = await GroupStore.GetGroupsInRepoAsync(repository, false, CancellationToken);
            List<string> groupIds = new List<string>();
            foreach (var group in groups)
            {
                var tmp = await SolvePackageClaims<ApplicationGroup>(repository.Id, group, package, TreeManager);
                if (!(tmp.HasFlag(modelAcess)))
                {
                    groupIds.Add(group.Id);
                }
            }
            return groupIds;
        }

        /// <summary>
        /// Lists the groups whose resolved claims already contain every bit of the access, i.e.
        /// candidates for removing it.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredGroupIdsInRepositoryByPermissionForRemoveAsync(Repository repository, RepoTreeBranchPackage package, ModelClaimFlag modelAcess, TreeManager TreeManager)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            var modelAcsses = modelAcess.ToStringArray();

            if (modelAcsses.Length != 1)
            {
                throw new ArgumentNullException("packageAcess");
            }

            IList<ApplicationGroup> groups = await GroupStore.GetGroupsInRepoAsync(repository, false, CancellationToken);
            List<string> groupIds = new List<string>();
            foreach (var group in groups)
            {
                var tmp = await SolvePackageClaims<ApplicationGroup>(repository.Id, group, package, TreeManager);
                if (tmp.HasFlag(modelAcess))
                {
                    groupIds.Add(group.Id);
                }
            }
            return groupIds;
        }

        /// <summary>
        /// Delegates to the group toggle, so the outcome depends on each group's current access.
        /// </summary>
        public virtual async Task<IdentityResult> AddToPermissionGroupsInSectionAsync(IList<ApplicationGroup> groups, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            IdentityResult result = await SpinToPermissionGroupsInPackageAsync(groups, package, modelAccess, actionLog);
            return result;
        }

        /// <summary>
        /// Group counterpart of the user toggle; the repository id comes from each group's own
        /// RepositoryId, so groups from different repositories are each handled in their own one.
        /// </summary>
        public virtual async Task<IdentityResult> SpinToPermissionGroupsInPackageAsync(IList<ApplicationGroup> groups, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(groups);
            ProjectCheckHelper.ArgumentNullCheck(package);
            var packageAcess = modelAccess.ToStringArray();

            if (packageAcess.Length != 1)
            {
                throw new ArgumentNullException(nameof(modelAccess));
            }

            // An empty list returns early, so unlike the user toggle no shared cache entries are
            // removed in that case.
            if (!groups.Any())
            {
                return IdentityResult.Success;
            }

            foreach (var group in groups)
            {
                var isGroupInAccess = await ModelClaimStore.IsInAccessGroupAsync(group, package, packageAcess[0], CancellationToken);

                if (isGroupInAccess)
                {
                    await ModelClaimStore.RemoveFromAccessToGroupInPackageAsync(group, package, packageAcess[0], actionLog, CancellationToken);
                }
                else
                {
                    await ModelClaimStore.AddToAccessToGroupInPackageAsync(group, package, packageAcess[0], actionLog, CancellationToken);
                }
                // Cleanup of the affected packages runs after the direct toggle, as in the user
                // toggle.
                ResetSpecificPermissionForSpecificEntity(group.RepositoryId, group, package.Guid, packageAcess[0], actionLog);
                _cachedDatoClaims.FlushValue(group.RepositoryId + package.Guid + group.Id);
            }

            // Group changes can alter what member users resolve, so both the user and the group
            // structure caches are dropped.
            MemoryCache.Remove("UserPackageStructureClaims");
            MemoryCache.Remove("GroupPackageStructureClaims");
            // Every claim cache entry is flushed instead of per-user groups, since the members of
            // the changed groups are not enumerated here.
            _cachedDatoClaims.FlushAll();
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> RemoveFromPermissionGroupsInSectionAsync(IList<ApplicationGroup> groups, RepoTreeBranchPackage package, ModelClaimFlag modelAccess, Action<Audit> actionLog)
        {
            IdentityResult result = await SpinToPermissionGroupsInPackageAsync(groups, package, modelAccess, actionLog);
            return result;
        }
        #endregion

        /// <summary>
        /// Cache cleanup of package access is delegated to the claim store, and its result is
        /// returned unchanged.
        /// </summary>
        public virtual IdentityResult CleanMemoryCacheForPackageAccess()
        {
            return ModelClaimStore.CleanMemoryCacheForPackageAccess();
        }

        /// <summary>
        /// A null user is ignored; otherwise all of the user's cached claims are cancelled by group
        /// key.
        /// </summary>
        public virtual void FlushUserPackageClaimsCache(ApplicationUser user)
        {
            if (user == null)
            {
                return;
            }

            _cachedDatoClaims.CancelGroup(user.Id);
        }

        /// <summary>
        /// Caches are flushed before the store call, so they are cleared even if the create fails;
        /// default(CancellationToken) is the same as None.
        /// </summary>
        public virtual async Task<IdentityResult> CreatePackageAccessAsync(InfoportModel.PackageAccess packageAccess, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(packageAccess);
            this.MemoryCache.Remove("UserPackageStructureClaims");
            _cachedDatoClaims.FlushAll();

            IdentityResult result = await ModelClaimStore.CreatePackageAccessAsync(packageAccess, actionLog, default(CancellationToken));
            return result;
        }

        /// <summary>
        /// Flushes caches before deleting, as in the create path, so a failed delete still clears
        /// them.
        /// </summary>
        public virtual async Task<IdentityResult> DeletePackageAccessAsync(InfoportModel.PackageAccess packageAccess, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(packageAccess);
            this.MemoryCache.Remove("UserPackageStructureClaims");
            _cachedDatoClaims.FlushAll();
            IdentityResult result = await ModelClaimStore.DeletePackageAccessAsync(packageAccess, actionLog, CancellationToken);
            return result;
        }

        /// <summary>
        /// An empty guid or a zero repository id throws ArgumentNullException; a null guid passes
        /// these checks and reaches the store.
        /// </summary>
        public virtual async Task<InfoportModel.PackageAccess> GetPackageAccessAsync(int repoId, string guid)
        {
            ThrowIfDisposed();
            if (guid == "")
            {
                throw new ArgumentNullException(nameof(guid));
            }
            if (repoId == 0)
            {
                throw new ArgumentNullException(nameof(repoId));
            }

            var packageAccess = await ModelClaimStore.GetPackageAccessAsync(repoId, guid, CancellationToken);
            if (packageAccess == null)
            {
                // When no record exists, a new unsaved record with only the package and repository
                // set is returned, so callers always get an object with the other settings at
                // their initial values.
                return new InfoportModel.PackageAccess { Package = guid, RepositoryId = repoId };
            }
            return packageAccess;
        }

        /// <summary>
        /// Same checks as the method above, but a missing record is returned as null instead of a
        /// new object.
        /// </summary>
        public virtual async Task<InfoportModel.PackageAccess> GetPackageAccessWithoutNewAsync(int repoId, string guid)
        {
            ThrowIfDisposed();
            if (guid == "")
            {
                throw new ArgumentNullException(nameof(guid));
            }
            if (repoId == 0)
            {
                throw new ArgumentNullException(nameof(repoId));
            }

            var packageAccess = await ModelClaimStore.GetPackageAccessAsync(repoId, guid, CancellationToken);

            return packageAccess;
        }

        /// <summary>
        /// Saves the settings of a package: a missing record is created unless every setting is
        /// default, and an existing one is validated against the package loaded from the
        /// architecture store, then updated, or deleted once all settings are back to default.
        /// </summary>
        public virtual async Task<IdentityResult> SetPackageAccessAsync(InfoportModel.PackageAccess packageAccess, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(packageAccess);
            // The architecture store is resolved before any change; it is used only in the branch
            // where a record already exists.
            IEnterpriseArchitectStore eaStore = EnterpriseArchitectStoreFactory.Resolve(packageAccess.RepositoryId);

            // The structure cache is dropped before anything is checked, so it is cleared even
            // when validation fails or nothing is stored.
            MemoryCache.Remove("UserPackageStructureClaims");
            var packageAccessDb = await ModelClaimStore.GetPackageAccessAsync(packageAccess.RepositoryId, packageAccess.Package, CancellationToken);
            if (packageAccessDb == null)
            {

                // A record matching all defaults is not stored, so absence of a record stands for
                // default settings.
                if (packageAccess.IsAllDefault())
                {
                    return IdentityResult.Success;
                }
                _cachedDatoClaims.FlushAll();

                IdentityResult resultCreate = await ModelClaimStore.CreatePackageAccessAsync(packageAccess, actionLog, CancellationToken);
                return resultCreate;
            }
            else
            {
                // The package is loaded by the stored record's package guid, and the incoming
                // settings are validated against it.
                var package = await eaStore.LoadPackageItemAsync(packageAccessDb.Package);
                IdentityResult validatePackage = ModelValidator.ValidatePackage(package, packageAccess);

                // Failing validation returns the validator's result and leaves the stored record
                // and the claim cache untouched.
                if (!validatePackage.Succeeded)
                {
                    return validatePackage;
                }

                // Only these six settings are copied onto the stored record; its package and
                // repository identity stay as stored.
                packageAccessDb.ApproveRequired = packageAccess.ApproveRequired;
                packageAccessDb.DefaultEditAllowed = packageAccess.DefaultEditAllowed;
                packageAccessDb.DefaultPublicAllowed = packageAccess.DefaultPublicAllowed;
                packageAccessDb.DefaultReadAllowed = packageAccess.DefaultReadAllowed;
                packageAccessDb.DefaultReviewAllowed = packageAccess.DefaultReviewAllowed;
                packageAccessDb.DefaultBaselineAllowed = packageAccess.DefaultBaselineAllowed;
                _cachedDatoClaims.FlushAll();
                // Reverting all settings to default deletes the record instead of updating it, in
                // line with the create branch above.
                if (packageAccessDb.IsAllDefault())
                {
                    IdentityResult resultDeletePackageAccessAsync = await ModelClaimStore.DeletePackageAccessAsync(packageAccessDb, actionLog, CancellationToken);
                    return resultDeletePackageAccessAsync;
                }
                IdentityResult result = await ModelClaimStore.UpdatePackageAccessAsync(packageAccessDb, actionLog, CancellationToken);

                return result;
            }
        }
        /// <summary>
        /// Resolves the repository's architecture store and returns its property type list; unlike
        /// the other public methods it does not check disposal.
        /// </summary>
        public async Task<IList<TPropertyTypes>> LoadAllPropertyTypesListAsync(int repoID)
        {
            IEnterpriseArchitectStore eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);
            var x = await eaStore.LoadAllPropertyTypesListAsync(CancellationToken);
            return x;
        }

        #endregion

        #endregion
    }
}
