/*
 * Extends the Entity Framework Core Identity user store so that role membership is held per
 * repository as user, role and repository links, users are soft-deleted through an IsDeleted flag,
 * and users can be matched, created or updated from dictionaries of directory attributes. Role
 * lookups and the membership checks in IsInRoleAsync go through the shared IMemoryCache. The
 * methods that add or remove a link call Cancel on the user-store cache token key, which
 * IsInRoleAsync attaches to its cached results. Link changes are only staged in the change
 * tracker, and users built for synchronization are only returned. DeleteAsync, RestoreAsync and
 * UpdateUserInSynchronizeAsync go through the base store's saving path, so a staged link reaches
 * the database only with a later save on the same context.
 */
using EaInfoportT3.Extensions;
using EaInfoportT3.Helpers;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.IO;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// The new() constraints on TUser and TUserRole let the store build users during
    /// synchronization and link entities in CreateUserRoleRepo; TRepo supplies the repository whose
    /// Id is the third part of each link.
    /// </summary>
    public class ApplicationUserStore<TUser, TRepo, TRole, TContext, TKey, TUserRole> : 
        UserStore<TUser, TRole, TContext, TKey, IdentityUserClaim<TKey>, TUserRole, IdentityUserLogin<TKey>
        , IdentityUserToken<TKey>, IdentityRoleClaim<TKey>>, IApplicationUserStore<TUser>
        , IApplicationUserRoleRepoStore<TUser, TRepo>, IApplicationUserStoreActiveDirectory<TUser>
        , IApplicationSparxUserStore<TUser, TRepo, TUserRole>
        where TUser : ApplicationUser<TKey>, new()
        where TRepo : Repository
        where TKey : IEquatable<TKey>
        where TRole : ApplicationRole<TKey>
        where TContext : DbContext
        where TUserRole : ApplicationUserRole<TKey>, new()
    {
        /// <summary>
        /// Holds role entities keyed by CACHE_KEYS.IdentityRole plus the normalized role name, and
        /// the boolean membership results computed by IsInRoleAsync.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// Used only by GetPortalAdminsAsync; the other role lookups go through FindRoleAsync on
        /// this store's own context.
        /// </summary>
        private readonly IRoleStore<TRole> _roleStore;
        /// <summary>
        /// Written to only by the synchronization methods, at debug level.
        /// </summary>
        private readonly ILogger<ApplicationUserStore<TUser, TRepo, TRole, TContext, TKey, TUserRole>> _logger;
        public ApplicationUserStore(TContext context, IRoleStore<TRole> roleStore,
            IMemoryCache memoryCache,
            ILogger<ApplicationUserStore<TUser, TRepo, TRole, TContext, TKey, TUserRole>> logger,
            IdentityErrorDescriber describer = null) : base(context, describer)
        {
            _memoryCache = memoryCache;
            _roleStore = roleStore;
            _logger = logger;
        }

        /// <summary>
        /// Soft delete: instead of removing the row as the base store does, it sets IsDeleted and
        /// saves, so the user and their links remain and RestoreAsync can undo it. The flag is
        /// written only if this context tracks the user instance, since the entity is not attached
        /// here, and the base SaveChanges writes only when AutoSaveChanges is on.
        /// </summary>
        public override async Task<IdentityResult> DeleteAsync(TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);

            user.IsDeleted = true;

            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Inverse of DeleteAsync with the same tracking and save rules; clearing the flag lets the
        /// queries that filter on IsDeleted false find the user again.
        /// </summary>
        public virtual async Task<IdentityResult> RestoreAsync(TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);

            user.IsDeleted = false;
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }
        /// <summary>
        /// DbSet.FindAsync returns an entity this context already tracks, including one added but
        /// not yet saved, before it queries the database, so a link staged by AddToRoleRepoAsync is
        /// found at once. The key values must follow the order of the entity's composite key: user,
        /// role, repository.
        /// </summary>
        protected virtual ValueTask<TUserRole> FindUserRoleRepoAsync(TKey userId, int repoId, TKey roleId, CancellationToken cancellationToken )
        {
            return UserRolesRepo.FindAsync(new object[] { userId, roleId, repoId }, cancellationToken);
        }
        /// <summary>
        /// Each access calls Context.Set, so all three properties work on the store's one context
        /// and its change tracker.
        /// </summary>
        private DbSet<TUserRole> UserRolesRepo { get => Context.Set<TUserRole>(); }
        private DbSet<TRole> Roles { get => Context.Set<TRole>(); }
        private DbSet<TRepo> Repos { get => Context.Set<TRepo>(); }

        /// <summary>
        /// Shared guard for role names; an empty or whitespace-only name counts as missing and
        /// throws ArgumentException.
        /// </summary>
        private static void CheckIsNullOrWhiteSpace(string name)
        {
            if(string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(Resources.ValueCannotBeNullOrEmpty, nameof(name));
            }
        }

        public virtual async Task AddToRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, 
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            // A missing role is an error here, while RemoveFromRoleRepoAsync treats it as nothing
            // to remove.
            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);

            if (role == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.RoleNotFound, normalizedRoleName));
            }

            // Only stages the link in the change tracker; nothing is saved here. Since the link's
            // key is the user, role and repository triple, Add throws if that triple is already
            // tracked, and a triple that exists only in the database fails at save.
            UserRolesRepo.Add(CreateUserRoleRepo(user, repo, role));
            // Cancels the user-store token key that IsInRoleAsync passes along with its cached
            // membership entries, so results computed before this change are not reused.
            _memoryCache.Cancel(CACHE_KEYS.CancellationTokenUserStore);
        }

        public virtual async Task RemoveFromRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, 
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);

            // A missing role or a missing link makes the call a no-op, yet the cache token is
            // still cancelled below.
            if (role != null)
            {
                var userRole = await FindUserRoleRepoAsync(user.Id, repo.Id, role.Id, cancellationToken);
                if (userRole != null)
                {
                    // Removal is staged like the add and is written at the next save.
                    UserRolesRepo.Remove(userRole);
                }
            }

            _memoryCache.Cancel(CACHE_KEYS.CancellationTokenUserStore);
        }

        public virtual async Task<bool> IsInRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, 
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            // The role entity is cached under IdentityRole plus the normalized name, with no
            // expiry set here; the factory runs only on a cache miss and uses the cancellation
            // token of the caller that triggered it.
            var role = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.IdentityRole + normalizedRoleName
                , (entry) => FindRoleAsync(normalizedRoleName, cancellationToken));

            if (role == null)
            {
                return false;
            }

            // The membership check itself is not cached in this method, so it reflects the current
            // context and database on every call.
            var userRole = await FindUserRoleRepoAsync(user.Id, repo.Id, role.Id, cancellationToken);

            return userRole != null;
        }

        /// <summary>
        /// Synchronous and does no database work; it only reads the flag already on the passed
        /// entity.
        /// </summary>
        public virtual bool IsDeleted(TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            return user.IsDeleted;
        }

        /// <summary>
        /// Returns the role names of the user's links in the given repository through a join on
        /// RoleId; the list is empty when there are no links.
        /// </summary>
        public virtual async Task<IList<string>> GetRolesFromRepoAsync(TUser user, TRepo repo, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var userId = user.Id;
            var repoId = repo.Id;
            var query = from userrolerepo in UserRolesRepo
                        where userrolerepo.UserId.Equals(userId) && userrolerepo.RepoId.Equals(repoId)
                        join role in Roles on userrolerepo.RoleId equals role.Id
                        select role.Name;
            return await query.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Overrides the standard Identity role list so it is scoped to the repository in the
        /// user's RepositoryId; links in other repositories are not listed.
        /// </summary>
        public override async Task<IList<string>> GetRolesAsync(TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            var userId = user.Id;

            var repoId  = user.RepositoryId;

            var query = from userrolerepo in UserRolesRepo
                        where userrolerepo.UserId.Equals(userId) && userrolerepo.RepoId.Equals(repoId)
                        join role in Roles on userrolerepo.RoleId equals role.Id
                        select role.Name;
            return await query.ToListAsync(cancellationToken);
        }

        public override async Task<bool> IsInRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            var role = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.IdentityRole + normalizedRoleName
                , (entry) => FindRoleAsync(normalizedRoleName, cancellationToken));

            if (role == null)
            {
                return false;
            }

            // The role named AdminPortal is checked against repository 1, and every other role
            // against the user's own repository. Example: user 7 with RepositoryId 5 asking for
            // AdminPortal looks up the link for user 7, AdminPortal's id and repository 1, not one
            // in repository 5.
            var repoId = role.Name == "AdminPortal" ? 1 : user.RepositoryId;

            // The bool result is cached under a key built from the UserRoleRepo prefix, user id,
            // repository id and role id. It is tied to the user-store token key that
            // AddToRoleRepoAsync and RemoveFromRoleRepoAsync cancel.
            var result = await _memoryCache.GetOrCreateAsync($@"{CACHE_KEYS.UserRoleRepo}{user.Id}{repoId.ToString()}{role.Id}"
                , async (entry) => await FindUserRoleRepoAsync(user.Id, repoId, role.Id, cancellationToken) != null
                , CACHE_KEYS.CancellationTokenUserStore);

            return result;
        }

        public virtual async Task<TUser> GetUserByNameAsync(string UserName, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Compares UserName as given, not NormalizedUserName, inside the database query, so
            // case sensitivity follows the database collation. Returns null when no user with that
            // deleted state matches.
            return await Users.Where(u => u.UserName == UserName && u.IsDeleted == IsDeleted).FirstOrDefaultAsync(cancellationToken);
        }
        public virtual async Task<TUser> GetUserByDomainNameAsync(string UserName, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // First stage, run in the database, finds loose candidates whose lowercased UserName
            // contains the given name or the part of it after the last path separator.
            // Path.GetFileName is evaluated on the parameter, so for CORP\jdoe it yields jdoe
            // where backslash is a separator, as on Windows.
            var Users = await this.Users
                .Where(u =>
                (
                    u.UserName.ToLower().Contains(UserName.ToLower())
                    || u.UserName.ToLower().Contains(Path.GetFileName(UserName).ToLower())
                ) 
                && u.IsDeleted == IsDeleted)
                .ToListAsync(cancellationToken);

            // Second stage, in memory, needs an exact case-insensitive match in any of four
            // pairings of the full and after-separator forms. Example: given CORP\jdoe, stored
            // users jdoe and jdoe2 both pass the first stage, but only jdoe equals the given
            // name's last part. With several matches, the first in the query's unordered result
            // wins.
            var User = Users.FirstOrDefault(u =>
                u.UserName.ToLower() == UserName.ToLower()
                || Path.GetFileName(u.UserName).ToLower() == UserName.ToLower()
                || u.UserName.ToLower() == Path.GetFileName(UserName).ToLower()
                || Path.GetFileName(u.UserName).ToLower() == Path.GetFileName(UserName).ToLower()
            );
            return User;
        }

        public virtual async Task<IList<TUser>> GetUsersAsync(bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return await Users
                .Where(us => us.IsDeleted == IsDeleted)
                .ToListAsync(cancellationToken);
        }

        public IList<ApplicationUser> GetUsersWithRepositoryPermissionsAsync(bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            IDictionary<Repository, IDictionary<ApplicationRole, IList<string>>> RepositoryRolePermissions = new Dictionary<Repository, IDictionary<ApplicationRole, IList<string>>>();
            IQueryable<ApplicationUser> _Users = Users as IQueryable<ApplicationUser>;
            DbSet<ApplicationUserRole> _UserRolesRepo = UserRolesRepo as DbSet<ApplicationUserRole>;
            DbSet<Repository> _Repos = Repos as DbSet<Repository>;
            var result = _Users.Join(_UserRolesRepo, us => us.Id, userrolerepo => userrolerepo.UserId, (us, userrolerepo) => new { RepoId = userrolerepo.RepoId, us, userrolerepo.RoleId })
                .Join(_Repos, userWithRepos => userWithRepos.RepoId, repo => repo.Id, (userWithRepos, repo) => new { repo, userWithRepos.us, userWithRepos.RoleId });
            return new List<ApplicationUser>() { };
        }

        /// <summary>
        /// Lists users that hold the given role in their own repository and have the given deleted
        /// state.
        /// </summary>
        public virtual async Task<IList<TUser>> GetPortalAdminsAsync(string normalizedPortalAdminRole, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            var role = await _roleStore.FindByNameAsync(normalizedPortalAdminRole, cancellationToken);
            // The role found through the role store is compared by Id, so the role must exist.
            // Only links in the user's own repository count, so a user who holds the role only in
            // another repository is excluded.
            var query = from user in Users
                        join userrolerepo in UserRolesRepo on user.Id equals userrolerepo.UserId
                        join rolee in Roles on userrolerepo.RoleId equals rolee.Id
                        where userrolerepo.RepoId == user.RepositoryId && user.IsDeleted == IsDeleted
                        && rolee.Id.Equals(role.Id)
                        select user;
            return await query.ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<TUser>> GetUsersInRoleRepoAsync(TRepo repo, string normalizedRoleName, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            // An unknown role name yields an empty list rather than an exception.
            var role = await base.FindRoleAsync(normalizedRoleName, cancellationToken);
            if (role != null)
            {
                var repoId = repo.Id;
                // Returns the users that have a link for that role in the given repository and the
                // requested deleted state.
                var query = from user in Users
                            join userrolerepo in UserRolesRepo on user.Id equals userrolerepo.UserId
                            where userrolerepo.RoleId.Equals(role.Id) 
                            && userrolerepo.RepoId.Equals(repo.Id) 
                            && user.IsDeleted == IsDeleted
                            select user;
                return await query.ToListAsync(cancellationToken);
            }
            return new List<TUser>();
        }

        public virtual async Task<IList<TUser>> GetUsersInRepoAsync(TRepo repo, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);

            // With no role filter, a user is returned once per link in the repository, so someone
            // holding two roles there appears twice.
            var query = from user in Users
                        join userrolerepo in UserRolesRepo on user.Id equals userrolerepo.UserId
                        where userrolerepo.RepoId.Equals(repo.Id) 
                        && user.IsDeleted == IsDeleted
                        select user;
            return await query.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Builds the link from the three entities' ids only and does not add it to any set;
        /// AddToRoleRepoAsync does that.
        /// </summary>
        protected virtual TUserRole CreateUserRoleRepo(TUser user, TRepo repo , TRole role)
        {
            return new TUserRole()
            {
                UserId = user.Id,
                RoleId = role.Id,
                RepoId = repo.Id
            };
        }
        /// <summary>
        /// Each dictionary must hold the keys NormalizedUserName, UserName, FirstName, SurName,
        /// Department and Email, or the indexer throws KeyNotFoundException. Existence is checked
        /// with the base FindByNameAsync, which matches the normalized name, so the
        /// NormalizedUserName value must already be normalized. Users not found are returned as
        /// new, unsaved instances assigned to repoId, and creating them is left to the caller.
        /// </summary>
        public virtual async Task<List<TUser>> CreateUsersForSynchronizeAsync(int repoId, List<Dictionary<string, string>> users, CancellationToken cancellationToken)
        {
            var newUsers = new List<TUser>();
            foreach (var item in users)
            {
                _logger.LogDebug("AD user: {name}", item["NormalizedUserName"]);
                // One database lookup per entry; an entry whose name is found is only logged and
                // skipped.
                var UserExist = await base.FindByNameAsync(item["NormalizedUserName"], cancellationToken);
                if (UserExist == null)
                {
                    _logger.LogDebug("AD user: {name} is not found in InfoportDb will be create", item["NormalizedUserName"]);
                    var user = new TUser()
                    {
                        UserName = item["UserName"]
                        ,
                        FirstName = item["FirstName"]
                        ,
                        SurName = item["SurName"]
                        ,
                        Department = item["Department"]
                        ,
                        Email = item["Email"]
                        ,
                        RepositoryId = repoId
                    };
                    newUsers.Add(user);
                }
                else
                {
                    _logger.LogDebug("AD user: {name} is found in InfoportDb with Id: {id}", item["NormalizedUserName"], UserExist.Id);
                }
            }
            return newUsers;
        }
        /// <summary>
        /// Mirror of CreateUsersForSynchronizeAsync: returns the existing users matched by
        /// NormalizedUserName in input order and logs the names that have no user. Only the
        /// NormalizedUserName key is read from each dictionary.
        /// </summary>
        public virtual async Task<List<TUser>> GetUsersForSynchronizeAsync(List<Dictionary<string, string>> users, CancellationToken cancellationToken)
        {
            var result = new List<TUser>();
            foreach (var item in users)
            {
                _logger.LogDebug("AD user: {name}", item["NormalizedUserName"]);
                var UserExist = await base.FindByNameAsync(item["NormalizedUserName"], cancellationToken);
                if (UserExist != null)
                {
                    _logger.LogDebug("AD user: {name} is found in InfoportDb with Id: {id}", item["NormalizedUserName"], UserExist.Id);
                    result.Add(UserExist);
                }
                else
                {
                    _logger.LogDebug("AD username: {name} not found.", item["NormalizedUserName"]);
                }

            }
            return result;
        }
        public virtual async Task<bool> UpdateUserInSynchronizeAsync(Dictionary<string, string> dUser, CancellationToken cancellationToken)
        {
            TUser user = await base.FindByNameAsync(dUser["NormalizedUserName"], cancellationToken);
            // Only FirstName, SurName and Email are compared; if all three already equal the
            // dictionary values, nothing is written and false is returned. Department is neither
            // compared nor copied.
            if (!(
                user.FirstName != dUser["FirstName"]
                || user.SurName != dUser["SurName"]
                || user.Email != dUser["Email"]
                ))
            {
                return false;
            }
            user.FirstName = dUser["FirstName"];
            user.SurName = dUser["SurName"];
            user.Email = dUser["Email"];
            // The base UpdateAsync attaches the user, gives it a new concurrency stamp and saves;
            // true is returned once it has run.
            await base.UpdateAsync(user, cancellationToken);
            return true;
        }

        /// <summary>
        /// Uses the same filter as GetUsersInRoleRepoAsync but returns the link rows themselves; an
        /// unknown role yields an empty list.
        /// </summary>
        public virtual async Task<IList<TUserRole>> GetSparxUserRoleRepoAsync(TRepo repo, string normalizedRoleName, bool IsDeleted, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            CheckIsNullOrWhiteSpace(normalizedRoleName);

            var role = await base.FindRoleAsync(normalizedRoleName, cancellationToken);
            if (role != null)
            {
                var repoId = repo.Id;
                var query = from user in Users
                            join userrolerepo in UserRolesRepo on user.Id equals userrolerepo.UserId
                            where userrolerepo.RoleId.Equals(role.Id)
                            && userrolerepo.RepoId.Equals(repo.Id)
                            && user.IsDeleted == IsDeleted
                            select userrolerepo;
                return await query.ToListAsync(cancellationToken);
            }
            return new List<TUserRole>();
        }
        public virtual async Task AddToSparxIdToTableUserRoleRepo(TUser user, TRepo repo, string normalizedRoleName, string sparxId, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ProjectCheckHelper.ArgumentNullCheck(sparxId);

            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);

            if (role != null)
            {
                var userRoleRepo = await FindUserRoleRepoAsync(user.Id, repo.Id, role.Id, cancellationToken);
            }
            await SaveChanges(cancellationToken);
        }
    }
}
