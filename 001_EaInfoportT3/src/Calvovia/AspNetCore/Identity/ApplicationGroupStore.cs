/*
 * Keeps application groups in an Entity Framework Core context, with group membership held in a
 * separate group-user join set. Deletion is soft: DeleteAsync and RestoreAsync only flip the
 * IsDeleted flag and save, and most queries take that flag as a filter instead of removing rows.
 * One query, GetGroupsInUserByHisRepoIdAsync, stores its result in the memory cache under the
 * CACHE_KEYS.CancellationTokenGroupStore token, and DeleteAsync and RestoreAsync cancel that same
 * token after a successful save. Every public method checks the cancellation token and
 * ThrowIfDisposed before it touches the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Helpers;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Group store that adds repository scoping, OpenId group names and soft deletion on top of
    /// GroupStore. The group-user and group-role entity types must have parameterless constructors,
    /// and their keys are strings, so user and group ids are compared as strings in the joins
    /// below.
    /// </summary>
    public class ApplicationGroupStore<TGroup, TUser, TRepo, TRole, TContext, TKey, TGroupUser, TGroupRole>
        : GroupStore<TGroup, TUser>,
            IApplicationGroupStore<TGroup, TUser, TRepo>
        where TGroup : ApplicationGroup
        where TUser : ApplicationUser
        where TRepo : Repository
        where TRole : ApplicationRole<string>
        where TContext : DbContext
        where TKey : IEquatable<TKey>
        where TGroupUser : IdentityGroupUser<string>, new()
        where TGroupRole : IdentityGroupRole<string>, new()
    {
        /// <summary>
        /// Kept alongside the copy passed to the base constructor so this class can read from the
        /// cache and cancel entries itself.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        
        /// <summary>
        /// Constructs a new instance of <see cref="ApplicationGroupStore{TGroup, TUser, TRepo, TRole, TContext, TKey, TGroupUser, TGroupRole}"/>.
        /// </summary>
        /// <param name="context">The context used to access the store.</param>
        /// <param name="memoryCache">The cache used for group lookups.</param>
        /// <param name="describer">The <see cref="IdentityGroupErrorDescriber"/> used to describe store errors.</param>
        public ApplicationGroupStore(TContext context, IMemoryCache memoryCache, IdentityGroupErrorDescriber describer = null)
            : base(context, memoryCache, describer)
        {
            _memoryCache = memoryCache;
        }
        
        /// <summary>
        /// Each of these properties calls Context.Set on every access. They add no state of their
        /// own, so queries built from them always run against the current context.
        /// </summary>
        private DbSet<TGroupUser> GroupUser => Context.Set<TGroupUser>();
        private DbSet<TRole> Roles => Context.Set<TRole>();
        private DbSet<TGroupRole> GroupRole => Context.Set<TGroupRole>();
        private DbSet<TUser> Users => Context.Set<TUser>();

        /// <summary>
        /// Soft delete: the row stays in the database with IsDeleted set, so the group drops out of
        /// queries that ask for active groups but can be brought back by RestoreAsync.
        /// </summary>
        public override async Task<IdentityResult> DeleteAsync(TGroup group, CancellationToken cancellationToken = new CancellationToken())
        {
            // Cancellation, disposal and a null group are all rejected before the entity is
            // changed, so none of these cases leaves a half-applied flag.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(group);
            
            // mark as deleted
            group.IsDeleted = true;
              
            try {
                // Nothing is attached or updated here, so the flag only reaches the database if
                // Context already tracks this group.
                await SaveChanges(cancellationToken);
            } catch (DbUpdateConcurrencyException) {
                // A concurrency conflict is returned as a failed IdentityResult instead of thrown.
                // The flag on the in-memory object is not reset, and the cache is left untouched.
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }

            // Runs only after a successful save. It cancels the token key used by
            // GetGroupsInUserByHisRepoIdAsync, so its cached membership lists are rebuilt on the
            // next call.
            _memoryCache.Cancel(CACHE_KEYS.CancellationTokenGroupStore);
            return IdentityResult.Success;
        }
        /// <summary>
        /// Restore group to active
        /// <param name="group" />
        /// '<param name="cancellationToken"> Cancellation token</param>
        /// <returns>IdentityResult.Success if successful</returns>
        /// </summary>
        public virtual async Task<IdentityResult> RestoreAsync(TGroup group, CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(group);
            
            group.IsDeleted = false;
            
            try {
                await SaveChanges(cancellationToken);
            } catch (DbUpdateConcurrencyException) {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            _memoryCache.Cancel(CACHE_KEYS.CancellationTokenGroupStore);
            
            return IdentityResult.Success;
        }

        /// <summary>
        /// Returns null when no group matches. Deleted and active groups with the same normalized
        /// name in one repository are told apart only by the IsDeleted argument. No ordering is
        /// applied, so if several rows match, which one comes back is not fixed.
        /// </summary>
        public virtual Task<TGroup> FindByNameRepoAsync(string normalizedGroupName,
            int repoId,
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            return Groups
                .FirstOrDefaultAsync(
                    r => r.NormalizedName == normalizedGroupName
                         && r.RepositoryId == repoId
                         && r.IsDeleted == IsDeleted,
                    cancellationToken);
        }

        /// <summary>
        /// Matches on the OpenId group name alone, with no repository or deletion filter. A
        /// soft-deleted group can therefore be returned.
        /// </summary>
        public virtual Task<TGroup> FindByOpenIdGroupAsync(string openIdGroupName, CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            return Groups
                .FirstOrDefaultAsync(r => r.OpenIdGroupName == openIdGroupName, cancellationToken);
        }

        /// <summary>
        /// The IsDeleted argument filters the users, not the group, and the group's own flag is not
        /// checked. A user appears once for each join row that links them to this group.
        /// </summary>
        public virtual async Task<IList<TUser>> GetUsersAsync(
            TGroup group,
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken()) {
                cancellationToken.ThrowIfCancellationRequested();
                ThrowIfDisposed();
                ProjectCheckHelper.ArgumentNullCheck(group);
                
                // The id is copied to a local so the query captures a plain value rather than the
                // group object.
                var groupId = group.Id;
                var query = 
                    from groupUser in GroupUser
                    join user in Users on groupUser.UserId equals user.Id
                    where groupUser.GroupId == groupId
                          && user.IsDeleted == IsDeleted
                    select user;

                var userList = await query.ToListAsync(cancellationToken);
                
                return userList;
                
            }
        
        

        /// <summary>
        /// The role name is compared with OpenIdGroupName, not with a role entity, and only
        /// non-deleted groups in the given repository match.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInRepoByRoleAsync(
            TRepo repo,
            string normalizedRoleName,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ArgumentNullException.ThrowIfNull(normalizedRoleName);
                
            // This query reads groups directly, so each matching group appears once whether or
            // not it has members.
            var queryableWithRepoFilterAndUsersFindQuery = 
                from @group in Groups
                where @group.IsDeleted == false
                      && @group.RepositoryId == repo.Id
                      && @group.OpenIdGroupName == normalizedRoleName
                select @group;

            var resultList = await queryableWithRepoFilterAndUsersFindQuery.ToListAsync(cancellationToken);

            return resultList;
        }

        /// <summary>
        /// Get groups from repo
        /// </summary>
        /// <param name="repo">The repository</param>
        /// <param name="IsDeleted">Whether deleted or active groups are returned</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public virtual async Task<IList<TGroup>> GetGroupsInRepoAsync(
            TRepo repo,
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            var query = from gr in Groups where gr.IsDeleted == IsDeleted && gr.RepositoryId == repo.Id select gr;
            var resultList = await query.ToListAsync(cancellationToken);

            return resultList;
        }
        
        /// <summary>
        /// Because IsDeleted is a plain bool, `!= true` keeps only active groups. Only the group's
        /// flag is checked, not the user's.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInUserRepoAsync(
            TUser user,
            TRepo repo,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);

                    
            var queryableWithFilter = 
                from groupUser in GroupUser
                join @group in Groups on groupUser.GroupId equals @group.Id
                where groupUser.UserId == user.Id
                      && @group.IsDeleted != true
                      && @group.RepositoryId == repo.Id
                select @group;

            var returnList = await queryableWithFilter.ToListAsync(cancellationToken);
                
            return returnList;                
        }
        /// <summary>
        /// Same membership join as GetGroupsInUserRepoAsync, but filtered by OpenId group name
        /// across all repositories.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInUserByRoleAsync(
            TUser user,
            string normalizedRoleName,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ArgumentNullException.ThrowIfNull(normalizedRoleName);

            var queryableWithFilterAndRoleFind =  
                from groupUser in GroupUser
                join @group in Groups on groupUser.GroupId equals @group.Id
                where groupUser.UserId == user.Id
                      && @group.IsDeleted != true
                      && @group.OpenIdGroupName == normalizedRoleName
                select @group;

            var returnList = await queryableWithFilterAndRoleFind.ToListAsync(cancellationToken);

            return returnList;
        }

        /// <summary>
        /// Combines the repository filter and the OpenId name filter. This returns the groups that
        /// both GetGroupsInUserRepoAsync and GetGroupsInUserByRoleAsync would return.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInUserInRepoByRoleAsync(
            TUser user,
            TRepo repo,
            string normalizedRoleName,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            ProjectCheckHelper.ArgumentNullCheck(repo);
            ArgumentNullException.ThrowIfNull(normalizedRoleName);

            var queryableWithFilterAndRoleFind =  
                from groupUser in GroupUser
                join @group in Groups on groupUser.GroupId equals @group.Id
                where groupUser.UserId == user.Id
                      && @group.IsDeleted != true
                      && @group.OpenIdGroupName == normalizedRoleName
                      && @group.RepositoryId == repo.Id
                select @group;

            var returnList = await queryableWithFilterAndRoleFind.ToListAsync(cancellationToken);

            return returnList;
        }
        
        /// <summary>
        /// Scopes groups to the repository stored on the user rather than one passed in. This is
        /// the only query here whose result is cached.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInUserByHisRepoIdAsync(
            TUser user,
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
                    
            // The key is the prefix followed by the user id, the repository id and the flag's
            // text. For example, user "abc" in repository 7 asking for active groups gets the
            // prefix plus "abc7False". A change to the user's RepositoryId therefore leads to a
            // different entry.
            var cachedGroups = await _memoryCache.GetOrCreateAsync(
                CACHE_KEYS.GroupsInUserByHisRepoId + user.Id + user.RepositoryId + IsDeleted,
                async entry =>
                {
                    // The query runs only when no entry exists for the key, and it runs with the
                    // cancellation token of the call that creates the entry.
                    var queryableWithFilter = 
                        from groupUser in GroupUser
                        join @group in Groups on groupUser.GroupId equals @group.Id
                        where groupUser.UserId == user.Id
                              && @group.IsDeleted == IsDeleted
                              && @group.RepositoryId == user.RepositoryId
                        select @group;

                    var groupList = await queryableWithFilter.ToListAsync(cancellationToken);

                    return groupList;
                }, CACHE_KEYS.CancellationTokenGroupStore);
            return cachedGroups;
        }
        
        /// <summary>
        /// The flag filters the groups, and repository is ignored. A user appears in the result
        /// once per membership row.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsInUserAsync(
            TUser user,
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            
            var groupsIds = 
                from groupUser in GroupUser
                join @group in Groups on groupUser.GroupId equals @group.Id
                where groupUser.UserId == user.Id
                      && @group.IsDeleted == IsDeleted
                select @group;
            
            var resultList = await groupsIds.ToListAsync(cancellationToken);
                
            return resultList;

        }
        /// <summary>
        /// Only groups that carry an OpenId group name are wanted. The comparison here excludes the
        /// empty string.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetOpenIdGroupsInUserAsync(
            TUser user, 
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(user);
            
            var queryable = 
                from groupUser in GroupUser
                join @group in Groups on groupUser.GroupId equals @group.Id
                where groupUser.UserId == user.Id
                      && @group.IsDeleted == IsDeleted
                      && @group.OpenIdGroupName != string.Empty
                select @group;

            var resultList = await queryable.ToListAsync(cancellationToken);
                
            return resultList;
        }
        public virtual async Task<IList<TGroup>> GetOpenIdGroupsAsync(
            bool IsDeleted,
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            
            // Excludes both null and empty OpenId group names, across all users and repositories.
            var result = await Groups.Where(g => g.IsDeleted == IsDeleted && !string.IsNullOrEmpty(g.OpenIdGroupName)).ToListAsync(cancellationToken);
            return result;
        }
        
        /// <summary>
        /// Applies only the deletion flag, so the result can span every repository.
        /// </summary>
        public virtual async Task<IList<TGroup>> GetGroupsAsync(
            bool IsDeleted, 
            CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            var query = from gr in Groups where gr.IsDeleted == IsDeleted select gr;
            var resultList = await query.ToListAsync(cancellationToken);
                
            return resultList;
        }

        /// <summary>
        /// Synchronous and reads the in-memory entity without querying the database, so it reflects
        /// unsaved changes made by DeleteAsync or RestoreAsync.
        /// </summary>
        public virtual bool IsDeleted(TGroup group, CancellationToken cancellationToken = new CancellationToken())
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (group == null) {
                throw new ArgumentNullException(nameof(group));
            }
            return group.IsDeleted;
                
        }
    }
}
