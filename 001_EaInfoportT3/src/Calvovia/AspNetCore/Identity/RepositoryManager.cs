using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.Publication;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Extensions.Identity.Core;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using EaInfoportT3.Helpers;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Scheduler;
using EaInfoportT3.Extensions;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    ///     Provides the APIs for managing repositories in a persistence store.
    /// </summary>
    /// <typeparam name="TRepo">The type representing a repository.</typeparam>
    public class RepositoryManager<TRepo, TUser, TGroup> : IDisposable where TRepo : Repository where TUser : ApplicationUser where TGroup : class
    {
        private readonly ISectionStore _sectionStore;
        private readonly ApplicationUserManager<TUser, ApplicationGroup, TRepo> _userManager;
        private readonly ModelManager _modelManager;
        private readonly IConfiguration Configuration;
        private bool _disposed;

        /// <summary>
        ///     Gets the validators used to validate repositories.
        /// </summary>
        /// <value>
        ///     The repository validators.
        /// </value>
        public IList<IRepositoryValidator<TRepo, TUser, TGroup>> RepositoryValidators { get; } = new List<IRepositoryValidator<TRepo, TUser, TGroup>>();

        /// <summary>
        ///     Constructs a new instance of <see cref="RepositoryManager{TRepo, TUser, TGroup}" />.
        /// </summary>
        /// <param name="repositoryStore">The IRepositoryStore store this manager should use to persist.</param>
        /// <param name="userStore">The IUserStore this manager should use to persist.</param>
        /// <param name="groupStore">The IGroupStore this manager should use to persist.</param>
        /// <param name="repositoryValidators">The list of validators this repository manager should use to establish identity guidelines for reposs.</param>
        /// <param name="keyNormalizer">The normalizer to use when normalizing repository names.</param>
        /// <param name="errors">The <see cref="RepositoryErrorDescriber" /> to used used to generate error messages.</param>
        /// <param name="logger">The logger used to log messages, warnings and errors.</param>
        /// <param name="enterpriseArchitectStoreFactory">The Enterprise Architect store factory.</param>
        /// <param name="sectionStore">The section store.</param>
        /// <param name="userManager">The user manager.</param>
        /// <param name="claimStore">The model claim store.</param>
        /// <param name="dcom">The DCOM service.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="modelManager">The model manager.</param>
        public RepositoryManager(
            IRepositoryStore<TRepo, TUser, TGroup> repositoryStore,
            IUserStore<TUser> userStore, 
            IApplicationGroupStore<TGroup, TUser, TRepo> groupStore,
            IEnumerable<IRepositoryValidator<TRepo, TUser, TGroup>> repositoryValidators,
            ILookupNormalizer keyNormalizer,
            RepositoryErrorDescriber errors,
            ILogger<RepositoryManager<TRepo, TUser, TGroup>> logger,
            EnterpriseArchitectStoreFactoryRepositories enterpriseArchitectStoreFactory,
            ISectionStore sectionStore,
            ApplicationUserManager<TUser, ApplicationGroup, TRepo> userManager,
            IModelClaimStore claimStore,
            Dcom dcom,
            IConfiguration configuration, 
            ModelManager modelManager)
        {
            // Only the repository store is required here. The other dependencies are stored as
            // given and fail only when a method first uses them.
            RepositoryStore = repositoryStore ?? throw new ArgumentNullException(nameof(repositoryStore));
            GroupStore = groupStore;
            UserStore = userStore;
            KeyNormalizer = keyNormalizer;
            ErrorDescriber = errors;
            Logger = logger;
            ModelClaimStore = claimStore;
            EnterpriseArchitectStoreFactory = enterpriseArchitectStoreFactory;
            _sectionStore = sectionStore;
            _userManager = userManager;
            _dcom = dcom;
            Configuration = configuration;
            _modelManager = modelManager;

            // The validators are copied once. A null sequence leaves the list empty, which makes
            // every validation succeed.
            if (repositoryValidators != null)
            {
                foreach (var repoValid in repositoryValidators)
                {
                    RepositoryValidators.Add(repoValid);
                }
            }
        }

        /// <summary>
        /// Gets the repositories for the menu.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public IList<TRepo> GetRepositoriesForMenuAsync(TUser user)
        {
            // Despite its name this method is synchronous and blocks on each store call with
            // .Result. A user holding "AdminPortal" anywhere gets those repositories followed by
            // every non-deleted one. Every other user gets the repositories where they hold
            // "Repository".
            var reposRepoAdmin = GetReposWhereUserHasRoleAsync(user, "AdminPortal").Result;

            var reposOrder = new List<TRepo>();
            if (reposRepoAdmin.Count > 0)
            {
                // Only the first AdminPortal repository is checked again, first in the user role
                // store directly and then through the user's groups holding "AdminPortal".
                if (GetApplicationUserRoleRepoStore().IsInRoleRepoAsync(user, reposRepoAdmin.First(), NormalizeKey("AdminPortal"), CancellationToken)
                                                     .Result
                    || GetApplicationGroupStore().GetGroupsInUserByRoleAsync(user, NormalizeKey("AdminPortal"), CancellationToken).Result.Any())
                {
                    var reposAll = GetRepositoriesAsync().Result;
                    // Union keeps the AdminPortal repositories first, then appends the remaining
                    // non-deleted ones. Entries already present by equality are dropped, so no
                    // repository appears twice.
                    reposOrder = reposRepoAdmin.Union(reposAll).Select(r=>r).ToList();
                }
            }
            else
            {
                var reposRepoRepository = GetReposWhereUserHasRoleAsync(user, "Repository").Result;
                // reposRepoAdmin is empty in this branch, so the result is just the "Repository"
                // list with duplicates removed.
                reposOrder = reposRepoAdmin.Union(reposRepoRepository).Select(r => r).ToList();
            }

            return reposOrder;
        }

        /// <summary>
        ///     Gets the Enterprise Architect store factory.
        /// </summary>
        /// <value>
        ///     The Enterprise Architect store factory.
        /// </value>
        protected EnterpriseArchitectStoreFactoryRepositories EnterpriseArchitectStoreFactory { get; private set; }

        /// <summary>
        ///     Gets the model clain  store.
        /// </summary>
        /// <value>
        ///     The model claim store.
        /// </value>
        protected IModelClaimStore ModelClaimStore { get; private set; }

        /// <summary>
        ///     Gets the repository store used for persisting repositories.
        /// </summary>
        /// <value>
        ///     The store.
        /// </value>
        protected IRepositoryStore<TRepo, TUser, TGroup> RepositoryStore { get; private set; }

        /// <summary>
        ///     Gets the group store.
        /// </summary>
        /// <value>
        ///     The group store.
        /// </value>
        protected IGroupStore<TGroup> GroupStore { get; private set; }

        /// <summary>
        ///     Gets the user store used.
        /// </summary>
        /// <value>
        ///     The user store.
        /// </value>
        protected IUserStore<TUser> UserStore { get; private set; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>
        /// The cancellation token.
        /// </value>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        /// <summary>
        ///     Gets or sets the logger used to log messages, warnings and errors.
        /// </summary>
        /// <value>
        ///     The logger.
        /// </value>
        public virtual ILogger Logger { get; set; }

        /// <summary>
        ///     Gets or sets the <see cref="RepositoryErrorDescriber" /> used for reposry error documention
        /// </summary>
        /// <value>
        ///     An instance of <see cref="RepositoryErrorDescriber" /> used to describe reposry errors.
        /// </value>
        public RepositoryErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        ///     Gets or sets the normalizer to use when normalizing repository names..
        /// </summary>
        /// <value>
        ///     The normalizer
        /// </value>
        public ILookupNormalizer KeyNormalizer { get; set; }

        /// <summary>
        ///     Gets an IQueryable collection of Repositories the repository.
        /// </summary>
        /// <value>
        ///     An IQueryable collection of Repositories.
        /// </value>
        public virtual IQueryable<TRepo> Repositories
        {
            get
            {
                // Querying is available only when the store also implements
                // IQueryableRepositoryStore, otherwise NotSupportedException is thrown.
                if (!(RepositoryStore is IQueryableRepositoryStore<TRepo, TUser, TGroup> queryable))
                {
                    throw new NotSupportedException(Resources.StoreNotIQueryableRepositoryStore);
                }
                return queryable.Repositories;
            }
        }
        
        /// <summary>
        /// Gets or sets the DCOM service.
        /// </summary>
        /// <value>
        /// The DCOM service.
        /// </value>
        protected Dcom _dcom { get; set; }
        #region Finding methods

        /// <summary>
        ///     Finds and returns the repositories with the specified identifiers.
        /// </summary>
        /// <param name="repoIds">Repository Ids.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the repositories matching the
        ///     specified <paramref name="repoIds" />.
        /// </returns>
        public virtual async Task<IList<TRepo>> FindByIdsAsync(IEnumerable<int> repoIds)
        {
            ThrowIfDisposed();

            var repos = new List<TRepo>();
            foreach (var repoId in repoIds)
            {
                // Input order and duplicates are kept, and an id the store does not find adds
                // whatever FindByIdAsync returns for it.
                repos.Add(await RepositoryStore.FindByIdAsync(repoId, CancellationToken));
            }

            return repos;
        }

        /// <summary>
        ///     Finds and returns a repository, if any, who has the specified identifier.
        /// </summary>
        /// <param name="repoId">The Id used to lookup a repository</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the repository matching the
        ///     specified <paramref name="repoId" /> if it exists.
        /// </returns>
        public virtual ValueTask<TRepo> FindByIdAsync(int repoId)
        {
            ThrowIfDisposed();
            return RepositoryStore.FindByIdAsync(repoId, CancellationToken);
        }

        /// <summary>
        /// Finds a repository that is not deleted by its name.
        /// </summary>
        public virtual Task<TRepo> FindByNameAsync(string repoName)
        {
            return FindByNameAsync(repoName, false);
        }

        /// <summary>
        ///     Finds and returns a repository, if any, who has the specified repositoryName.
        /// </summary>
        /// <param name="repoName">The repository name to look for.</param>
        /// <param name="IsDeleted">Is repository deleted. True - repository is deleted. False - repository is not deleted</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the repository matching the
        ///     specified <paramref name="repoName" /> if it exists.
        /// </returns>
        public virtual Task<TRepo> FindByNameAsync(string repoName, bool IsDeleted)
        {
            ThrowIfDisposed();
            // IsDeleted selects whether deleted or non-deleted repositories are searched.
            if (repoName == null)
            {
                throw new ArgumentNullException(nameof(repoName));
            }
            return RepositoryStore.FindByNameAsync(repoName, IsDeleted, CancellationToken);
        }

        #endregion

        #region Create, Update

        /// <summary>
        /// Validates and stores a repository only: no package access, section or role is created
        /// for it (the seed data gives those).
        /// </summary>
        public virtual async Task<IdentityResult> CreateAsync(TRepo repo)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            var result = await ValidateRepoAsync(repo, repo.Encryption);
            if (!result.Succeeded)
            {
                return result;
            }
            await UpdateNormalizedRepositoryNameAsync(repo);
            return await RepositoryStore.CreateAsync(repo, CancellationToken);
        }

        /// <summary>
        ///     Creates the specified <paramref name="repo" /> in the backing store.
        /// </summary>
        /// <param name="repo">The repository to create.</param>
        /// <param name="actionLog">An action loger delegate.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the operation.
        /// </returns>
        public virtual async Task<IdentityResult> CreateAsync(TRepo repo, Action<Audit> actionLog, bool encryption)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            var result = await ValidateRepoAsync(repo, encryption);
            if (!result.Succeeded)
            {
                return result;
            }
            // The name is normalized after validation and before the store write, so the stored
            // normalized name always matches the validated name.
            await UpdateNormalizedRepositoryNameAsync(repo);
            result = await RepositoryStore.CreateAsync(repo, CancellationToken);

            if (result.Succeeded)
            {
                // refresh _detailDbContext with connections by repoId
                EnterpriseArchitectStoreFactory._detailDbContext.Refresh();
                var enterpriseArchitectStore = EnterpriseArchitectStoreFactory.Resolve(repo.Id);

                var packageRoots = await enterpriseArchitectStore.LoadPackageRootsAsync(CancellationToken);
                // Each root package gets default access: readable by default, with approval
                // required. result is overwritten on every pass, so only the last package's
                // outcome decides whether the later steps run. With no root packages, the store's
                // create result carries through.
                foreach (var packageRoot in packageRoots)
                {
                    result = await ModelClaimStore.CreatePackageAccessAsync(new PackageAccess
                    {
                        RepositoryId = repo.Id,
                        Package = packageRoot.Guid,
                        DefaultReadAllowed = true,
                        ApproveRequired = true
                    }, actionLog, CancellationToken);
                }
            }
            
            if (result.Succeeded)
            {
                // The section root and the role assignment happen only after the package defaults
                // succeed, so a failure there leaves the repository stored without them.
                result = await CreateSectionRootAsync(repo);
                if (result.Succeeded)
                {
                    // The account named by AccountHost.UserName receives the "Repository" role,
                    // which is the role GetRepositoriesForMenuAsync uses for non-portal admins.
                    var user = await _userManager.FindByNameAsync(AccountHost.UserName);
                    result = await _userManager.AddToRoleRepoAsync(user, repo, "Repository");
                }
            }

            return result;
        }

        /// <summary>
        /// Resets the root permissions.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="actionLog">The action log.</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> ResetRootPermissionsAsync(TRepo repo, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);

            EnterpriseArchitectStoreFactory._detailDbContext.Refresh();
            var enterpriseArchitectStore = EnterpriseArchitectStoreFactory.Resolve(repo.Id);
            var packageRoots = await enterpriseArchitectStore.LoadPackageRootsAsync(CancellationToken);
            // A newly constructed IdentityResult has Succeeded false and no errors. With no
            // package roots, the caller receives that value.
            var result = new IdentityResult();
            foreach (var packageRoot in packageRoots)
            {
                // The cache is cleared before every lookup, so the check reads current state
                // rather than cached state. This includes an access created for an earlier root in
                // this loop.
                _modelManager.CleanMemoryCacheForPackageAccess();
                var packageAccess =
                    await _modelManager.GetPackageAccessWithoutNewAsync(repo.Id, packageRoot.Guid);
                // A root without an access record gets the same defaults as in CreateAsync. An
                // existing record is reset through ClearPackageAccessesAsync instead. As in
                // CreateAsync, only the last root's result is returned.
                if (packageAccess == null)
                {
                    result = await ModelClaimStore.CreatePackageAccessAsync(new PackageAccess
                    {
                        RepositoryId = repo.Id,
                        Package = packageRoot.Guid,
                        DefaultReadAllowed = true,
                        ApproveRequired = true
                    }, actionLog, CancellationToken);
                }
                else
                {
                    result = await ClearPackageAccessesAsync(repo.Id, packageRoot, actionLog);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears the package accesses asynchronous.
        /// </summary>
        /// <param name="repoId">The repo identifier.</param>
        /// <param name="package">The package.</param>
        /// <param name="actionLog">The action log.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">package</exception>
        private async Task<IdentityResult> ClearPackageAccessesAsync(int repoId, RepoTreeBranchPackage package, Action<Audit> actionLog)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(package);

            // The three flags are passed through to ResetParentPackage unchanged. Their meaning is
            // defined there.
            var result = await _modelManager.ResetParentPackage(repoId, package.Guid, false, true, true, actionLog);

            return result;
        }

        /// <summary>
        /// Creates the section root asynchronous.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">repository</exception>
        private async Task<IdentityResult> CreateSectionRootAsync(Repository repository)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repository);

            // create section root
            var section = new Section
            {
                Name = "Root" + repository.Name,
                RepositoryId = repository.Id,
                DefaultReadAllowed = true,
                ApproveRequired = false
            };

            var result = await _sectionStore.CreateAsync(section, CancellationToken);

            return result;
        }

        /// <summary>
        ///     Updates the specified <paramref name="repo" /> in the backing store.
        /// </summary>
        /// <param name="repo">The repository to update.</param>
        /// <param name="encryption">Encryption type</param>
        /// <returns>The <see cref="Task{TResult}" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the operation.</returns>
        public virtual async Task<IdentityResult> UpdateAsync(TRepo repo, bool encryption)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            // This runs before validation, so it takes effect even when the update then fails.
            _dcom.CheckInstances(-1, 1);
            var result = await UpdateRepoAsync(repo, encryption);

            if (!result.Succeeded)
            {
                return result;
            }

            // refresh _detailDbContext
            EnterpriseArchitectStoreFactory._detailDbContext.Refresh();

            return result;
        }

        /// <summary>
        ///     Deletes a repository from the store.
        /// </summary>
        /// <param name="repo">The repository to delete.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the operation.
        /// </returns>
        public virtual Task<IdentityResult> DeleteAsync(TRepo repo)
        {
            ThrowIfDisposed();
            if (repo == null)
            {
                throw new ArgumentNullException(nameof(repo));
            }

            // The store task is returned without being awaited, and Refresh is called right after
            // the call starts.
            var res = RepositoryStore.DeleteAsync(repo, CancellationToken);
            EnterpriseArchitectStoreFactory._detailDbContext.Refresh();
            return res;
        }

        #endregion
        #region Repository
        /// <summary>
        ///     Updates the normalized repository name for the specified <paramref name="repo" />.
        /// </summary>
        /// <param name="repo">The repository whose repository name should be normalized and updated.</param>
        /// <returns>The <see cref="Task" /> that represents the asynchronous operation.</returns>
        public virtual async Task UpdateNormalizedRepositoryNameAsync(TRepo repo)
        {
            var name = await GetRepositoryNameAsync(repo);
            await RepositoryStore.SetNormalizedRepositoryNameAsync(repo, NormalizeKey(name), CancellationToken);
        }

        /// <summary>
        ///     Gets a list of available roles for the repo.
        /// </summary>
        /// <param name="repo">The repository.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing a list of all the roles at the
        ///     repository security level
        /// </returns>
        public virtual Task<IList<string>> GetRolesByRepoAsync(TRepo repo)
        {
            ThrowIfDisposed();
            
            if (repo == null)
            {
                throw new ArgumentNullException(nameof(repo));
            }

            // Kind 1 marks a portal repository, which offers only the "AdminPortal" role. Every
            // other kind gets the fixed list in GetNormalRoles.
            if (repo.Kind == 1)//portal
            {
                return Task.Run((() => GetPortalRoles()));


            }
            return Task.Run((() => GetNormalRoles()));
        }

        /// <summary>
        ///     Updates a repository in a persistence store.
        /// </summary>
        /// <param name="repo">The repository to update.</param>
        /// <param name="encryption">Encryption type</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the update operation.
        /// </returns>
        protected virtual async Task<IdentityResult> UpdateRepoAsync(TRepo repo, bool encryption)
        {
            var result = await ValidateRepoAsync(repo, encryption);
            if (!result.Succeeded)
            {
                return result;
            }
            await UpdateNormalizedRepositoryNameAsync(repo);
            return await RepositoryStore.UpdateAsync(repo, CancellationToken);
        }

        /// <summary>
        ///     Should return <see cref="IdentityResult.Success" /> if validation is successful. This is
        ///     called before updating the repository via `Update` or `Create`.
        /// </summary>
        /// <param name="repo">The repository to validate.</param>
        /// <param name="encryption">Encryption Type</param>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that represents the <see cref="IdentityResult" /> of the asynchronous
        ///     validation.
        /// </returns>
        public virtual async Task<IdentityResult> ValidateRepoAsync(TRepo repo, bool encryption)
        {
            var errors = new List<IdentityError>();

            // Every validator runs even after one fails, so the result collects all errors. With
            // no validators registered, validation always succeeds.
            foreach (var v in RepositoryValidators)
            {
                var result = await v.ValidateAsync(this, repo, encryption);
                if (!result.Succeeded)
                {
                    errors.AddRange(result.Errors);
                }
            }

            if (errors.Count > 0)
            {
                // Only the error codes are logged, joined with ';', for example
                // "DuplicateName;InvalidName".
                Logger.LogDebug("Repository {repoId} validation failed: {errors}.", await GetRepositoryIdAsync(repo),
                    string.Join(";", errors.Select(e => e.Code)));

                return IdentityResult.Failed(errors.ToArray());
            }
            return IdentityResult.Success;
        }

        /// <summary>
        ///     Gets the name of the specified repository.
        /// </summary>
        /// <param name="repo">The repository whose name should be retrieved.</param>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that contains the repository name, if any.
        /// </returns>
        public virtual Task<string> GetRepositoryNameAsync(TRepo repo)
        {
            ThrowIfDisposed();
            return RepositoryStore.GetRepositoryNameAsync(repo, CancellationToken);
        }

        /// <summary>
        ///     Gets the repository identifier for the specified <paramref name="repo" />.
        /// </summary>
        /// <param name="repo">The repository whose identifier should be retrieved.</param>
        /// <returns>
        ///     The <see cref="Task{TResult}" /> that contains the identifier for the specified <paramref name="repo" />.
        /// </returns>
        public virtual async Task<int> GetRepositoryIdAsync(TRepo repo)
        {
            ThrowIfDisposed();
            return await RepositoryStore.GetRepositoryIdAsync(repo, CancellationToken);
        }

        #endregion
        #region RoleRepo

        /// <summary>
        ///     Add users to a repository in a specified role.
        /// </summary>
        /// <param name="repo">The repository to which the users will be added.</param>
        /// <param name="users">A list of user to be added to the repository.</param>
        /// <param name="role">The role to given to users one in a list.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the operation.
        /// </returns>
        public virtual async Task<IdentityResult> AddToRoleUsersAsync(TRepo repo, IEnumerable<TUser> users, string role)
        {
            ThrowIfDisposed();

            var appUserRoleRepoStore = GetApplicationUserRoleRepoStore();

            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(users);
            
            var normalizedRole = NormalizeKey(role);
            // Distinct keeps a user listed twice from being added twice. The first failing user
            // ends the method at once. Users handled before that failure stay added and saved, and
            // the repository update below is skipped.
            foreach (var user in users.Distinct())
            {
                if (await appUserRoleRepoStore.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                {
                    // A user who already holds the role stops the loop with this error.
                    return await UserNotInRoleRepoError(user, repo, role);
                }

                // The user store must also implement IApplicationUserStore, otherwise this cast
                // throws.
                if (((IApplicationUserStore<TUser>)UserStore).IsDeleted(user, CancellationToken))
                {
                    return await UserHasDeletedError(user);
                }

                await appUserRoleRepoStore.AddToRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
                await UserStore.UpdateAsync(user, CancellationToken);

            }

            // The repository is validated and saved again using its own Encryption flag. A
            // validation failure here is returned even though the role changes are already stored.
            var result = await UpdateRepoAsync(repo, repo.Encryption);
            return result;
        }

        /// <summary>
        ///     Removes a list of users from a repository role.
        /// </summary>
        /// <param name="repo">The repository to which the users will be removed.</param>
        /// <param name="users">A list of user to be removed from the repository.</param>
        /// <param name="role">The role to given to users one in a list.</param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the <see cref="IdentityResult" />
        ///     of the operation.
        /// </returns>
        public virtual async Task<IdentityResult> RemoveFromRoleUsersAsync(TRepo repo, IEnumerable<TUser> users, string role)
        {
            ThrowIfDisposed();
            
            var appUserRoleRepoStore = GetApplicationUserRoleRepoStore();

            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(users);

            var normalizedRole = NormalizeKey(role);
            // There is no Distinct here. A user listed twice is removed the first time and then
            // fails the role check the second time.
            foreach (var user in users)
            {
                if (!await appUserRoleRepoStore.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                {
                    return await UserNotInRoleError(user, role);
                }

                if (((IApplicationUserStore<TUser>)UserStore).IsDeleted(user, CancellationToken))
                {
                    return await UserHasDeletedError(user);
                }

                await appUserRoleRepoStore.RemoveFromRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
                await UserStore.UpdateAsync(user, CancellationToken);
            }

            var result = await UpdateRepoAsync(repo, repo.Encryption);
            return result;
        }

        /// <summary>
        /// Gets a list of repositories where the user is in the role.
        /// </summary>
        /// <param name="user">The user whose repositories should be retrieved.</param>
        /// <param name="role">The role name of which the user must be a participant.</param>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that contains the repositories reference, if any.
        /// </returns>
        public virtual async Task<IList<TRepo>> GetReposWhereUserHasRoleAsync(TUser user, string role)
        {
            ThrowIfDisposed();

            var appGroupStore = GetApplicationGroupStore();

            ProjectCheckHelper.ArgumentNullCheck(user);

            var normalizedRole = NormalizeKey(role);

            IList<TRepo> repos = new List<TRepo>();

            // Roles held through groups are resolved to each group's repository. Groups without a
            // repository are skipped.
            foreach (var grp in await appGroupStore.GetGroupsInUserByRoleAsync(user, normalizedRole, CancellationToken))
            {
                var repo = await RepositoryStore.GetRepoByGroupAsync(grp, CancellationToken);
                if (repo != null)
                {
                    repos.Add(repo);
                }
            }

            var uahr = await RepositoryStore.GetReposWhereUserHasRoleAsync(user, normalizedRole, CancellationToken);
            // Union merges the group-derived and the directly assigned repositories, and a
            // repository reached both ways appears once.
            return repos.Union(uahr).ToList();
        }

        /// <summary>
        /// Gets a list of repositories where the user isn't in the role.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that contains the repositories reference, if any.
        /// </returns>
        public virtual async Task<IList<TRepo>> GetUnassignedReposInUserAsync(TUser user)
        {
            ThrowIfDisposed();

            ProjectCheckHelper.ArgumentNullCheck(user);

            var assignedRepos = await RepositoryStore.GetAssignedReposInUser(user, CancellationToken);
            var reposAll = await RepositoryStore.GetReposAsync(false, CancellationToken);

            // The result is every non-deleted repository minus those assigned to the user.
            return reposAll.Except(assignedRepos).ToList();
        }

        /// <summary>
        /// Gets a AssignedReposInUser.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public virtual async Task<IList<TRepo>> GetAssignedReposInUserAsync(TUser user)
        {
            ThrowIfDisposed();

            ProjectCheckHelper.ArgumentNullCheck(user);

            var assignedRepos = await RepositoryStore.GetAssignedReposInUser(user, CancellationToken);
            var reposAll = await RepositoryStore.GetReposAsync(true, CancellationToken);

            // The result is the assigned repositories minus the deleted ones, so only live
            // assignments remain.
            return assignedRepos.Except(reposAll).ToList();
        }

        /// <summary>
        /// Gets the AssignedReposInUserWithoutPortal.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public virtual async Task<IList<TRepo>> GetAssignedReposInUserWithoutPortalAsync(TUser user)
        {
            ThrowIfDisposed();

            ProjectCheckHelper.ArgumentNullCheck(user);

            var assignedRepos = await RepositoryStore.GetAssignedReposInUserWithoutPortal(user, CancellationToken);
            var reposAll = await RepositoryStore.GetReposAsync(true, CancellationToken);

            // Same filtering as GetAssignedReposInUserAsync, but the list starts from the store's
            // portal-free assignment query.
            return assignedRepos.Except(reposAll).ToList();
        }
        /// <summary>
        /// Gets the repositories all asynchronous.
        /// </summary>
        /// <returns></returns>
        public virtual async Task<IList<TRepo>> GetAllNonDeleteRepositoriesAsync()
        {
            ThrowIfDisposed();

            var repos = await RepositoryStore.GetAllReposAsync(false, CancellationToken);
            return repos;
        }

        /// <summary>
        ///     Gets a non deleted repository.
        /// </summary>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that contains the repositories reference, if any.
        /// </returns>
        public virtual async Task<IList<TRepo>> GetRepositoriesAsync()
        {
            ThrowIfDisposed();

            var repos = await RepositoryStore.GetReposAsync(false, CancellationToken);
            return repos;
        }

        /// <summary>
        ///     Gets a deleted repository.
        /// </summary>
        /// <returns>
        ///     A <see cref="Task{TResult}" /> that contains the repositories reference, if any.
        /// </returns>
        public virtual async Task<IList<TRepo>> GetDeletedRepositoriesAsync()
        {
            ThrowIfDisposed();

            var repos = await RepositoryStore.GetReposAsync(true, CancellationToken);
            return repos;
        }
        #endregion

        #region Help functions
        /// <summary>
        /// Reads the EA connection file and deduces the database engine and connection parameters from the ODBC data source in the registry.
        /// </summary>
        /// <param name="RepositoryData">The repository data.</param>
        /// <returns><see cref="Repository"/></returns>
        public Repository EapCheckInRegistry(Repository RepositoryData)
        {
            Logger.LogInformation("EapCheckInRegistry");
            try
            {
                // The connection file is read as ';'-separated key=value pairs. For example, "Data
                // Source=EaModel;..." gives DBSchema "EaModel", which is then looked up as an ODBC
                // data source name.
                string EapFileText = File.ReadAllText(RepositoryData.EapFile);
                Logger.LogInformation("Text length: {length}", EapFileText.Length);
                var dictionary = EapFileText.SplitToDictionary(';');
                string DBSchema = dictionary.GetValueOrDefault("Data Source");
                Logger.LogInformation("DBSchema: {dbSchema}", DBSchema);
                //Search for the right driver
                if (Registry.LocalMachine?.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")?.GetSubKeyNames().Contains(DBSchema) == true)
                {
                    Logger.LogInformation(@"LocalMachine SOFTWARE\ODBC\ODBC.INI");
                    var rSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")?.OpenSubKey(DBSchema);
                    if (rSubKey?.ValueCount != 0)
                    {
                        Logger.LogInformation(@"rSubKey is not null in LocalMachine SOFTWARE\ODBC\ODBC.INI");
                        // Any driver name containing "MySQL" is taken as MySql, and anything else
                        // as SqlServer. This value is only logged, not assigned.
                        var dbms = rSubKey.GetValue("Driver").ToString().Contains("MySQL") ? Repository.DbmsEnum.MySql : Repository.DbmsEnum.SqlServer;
                        Logger.LogInformation("DBMS: {dbms}", dbms.ToString());
                        var server = rSubKey.GetValue("Servername") ?? rSubKey.GetValue("SERVER");
                        Logger.LogInformation("Server: {server}", server.ToString());
                        var port = rSubKey.GetValue("Port") ?? rSubKey.GetValue("PORT");
                        Logger.LogInformation("Port: {port}", port.ToString());
                        var database = rSubKey.GetValue("Database") ?? rSubKey.GetValue("DATABASE");
                        Logger.LogInformation("Database: {database}", database.ToString());
                        var uid = rSubKey.GetValue("Username") ?? rSubKey.GetValue("UID");
                        Logger.LogInformation("Username: {uid}", uid.ToString());
                        var pwd = rSubKey.GetValue("Password") ?? rSubKey.GetValue("PWD");
                        // Each value is taken under its mixed-case name first, then under its
                        // upper-case name. The parts are joined in a fixed shape, for example
                        // "Server=db1;port=3306;Database=ea;Uid=u;Pwd=p;".
                        string EapCon = "Server=" + server + ";port=" + port + ";Database=" + database + ";Uid=" + uid + ";Pwd=" + pwd + ";";
                        // Dbms is set only when it is still 0, and then always to MySql.
                        // Connection is filled only when it is empty, so values already on the
                        // repository are kept.
                        RepositoryData.Dbms = RepositoryData.Dbms == 0 ? Repository.DbmsEnum.MySql : RepositoryData.Dbms;
                        RepositoryData.Connection = string.IsNullOrEmpty(RepositoryData.Connection) ? EapCon : RepositoryData.Connection;
                        return RepositoryData;
                    }
                }

                if (Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")?.GetSubKeyNames().Contains(DBSchema) == true)
                {
                    Logger.LogInformation(@"CurrentUser SOFTWARE\ODBC\ODBC.INI");
                    var rSubKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI")?.OpenSubKey(DBSchema);
                    if (rSubKey?.ValueCount != 0)
                    {
                        Logger.LogInformation(@"rSubKey is not null in CurrentUser SOFTWARE\ODBC\ODBC.INI");
                        var dbms = rSubKey.GetValue("Driver").ToString().Contains("MySQL") ? Repository.DbmsEnum.MySql : Repository.DbmsEnum.SqlServer;
                        Logger.LogInformation("DBMS: {dbms}", dbms.ToString());
                        var server = rSubKey.GetValue("Servername") ?? rSubKey.GetValue("SERVER");
                        Logger.LogInformation("Server: {server}", server.ToString());
                        var port = rSubKey.GetValue("Port") ?? rSubKey.GetValue("PORT");
                        Logger.LogInformation("Port: {port}", port.ToString());
                        var database = rSubKey.GetValue("Database") ?? rSubKey.GetValue("DATABASE");
                        Logger.LogInformation("Database: {database}", database.ToString());
                        var uid = rSubKey.GetValue("Username") ?? rSubKey.GetValue("UID");
                        Logger.LogInformation("Username: {uid}", uid.ToString());
                        var pwd = rSubKey.GetValue("Password") ?? rSubKey.GetValue("PWD"); ;
                        string EapCon = "Server=" + server + ";port=" + port + ";Database=" + database + ";Uid=" + uid + ";Pwd=" + pwd + ";";
                        RepositoryData.Dbms = RepositoryData.Dbms == 0 ? Repository.DbmsEnum.MySql : RepositoryData.Dbms;
                        RepositoryData.Connection = string.IsNullOrEmpty(RepositoryData.Connection) ? EapCon : RepositoryData.Connection;
                        return RepositoryData;
                    }
                }


                if (Registry.LocalMachine?.OpenSubKey(@"SOFTWARE\WOW6432Node\ODBC\ODBC.INI")?.GetSubKeyNames().Contains(DBSchema) == true)
                {
                    Logger.LogInformation(@"LocalMachine SOFTWARE\WOW6432Node\ODBC\ODBC.INI");
                    var rSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\ODBC\ODBC.INI")?.OpenSubKey(DBSchema);
                    if (rSubKey?.ValueCount != 0)
                    {
                        Logger.LogInformation(@"rSubKey is not null in LocalMachine SOFTWARE\WOW6432Node\ODBC\ODBC.INI");
                        var dbms = rSubKey.GetValue("Driver").ToString().Contains("MySQL") ? Repository.DbmsEnum.MySql : Repository.DbmsEnum.SqlServer;
                        Logger.LogInformation("DBMS: {dbms}", dbms.ToString());
                        var server = rSubKey.GetValue("Servername") ?? rSubKey.GetValue("SERVER");
                        Logger.LogInformation("Server: {server}", server.ToString());
                        var port = rSubKey.GetValue("Port") ?? rSubKey.GetValue("PORT");
                        Logger.LogInformation("Port: {port}", port.ToString());
                        var database = rSubKey.GetValue("Database") ?? rSubKey.GetValue("DATABASE");
                        Logger.LogInformation("Database: {database}", database.ToString());
                        var uid = rSubKey.GetValue("Username") ?? rSubKey.GetValue("UID");
                        Logger.LogInformation("Username: {uid}", uid.ToString());
                        var pwd = rSubKey.GetValue("Password") ?? rSubKey.GetValue("PWD");
                        string EapCon = "Server=" + server + ";port=" + port + ";Database=" + database + ";Uid=" + uid + ";Pwd=" + pwd + ";";
                        RepositoryData.Dbms = RepositoryData.Dbms == 0 ? Repository.DbmsEnum.MySql : RepositoryData.Dbms;
                        RepositoryData.Connection = string.IsNullOrEmpty(RepositoryData.Connection) ? EapCon : RepositoryData.Connection;
                        return RepositoryData;
                    }
                }

                if (Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\WOW6432Node\ODBC\ODBC.INI")?.GetSubKeyNames().Contains(DBSchema) == true)
                {
                    Logger.LogInformation(@"CurrentUser SOFTWARE\WOW6432Node\ODBC\ODBC.INI");
                    var rSubKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\WOW6432Node\ODBC\ODBC.INI")?.OpenSubKey(DBSchema);
                    if (rSubKey?.ValueCount != 0)
                    {
                        Logger.LogInformation(@"rSubKey is not null in CurrentUser SOFTWARE\WOW6432Node\ODBC\ODBC.INI");
                        var dbms = rSubKey.GetValue("Driver").ToString().Contains("MySQL") ? Repository.DbmsEnum.MySql : Repository.DbmsEnum.SqlServer;
                        Logger.LogInformation("DBMS: {dbms}", dbms.ToString());
                        var server = rSubKey.GetValue("Servername") ?? rSubKey.GetValue("SERVER");
                        Logger.LogInformation("Server: {server}", server.ToString());
                        var port = rSubKey.GetValue("Port") ?? rSubKey.GetValue("PORT");
                        Logger.LogInformation("Port: {port}", port.ToString());
                        var database = rSubKey.GetValue("Database") ?? rSubKey.GetValue("DATABASE");
                        Logger.LogInformation("Database: {database}", database.ToString());
                        var uid = rSubKey.GetValue("Username") ?? rSubKey.GetValue("UID");
                        Logger.LogInformation("Username: {uid}", uid.ToString());
                        var pwd = rSubKey.GetValue("Password") ?? rSubKey.GetValue("PWD"); ;
                        string EapCon = "Server=" + server + ";port=" + port + ";Database=" + database + ";Uid=" + uid + ";Pwd=" + pwd + ";";
                        RepositoryData.Dbms = RepositoryData.Dbms == 0 ? Repository.DbmsEnum.MySql : RepositoryData.Dbms;
                        RepositoryData.Connection = string.IsNullOrEmpty(RepositoryData.Connection) ? EapCon : RepositoryData.Connection;
                        return RepositoryData;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("EAPCheckInRegistry: {message}", ex.Message);
            }
            // This is reached both when no data source matched and after an exception.
            Logger.LogWarning("EAPCheckInRegistry: Keys are empty!");
            return RepositoryData;
        }

        /// <summary>
        /// Gets the DCOM information.
        /// </summary>
        /// <returns></returns>
        internal object GetDcomInfo()
        {
            // These counts are the running processes with exactly these names on this machine.
            var darr_EA = System.Diagnostics.Process.GetProcessesByName("EAInfoportT3");
            var darr_EinA = System.Diagnostics.Process.GetProcessesByName("EA");


            // Only non-deleted repositories are counted, and the call blocks until they are
            // loaded.
            var repos = GetRepositoriesAsync().Result;
            // The per-repository limit comes from SchedulerJobs:CleanDcomJob:MaxDcomPerRepository.
            // When it is absent, the CleanDcomJobOptions default is used.
            int max_allowed_dcom_per_repo = Configuration.GetSection("SchedulerJobs").GetSection(nameof(CleanDcomJob)).GetValue<int>(nameof(CleanDcomJobOptions.MaxDcomPerRepository), new CleanDcomJobOptions().MaxDcomPerRepository);

            // The scale is read from the first registry value present, in this order:
            // IMG_SCALE_FACTOR3, IMG_SCALE_FACTOR2, IMG_SCALE_FACTOR. When none is present, 137 is
            // used.
            var imgScale = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR3") ?? Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR2") ?? Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR") ?? 137;
            var scaleFactor = Convert.ToInt32(imgScale);
            // A configured Preferences:DiagramZoomX overrides the registry value. When the setting
            // is absent, the registry value is kept.
            scaleFactor = Configuration.GetSection("Preferences").GetValue<int>("DiagramZoomX", scaleFactor);
            var dcomInfo = new
            {
                EA = darr_EA.Length,
                EinA = darr_EinA.Length,
                All = repos.Count,
                Max = max_allowed_dcom_per_repo,
                scaleFactor
            };
            return dcomInfo;
        }

        /// <summary>
        /// Group-based role lookups need the group store to implement IApplicationGroupStore,
        /// otherwise NotSupportedException is thrown.
        /// </summary>
        private IApplicationGroupStore<TGroup, TUser, TRepo> GetApplicationGroupStore() =>
            GroupStore as IApplicationGroupStore<TGroup, TUser, TRepo> ??
            throw new NotSupportedException(Resources.StoreNotIApplicationGroupStore);

        /// <summary>
        /// Repository role checks need the user store to implement IApplicationUserRoleRepoStore,
        /// otherwise NotSupportedException is thrown.
        /// </summary>
        private IApplicationUserRoleRepoStore<TUser, TRepo> GetApplicationUserRoleRepoStore() =>
            UserStore as IApplicationUserRoleRepoStore<TUser, TRepo> ??
            throw new NotSupportedException(Resources.StoreNotIApplicationUserRoleRepoStore);

        private static IList<string> GetPortalRoles()
        {
            IList<string> roles = new List<string>()
            {
                "AdminPortal",
            };

            return roles;
        }

        private static IList<string> GetNormalRoles()
        {
            IList<string> roles = new List<string>()
            {
                "AdminRepository",
                "Publication",
                "Tree",
                "EditorGlossary",
                "Views",
                "PublicKeys"
            };

            return roles;
        }

        /// <summary>
        ///     Normalize a key (user name, email) for consistent comparisons.
        /// </summary>
        /// <param name="key">The key to normalize.</param>
        /// <returns>A normalized value representing the specified <paramref name="key" />.</returns>
        public virtual string NormalizeKey(string key)
        {
            // Without a normalizer, the key is used unchanged, so role and name comparisons then
            // depend on the exact casing.
            return KeyNormalizer?.NormalizeName(key) ?? key;
        }

        #endregion

        #region IdentityResult

        private async Task<IdentityResult> UserNotInRoleError(TUser user, string role)
        {
            Logger.LogWarning(6, "User {userId} is not in role {role}.", await UserStore.GetUserIdAsync(user, CancellationToken), role);
            return IdentityResult.Failed(ErrorDescriber.UserNotInRole(role));
        }
        private async Task<IdentityResult> UserHasDeletedError(TUser user)
        {
            Logger.LogWarning(6, "User {userId} is deleted.", await UserStore.GetUserIdAsync(user, CancellationToken));
            // The error message uses the user name, while the log entry uses the user id.
            return IdentityResult.Failed(ErrorDescriber.UserHasDeleted(await UserStore.GetUserNameAsync(user, CancellationToken)));
        }
        
        private async Task<IdentityResult> UserNotInRoleRepoError(TUser user, TRepo repo, string role)
        {
            Logger.LogWarning(6, "User {userId} is not in role {role} and in repository {repoId}.", await UserStore.GetUserIdAsync(user, CancellationToken), role, repo.Id);
            return IdentityResult.Failed(ErrorDescriber.UserNotInRoleRepo(role));
        }
        #endregion

        #region Dispose
        /// <summary>
        ///     Throws if this class has been disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        ///     Dispose this object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     When disposing, actually dispose the RepositoryManager.
        /// </summary>
        /// <param name="disposing">Whether we disposing or not.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The store is disposed at most once and only on an explicit Dispose. After any call,
            // the manager counts as disposed and later calls throw ObjectDisposedException.
            if (disposing && !_disposed)
            {
                RepositoryStore.Dispose();

            }
            _disposed = true;
        }

        #endregion
    }
}
