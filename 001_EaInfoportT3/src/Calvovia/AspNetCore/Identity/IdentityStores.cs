/*
 * Declares the store and validator contracts of the portal's identity layer, in the asynchronous
 * shape of ASP.NET Core Identity stores: each member takes a CancellationToken, and create, update
 * and delete return an IdentityResult. IGroupStore holds the basic group operations.
 * IQueryableGroupStore, IGroupRoleStore, IGroupUserStore and IApplicationGroupStore each extend
 * it, so an implementation of any of them also supplies those basic operations.
 * IApplicationUserStore extends Identity's IUserRoleStore, while the per-repository, directory and
 * EA synchronization contracts stand alone. Repositories get their own store, which
 * RepositoryStore implements over EF Core, and IGroupValidator receives its GroupManager so it can
 * run lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Persistence of groups, in the form of Identity's IRoleStore.
    /// </summary>
    public interface IGroupStore<TGroup> : IDisposable where TGroup : class
    {
        /// <summary>
        /// The IdentityResult must be checked for Succeeded by the caller; RepositoryStore shows
        /// the pattern by turning a concurrency conflict into a failed result instead of an
        /// exception.
        /// </summary>
        Task<IdentityResult> CreateAsync(TGroup group, CancellationToken cancellationToken);
        Task<IdentityResult> UpdateAsync(TGroup group, CancellationToken cancellationToken);
        Task<IdentityResult> DeleteAsync(TGroup group, CancellationToken cancellationToken);
        /// <summary>
        /// The id comes back as a string whatever key type the group uses, which is the same form
        /// FindByIdAsync takes.
        /// </summary>
        Task<string> GetGroupIdAsync(TGroup group, CancellationToken cancellationToken);
        Task<string> GetGroupNameAsync(TGroup group, CancellationToken cancellationToken);
        /// <summary>
        /// Returns an int, the key type of Repository.Id; RepositoryStore.GetRepoByGroupAsync
        /// resolves a group's repository from the group's RepositoryId property.
        /// </summary>
        Task<int> GetGroupRepoIdAsync(TGroup group, CancellationToken cancellationToken);
        /// <summary>
        /// FindByNameAsync expects a normalized name too, so a group is found by name only if both
        /// sides were normalized the same way.
        /// </summary>
        Task SetNormalizedGroupNameAsync(TGroup group, string normalizedName, CancellationToken cancellationToken);
        Task<TGroup> FindByIdAsync(string groupId, CancellationToken cancellationToken);
        Task<TGroup> FindByNameAsync(string normalizedGroupName, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Exposes groups as IQueryable so callers can compose filters that the query provider
    /// translates, instead of loading whole lists through the Get methods.
    /// </summary>
    public interface IQueryableGroupStore<TGroup> : IGroupStore<TGroup> where TGroup : class
    {
        IQueryable<TGroup> Groups { get; }
    }

    /// <summary>
    /// Roles given to groups.
    /// </summary>
    public interface IGroupRoleStore<TGroup> : IGroupStore<TGroup> where TGroup : class
    {
        /// <summary>
        /// Each role argument in this interface is a normalized role name, so callers normalize
        /// before passing it.
        /// </summary>
        Task AddToRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken);
        Task RemoveFromRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken);
        Task<IList<string>> GetRolesAsync(TGroup group, CancellationToken cancellationToken);
        Task<bool> IsInRoleAsync(TGroup group, string normalizedRoleName, CancellationToken cancellationToken);
        /// <summary>
        /// The reverse lookup: from a role to the groups that hold it.
        /// </summary>
        Task<IList<TGroup>> GetGroupsInRoleAsync(string normalizedRoleName, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Users that are members of groups.
    /// </summary>
    public interface IGroupUserStore<TGroup, TUser> : IGroupStore<TGroup> where TGroup : class where TUser : class
    {
        /// <summary>
        /// Membership is set and tested one group and user pair at a time; listing a group's
        /// members is IApplicationGroupStore.GetUsersAsync.
        /// </summary>
        Task AddToUserAsync(TGroup group, TUser user, CancellationToken cancellationToken);
        Task RemoveFromUserAsync(TGroup group, TUser user, CancellationToken cancellationToken);
        Task<bool> IsInUserAsync(TGroup group, TUser user, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Adds lookups of groups by repository, user, role and OpenID group name, with TRepo standing
    /// for the repository type; several of them take an IsDeleted flag.
    /// </summary>
    public interface IApplicationGroupStore<TGroup, TUser, TRepo> : IGroupStore<TGroup>
        where TGroup : class where TUser : class where TRepo : class
    {
        Task<IdentityResult> RestoreAsync(TGroup group, CancellationToken cancellationToken = default);
        /// <summary>
        /// The name lookup is scoped to one repository, given by its int id, and to the IsDeleted
        /// flag.
        /// </summary>
        Task<TGroup> FindByNameRepoAsync(string normalizedGroupName, int repoId, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<TGroup> FindByOpenIdGroupAsync(string openIdGroupName, CancellationToken cancellationToken = default);
        Task<IList<TUser>> GetUsersAsync(TGroup group, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInRepoByRoleAsync(TRepo repo, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInRepoAsync(TRepo repo, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInUserRepoAsync(TUser user, TRepo repo, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInUserByRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInUserInRepoByRoleAsync(TUser user, TRepo repo, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInUserByHisRepoIdAsync(TUser user, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsInUserAsync(TUser user, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetOpenIdGroupsInUserAsync(TUser user, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetOpenIdGroupsAsync(bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TGroup>> GetGroupsAsync(bool IsDeleted, CancellationToken cancellationToken = default);
        /// <summary>
        /// Returns a plain bool rather than a Task, so callers use it without await.
        /// </summary>
        bool IsDeleted(TGroup group, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// The portal's additions to Identity's user store: soft delete and lookups by name.
    /// </summary>
    public interface IApplicationUserStore<TUser> : IUserRoleStore<TUser> where TUser : class
    {
        /// <summary>
        /// Because this extends Identity's IUserRoleStore, an implementation also supplies every
        /// user and role method of that interface and of IUserStore beneath it.
        /// </summary>
        Task<IdentityResult> RestoreAsync(TUser user, CancellationToken cancellationToken = default);
        bool IsDeleted(TUser user, CancellationToken cancellationToken = default);
        Task<TUser> GetUserByNameAsync(string UserName, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<TUser> GetUserByDomainNameAsync(string UserName, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TUser>> GetUsersAsync(bool IsDeleted, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Roles of users per repository.
    /// </summary>
    public interface IApplicationUserRoleRepoStore<TUser, TRepo> where TUser : class where TRepo : class
    {
        /// <summary>
        /// A role assignment here is a triple of user, repository and normalized role name;
        /// RepositoryStore reads such assignments as user-role rows carrying a RepoId and treats
        /// any such row as assigning the user to that repository.
        /// </summary>
        Task AddToRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task RemoveFromRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task<bool> IsInRoleRepoAsync(TUser user, TRepo repo, string normalizedRoleName, CancellationToken cancellationToken = default);
        Task<IList<string>> GetRolesFromRepoAsync(TUser user, TRepo repo, CancellationToken cancellationToken = default);
        /// <summary>
        /// The portal admin role is named by the caller rather than fixed here.
        /// </summary>
        Task<IList<TUser>> GetPortalAdminsAsync(string normalizedPortalAdminRole, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TUser>> GetUsersInRoleRepoAsync(TRepo repo, string normalizedRoleName, bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TUser>> GetUsersInRepoAsync(TRepo repo, bool IsDeleted, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Users created and updated from directory entries (name/value dictionaries).
    /// </summary>
    public interface IApplicationUserStoreActiveDirectory<TUser> where TUser : class
    {
        /// <summary>
        /// Each dictionary is one directory entry given as name/value pairs; the users are created
        /// for the repository whose id is repoId.
        /// </summary>
        Task<List<TUser>> CreateUsersForSynchronizeAsync(int repoId, List<Dictionary<string, string>> users, CancellationToken cancellationToken);
        Task<List<TUser>> GetUsersForSynchronizeAsync(List<Dictionary<string, string>> users, CancellationToken cancellationToken);
        /// <summary>
        /// Updates one user from one entry and reports the outcome as a bool, not an
        /// IdentityResult.
        /// </summary>
        Task<bool> UpdateUserInSynchronizeAsync(Dictionary<string, string> dUser, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Role links of repository users as the EA repository synchronization reads them.
    /// </summary>
    public interface IApplicationSparxUserStore<TUser, TRepo, TUserRole> where TUser : class where TRepo : class
    {
        /// <summary>
        /// TUserRole carries no constraint, so the type of the returned role links is left to the
        /// implementation.
        /// </summary>
        Task<IList<TUserRole>> GetSparxUserRoleRepoAsync(TRepo repo, string normalizedRoleName, bool IsDeleted, CancellationToken cancellationToken = default);
        /// <summary>
        /// Besides user, repository and role, the link records a sparxId string.
        /// </summary>
        Task AddToSparxIdToTableUserRoleRepo(TUser user, TRepo repo, string normalizedRoleName, string sparxId, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Persistence of repositories.
    /// </summary>
    public interface IRepositoryStore<TRepo, TUser, TGroup> : IDisposable where TRepo : class where TUser : class where TGroup : class
    {
        /// <summary>
        /// In RepositoryStore a failed save comes back as a failed IdentityResult only for a
        /// concurrency conflict; other database errors throw.
        /// </summary>
        Task<IdentityResult> CreateAsync(TRepo repo, CancellationToken cancellationToken = default);
        Task<IdentityResult> UpdateAsync(TRepo repo, CancellationToken cancellationToken = default);
        Task<IdentityResult> DeleteAsync(TRepo repo, CancellationToken cancellationToken = default);
        /// <summary>
        /// ValueTask matches DbSet.FindAsync, which can answer from entities the context already
        /// tracks without a query.
        /// </summary>
        ValueTask<TRepo> FindByIdAsync(int repoId, CancellationToken cancellationToken = default);
        /// <summary>
        /// In RepositoryStore the name matches either Name or NormalizedName, and the repository's
        /// flag must equal IsDeleted, so true returns only a deleted repository.
        /// </summary>
        Task<TRepo> FindByNameAsync(string repoName, bool IsDeleted, CancellationToken cancellationToken = default);
        Task SetNormalizedRepositoryNameAsync(TRepo repo, string normalizedName, CancellationToken cancellationToken = default);
        Task<string> GetRepositoryNameAsync(TRepo repo, CancellationToken cancellationToken = default);
        Task<int> GetRepositoryIdAsync(TRepo repo, CancellationToken cancellationToken = default);
        Task<TRepo> GetRepoByGroupAsync(TGroup group, CancellationToken cancellationToken = default);
        Task<IList<TRepo>> GetReposWhereUserHasRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default);
        /// <summary>
        /// The WithoutPortal variant returns the same list minus the repository whose Kind is
        /// RepositoryDBType.PortalDB (1).
        /// </summary>
        Task<IList<TRepo>> GetAssignedReposInUser(TUser user, CancellationToken cancellationToken = default);
        Task<IList<TRepo>> GetAssignedReposInUserWithoutPortal(TUser user, CancellationToken cancellationToken = default);
        /// <summary>
        /// In RepositoryStore, GetReposAsync leaves out the portal's own repository while
        /// GetAllReposAsync keeps it; both return only the rows whose flag equals IsDeleted.
        /// </summary>
        Task<IList<TRepo>> GetReposAsync(bool IsDeleted, CancellationToken cancellationToken = default);
        Task<IList<TRepo>> GetAllReposAsync(bool IsDeleted, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Exposes repositories as IQueryable for composed queries; RepositoryStore returns the
    /// context's set, deleted and portal rows included.
    /// </summary>
    public interface IQueryableRepositoryStore<TRepo, TUser, TGroup> : IRepositoryStore<TRepo, TUser, TGroup>
        where TRepo : class where TUser : class where TGroup : class
    {
        IQueryable<TRepo> Repositories { get; }
    }

    public interface IGroupValidator<TGroup, TUser> where TGroup : class where TUser : class
    {
        /// <summary>
        /// The manager is passed in so a validator can run lookups through it, as
        /// RepositoryValidator does with FindByNameAsync.
        /// </summary>
        Task<IdentityResult> ValidateAsync(GroupManager<TGroup, TUser> manager, TGroup group);
    }

    /// <summary>
    /// Adds no members, so an implementation is used through Identity's
    /// IUserValidator.ValidateAsync.
    /// </summary>
    public interface IApplicationUserValidator<TUser, TGroup, TRepo> : IUserValidator<TUser> where TUser : class
    {
    }
}
