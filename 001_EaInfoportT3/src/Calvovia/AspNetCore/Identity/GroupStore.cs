/*
 * Persists groups and their two link tables through an EF Core DbContext, in the shape of
 * Identity's RoleStore. Create, update and delete save at once when AutoSaveChanges is true. Role
 * and user link changes are only added to or removed from the context, so they reach the database
 * with the next save, such as an UpdateAsync. Role links first resolve a normalized role name to
 * an ApplicationRole. Each public method except Dispose checks a disposed flag first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// EF Core store of groups (AspNetGroups) with their roles (AspNetGroupRoles) and users
    /// (AspNetGroupUsers), in the form of Identity's RoleStore. Adding or removing a link only
    /// stages it; UpdateAsync saves.
    /// </summary>
    public abstract class GroupStore<TGroup, TUser> : IQueryableGroupStore<TGroup>, IGroupRoleStore<TGroup>,
        IGroupUserStore<TGroup, TUser>
        where TGroup : ApplicationGroup
        where TUser : ApplicationUser
    {
        /// <summary>
        /// Set by Dispose and checked by ThrowIfDisposed at the start of each public method.
        /// </summary>
        private bool _disposed;

        protected GroupStore(DbContext context, IMemoryCache memoryCache, IdentityGroupErrorDescriber describer = null)
        {
            // A null context fails at construction rather than at the first query; a null
            // describer falls back to the default one.
            Context = context ?? throw new ArgumentNullException(nameof(context));
            ErrorDescriber = describer ?? new IdentityGroupErrorDescriber();
        }

        public virtual DbContext Context { get; private set; }

        public IdentityGroupErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// When false, SaveChanges does nothing and the caller must save the context. Create,
        /// update and delete then report Success without touching the database.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;

        public virtual IQueryable<TGroup> Groups => Context.Set<TGroup>();

        /// <summary>
        /// The link tables use string keys, matching the string Id of ApplicationGroup,
        /// ApplicationUser and ApplicationRole.
        /// </summary>
        private DbSet<ApplicationRole> RoleSet => Context.Set<ApplicationRole>();
        private DbSet<IdentityGroupRole<string>> GroupRoles => Context.Set<IdentityGroupRole<string>>();
        private DbSet<IdentityGroupUser<string>> GroupUsers => Context.Set<IdentityGroupUser<string>>();

        protected Task SaveChanges(CancellationToken cancellationToken)
        {
            // Saves everything the context tracks, including links staged by the AddTo and
            // RemoveFrom methods.
            return AutoSaveChanges ? Context.SaveChangesAsync(cancellationToken) : Task.CompletedTask;
        }

        public virtual async Task<IdentityResult> CreateAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            // Id and ConcurrencyStamp already hold new GUIDs from the ApplicationGroup constructor
            // and initializer.
            Context.Add(group);
            await SaveChanges(cancellationToken);
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> UpdateAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            // The stamp is renewed on every update. If the model treats it as a concurrency token,
            // a conflicting save raises DbUpdateConcurrencyException, which becomes a
            // ConcurrencyFailure result instead of an exception.
            Context.Attach(group);
            group.ConcurrencyStamp = Guid.NewGuid().ToString();
            Context.Update(group);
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

        public virtual async Task<IdentityResult> DeleteAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            // Only the group entity is removed; this method stages no removal of its role or user
            // links.
            Context.Remove(group);
            try
            {
                // A concurrency conflict is returned as a failed result; other save errors
                // propagate.
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// These getters read the entity in memory and make no database call.
        /// </summary>
        public virtual Task<string> GetGroupIdAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            return Task.FromResult(group.Id);
        }

        public virtual Task<string> GetGroupNameAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            return Task.FromResult(group.Name);
        }

        public virtual Task<int> GetGroupRepoIdAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            return Task.FromResult(group.RepositoryId);
        }

        /// <summary>
        /// Only sets the property; the value reaches the database with the next create or update.
        /// </summary>
        public virtual Task SetNormalizedGroupNameAsync(TGroup group, string normalizedName, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            group.NormalizedName = normalizedName;
            return Task.CompletedTask;
        }

        public virtual Task<TGroup> FindByIdAsync(string groupId, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Returns null when no group has that id.
            return Groups.FirstOrDefaultAsync(g => g.Id == groupId, cancellationToken);
        }

        public virtual Task<TGroup> FindByNameAsync(string normalizedGroupName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Compares NormalizedName, so the caller must pass the normalized form; a raw name
            // with other casing may not match.
            return Groups.FirstOrDefaultAsync(g => g.NormalizedName == normalizedGroupName, cancellationToken);
        }

        /// <summary>
        /// A null, empty or blank name throws ArgumentException before any query.
        /// SingleOrDefaultAsync throws if two roles share the normalized name and returns null if
        /// none has it.
        /// </summary>
        private async Task<ApplicationRole> FindRoleAsync(string normalizedRoleName, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(normalizedRoleName))
            {
                throw new ArgumentException(Resources.ValueCannotBeNullOrEmpty, nameof(normalizedRoleName));
            }
            return await RoleSet.SingleOrDefaultAsync(r => r.NormalizedName == normalizedRoleName, cancellationToken);
        }

        public virtual async Task AddToRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            // An unknown role throws InvalidOperationException here, whereas RemoveFromRoleAsync,
            // IsInRoleAsync and GetGroupsInRoleAsync treat it as absent.
            var role = await FindRoleAsync(normalizedRoleName, cancellationToken)
                ?? throw new InvalidOperationException(Resources.FormatRoleNotFound(normalizedRoleName));
            // Only staged in the context, with no check for an existing link; it is written by the
            // next SaveChanges.
            GroupRoles.Add(new IdentityGroupRole<string> { GroupId = group.Id, RoleId = role.Id });
        }

        public virtual async Task RemoveFromRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);
            if (role != null)
            {
                // FindAsync checks tracked entities before querying, so a link staged but not yet
                // saved is found as well.
                var link = await GroupRoles.FindAsync(new object[] { group.Id, role.Id }, cancellationToken);
                if (link != null)
                {
                    // A missing role or link is a silent no-op.
                    GroupRoles.Remove(link);
                }
            }
        }

        public virtual async Task<IList<string>> GetRolesAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            var groupId = group.Id;
            // Returns each role's Name, not its NormalizedName, by joining on RoleId; a group with
            // no roles gives an empty list.
            return await (from groupRole in GroupRoles
                          join role in RoleSet on groupRole.RoleId equals role.Id
                          where groupRole.GroupId == groupId
                          select role.Name).ToListAsync(cancellationToken);
        }

        public virtual async Task<bool> IsInRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);
            if (role == null)
            {
                return false;
            }
            // Because it uses FindAsync, a link that was added but not yet saved already counts.
            return await GroupRoles.FindAsync(new object[] { group.Id, role.Id }, cancellationToken) != null;
        }

        public virtual async Task<IList<TGroup>> GetGroupsInRoleAsync(string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            var role = await FindRoleAsync(normalizedRoleName, cancellationToken);
            if (role == null)
            {
                // An unknown role gives an empty list rather than an exception.
                return new List<TGroup>();
            }
            // Joins links to groups on GroupId without filtering IsDeleted; the manager's
            // GetGroupsInRepoRoleAsync drops deleted groups afterwards.
            return await (from groupRole in GroupRoles
                          join @group in Groups on groupRole.GroupId equals @group.Id
                          where groupRole.RoleId == role.Id
                          select @group).ToListAsync(cancellationToken);
        }

        public virtual Task AddToUserAsync(TGroup group, TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            ArgumentNullException.ThrowIfNull(user);
            // Staged only, with no duplicate check; it is saved with the next SaveChanges.
            GroupUsers.Add(new IdentityGroupUser<string> { GroupId = group.Id, UserId = user.Id });
            return Task.CompletedTask;
        }

        public virtual async Task RemoveFromUserAsync(TGroup group, TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            ArgumentNullException.ThrowIfNull(user);
            // A missing membership is ignored.
            var link = await GroupUsers.FindAsync(new object[] { group.Id, user.Id }, cancellationToken);
            if (link != null)
            {
                GroupUsers.Remove(link);
            }
        }

        public virtual async Task<bool> IsInUserAsync(TGroup group, TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            ArgumentNullException.ThrowIfNull(user);
            // Like IsInRoleAsync, this sees staged links through FindAsync's local lookup.
            return await GroupUsers.FindAsync(new object[] { group.Id, user.Id }, cancellationToken) != null;
        }

        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Only sets the flag; the DbContext is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
        }
    }
}
