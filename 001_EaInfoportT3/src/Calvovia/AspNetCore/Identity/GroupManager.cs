using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Resources = Calvovia.Extensions.Identity.Core.Resources;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Provides the APIs for managing groups in a persistence store.
    /// </summary>
    /// <typeparam name="TGroup">The type encapsulating a group.</typeparam>
    /// <typeparam name="TUser">The type encapsulating a user.</typeparam>
    public class GroupManager<TGroup, TUser> : IDisposable where TGroup : class where TUser : class
    {
        private bool _disposed;

        /// <summary>
        /// The cancellation token used to cancel operations.
        /// </summary>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        /// <summary>
        /// The <see cref="IGroupValidator{TGroup, TUser}"/>s used to validate groups.
        /// </summary>
        public IList<IGroupValidator<TGroup, TUser>> GroupValidators { get; } = new List<IGroupValidator<TGroup, TUser>>();

        /// <summary>
        /// The persistence store the group manager using.
        /// </summary>
        protected IGroupStore<TGroup> GroupStore { get; private set; }

        /// <summary>
        /// The persistence user store the group manager using.
        /// </summary>
        protected IUserStore<TUser> UserStore { get; private set; }


        /// <summary>
        /// The <see cref="ILogger"/> used to log messages from the manager.
        /// </summary>
        public virtual ILogger Logger { get; set; }

        /// <summary>
        /// The <see cref="IdentityErrorDescriber"/> used to provider error messages.
        /// </summary>
        public IdentityGroupErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// The <see cref="ILookupNormalizer"/> used to normalize things like group and group names.
        /// </summary>
        public ILookupNormalizer KeyNormalizer { get; set; }

        /// <summary>
        /// The <see cref="IMemoryCache"/> holding cached claims that are cleared when group membership changes.
        /// </summary>
        protected IMemoryCache MemoryCache { get; set; }

        /// <summary>
        /// Constructs a new instance of <see cref="GroupManager{TGroup, TUser}"/>.
        /// </summary>
        /// <param name="groupStore">The persistence store the manager will operate over.</param>
        /// <param name="userStore">The persistence store the manager will operate over.</param>
        /// <param name="groupValidators">The validators used to validate groups.</param>
        /// <param name="keyNormalizer">The <see cref="ILookupNormalizer"/> to use when generating index keys for groups and groupnames.</param>
        /// <param name="errors">The <see cref="IdentityErrorDescriber"/> used to provider error messages.</param>
        /// <param name="logger">The logger used to log messages, warnings and errors.</param>
        /// <param name="memoryCache">The memory cache holding cached claims.</param>
        public GroupManager(IGroupStore<TGroup> groupStore, IUserStore<TUser> userStore,
            IEnumerable<IGroupValidator<TGroup, TUser>> groupValidators,
            ILookupNormalizer keyNormalizer, IdentityGroupErrorDescriber errors,
            ILogger<GroupManager<TGroup, TUser>> logger, IMemoryCache memoryCache)
        {
            // Only the group store and the memory cache are required, and the other dependencies
            // are not checked here. A null validator sequence leaves GroupValidators empty, and a
            // null normalizer makes NormalizeKey return keys unchanged.
            GroupStore = groupStore ?? throw new ArgumentNullException(nameof(groupStore));
            UserStore = userStore;
            KeyNormalizer = keyNormalizer;
            ErrorDescriber = errors;
            Logger = logger;

            if (groupValidators != null)
            {
                foreach (var validator in groupValidators)
                {
                    GroupValidators.Add(validator);
                }
            }

            MemoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
        }


        /// <summary>
        /// Returns an <see cref="IQueryable"/> of the groups available in the system.
        /// </summary>
        public virtual IQueryable<TGroup> Groups
        {
            get
            {
                // Querying is an optional store capability, and it is checked on every access.
                var queryableStore = GroupStore as IQueryableGroupStore<TGroup>;
                if (queryableStore == null)
                {
                    throw new NotSupportedException(Resources.StoreNotIQueryableGroupStore);
                }
                return queryableStore.Groups;
            }
        }

        /// <summary>
        /// Creates the specified <paramref name="group"/> in the persistence store.
        /// </summary>
        /// <param name="group">The group to create.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> CreateAsync(TGroup group)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(group);

            // Validation runs before normalization, so validators see the normalized name the
            // group held before this call. UpdateNormalizedGroupNameAsync then derives it from the
            // current name.
            var result = await ValidateGroupAsync(group);
            if (!result.Succeeded)
            {
                return result;
            }

            await UpdateNormalizedGroupNameAsync(group);

            result = await GroupStore.CreateAsync(group, CancellationToken);

            if (result.Succeeded)
            {
                // This runs only when the store create succeeded. The method then returns the
                // result of UpdateAsync, so a group already stored can still come back as a
                // failure if revalidation fails.
                await GetGroupRoleStore().AddToRoleAsync(group, NormalizeKey("Repository"), CancellationToken);
                result = await UpdateAsync(group);
            }

            return result;
        }


        /// <summary>
        /// Sets the normalized <paramref name="group"/> name to the normalized group name of the <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group whose name should be normalized.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation.</returns>
        public virtual async Task UpdateNormalizedGroupNameAsync(TGroup group)
        {
            // The stored normalized name is derived from the current group name. With an
            // upper-casing normalizer, "Editors" is stored as "EDITORS", and with no KeyNormalizer
            // the name is stored as is.
            var groupName = await GetGroupNameAsync(group);
            await GroupStore.SetNormalizedGroupNameAsync(@group, NormalizeKey(groupName), CancellationToken);
        }

        /// <summary>
        /// Updates a group's profile data.
        /// </summary>
        /// <param name="group">The group to update.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual Task<IdentityResult> UpdateAsync(TGroup group)
        {
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Updating goes through the same validate, normalize and store sequence that every
            // role and membership change uses.
            return UpdateGroupAsync(group);
        }

        /// <summary>
        /// Deletes a group from the user store.
        /// </summary>
        /// <param name="group">The group to delete.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual Task<IdentityResult> DeleteAsync(TGroup group)
        {
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Deletion goes straight to the store without running the validators.
            return GroupStore.DeleteAsync(group, CancellationToken);
        }


        /// <summary>
        /// Checks whether a group with the specified <paramref name="groupName"/> exists.
        /// </summary>
        /// <param name="groupName">The name of the group to look for.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing a flag indicating whether the group exists.
        /// </returns>
        public virtual async Task<bool> GroupExistsAsync(string groupName)
        {
            ThrowIfDisposed();
            ProjectCheckHelper.ArgumentNullCheck(groupName);

            var group = await FindByNameAsync(NormalizeKey(groupName));

            return group != null;
        }

        /// <summary>
        /// Should return <see cref="IdentityResult.Success"/> if validation is successful. This is
        /// called before creating or updating the group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>A <see cref="Task{TResult}"/> that represents the result of the asynchronous operation.</returns>
        protected virtual async Task<IdentityResult> ValidateGroupAsync(TGroup group)
        {
            var errors = new List<IdentityError>();

            // All validators run and their errors are merged, so the caller sees every failure at
            // once rather than only the first.
            foreach (var v in GroupValidators)
            {
                var result = await v.ValidateAsync(this, group);
                if (!result.Succeeded)
                {
                    errors.AddRange(result.Errors);
                }
            }

            if (errors.Count > 0)
            {
                // Only error codes are logged, joined by ";". Two failures with codes A and B are
                // logged as "A;B".
                Logger.LogWarning(0, "Group {groupId} validation failed: {errors}.", await GetGroupIdAsync(group),
                    string.Join(";", errors.Select(e => e.Code)));
                return IdentityResult.Failed(errors.ToArray());
            }

            return IdentityResult.Success;
        }


        /// <summary>
        /// Called to update the group after validating and updating the normalized group/group name.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>Whether the operation was successful.</returns>
        protected virtual async Task<IdentityResult> UpdateGroupAsync(TGroup group)
        {
            // Every role and membership change ends here, so validators and name normalization run
            // again after the store change. A failing validator returns before
            // GroupStore.UpdateAsync is reached.
            var result = await ValidateGroupAsync(group);
            if (!result.Succeeded)
            {
                return result;
            }

            await UpdateNormalizedGroupNameAsync(group);

            result = await GroupStore.UpdateAsync(group, CancellationToken);

            return result;
        }

        /// <summary>
        /// Retrieves the group associated with the specified <paramref name="groupId"/>.
        /// </summary>
        /// <param name="groupId">The group ID.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing the group matching the specified <paramref name="groupId"/> if it exists.
        /// </returns>
        public virtual Task<TGroup> FindByIdAsync(string groupId)
        {
            ThrowIfDisposed();
            return GroupStore.FindByIdAsync(@groupId, CancellationToken);
        }

        public virtual async Task<IList<TGroup>> FindByIdsAsync(IEnumerable<string> groupIds)
        {
            ThrowIfDisposed();
            var groups = new List<TGroup>();
            // One store lookup is made per id, in sequence. The list keeps the input order and
            // length and holds whatever the store returns for an id it does not find. groupIds
            // must not be null.
            foreach (var groupId in groupIds)
            {
                groups.Add(await GroupStore.FindByIdAsync(@groupId, CancellationToken));
            }
            return groups;
        }

        /// <summary>
        /// Finds the group who has the specified <paramref name="groupName"/> as their group name.
        /// </summary>
        /// <param name="groupName">The name of the group to retrieve.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing the group matching the specified <paramref name="groupName"/> if it exists.
        /// </returns>
        public virtual Task<TGroup> FindByNameAsync(string groupName)
        {
            ThrowIfDisposed();
            if (groupName == null)
            {
                throw new ArgumentNullException(nameof(groupName));
            }

            return GroupStore.FindByNameAsync(NormalizeKey(groupName), CancellationToken);
        }

        /// <summary>
        /// Gets the group name for the specified <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group whose name should be retrieved.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the name for the supplied <paramref name="group"/>.</returns>
        public virtual Task<string> GetGroupNameAsync(TGroup group)
        {
            ThrowIfDisposed();
            return GroupStore.GetGroupNameAsync(@group, CancellationToken);
        }

        public virtual Task<int> GetGroupRepoIdAsync(TGroup group)
        {
            ThrowIfDisposed();
            return GroupStore.GetGroupRepoIdAsync(@group, CancellationToken);
        }

        public virtual Task<string> GetGroupIdAsync(TGroup group)
        {
            ThrowIfDisposed();
            return GroupStore.GetGroupIdAsync(@group, CancellationToken);
        }

        /// <summary>
        /// Adds the specified <paramref name="group"/> to the named role.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="role">The name of the role.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> AddToRoleAsync(TGroup group, string role)
        {
            ThrowIfDisposed();
            // The store capability is resolved before the null check, so an unsupported store
            // throws NotSupportedException even for a null group.
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            var normalizedRole = NormalizeKey(role);
            if (await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
            {
                return await GroupAlreadyInRoleError(group, role);
            }
            await roleStore.AddToRoleAsync(group, normalizedRole, CancellationToken);
            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Adds the specified <paramref name="group"/> to the named roles.
        /// </summary>
        /// <param name="group">The group to add to the named roles.</param>
        /// <param name="roles">The name of the roles to add the group to.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> AddRolesAsync(TGroup group, IEnumerable<string> roles)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(roles);
            // Distinct compares the raw names before normalization. If the normalizer maps two
            // names that differ only in case to the same key, both are tried, and the second fails
            // as already held.
            foreach (var role in roles.Distinct())
            {
                var normalizedRole = NormalizeKey(role);
                // The first role the group already holds ends the call. Roles added earlier in the
                // loop stay in the store, and the group is not revalidated.
                if (await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
                {
                    return await GroupAlreadyInRoleError(group, role);
                }
                await roleStore.AddToRoleAsync(group, normalizedRole, CancellationToken);
            }
            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Adds the specified <paramref name="groups"/> to the named roles.
        /// </summary>
        /// <param name="role">The name of the roles to add the group to.</param>
        /// <param name="groups">The groups to add to the named roles.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> AddRoleToGroupsAsync(string role, IEnumerable<TGroup> groups)
        {
            ThrowIfDisposed();
            IdentityResult result = new IdentityResult();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(groups);
            var normalizedRole = NormalizeKey(role);
            // Distinct relies on TGroup's Equals, which is reference equality unless the type
            // overrides it.
            foreach (var group in groups.Distinct())
            {
                if (await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
                {
                    return await GroupAlreadyInRoleError(group, role);
                }
                await roleStore.AddToRoleAsync(group, normalizedRole, CancellationToken);

                // Each group is revalidated and updated on its own, and the returned result is the
                // update result of the last group processed.
                result = await UpdateGroupAsync(group);
            }
            return result;
        }

        /// <summary>
        /// Removes the specified <paramref name="group"/> to the named role.
        /// </summary>
        /// <param name="group">The group to be removed from the named role.</param>
        /// <param name="role">The name of the role to remove the group from.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> RemoveFromRoleAsync(TGroup group, string role)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            var normalizedRole = NormalizeKey(role);
            // Removing a role the group does not hold fails with a not-in-role error rather than
            // succeeding as a no-op.
            if (!await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
            {
                return await GroupNotInRoleError(group, role);
            }
            await roleStore.RemoveFromRoleAsync(group, normalizedRole, CancellationToken);
            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Removes the specified <paramref name="group"/> to the named roles.
        /// </summary>
        /// <param name="group">The group to be removed from the named roles.</param>
        /// <param name="roles">The name of the roles to remove the group from.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> RemoveRolesAsync(TGroup group, IEnumerable<string> roles)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(roles);
            foreach (var role in roles)
            {
                var normalizedRole = NormalizeKey(role);
                if (!await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
                {
                    return await GroupNotInRoleError(group, role);
                }
                await roleStore.RemoveFromRoleAsync(group, normalizedRole, CancellationToken);
            }
            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Removes the specified <paramref name="groups"/> to the named role.
        /// </summary>
        /// <param name="role">The name of the role to be removed from the groups.</param>
        /// <param name="groups">The groups to be removed from the named roles.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> RemoveRoleFromGroupsAsync(string role, IEnumerable<TGroup> groups)
        {
            ThrowIfDisposed();
            IdentityResult result = new IdentityResult();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(groups);
            var normalizedRole = NormalizeKey(role);
            foreach (var group in groups)
            {
                if (!await roleStore.IsInRoleAsync(group, normalizedRole, CancellationToken))
                {
                    return await GroupNotInRoleError(group, role);
                }
                await roleStore.RemoveFromRoleAsync(group, normalizedRole, CancellationToken);

                result = await UpdateGroupAsync(group);
            }
            return result;
        }

        /// <summary>
        /// Gets a list of role names the specified <paramref name="group"/> belongs to.
        /// </summary>
        /// <param name="group">The group whose role names to retrieve.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing a list of role names.</returns>
        public virtual async Task<IList<string>> GetRolesAsync(TGroup group)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            return await roleStore.GetRolesAsync(group, CancellationToken);
        }

        /// <summary>
        /// Returns a flag indicating whether the specified <paramref name="group"/> is a member of the given named role.
        /// </summary>
        /// <param name="group">The group whose role membership should be checked.</param>
        /// <param name="role">The name of the role to be checked.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing a flag indicating whether the specified <paramref name="group"/>
        /// is a member of the named role.
        /// </returns>
        public virtual async Task<bool> IsInRoleAsync(TGroup group, string role)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            return await roleStore.IsInRoleAsync(group, NormalizeKey(role), CancellationToken);
        }

        /// <summary>
        /// Returns a list of groups that are members of the named role.
        /// </summary>
        /// <param name="roleName">The name of the role whose members are to be retrieved.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing a list of all the 
        /// groups who belong to the specified role.
        /// </returns>
        public virtual Task<IList<TGroup>> GetGroupsInRoleAsync(string roleName)
        {
            ThrowIfDisposed();
            var roleStore = GetGroupRoleStore();
            if (roleName == null)
            {
                throw new ArgumentNullException(nameof(roleName));
            }

            return roleStore.GetGroupsInRoleAsync(NormalizeKey(roleName), CancellationToken);
        }

        /// <summary>
        /// Adds the specified <paramref name="user"/> to the <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="user">The user</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> AddToUserAsync(TGroup group, TUser user)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(user);
            // Adding a user who is already a member fails rather than being ignored.
            if (await groupUserStore.IsInUserAsync(group, user, CancellationToken))
            {
                return await GroupAlreadyInUserError(group, user);
            }
            await groupUserStore.AddToUserAsync(group, user, CancellationToken);

            // The keys are removed after the membership write and before revalidation, so both
            // cached claim sets are dropped even if the update below fails. Both keys go together
            // so neither cached claim set outlives the membership change.
            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");

            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Adds the specified <paramref name="users"/> to the <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group to add the users to.</param>
        /// <param name="users">The users to add to the group.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> AddUsersAsync(TGroup group, IEnumerable<TUser> users)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(users);
            // Duplicates are dropped only when TUser's Equals treats them as equal, which is
            // reference equality unless the type overrides it.
            foreach (var user in users.Distinct())
            {
                if (await groupUserStore.IsInUserAsync(group, user, CancellationToken))
                {
                    return await GroupAlreadyInUserError(group, user);
                }

                // The user store must implement IApplicationUserStore<TUser>, because the direct
                // cast throws InvalidCastException otherwise. A deleted user ends the call, and
                // users added earlier in this loop stay added in the store.
                if (((IApplicationUserStore<TUser>)UserStore).IsDeleted(user, CancellationToken))
                {
                    return await UserHasDeletedError(user);
                }

                await groupUserStore.AddToUserAsync(group, user, CancellationToken);
            }

            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");

            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Removes the specified <paramref name="group"/> to the named user.
        /// </summary>
        /// <param name="group">The group to be removed from the named user.</param>
        /// <param name="user">The user to remove the group from.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> RemoveFromUserAsync(TGroup group, TUser user)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(user);
            if (!await groupUserStore.IsInUserAsync(group, user, CancellationToken))
            {
                return await GroupNotInUserError(group, user);
            }
            await groupUserStore.RemoveFromUserAsync(group, user, CancellationToken);

            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");

            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Removes the specified <paramref name="group"/> to the named user.
        /// </summary>
        /// <param name="group">The group to be removed from the named user.</param>
        /// <param name="users">The users to remove the group from.</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
        /// of the operation.</returns>
        public virtual async Task<IdentityResult> RemoveUsersAsync(TGroup group, IEnumerable<TUser> users)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(users);
            foreach (var user in users.Distinct())
            {
                if (!await groupUserStore.IsInUserAsync(group, user, CancellationToken))
                {
                    return await GroupNotInUserError(group, user);
                }

                // Deleted users are refused removal as well. This check comes after the membership
                // check, so a deleted user who is not a member gets the not-in-user error instead.
                if (((IApplicationUserStore<TUser>)UserStore).IsDeleted(user, CancellationToken))
                {
                    return await UserHasDeletedError(user);
                }

                await groupUserStore.RemoveFromUserAsync(group, user, CancellationToken);
            }

            MemoryCache.Remove("UserSectionStructureClaims");
            MemoryCache.Remove("GroupSectionStructureClaims");

            return await UpdateGroupAsync(group);
        }

        /// <summary>
        /// Returns a flag indicating whether the specified <paramref name="group"/> is a member of the given named user.
        /// </summary>
        /// <param name="group">The group whose user membership should be checked.</param>
        /// <param name="user">The name of the user to be checked.</param>
        /// <returns>
        /// The <see cref="Task"/> that represents the asynchronous operation, containing a flag indicating whether the specified <paramref name="group"/>
        /// is a member of the named user.
        /// </returns>
        public virtual async Task<bool> IsInUserAsync(TGroup group, TUser user)
        {
            ThrowIfDisposed();
            var groupUserStore = GetGroupUserStore();
            ProjectCheckHelper.ArgumentNullCheck(group);
            ProjectCheckHelper.ArgumentNullCheck(user);
            return await groupUserStore.IsInUserAsync(group, user, CancellationToken);
        }

        /// <summary>
        /// Returns the normalized form of the specified <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key to normalize.</param>
        /// <returns>
        /// A normalized value representing the specified <paramref name="key"/>.
        /// </returns>
        public virtual string NormalizeKey(string key) => (KeyNormalizer == null) ? key : KeyNormalizer.NormalizeName(key);

        /// <summary>
        /// Dispose the groups
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose group manager
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected virtual void Dispose(bool disposing)
        {
            // The store is disposed only on the first call made with disposing true. The flag is
            // set on every call, so a call with disposing false marks the manager disposed without
            // touching the store.
            if (disposing && !_disposed)
            {
                GroupStore.Dispose();
            }
            _disposed = true;
        }

        /// <summary>
        /// Throws if this class has been disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            // Store-facing operations call this first, so using them after Dispose throws
            // ObjectDisposedException.
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Role and membership support are optional interfaces on the same group store. Operations
        /// that need them throw NotSupportedException when the store lacks them.
        /// </summary>
        private IGroupRoleStore<TGroup> GetGroupRoleStore() =>
            GroupStore as IGroupRoleStore<TGroup>
            ?? throw new NotSupportedException(Resources.StoreNotIGroupRoleStore);

        private IGroupUserStore<TGroup, TUser> GetGroupUserStore() =>
            GroupStore as IGroupUserStore<TGroup, TUser>
            ?? throw new NotSupportedException(Resources.StoreNotIGroupUserStore);

        private async Task<IdentityResult> GroupAlreadyInRoleError(TGroup group, string role)
        {
            // The warning carries the group id, and the returned error carries the role name as
            // given, not its normalized form.
            Logger.LogWarning(5, "Group {groupId} is already in role {role}.", await GetGroupIdAsync(group), role);
            return IdentityResult.Failed(ErrorDescriber.GroupAlreadyInRole(role));
        }

        private async Task<IdentityResult> GroupNotInRoleError(TGroup group, string role)
        {
            Logger.LogWarning(6, "Group {groupId} is not in role {role}.", await GetGroupIdAsync(group), role);
            return IdentityResult.Failed(ErrorDescriber.GroupNotInRole(role));
        }

        private async Task<IdentityResult> GroupAlreadyInUserError(TGroup group, TUser user)
        {
            // The log entry records the user id, while the returned error carries the user name.
            // Event id 5 marks the already-in cases, and 6 marks the not-in and deleted cases.
            Logger.LogWarning(5, "Group {groupId} is already in user {userId}.", await GetGroupIdAsync(group),
                await UserStore.GetUserIdAsync(user, CancellationToken));
            return IdentityResult.Failed(ErrorDescriber.GroupAlreadyInUser(await UserStore.GetUserNameAsync(user, CancellationToken)));
        }

        private async Task<IdentityResult> GroupNotInUserError(TGroup group, TUser user)
        {
            Logger.LogWarning(6, "Group {groupId} is not in user {userId}.", await GetGroupIdAsync(group),
                await UserStore.GetUserIdAsync(user, CancellationToken));
            return IdentityResult.Failed(ErrorDescriber.GroupNotInUser(await UserStore.GetUserNameAsync(user, CancellationToken)));
        }

        private async Task<IdentityResult> UserHasDeletedError(TUser user)
        {
            Logger.LogWarning(6, "User {userId} is deleted.", await UserStore.GetUserIdAsync(user, CancellationToken));
            return IdentityResult.Failed(ErrorDescriber.UserHasDeleted(await UserStore.GetUserNameAsync(user, CancellationToken)));
        }
    }
}
