/*
 * Extends the generic group manager with the lookups of the application group store. These are: by
 * name within a repository, groups per repository or per user, the members of a group, and groups
 * that carry an OpenID name. Each call checks for disposal, then delegates to the store cast from
 * GroupStore, passing the manager's CancellationToken. Several calls pass a hard-coded false for
 * the store's deleted flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Group manager with the repository-scoped lookups of the application group store.
    /// </summary>
    public class ApplicationGroupManager<TGroup, TUser, TRepo> : GroupManager<TGroup, TUser>
        where TGroup : ApplicationGroup
        where TUser : ApplicationUser
        where TRepo : Repository
    {
        public ApplicationGroupManager(IApplicationGroupStore<TGroup, TUser, TRepo> groupStore, IUserStore<TUser> userStore,
            IEnumerable<IGroupValidator<TGroup, TUser>> groupValidators, ILookupNormalizer keyNormalizer,
            IdentityGroupErrorDescriber errors, ILogger<GroupManager<TGroup, TUser>> logger, IMemoryCache memoryCache)
            : base(groupStore, userStore, groupValidators, keyNormalizer, errors, logger, memoryCache)
        {
        }

        /// <summary>
        /// The cast runs on every access. A store lacking the interface therefore throws
        /// NotSupportedException at the first repository-scoped call, not at construction.
        /// </summary>
        private IApplicationGroupStore<TGroup, TUser, TRepo> ApplicationGroupStore =>
            GroupStore as IApplicationGroupStore<TGroup, TUser, TRepo>
            ?? throw new NotSupportedException(Resources.StoreNotIApplicationGroupStore);

        public virtual Task<TGroup> FindByNameRepoAsync(string groupName, int repoId, bool IsDeleted)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(groupName);
            // The name goes through the base manager's NormalizeKey before the store sees it;
            // IsDeleted is passed on unchanged.
            return ApplicationGroupStore.FindByNameRepoAsync(NormalizeKey(groupName), repoId, IsDeleted, CancellationToken);
        }

        public virtual Task<IList<TGroup>> GetGroupsInRepoAsync(TRepo repo)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            return ApplicationGroupStore.GetGroupsInRepoAsync(repo, false, CancellationToken);
        }

        /// <summary>
        /// Unlike its neighbours, this does not null-check user or repo; both go to the store as
        /// given.
        /// </summary>
        public virtual Task<IList<TGroup>> GetGroupsInUserRepoAsync(TUser user, TRepo repo)
        {
            ThrowIfDisposed();
            return ApplicationGroupStore.GetGroupsInUserRepoAsync(user, repo, CancellationToken);
        }

        public virtual Task<IList<TGroup>> GetGroupsInUserAsync(TUser user)
        {
            ThrowIfDisposed();
            return ApplicationGroupStore.GetGroupsInUserAsync(user, false, CancellationToken);
        }

        /// <summary>
        /// The repository's groups (not deleted) that have the role.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInRepoRoleAsync(TRepo repo, string roleName)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            // Filters in memory after the base role lookup. For example, if groups A (repo 1), B
            // (repo 2) and C (repo 1, deleted) hold the role, repo 1 yields only A.
            var groups = await GetGroupsInRoleAsync(roleName);
            return groups.Where(g => g.RepositoryId == repo.Id && !g.IsDeleted).ToList();
        }

        public virtual Task<IList<TUser>> GetUsersAsync(TGroup group)
        {
            ThrowIfDisposed();
            return ApplicationGroupStore.GetUsersAsync(group, false, CancellationToken);
        }

        public virtual Task<IList<TGroup>> GetAllOpenIdGroupsAsync()
        {
            ThrowIfDisposed();
            return ApplicationGroupStore.GetOpenIdGroupsAsync(false, CancellationToken);
        }
    }
}
