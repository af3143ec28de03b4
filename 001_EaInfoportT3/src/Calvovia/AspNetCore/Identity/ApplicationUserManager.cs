using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.AD;
using Calvovia.Extensions.Identity.Core;
using EaInfoportT3.Extensions;
using EaInfoportT3.Helpers;
using EaInfoportT3.Services.Scheduler.AD;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using static Calvovia.AspNetCore.AD.ActiveDirectoryService;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Provides the APIs for managing user in a persistence store.
    /// </summary>
    /// <typeparam name="TUser">The type encapsulating a user.</typeparam>
    public class ApplicationUserManager<TUser, TGroup, TRepo> : UserManager<TUser>
        where TUser : ApplicationUser
        where TGroup : ApplicationGroup
        where TRepo : Repository
    {
        /// <summary>
        /// Gets/sets the store used for group storage and persistence.
        /// </summary>
        protected internal IGroupStore<TGroup> GroupStore { get; set; }

        /// <summary>
        /// Gets/sets the store used for role storage and persistence.
        /// </summary>
        protected internal IRoleStore<ApplicationRole> RoleStore { get; set; }

        /// <summary>
        /// Gets/sets the store used for repository storage and persistence.
        /// </summary>
        protected internal IRepositoryStore<TRepo, TUser, TGroup> RepositoryStore { get; set; }
        protected IMemoryCache MemoryCache { get; set; }
        protected ILogger<SynchronizeADUsersService> ADLogger { get; private set; }


        /// <summary>
        /// Constructs a new instance of <see cref="ApplicationUserManager{TUser, TGroup, TRepo}"/>.
        /// </summary>
        /// <param name="userStore">The persistence store the manager will operate over.</param>
        /// <param name="optionsAccessor">The accessor used to access the <see cref="IdentityOptions"/>.</param>
        /// <param name="passwordHasher">The password hashing implementation to use when saving passwords.</param>
        /// <param name="userValidators">A collection of <see cref="IApplicationUserValidator{TUser, TGroup, TRepo}"/> to validate users against.</param>
        /// <param name="passwordValidators">A collection of <see cref="PasswordValidator{TUser}"/> to validate passwords against.</param>
        /// <param name="keyNormalizer">The <see cref="ILookupNormalizer"/> to use when generating index keys for users.</param>
        /// <param name="errors">The <see cref="ApplicationUserErrorDescriber"/> used to provider error messages.</param>
        /// <param name="services">The <see cref="IServiceProvider"/> used to resolve services.</param>
        /// <param name="logger">The logger used to log messages, warnings and errors.</param>
        public ApplicationUserManager(IUserStore<TUser> userStore, IApplicationGroupStore<TGroup, TUser, TRepo> groupStore,
            IRepositoryStore<TRepo, TUser, TGroup> repositoryStore,
            IOptions<IdentityOptions> optionsAccessor, IPasswordHasher<TUser> passwordHasher,
            IEnumerable<IApplicationUserValidator<TUser, TGroup, TRepo>> userValidators,
            IEnumerable<IPasswordValidator<TUser>> passwordValidators, ILookupNormalizer keyNormalizer,
            ApplicationUserErrorDescriber errors, IServiceProvider services, ILogger<UserManager<TUser>> logger,
            ILogger<SynchronizeADUsersService> adLogger, IMemoryCache memoryCache, IRoleStore<ApplicationRole> roleStore)
            : base(userStore, optionsAccessor, passwordHasher, userValidators, passwordValidators, keyNormalizer, errors,
                services, logger)
        {
            // Each dependency is rejected on null at construction, so the later methods never
            // check these stores, the cache or the directory logger again.
            if (groupStore == null)
                throw new ArgumentNullException(nameof(groupStore));
            GroupStore = groupStore;

            if (repositoryStore == null)
                throw new ArgumentNullException(nameof(repositoryStore));
            RepositoryStore = repositoryStore;

            if (roleStore == null)
                throw new ArgumentNullException(nameof(roleStore));
            RoleStore = roleStore;

            if (memoryCache == null)
                throw new ArgumentNullException(nameof(memoryCache));
            MemoryCache = memoryCache;

            if (adLogger == null)
                throw new ArgumentNullException(nameof(adLogger));
            // Synchronization writes to this logger, separate from the base Logger that the error
            // helpers use.
            ADLogger = adLogger;
        }

        /// <summary>
        /// Restores the marked as delete user to active state.
        /// </summary>
        /// <param name="user">The user to restore.</param>
        public virtual Task<IdentityResult> RestoreAsync(TUser user)
        {
            // The dispose and store checks run before argument validation, so a disposed manager
            // or an unsupported store is reported ahead of a null user.
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            // Restoring goes through the application store, which clears the deleted mark instead
            // of creating a new record.
            return store.RestoreAsync(user, CancellationToken);
        }

        /// <summary>
        /// Marks as delete the specified <paramref name="user"/>.
        /// </summary>
        /// <param name="user">The user to delete.</param>
        /// <returns></returns>
        public override Task<IdentityResult> DeleteAsync(TUser user)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            // This overrides the base delete. The store marks the user as deleted, and
            // RestoreAsync can reactivate it.
            return store.DeleteAsync(user, CancellationToken);
        }

        /// <summary>
        /// Creates a new user with an assigned repo.
        /// </summary>
        /// <param name="user">The identity of the created user.</param>
        /// <param name="repo">The repo to assigned to.</param>
        public virtual async Task<IdentityResult> CreateUserInRepoAsync(TUser user, TRepo repo)
        {
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(user);
            // RepositoryId is set before the create call, so the user is stored already bound to
            // this repository.
            user.RepositoryId = repo.Id;
            var result = await base.CreateAsync(user);
            if (result.Succeeded)
            {
                // Users of the portal repository itself get no Repository role. Every other
                // repository gives a newly created user the base Repository role.
                if (repo.Kind != RepositoryDBType.PortalDB)
                {
                    GetApplicationUserRoleRepoStore()
                        .AddToRoleRepoAsync(user, repo, NormalizeName(RepositoryRoles.Repository), CancellationToken)
                        .Wait();
                }
            }

            var resultUpdate = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Creates a new user with an assigned repo.
        /// </summary>
        /// <param name="user">The identity of the created user.</param>
        /// <param name="repo">The repo to assigned to.</param>
        /// <param name="password"></param>
        public virtual async Task<IdentityResult> CreateUserInRepoAsync(TUser user, TRepo repo, string password)
        {
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(user);
            user.RepositoryId = repo.Id;
            var result = await CreateAsync(user, password);
            if (result.Succeeded)
            {
                // Same rule as the overload without a password: only non-portal repositories
                // assign the base Repository role.
                if (repo.Kind != RepositoryDBType.PortalDB)
                {
                    GetApplicationUserRoleRepoStore()
                        .AddToRoleRepoAsync(user, repo, NormalizeName(RepositoryRoles.Repository), CancellationToken)
                        .Wait();
                }
            }
            
            var resultUpdate = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Gets a list of role names the specified <paramref name="user"/> belongs to in specified <paramref name="repo"/>.
        /// </summary>
        /// <param name="user">The user whose role names to retrieve.</param>
        /// <param name="repo">The repository.</param>
        /// <returns></returns>
        public virtual async Task<IList<string>> GetRolesFromRepoAsync(TUser user, TRepo repo)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var roles = await store.GetRolesFromRepoAsync(user, repo, CancellationToken);
            return roles;
        }

        /// <summary>
        /// Returns the users with the specified userIds.
        /// </summary>
        /// <returns>The users with the specified userIds.</returns>
        public virtual async Task<IList<TUser>> FindByIdsAsync(IEnumerable<string> userIds)
        {
            ThrowIfDisposed();
            var users = new List<TUser>();
            // Ids are looked up one by one, giving one entry per id in input order. Each entry is
            // whatever the store returned for that id.
            foreach (var userId in userIds)
            {
                users.Add(await Store.FindByIdAsync(userId, CancellationToken));
            }

            return users;
        }

        /// <summary>
        /// Finds and returns a user, if any, who has the specified <paramref name="userId"/>.
        /// </summary>
        /// <param name="userId">The user ID to search for.</param>
        /// <param name="repository">The repository.</param>
        public virtual async Task<TUser> FindByIdAsync(string userId, TRepo repository)
        {
            ThrowIfDisposed();
            var user = await Store.FindByIdAsync(userId, CancellationToken);
            var users = await GetUsersInRepoAsync(repository);
            // The user is returned only when they belong to the given repository. For a user
            // outside it, the result is null.
            if (users.Contains(user))
                return user;
            return null;
        }

        /// <summary>
        /// Retrieves user with the same username of username.
        /// </summary>
        /// <param name="UserName">The username.</param>
        public virtual async Task<TUser> GetUserByNameAsync(string UserName)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            // The false argument restricts the lookup to users that are not deleted.
            var user = await store.GetUserByNameAsync(UserName, false, CancellationToken);
            return user;
        }

        /// <summary>
        /// Retrieves user with the same username of username.
        /// </summary>
        /// <param name="UserName">The username.</param>
        public virtual async Task<TUser> GetUserByDoimainNameAsync(string UserName)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            // Looks the user up by domain name instead of user name, again among users that are
            // not deleted only.
            var user = await store.GetUserByDomainNameAsync(UserName, false, CancellationToken);
            return user;
        }

        /// <summary>
        /// Retrieves a list of users that are not deleted.
        /// </summary>
        /// <returns>A collection of <see cref="IdentityUser"/> objects with deleted flag false.</returns>
        public virtual async Task<IList<TUser>> GetUsersAsync()
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            var users = await store.GetUsersAsync(false, CancellationToken);
            return users;
        }

        public virtual async Task<IList<TUser>> GetPortalAdminsAsync()
        {
            var store = GetApplicationUserRoleRepoStore();
            // Returns the non-deleted holders of the AdminPortal role.
            var users = await store.GetPortalAdminsAsync(NormalizeName(RepositoryRoles.AdminPortal), false, CancellationToken);
            return users;
        }

        /// <summary>
        /// Retrieves a list of deleted user.
        /// </summary>
        /// <returns>A collection of <see cref="IdentityUser"/> objects with deleted flag true.</returns>
        public virtual async Task<IList<TUser>> GetDeletedUsersAsync()
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            // The true argument returns only users marked deleted, the counterpart of
            // GetUsersAsync.
            var users = await store.GetUsersAsync(true, CancellationToken);
            return users;
        }

        /// <summary>
        /// Gets a list of role names the specified <paramref name="user"/> belongs to.
        /// </summary>
        /// <param name="user">The user whose role names to retrieve.</param>
        public override async Task<IList<string>> GetRolesAsync(TUser user)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserStore();
            var groupStore = GetApplicationGroupStore();
            var groupRoleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var uRoles = await store.GetRolesAsync(user, CancellationToken);
            // Only the groups belonging to the user's own repository are considered. Groups in
            // other repositories do not contribute roles.
            var uGroup = await groupStore.GetGroupsInUserByHisRepoIdAsync(user, false, CancellationToken);
            var uGRoles = uGroup.SelectMany(g => groupRoleStore.GetRolesAsync(g, CancellationToken).Result).Distinct()
                .ToList();
            // Union removes duplicates, so a role held both directly and through a group appears
            // once.
            var groles = uRoles.Union(uGRoles);
            return groles.ToList();
        }

        /// <summary>
        /// Returns a flag indicating whether the specified <paramref name="user"/> is a member of the given named role.
        /// </summary>
        /// <param name="user">The user whose role membership should be checked.</param>
        /// <param name="role">The name of the role to be checked.</param>
        public override async Task<bool> IsInRoleAsync(TUser user, string role)
        {
            ThrowIfDisposed();
            var userStore = GetApplicationUserStore();
            var groupStore = GetApplicationGroupStore();
            var groupRoleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            // AdminPortal is checked first and grants every role, so a portal admin gets true here
            // for any role name, including names that do not exist.
            var uiarp = await userStore.IsInRoleAsync(user, NormalizeName(RepositoryRoles.AdminPortal),
                CancellationToken);
            if (uiarp)
                return true;
            var uir = await userStore.IsInRoleAsync(user, NormalizeName(role), CancellationToken);
            if (uir)
                return true;
            // Group roles are taken from groups in the user's own repository, and the first group
            // that grants the role ends the search.
            var ugroup = await groupStore.GetGroupsInUserByHisRepoIdAsync(user, false, CancellationToken);
            foreach (var group in ugroup)
            {
                var gir = await groupRoleStore.IsInRoleAsync(group, NormalizeName(role), CancellationToken);
                if (gir)
                    return true;
            }

            // A user who holds AdminPortal in the portal repository counts as AdminRepository in
            // every repository. The probe user keeps the caller's Id but carries the PortalDB
            // repository id, so the store looks the role up in the portal context rather than the
            // user's own repository. This branch runs only when the requested role is exactly
            // AdminRepository, compared by ordinal string equality and not normalized.
            var isInAr = (role == RepositoryRoles.AdminRepository) && await userStore.IsInRoleAsync(
                (TUser)(object)new ApplicationUser { Id = user.Id, RepositoryId = (int)RepositoryDBType.PortalDB },
                NormalizeName(RepositoryRoles.AdminPortal), CancellationToken);
            if (isInAr)
                return true;

            return false;
        }

        /// <summary>
        /// Retrieve special structur of Roles to user.
        /// </summary>
        /// <param name="user">The user whose role membership should be checked.</param>
        /// <returns>IList if UserGroupRole by user</returns>
        public virtual async Task<IList<UserGroupRole<TUser, TGroup>>> GetSpecialListRolesAsync(TUser user)
        {
            ThrowIfDisposed();
            var store = GetUserRoleStore();
            var groupStore = GetApplicationGroupStore();
            var groupRoleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var userGroupRoleList = new List<UserGroupRole<TUser, TGroup>>();
            var uRoles = await store.GetRolesAsync(user, CancellationToken);
            var groups = await groupStore.GetGroupsInUserByHisRepoIdAsync(user, false, CancellationToken);
            foreach (var r in uRoles)
            {
                var role = r;
                var ugr = new UserGroupRole<TUser, TGroup>()
                {
                    Role = await RoleStore.FindByNameAsync(NormalizeName(role), CancellationToken),
                    HasUser = true
                };
                foreach (var g in groups)
                    if (groupRoleStore.GetRolesAsync(g, CancellationToken).Result.Contains(role))
                        ugr.Groups.Add(g);
                userGroupRoleList.Add(ugr);
            }

            var rolesNamesInGroups = groups.SelectMany(g => groupRoleStore.GetRolesAsync(g, CancellationToken).Result)
                .Distinct().ToList();
            var userGroupRoleList2 = new List<UserGroupRole<TUser, TGroup>>();
            foreach (var r in rolesNamesInGroups)
            {
                var role = r;
                var can = await RoleStore.FindByNameAsync(NormalizeName(role), CancellationToken);
                // Roles the user already holds directly were listed in the first pass, together
                // with the groups that also grant them. Only roles that come purely through groups
                // are added here, with HasUser false. The comparison uses the ApplicationRole
                // objects returned by RoleStore, so it depends on how the store resolves equality
                // for the same role.
                if (!userGroupRoleList.Select(ugr => ugr.Role).Contains(can))
                {
                    var ugr = new UserGroupRole<TUser, TGroup>()
                    {
                        Role = can,
                        HasUser = false,
                        Groups = groupStore.GetGroupsInUserByRoleAsync(user, NormalizeName(role), CancellationToken)
                            .Result
                    };
                    userGroupRoleList2.Add(ugr);
                }
            }

            // Directly held roles come first, followed by roles held only through groups.
            return userGroupRoleList.Concat(userGroupRoleList2).ToList();
        }

        /// <summary>
        /// Retrieve special structur of Roles to user in given repo.
        /// </summary>
        /// <param name="user">The user whose role membership should be checked.</param>
        /// <param name="repo">repository to count to</param>
        /// <returns>IList if UserGroupRole by user</returns>
        public virtual async Task<IList<UserGroupRole<TUser, TGroup>>> GetSpecialListRolesAsync(TUser user, TRepo repo)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            var groupStore = GetApplicationGroupStore();
            var groupRoleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var userGroupRoleList = new List<UserGroupRole<TUser, TGroup>>();
            var uRoles = store.GetRolesFromRepoAsync(user, repo, CancellationToken).Result.ToList();
            // Repository is the base membership role that every repository user carries, so it is
            // left out of the listing. When it is absent, FirstOrDefault yields null and
            // Remove(null) finds nothing, leaving the list unchanged.
            uRoles.Remove(uRoles.FirstOrDefault(r => r == RepositoryRoles.Repository));
            var groups = await groupStore.GetGroupsInUserRepoAsync(user, repo, CancellationToken);
            // Directly held roles are listed in alphabetical order, and roles coming only through
            // groups follow after them.
            foreach (var r in uRoles.OrderBy(r => r))
            {
                var role = r;
                var ugr = new UserGroupRole<TUser, TGroup>()
                {
                    Role = await RoleStore.FindByNameAsync(NormalizeName(role), CancellationToken),
                    HasUser = true
                };
                foreach (var g in groups)
                    if (groupRoleStore.GetRolesAsync(g, CancellationToken).Result.Contains(role))
                        ugr.Groups.Add(g);
                userGroupRoleList.Add(ugr);
            }

            var rolesNamesInGroups = groups.SelectMany(g => groupRoleStore.GetRolesAsync(g, CancellationToken).Result)
                .Distinct().ToList();
            var userGroupRoleList2 = new List<UserGroupRole<TUser, TGroup>>();
            foreach (var r in rolesNamesInGroups)
            {
                var role = r;
                var can = await RoleStore.FindByNameAsync(NormalizeName(role), CancellationToken);
                // Same rule as the repository-less overload: roles that come only through groups,
                // each with the groups in this repository that grant it.
                if (!userGroupRoleList.Select(ugr => ugr.Role).Contains(can))
                {
                    var ugr = new UserGroupRole<TUser, TGroup>()
                    {
                        Role = can,
                        HasUser = false,
                        Groups = groupStore
                            .GetGroupsInUserInRepoByRoleAsync(user, repo, NormalizeName(role), CancellationToken).Result
                    };
                    userGroupRoleList2.Add(ugr);
                }
            }

            return userGroupRoleList.Concat(userGroupRoleList2).ToList();
        }

        /// <summary>
        /// Adds the specified user to the named roles in repository.
        /// </summary>
        /// <param name="user">The user to add to the named roles.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="role">The name of the role to add the user to.</param>
        public virtual async Task<IdentityResult> AddToRoleRepoAsync(TUser user, TRepo repo, string role)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            var normalizedRole = NormalizeName(role);
            // Assigning a role the user already holds is reported as a failure, not treated as
            // success.
            if (await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                return await UserInRoleRepoError(user, repo, role);
            await store.AddToRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Adds the specified user to the named roles in repositories.
        /// </summary>
        /// <param name="user">The user to add to the named roles.</param>
        /// <param name="repos">The repositories.</param>
        /// <param name="role">The names of the roles to add the user to.</param>
        public virtual async Task<IdentityResult> AddToRoleReposAsync(TUser user, IEnumerable<TRepo> repos, string role)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repos);
            var normalizedRole = NormalizeName(role);
            // Duplicate repositories are collapsed first, so a repeated repository does not trip
            // the already-in-role check on its second occurrence. The loop stops at the first
            // failing repository. Grants made for earlier repositories stay in place, and
            // UpdateUserAsync is not called in that case.
            foreach (var repo in repos.Distinct())
            {
                if (await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                    return await UserInRoleRepoError(user, repo, role);
                // The deleted check comes after the duplicate check, so for a deleted user who
                // already holds the role the reported error is UserInRoleRepo.
                if (((IApplicationUserStore<TUser>)Store).IsDeleted(user, CancellationToken))
                    return await UserHasDeletedError(user);
                await store.AddToRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            }

            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Adds the specified user to the named roles in repository.
        /// </summary>
        /// <param name="user">The user to add to the named roles.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="roles">The name of the role to add the user to.</param>
        public virtual async Task<IdentityResult> AddToRolesRepoAsync(TUser user, TRepo repo,
            IEnumerable<string> roles)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            // Duplicate role names are collapsed before the loop. It stops at the first role the
            // user already holds or when the user is deleted, keeping the grants made before that
            // point.
            foreach (var role in roles.Distinct())
            {
                var normalizedRole = NormalizeName(role);
                if (await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                    return await UserInRoleRepoError(user, repo, role);
                if (((IApplicationUserStore<TUser>)Store).IsDeleted(user, CancellationToken))
                    return await UserHasDeletedError(user);
                await store.AddToRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            }

            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Removes the specified user from the named role in repository.
        /// </summary>
        /// <param name="user">The user to remove the named role from.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="role">The name of the role to remove the user from.</param>
        public virtual async Task<IdentityResult> RemoveFromRoleRepoAsync(TUser user, TRepo repo, string role)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            var normalizedRole = NormalizeName(role);
            // Removing a role the user does not hold is reported as a failure.
            if (!await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                return await UserNotInRoleRepoError(user, repo, role);
            await store.RemoveFromRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Removes the specified user from the named roles in repositories.
        /// </summary>
        /// <param name="user">The user to remove the named role from.</param>
        /// <param name="repos">The repositories.</param>
        /// <param name="role">The name of the role to remove the user from.</param>
        public virtual async Task<IdentityResult> RemoveFromRoleReposAsync(TUser user, IEnumerable<TRepo> repos,
            string role)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repos);
            var normalizedRole = NormalizeName(role);
            // The loop stops at the first repository where the user lacks the role. Removals
            // already done for earlier repositories remain.
            foreach (var repo in repos)
            {
                if (!await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                    return await UserNotInRoleRepoError(user, repo, role);
                if (((IApplicationUserStore<TUser>)Store).IsDeleted(user, CancellationToken))
                    return await UserHasDeletedError(user);
                await store.RemoveFromRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            }

            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Removes the specified user from the named roles in repository.
        /// </summary>
        /// <param name="user">The user to remove the named role from.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="roles">The name of the role to remove the user from.</param>
        public virtual async Task<IdentityResult> RemoveFromRolesRepoAsync(TUser user, TRepo repo,
            IEnumerable<string> roles)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            // The loop stops at the first role the user does not hold, and earlier removals
            // remain.
            foreach (var role in roles)
            {
                var normalizedRole = NormalizeName(role);
                if (!await store.IsInRoleRepoAsync(user, repo, normalizedRole, CancellationToken))
                    return await UserNotInRoleRepoError(user, repo, role);
                if (((IApplicationUserStore<TUser>)Store).IsDeleted(user, CancellationToken))
                    return await UserHasDeletedError(user);
                await store.RemoveFromRoleRepoAsync(user, repo, normalizedRole, CancellationToken);
            }

            var repoUpdate = await UpdateUserAsync(user);
            return repoUpdate;
        }

        /// <summary>
        /// Returns a flag indicating whether the specified <paramref name="user"/> is a member of the given named role.
        /// </summary>
        /// <param name="user">The user whose role membership should be checked.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="role">The name of the role to be checked.</param>
        public virtual async Task<bool> IsInRoleRepoAsyncOnlyUserClaims(TUser user, TRepo repo, string role)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            // Only the user's own grants in this repository count. Groups and AdminPortal are
            // ignored, unlike IsInRoleRepoWithGroupsAsync.
            var ugir = await store.IsInRoleRepoAsync(user, repo, NormalizeName(role), CancellationToken);
            return ugir;
        }

        /// <summary>
        /// Adds the specified user to the named groups.
        /// </summary>
        /// <param name="user">The user to add to the named role.</param>
        /// <param name="group">The group.</param>
        public virtual async Task<IdentityResult> AddToGroupAsync(TUser user, TGroup group)
        {
            ThrowIfDisposed();
            var storeUG = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(user);
            // Adding a user to a group they already belong to returns an error. No membership
            // change or cache eviction happens in that case.
            if (storeUG.IsInUserAsync(group, user, CancellationToken).Result)
                return await GroupAlreadyInUserError(group, user);
            await storeUG.AddToUserAsync(group, user, CancellationToken);
            await GroupStore.UpdateAsync(group, CancellationToken);
            // Group membership changes the cached claim structures for both users and groups. Both
            // entries are evicted so they are rebuilt on next use.
            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");
            var result = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Adds the specified user to the named groups.
        /// </summary>
        /// <param name="user">The user to add to the named role.</param>
        /// <param name="groups">The groups.</param>
        public virtual async Task<IdentityResult> AddToGroupsAsync(TUser user, IEnumerable<TGroup> groups)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(groups);
            // Duplicate groups are collapsed. Each group is checked for existing membership and
            // for being deleted before the user is added to it.
            foreach (var group in groups.Distinct())
            {
                if (groupUserStore.IsInUserAsync(group, user, CancellationToken).Result)
                    return await GroupAlreadyInUserError(group, user);
                if (((IApplicationGroupStore<TGroup, TUser, TRepo>)GroupStore).IsDeleted(group, CancellationToken))
                    return await GroupHasDeletedError(group);
                await groupUserStore.AddToUserAsync(group, user, CancellationToken);
                await GroupStore.UpdateAsync(group, CancellationToken);
            }

            // The cache is evicted once after the whole loop. On an early error return the
            // eviction and the user update are skipped, even if groups earlier in the list were
            // already added.
            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");
            var result = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Removes the specified user from the named groups
        /// </summary>
        /// <param name="user">The user to remove the named group from.</param>
        /// <param name="group">The group.</param>
        public virtual async Task<IdentityResult> RemoveFromGroupAsync(TUser user, TGroup group)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(user);
            // Removing a user from a group they do not belong to returns an error.
            if (!await groupUserStore.IsInUserAsync(group, user, CancellationToken))
                return await GroupNotInUserError(group, user);
            await groupUserStore.RemoveFromUserAsync(group, user, CancellationToken);
            await GroupStore.UpdateAsync(group, CancellationToken);
            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");
            var result = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Removes the specified user from the named groups
        /// </summary>
        /// <param name="user">The user to remove the named group from.</param>
        /// <param name="groups">The groups.</param>
        public virtual async Task<IdentityResult> RemoveFromGroupsAsync(TUser user, IEnumerable<TGroup> groups)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(groups);
            ProjectCheckHelper.ArgumentNullCheck(user);
            foreach (var group in groups)
            {
                if (!await groupUserStore.IsInUserAsync(group, user, CancellationToken))
                    return await GroupNotInUserError(group, user);
                if (((IApplicationGroupStore<TGroup, TUser, TRepo>)GroupStore).IsDeleted(group, CancellationToken))
                    return await GroupHasDeletedError(group);
                await groupUserStore.RemoveFromUserAsync(group, user, CancellationToken);
                await GroupStore.UpdateAsync(group, CancellationToken);
            }

            // As when adding, an early error return skips the cache eviction for groups already
            // removed.
            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");
            var result = await UpdateUserAsync(user);
            return result;
        }

        /// <summary>
        /// Returns a flag indicating whether the specified <paramref name="user"/> is a member of the given named role.
        /// </summary>
        /// <param name="user">The user whose role membership should be checked.</param>
        /// <param name="repo">The repository.</param>
        /// <param name="role">The name of the role to be checked.</param>
        public virtual async Task<bool> IsInRoleRepoWithGroupsAsync(TUser user, TRepo repo, string role)
        {
            ThrowIfDisposed();
            var appUserRoleRepoStore = GetApplicationUserRoleRepoStore();
            var groupStore = GetApplicationGroupStore();
            var groupRoleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(user);
            var isInAr = await GetApplicationUserStore().IsInRoleAsync(user, NormalizeName(RepositoryRoles.AdminPortal),
                CancellationToken);
            if (isInAr)
                return true;
            // AdminPortal can only be satisfied by the user-store check above. Repository-level
            // and group grants are never consulted for it, so a group that holds AdminPortal does
            // not make its members portal admins here.
            if (role != RepositoryRoles.AdminPortal)
            {
                // AdminRepository in this repository implies every other repository role. It is
                // checked before the specific role for both the user and each of the user's groups
                // in the repository.
                var isInRar = await appUserRoleRepoStore.IsInRoleRepoAsync(user, repo,
                    NormalizeName(RepositoryRoles.AdminRepository), CancellationToken);
                if (isInRar)
                    return true;
                var isInR =
                    await appUserRoleRepoStore.IsInRoleRepoAsync(user, repo, NormalizeName(role), CancellationToken);
                if (isInR)
                    return true;
                var groups = await groupStore.GetGroupsInUserRepoAsync(user, repo, CancellationToken);
                foreach (var group in groups)
                {
                    var isInGr = await groupRoleStore.IsInRoleAsync(group, NormalizeName(RepositoryRoles.AdminRepository),
                        CancellationToken);
                    if (isInGr)
                        return true;
                    var IsInGrr =
                        await groupRoleStore.IsInRoleAsync(group, NormalizeName(role), CancellationToken);
                    if (IsInGrr)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieves all users in the specified security role.
        /// </summary>
        /// <param name="repo">The repository.</param>
        /// <param name="roleName">The name of the role whose membership should be returned.</param>
        /// <returns>A collection of <see cref="IdentityUser"/> objects in the specified role.</returns>
        public virtual Task<IList<TUser>> GetUsersInRoleRepoAsync(TRepo repo, string roleName)
        {
            ThrowIfDisposed();
            if (repo == null)
                throw new ArgumentNullException(nameof(repo));
            if (roleName == null)
                throw new ArgumentNullException(nameof(roleName));
            // The false argument excludes deleted users. GetDeletedUsersInRoleRepoAsync passes
            // true to get only deleted ones.
            return GetApplicationUserRoleRepoStore().GetUsersInRoleRepoAsync(repo, NormalizeName(roleName), false, CancellationToken);
        }

        public virtual async Task<IList<ApplicationUser>> GetUsersInRoleRepoOrInGroupsAsync(TRepo repo,
            string roleName)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(roleName);
            var users = new List<ApplicationUser>();
            var inRoleUsers = await GetApplicationUserRoleRepoStore().GetUsersInRoleRepoAsync(repo, NormalizeName(roleName), false, CancellationToken);
            users.AddRange(inRoleUsers);
            // The group store is accessed through the non-generic
            // ApplicationGroup/ApplicationUser/Repository form of the interface, so the configured
            // GroupStore must implement that closed type.
            foreach (var group in await ((IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository>)GroupStore).GetGroupsInRepoByRoleAsync(repo, NormalizeName(roleName), CancellationToken))
            {
                var groupUsers = await ((IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository>)GroupStore).GetUsersAsync(group, false, CancellationToken);
                users.AddRange(groupUsers);
            }
            // Distinct collapses users who hold the role directly and also through a group, or
            // through several groups.
            return users.Distinct().ToList();
        }

        /// <summary>
        /// Retrieves all deleted users in the specified security role in repository.
        /// </summary>
        /// <param name="repo">The repository.</param>
        /// <param name="roleName">The name of the role whose membership should be returned.</param>
        /// <returns>A collection of <see cref="IdentityUser"/> objects in the specified role.</returns>
        public virtual Task<IList<TUser>> GetDeletedUsersInRoleRepoAsync(TRepo repo, string roleName)
        {
            ThrowIfDisposed();
            var store = GetApplicationUserRoleRepoStore();
            if (repo == null)
                throw new ArgumentNullException(nameof(repo));
            if (roleName == null)
                throw new ArgumentNullException(nameof(roleName));
            return store.GetUsersInRoleRepoAsync(repo, NormalizeName(roleName), true, CancellationToken);
        }

        /// <summary>
        /// Retrieves all users in the specified repository.
        /// </summary>
        /// <param name="repo">The repository whose membership should be returned.</param>
        /// <returns>A collection of <see cref="IdentityUser"/> objects in the specified repo.</returns>
        public virtual Task<IList<TUser>> GetUsersInRepoAsync(TRepo repo)
        {
            ThrowIfDisposed();
            if (repo == null)
                throw new ArgumentNullException(nameof(repo));
            // Only users that are not deleted are returned.
            return GetApplicationUserRoleRepoStore().GetUsersInRepoAsync(repo, false, CancellationToken);
        }

        /// <summary>
        /// Method to synchronize users with Active Directory group  
        /// </summary>
        /// <param name="users">Users from LDAP</param>
        /// <param name="groupId">The group ID for creating and adding users</param>
        /// <param name="repoId">The repository's ID</param>
        /// <param name="flag">The flag for what do with users (setting the chosen flag)</param>
        public virtual async Task Synchronize(List<Dictionary<string, string>> users, string groupId, int repoId,
            UserGroupSynchronizeFlag flag)
        {
            var group = await GroupStore.FindByIdAsync(groupId, CancellationToken);

            ADLogger.LogDebug("Users for sync: {count}", users.Count);
            ADLogger.LogDebug("Name: {name} Id: {id}", group.Name, group.Id);
            ADLogger.LogDebug("Enums for sync: {flags} : {name}", flag.ToString(), "UserGroupSynchronizeFlag");

            //Create missing users and restore deleted ones
            if (flag.HasFlag(UserGroupSynchronizeFlag.Create))
            {
                ADLogger.LogDebug("Starting Create");
                var usersCreate = GetApplicationUserStoreActiveDirectory()
                    .CreateUsersForSynchronizeAsync(repoId, users, CancellationToken).Result;
                foreach (var user in usersCreate)
                {
                    ADLogger.LogDebug("User {username} for create", user.UserName);
                    var result = CreateAsync(user).Result;
                    result.IfErrorsLog(ADLogger);
                    if (result.Succeeded)
                    {
                        ADLogger.LogDebug("User {username} created", user.UserName);
                    }
                }

                // Users that already existed are looked up from the same directory list. Only
                // those marked deleted are reactivated; active users are left untouched in this
                // step.
                var usersOld = GetApplicationUserStoreActiveDirectory()
                    .GetUsersForSynchronizeAsync(users, CancellationToken).Result;
                foreach (var user in usersOld)
                {
                    if (user.IsDeleted)
                    {
                        user.IsDeleted = false;
                        ADLogger.LogDebug("User {username} for restore", user.UserName);
                        var result = UpdateAsync(user).Result;
                        result.IfErrorsLog(ADLogger);
                        if (result.Succeeded)
                        {
                            ADLogger.LogDebug("User {username} restored", user.UserName);
                        }
                    }
                }

                // Creation failures are logged per user and do not stop the remaining users or the
                // later steps.
                ADLogger.LogDebug("Ending Create");
            }

            //Update users to be up to date with the supporting system
            if (flag.HasFlag(UserGroupSynchronizeFlag.Update))
            {
                ADLogger.LogDebug("Starting Update");
                foreach (var user in users)
                {
                    ADLogger.LogDebug("User {username} for update", user["UserName"]);
                    // The store applies the directory attributes. A false result is not logged as
                    // an error, and the loop continues.
                    var result = GetApplicationUserStoreActiveDirectory().UpdateUserInSynchronizeAsync(user, CancellationToken).Result;
                    if (result)
                    {
                        ADLogger.LogDebug("User {username} updated", user["UserName"]);
                    }
                }

                ADLogger.LogDebug("Ending Update");
            }

            //Adding users to group
            if (flag.HasFlag(UserGroupSynchronizeFlag.Add))
            {
                ADLogger.LogDebug("Starting Add to group");
                var usersAdd = GetApplicationUserStoreActiveDirectory()
                    .GetUsersForSynchronizeAsync(users, CancellationToken).Result;
                // This count is logged at Information level, while the rest of the synchronization
                // logs at Debug.
                ADLogger.LogInformation("Users for add: {count}", usersAdd.Count);
                foreach (var user in usersAdd)
                {
                    ADLogger.LogDebug("User {username} for add to group", user.UserName);
                    var groups = GetApplicationGroupStore().GetGroupsInUserAsync(user, false, CancellationToken).Result;
                    // Users already in the group are skipped, so repeating the synchronization
                    // does not produce GroupAlreadyInUser failures.
                    if (!groups.Contains(group))
                    {
                        ADLogger.LogDebug("Group {groupname} for add to user {username}", group.Name, user.UserName);
                        var resultAdG = AddToGroupsAsync(user, new List<TGroup>() { group }).Result;
                        if (resultAdG.Succeeded)
                        {
                            ADLogger.LogDebug("User {username} added to group {groupname}", user.UserName, group.Name);
                            var repo = RepositoryStore.FindByIdAsync(repoId, CancellationToken).Result;
                            var result = IsInRoleRepoAsyncOnlyUserClaims(user, repo, RepositoryRoles.Repository).Result;
                            // A user who gains repository access through the group also receives
                            // the base Repository role if they lack it. The check uses only the
                            // user's own repository roles, not roles granted through groups.
                            if (!result)
                            {
                                //If user is not an repository user then give it the standard role for repository
                                resultAdG = AddToRoleRepoAsync(user, repo, RepositoryRoles.Repository).Result;
                            }
                        }
                    }
                    else
                    {
                        ADLogger.LogDebug("User {username} already in group {groupname}", user.UserName, group.Name);
                    }
                }

                ADLogger.LogDebug("Ending Add to group");
            }

            //Remove users from group and if flag is set delete the user
            if (flag.HasFlag(UserGroupSynchronizeFlag.Remove))
            {
                ADLogger.LogDebug("Starting Remove from group");
                var usersOld = GetApplicationGroupStore().GetUsersAsync(group, false, CancellationToken).Result;
                var usersCurrentActive = GetApplicationUserStoreActiveDirectory()
                    .GetUsersForSynchronizeAsync(users, CancellationToken).Result;
                // Members of the synchronized group who no longer appear in the directory list. The
                // two stores read the users through contexts of their own, so they are matched by id.
                var usersRemove = usersOld.ExceptBy(usersCurrentActive.Select(u => u.Id), u => u.Id);
                foreach (var user in usersRemove)
                {
                    ADLogger.LogDebug("User {username} for remove from group", user.UserName);
                    // The user is reloaded by id before the group and role changes, and the
                    // reloaded instance is what those changes operate on.
                    var result = GetApplicationUserStore().FindByIdAsync(user.Id, CancellationToken).Result;
                    var resultRem = RemoveFromGroupAsync(result, group).Result;
                    var repo = RepositoryStore.FindByIdAsync(repoId, CancellationToken).Result;
                    var usrRoles = GetRolesAsync(result).Result;
                    // The Repository role and, if requested, the user account itself are removed
                    // only when all of the following hold: Repository is the user's one remaining
                    // role, counting roles granted through groups, and the user belongs to no
                    // other group in this repository. A user who still has any other role or group
                    // keeps repository access.
                    if (usrRoles.Count == 1 && usrRoles.Contains(RepositoryRoles.Repository) &&
                        ((IApplicationGroupStore<TGroup, TUser, TRepo>)GroupStore).GetGroupsInUserRepoAsync(result, repo, CancellationToken).Result.Count == 0)
                    {
                        resultRem = RemoveFromRoleRepoAsync(result, repo, RepositoryRoles.Repository).Result;
                        // Delete takes effect only together with Remove and only under the
                        // condition above. Setting Delete alone removes nobody.
                        if (flag.HasFlag(UserGroupSynchronizeFlag.Delete))
                        {
                            resultRem = DeleteAsync(result).Result;
                        }
                    }

                    ADLogger.LogDebug("User {username} removed from group {groupname}", user.UserName, group.Name);
                }

                ADLogger.LogDebug("Ending Remove from group");
            }
        }

        /// <summary>
        /// The manager's extra features require Store to implement the matching application
        /// interface. When it does not, the call fails with NotSupportedException instead of a null
        /// store.
        /// </summary>
        private IApplicationUserStore<TUser> GetApplicationUserStore()
        {
            if (Store is not IApplicationUserStore<TUser> cast)
                throw new NotSupportedException(Resources.StoreNotIApplicationUserStore);
            return cast;
        }

        private IUserRoleStore<TUser> GetUserRoleStore()
        {
            if (Store is not IUserRoleStore<TUser> cast)
                throw new NotSupportedException(Resources.StoreNotIUserRoleStore);
            return cast;
        }

        private IApplicationUserRoleRepoStore<TUser, TRepo> GetApplicationUserRoleRepoStore()
        {
            if (Store is not IApplicationUserRoleRepoStore<TUser, TRepo> cast)
                throw new NotSupportedException(Resources.StoreNotIApplicationUserRoleRepoStore);
            return cast;
        }

        private IApplicationUserStoreActiveDirectory<TUser> GetApplicationUserStoreActiveDirectory()
        {
            if (Store is not IApplicationUserStoreActiveDirectory<TUser> cast)
                throw new NotSupportedException(Resources.StoreNotIApplicationUserStoreActiveDirectory);
            return cast;
        }

        /// <summary>
        /// The group helpers apply the same rule to GroupStore, each for the interface it needs.
        /// </summary>
        private IGroupUserStore<TGroup, TUser> GetGroupUserStore()
        {
            if (GroupStore is not IGroupUserStore<TGroup, TUser> cast)
                throw new NotSupportedException(Resources.StoreNotIGroupUserStore);
            return cast;
        }

        private IApplicationGroupStore<TGroup, TUser, TRepo> GetApplicationGroupStore()
        {
            if (GroupStore is not IApplicationGroupStore<TGroup, TUser, TRepo> cast)
                throw new NotSupportedException(Resources.StoreNotIApplicationGroupStore);
            return cast;
        }

        private IGroupRoleStore<TGroup> GetGroupRoleStore()
        {
            if (GroupStore is not IGroupRoleStore<TGroup> cast)
                throw new NotSupportedException(Resources.StoreNotIGroupRoleStore);
            return cast;
        }

        private async Task<IdentityResult> UserNotInRoleRepoError(TUser user, TRepo repo, string role)
        {
            Logger.LogInformation(new EventId(6),
                "User '{username}' (ID: {userId}) has no assigned role named: '{roleName}' in repository '{repoName}' (ID: {repoId}).",
                await GetUserNameAsync(user), await GetUserIdAsync(user), role,
                repo.Name, repo.Id);
            // The cast requires the describer to be an ApplicationUserErrorDescriber, which the
            // constructor's parameter type guarantees.
            return IdentityResult.Failed(((ApplicationUserErrorDescriber)ErrorDescriber).UserNotInRoleRepo(role));
        }

        private async Task<IdentityResult> UserInRoleRepoError(TUser user, TRepo repo, string role)
        {
            Logger.LogInformation(new EventId(6),
                "User '{username}' (ID: {userId}) already has assigned role named: '{roleName}' in repository '{repoName}' (ID: {repoId}).",
                await GetUserNameAsync(user), await GetUserIdAsync(user), role,
                repo.Name, repo.Id);
            return IdentityResult.Failed(((ApplicationUserErrorDescriber)ErrorDescriber).UserInRoleRepo(role));
        }

        private async Task<IdentityResult> GroupAlreadyInUserError(TGroup group, TUser user)
        {
            Logger.LogInformation(new EventId(5),
                "User '{username}' (ID: {userId}) is already assigned to group '{groupName}' (ID: {groupId}).",
                await GetUserNameAsync(user), await GetUserIdAsync(user),
                await GroupStore.GetGroupNameAsync(group, CancellationToken), await GroupStore.GetGroupIdAsync(group, CancellationToken));
            // The message carries the user name only; the group appears in the log entry.
            return IdentityResult.Failed(((ApplicationUserErrorDescriber)ErrorDescriber).GroupAlreadyInUser(await GetUserNameAsync(user)));
        }

        private async Task<IdentityResult> GroupHasDeletedError(TGroup group)
        {
            Logger.LogWarning(new EventId(6), "Group '{groupName}' (ID: {groupId}) is deleted.",
                await GroupStore.GetGroupNameAsync(group, CancellationToken),
                await GroupStore.GetGroupIdAsync(group, CancellationToken));
            return IdentityResult.Failed(
                ((ApplicationUserErrorDescriber)ErrorDescriber).GroupHasDeleted(await GroupStore.GetGroupNameAsync(group, CancellationToken)));
        }

        private async Task<IdentityResult> GroupNotInUserError(TGroup group, TUser user)
        {
            Logger.LogInformation(new EventId(6),
                "Group '{groupName}' (ID: {groupId}) is not assigned to user '{username}' (ID: {userId}).",
                await GroupStore.GetGroupNameAsync(group, CancellationToken),
                await GroupStore.GetGroupIdAsync(group, CancellationToken), await GetUserNameAsync(user), await GetUserIdAsync(user));
            return IdentityResult.Failed(((ApplicationUserErrorDescriber)ErrorDescriber).GroupNotInUser(await GetUserNameAsync(user)));
        }

        private async Task<IdentityResult> UserHasDeletedError(TUser user)
        {
            // The name and id are read through Store here, not through the manager's wrappers used
            // in the other error helpers.
            Logger.LogWarning(new EventId(6), "User '{username}' (ID: {userId}) is deleted.", await GetUserNameAsync(user),
                await Store.GetUserIdAsync(user, CancellationToken));
            return IdentityResult.Failed(
                ((ApplicationUserErrorDescriber)ErrorDescriber).UserHasDeleted(await Store.GetUserNameAsync(user, CancellationToken)));
        }
    }

    /// <summary>
    /// The user manager of the portal's own types, as the views inject it.
    /// </summary>
    public class ApplicationUserManager : ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>
    {
        public ApplicationUserManager(IUserStore<ApplicationUser> userStore, IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> groupStore,
            IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> repositoryStore,
            IOptions<IdentityOptions> optionsAccessor, IPasswordHasher<ApplicationUser> passwordHasher,
            IEnumerable<IApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository>> userValidators,
            IEnumerable<IPasswordValidator<ApplicationUser>> passwordValidators, ILookupNormalizer keyNormalizer,
            ApplicationUserErrorDescriber errors, IServiceProvider services, ILogger<UserManager<ApplicationUser>> logger,
            ILogger<SynchronizeADUsersService> adLogger, IMemoryCache memoryCache, IRoleStore<ApplicationRole> roleStore)
            : base(userStore, groupStore, repositoryStore, optionsAccessor, passwordHasher, userValidators, passwordValidators,
                keyNormalizer, errors, services, logger, adLogger, memoryCache, roleStore)
        {
        }
    }

    /// <summary>
    /// Describes one role as seen for a user. HasUser is true when the user holds the role
    /// directly, and Groups lists the user's groups that also grant it. A role can therefore appear
    /// with HasUser false and a non-empty Groups when it comes only through groups.
    /// </summary>
    public class UserGroupRole<TUser, TGroup>
        where TUser : ApplicationUser
        where TGroup : ApplicationGroup
    {
        public ApplicationRole Role { get; set; }
        /// <summary>
        /// Initialized so the first pass can add groups without creating the list.
        /// </summary>
        public IList<TGroup> Groups { get; set; } = new List<TGroup>();
        public bool HasUser { get; set; }
    }
}
