using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using EaInfoportT3.Identity;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore.Query;
using EaInfoportT3.Models.Infoport;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using Microsoft.Extensions.Caching.Memory;
using EaInfoportT3.AspNetCore.Cache;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Audit;

namespace Calvovia.AspNetCore.Model;

/// <summary>
/// Represents a claim store which stores model claims.
/// </summary>
public class ModelClaimStore : IModelClaimStore, IDisposable
{
    private readonly IMemoryCache _memoryCache;
    private MemoryCacheWrapper<ModelClaimFlag> _cachedDatoClaims;

    /// <summary>
    /// Flag indicating whether the instance should automatically save changes to the context on each operation.
    /// </summary>
    public bool AutoSaveChanges { get; set; } = true;

    /// <summary>
    /// Creates a new instance of <see cref="ModelClaimStore"/>.
    /// </summary>
    /// <param name="context">The <see cref="InfoportDbContext"/>.</param>
    /// <param name="memoryCache">The <see cref="IMemoryCache"/>.</param>
    /// <param name="cachedDatoClaims">The cache of model claim flags.</param>
    /// <exception cref="ArgumentNullException">Thrown if the <paramref name="context"/> is null.</exception>
    public ModelClaimStore(InfoportDbContext context, IMemoryCache memoryCache,
        MemoryCacheWrapper<ModelClaimFlag> cachedDatoClaims)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        this._memoryCache = memoryCache;
        this._cachedDatoClaims = cachedDatoClaims;
    }

    /// <summary>
    /// Gets the database context for this store.
    /// </summary>
    public InfoportDbContext Context { get; private set; }

    private DbSet<PackageAccess> PackageAccesses => Context.Set<PackageAccess>();
    private DbSet<PackageAccess_User> PackageAccess_Users => Context.Set<PackageAccess_User>();
    private DbSet<PackageAccess_Group> PackageAccess_Groups => Context.Set<PackageAccess_Group>();
    private DbSet<RelationType> ModelRelationTypes => Context.Set<RelationType>();

    /// <summary>
    /// Cancels the shared claim-store token that every cached entry in this class is registered
    /// with, so the next read of any package, user or group access reloads from the database. It
    /// always reports success.
    /// </summary>
    public virtual IdentityResult CleanMemoryCacheForPackageAccess()
    {
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        return IdentityResult.Success;
    }

    /// <summary>
    /// Creates the specified <paramref name="packageAccess"/> in the backing store.
    /// </summary>
    /// <param name="packageAccess">The packageAccess to create in the store.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/> of the creation operation.
    /// </returns>
    public virtual async Task<IdentityResult> CreatePackageAccessAsync(PackageAccess packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        // The create, update and delete methods below follow the same order: check cancellation
        // and disposal, validate, stage the change, save with audit, and only then cancel the
        // cache token. If the save throws a concurrency conflict, the method returns a failed
        // result and the cached entries are left as they were.
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (packageAccess == null)
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        // The entity is only tracked as Added here. Nothing reaches the database until SaveChanges
        // runs, and it runs only when AutoSaveChanges is true.
        Context.Add(packageAccess);
        try
        {
            await SaveChanges(actionLog, cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            // A concurrency conflict becomes a failed result with no error description. Other
            // database exceptions are not caught and reach the caller.
            return IdentityResult.Failed();
        }

        // The cache is cleared only after a successful save, so readers never see cached data that
        // includes a row the database rejected.
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        return IdentityResult.Success;
    }

    /// <summary>
    /// Updates the specified <paramref name="packageAccess"/> in the backing store.
    /// </summary>
    /// <param name="packageAccess">The packageAccess to update in the store.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/> of the update operation.
    /// </returns>
    public virtual async Task<IdentityResult> UpdatePackageAccessAsync(PackageAccess packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (packageAccess == null)
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        // Attaching first lets a detached instance, for example one built from request data, be
        // tracked. Update then marks every property as modified, so the whole row is written, not
        // just the changed fields.
        Context.Attach(packageAccess);
        Context.Update(packageAccess);
        try
        {
            await SaveChanges(actionLog, cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            return IdentityResult.Failed();
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        return IdentityResult.Success;
    }

    /// <summary>
    /// Deletes the specified <paramref name="packageAccess"/> from the backing store.
    /// </summary>
    /// <param name="packageAccess">The packageAccess to delete from the store.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/> of the delete operation.
    /// </returns>
    public virtual async Task<IdentityResult> DeletePackageAccessAsync(PackageAccess packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (packageAccess == null)
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        // Remove on an attached entity issues a delete by key. If no row matches, EF Core raises a
        // concurrency exception, which ends up as a failed result.
        Context.Attach(packageAccess);
        Context.Remove(packageAccess);
        try
        {
            await SaveChanges(actionLog, cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            return IdentityResult.Failed();
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        return IdentityResult.Success;
    }

    public virtual async Task<PackageAccess?> GetPackageAccessAsync(int repoId, string packageGuid, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        // A repository id of 0 is treated as missing and rejected with ArgumentNullException, even
        // though the parameter is an int.
        if (repoId == 0)
        {
            throw new ArgumentNullException(nameof(repoId));
        }

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }

        // The cache key is the prefix followed directly by the repository id and the guid. For
        // example, repo 12 and guid "{ABC}" give the prefix plus "12{ABC}". Each pair is cached
        // separately, and all of them are dropped together when the claim-store token is
        // cancelled.
        var packageAccess = await _memoryCache.GetOrCreateAsync<PackageAccess>(CACHE_KEYS.PackageAccess + repoId + packageGuid, async entry =>
        {
            // SingleOrDefaultAsync throws if more than one default row exists for the same
            // repository and package. It returns null when none exists, and that null result is
            // cached as well.
            return await PackageAccesses.SingleOrDefaultAsync(pa => (pa.RepositoryId == repoId) && pa.Package == packageGuid);
        }, CACHE_KEYS.CancellationTokenClaimStore);

        return packageAccess;
    }

    /// <summary>
    /// Get a list of Ids in Package for model
    /// </summary>
    /// <param name="packageGuid">The Guid of the Package we want to get a id from</param>
    /// <param name="user">The User that has access to all Item Access on the Package</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing all user access connected of the package and user.
    /// </returns>
    public virtual async Task<IList<int>> GetAccessIdsInPackageByUserAsync(int repoId, string packageGuid, ApplicationUser user, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }

        // This filters the fully cached list of user accesses in memory instead of querying the
        // database. It blocks on .Result, and the list it returns may repeat a relation type id if
        // duplicate rows exist.
        return (from accessUser in GetAllUserAccesses(cancellationToken).Result
                where accessUser.RepositoryId == repoId
                where accessUser.Package == packageGuid
                where accessUser.UserId == user.Id
                select accessUser.RelationTypeId).ToList();
    }

    /// <summary>
    /// lookup the user ids that currently have a specific permission on the package
    /// </summary>
    /// <param name="repoId"></param>
    /// <param name="package"></param>
    /// <param name="packageAccess"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public virtual async Task<IList<string>> GetUserIdsInRepositoryByAccessAsync(int repoId, RepoTreeBranchPackage package,  string packageAccess, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (package == null) 
            throw new ArgumentNullException(nameof(package));
        if (string.IsNullOrWhiteSpace(packageAccess)) 
            throw new ArgumentNullException(nameof(packageAccess));

        IQueryable<string> query;
        
        // If no relation type has this name, relationType is null. The null-forgiving operator
        // then leads to a failure when the query is translated or run.
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        
        // This query goes straight to the database and bypasses the cache, so it reflects saved
        // state even before the cache token is cancelled.
        query = PackageAccess_Users.Where(accessUser => accessUser.RelationTypeId.Equals(relationType!.ID) && accessUser.Package.Equals(package.Guid) && accessUser.RepositoryId.Equals(repoId)).Select(accessUser => accessUser.UserId);
        
        return await query.ToListAsync(cancellationToken);
    }
    
    /// <summary>
    /// Get a list of Ids in Package for group
    /// </summary>
    /// <param name="packageGuid">The Guid of the Package we want to get a id from</param>
    /// <param name="group">The group that has access to all Item Access on the Package</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing all group access connected of the package and user.
    /// </returns>
    public virtual async Task<IList<int>> GetAccessIdsInPackageByGroupAsync(int repoId, string packageGuid, ApplicationGroup group, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }

        // This works like the user variant but on the cached group access list. The repository
        // comes from the parameter here, not from the group.
        return (from packageAccess_Group in GetAllGroupAccesses(cancellationToken).Result
                where packageAccess_Group.RepositoryId == repoId
                where packageAccess_Group.Package == packageGuid
                where packageAccess_Group.GroupId == @group.Id
                select packageAccess_Group.RelationTypeId).ToList();
    }

    /// <summary>
    /// Get list of accesses of packages by user
    /// </summary>
    /// <param name="user"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_User>> GetUserPackageAccesses(ApplicationUser user, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }

        // This returns all of the user's accesses across every repository and package, taken from
        // the cached list.
        return (from g in GetAllUserAccesses(cancellationToken).Result
                where g.UserId == user.Id
                select g).ToList();
    }
    
    /// <summary>
    /// Get specific list of accesses of packages by user
    /// </summary>
    /// <param name="repoId"></param>
    /// <param name="user"></param>
    /// <param name="packageAccess"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_User>> GetUserPackageAccesses(int repoId, ApplicationUser user, string packageAccess ,  CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }
        // packageAccess is not checked for null or blank here. An unknown name gives a null
        // relationType, which makes the relationType.ID filter below throw.
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        
        // Package is not filtered, so the result covers every package in the repository where the
        // user holds this relation type.
        return (from g in GetAllUserAccesses(cancellationToken).Result
            where g.UserId == user.Id
            where g.RepositoryId == repoId
            where g.RelationTypeId == relationType.ID
            select g).ToList();
    }

    /// <summary>
    /// Get list of accesses of packages by group
    /// </summary>
    /// <param name="group"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_Group>> GetGroupPackageAccesses(ApplicationGroup group, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        // This returns all of the group's accesses across every package, taken from the cached
        // list.
        return (from g in GetAllGroupAccesses(cancellationToken).Result
                where g.GroupId == @group.Id
                select g).ToList();
    }

        /// <summary>
    /// Get specific list of accesses of packages by group
    /// </summary>
    /// <param name="group"></param>
    /// <param name="packageAccess"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_Group>> GetGroupPackageAccesses(ApplicationGroup group, string packageAccess, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }
        // packageAccess is not validated. An unknown name yields null, and relationType.ID then
        // throws.
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        
        // The repository is not filtered here. Group rows carry the group's own repository id.
        return (from g in GetAllGroupAccesses(cancellationToken).Result
            where g.GroupId == @group.Id
            where g.RelationTypeId == relationType.ID
            select g).ToList();
    }

    /// <summary>
    /// Finds and returns a packageAccess, if any, which has the specified packageAccess.
    /// </summary>
    /// <param name="packageAccess">The packageAccess name to look for.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing the packageAccess matching the specified <paramref name="packageAccess"/> if it exists.
    /// </returns>
    protected virtual Task<RelationType> FindPermissionAsync(string packageAccess, CancellationToken cancellationToken = new CancellationToken())
    {
        // This matches the relation type by exact Type string and is not cached, so each call
        // queries the database. It returns null when no type matches and throws if the name is not
        // unique.
        return ModelRelationTypes.SingleOrDefaultAsync(r => r.Type == packageAccess, cancellationToken);
    }
    
    public virtual async Task<bool> IsInAccessUserAsync(ApplicationUser user, RepoTreeBranchPackage package,  string packageAccess,  int repoId, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }

        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }

        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        // An unknown permission name gives false instead of an exception.
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // This checks the database directly rather than the cached user list.
            var packageUserClaim = await FindPackageUserAccessAsync(package.Guid, user.Id, relationType.ID, repoId, cancellationToken);
            return packageUserClaim != null;
        }
        return false;
    }
    
    /// <summary>
    /// Finds and returns a PackageClaim_User with the specified packageGUID, UserId and RelationId.
    /// </summary>
    /// <param name="packageGUID">The packageGUID to match.</param>
    /// <param name="userId">The userId to match.</param>
    /// <param name="relationId">The relationId to match.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing anyy packages which matched.
    /// </returns>
    protected virtual async Task<PackageAccess_User> FindPackageUserAccessAsync(string packageGUID, string userId, int relationId, int repoId, CancellationToken cancellationToken)
    {
        // All four values identify one row. Duplicate rows for the same user, repository, package
        // and relation type would make this throw.
        return await PackageAccess_Users.SingleOrDefaultAsync(
            pau => pau.UserId == userId && 
                   pau.RepositoryId == repoId &&
                   pau.Package == packageGUID && 
                   pau.RelationTypeId == relationId, cancellationToken);
    }
    
    /// <summary>
    /// Adds the specified <paramref name="packageAccess"/> access to the specified <paramref name="user"/> in the package.
    /// </summary>
    /// <param name="user">The user to add the packageAccess to.</param>
    /// <param name="package">The package to add the packageAccess to.</param>
    /// <param name="packageAccess">The packageAccess access to add to the user.</param>
    /// <param name="repoId">The repository ID of the package.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation.
    /// </returns>
    public virtual async Task AddToAccessToUserInPackageAsync(ApplicationUser user, RepoTreeBranchPackage package, string packageAccess, int repoId, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }

        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        // An unknown permission name adds nothing, but the cache is still cleared and a save is
        // still attempted.
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        if (relationType != null)
        {
            // No check is made for an existing identical row, so calling this twice stages a
            // duplicate. The duplicate later makes the single-row lookups throw.
            PackageAccess_Users.Add(CreatePackageUserAccess(package, user, relationType, repoId));
        }

        // Unlike the create, update and delete methods, this clears the cache before saving. If
        // the save fails, the cache still reloads from the database on the next read.
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }

    /// <summary>
    /// Removes a specified <paramref name="packageAccess"/> from a user.
    /// </summary>
    /// <param name="user">The user to remove the packageAccess from.</param>
    /// <param name="package">The package to remove the packageAccess from.</param>
    /// <param name="packageAccess">The packageAccess access to remove.</param>
    /// <param name="repoId">The repository ID of the package.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>The <see cref="Task"/> that represents the asynchronous operation.</returns>
    public virtual async Task RemoveFromAccessToUserInPackageAsync(ApplicationUser user, RepoTreeBranchPackage package, string packageAccess, int repoId, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }
        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // A missing relation type or a missing row is silently ignored. The method still
            // clears the cache and saves.
            var packageUserClaim = await FindPackageUserAccessAsync(package.Guid, user.Id, relationType.ID, repoId, cancellationToken);
            if (packageUserClaim != null)
            {
                PackageAccess_Users.Remove(packageUserClaim);
            }
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }
    
    public virtual async Task RemoveFromAccessToUserInPackageAsync(ApplicationUser user, string packageGuid, string packageAccess, int repoId, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }
        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // Same behaviour as the overload above, but it takes the package guid directly instead
            // of a package node.
            var packageUserClaim = await FindPackageUserAccessAsync(packageGuid, user.Id, relationType.ID, repoId, cancellationToken);
            if (packageUserClaim != null)
            {
                PackageAccess_Users.Remove(packageUserClaim);
            }
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }
    
    /// <summary>
    /// Lookup the group IDs that currently have a specific permission on the package
    /// </summary>
    /// <param name="repoId">The repository to get IDs for</param>
    /// <param name="package">The package to get IDs for</param>
    /// <param name="packageAccess">The package permission string to get IDs for</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <exception cref="ArgumentNullException">Thrown if required parameters are null or empty.</exception>
    public virtual async Task<IList<string>> GetGroupIdsInRepositoryByAccessAsync(int repoId, RepoTreeBranchPackage package,  string packageAccess, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (package == null) 
            throw new ArgumentNullException(nameof(package));
        if (string.IsNullOrWhiteSpace(packageAccess)) 
            throw new ArgumentNullException(nameof(packageAccess));

        IQueryable<string> query;
        
        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        
        // The lambda parameter is named accessUser but ranges over group access rows. As in the
        // user variant, an unknown permission name leads to a null dereference.
        query = PackageAccess_Groups.Where(accessUser => accessUser.RelationTypeId.Equals(relationType!.ID) && accessUser.Package.Equals(package.Guid) && accessUser.RepositoryId.Equals(repoId)).Select(accessUser => accessUser.GroupId);
        
        return await query.ToListAsync(cancellationToken);
    }
    
    /// <summary>
    /// Gets a flag indicating whether the specified <paramref name="group"/> has the specified <paramref name="packageAccess"/> access.
    /// </summary>
    /// <param name="group">The group to check.</param>
    /// <param name="package">The package to check.</param>
    /// <param name="packageAccess">The packageAccess access to look for.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation.
    /// </returns>
    public virtual async Task<bool> IsInAccessGroupAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }

        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // The repository is taken from group.RepositoryId, so a group only matches accesses in
            // its own repository.
            var packageGroupClaim = await FindPackageGroupAccessAsync(package.Guid, group.Id, relationType.ID, group.RepositoryId, cancellationToken);
            return packageGroupClaim != null;
        }
        
        return false;
    }
    
    /// <summary>
    /// Adds a packageAccess access to an group.
    /// </summary>
    /// <param name="group">The group to add the packageAccess to.</param>
    /// <param name="package">The package to</param>
    /// <param name="packageAccess">The packageAccess access to add to the group.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation.
    /// </returns>
    public virtual async Task AddToAccessToGroupInPackageAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);
        if (relationType != null)
        {
            // The repository id comes from the group, not from the caller. Duplicates are not
            // checked before adding.
            PackageAccess_Groups.Add(CreatePackageGroupAccess(package, group, relationType));
        }

        // The cache is cleared before the save, matching the user add and remove methods.
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }

    /// <summary>
    /// Removes a specified <paramref name="packageAccess"/> from an group.
    /// </summary>
    /// <param name="group">The group to remove the packageAccess from.</param>
    /// <param name="package">The package to remove the packageAccess from.</param>
    /// <param name="packageAccess">The packageAccess access to remove.</param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>The <see cref="Task"/> that represents the asynchronous operation.</returns>
    public virtual async Task RemoveFromAccessToGroupInPackageAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (package == null)
        {
            throw new ArgumentNullException(nameof(package));
        }
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }
        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // The repository is resolved from the group, so removal only affects rows in the
            // group's repository.
            var packageGroupClaim = await FindPackageGroupAccessAsync(package.Guid, group.Id, relationType.ID, group.RepositoryId, cancellationToken);
            if (packageGroupClaim != null)
            {
                PackageAccess_Groups.Remove(packageGroupClaim);
            }
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }
    
    public virtual async Task RemoveFromAccessToGroupInPackageAsync(ApplicationGroup group, string packageGuid, string packageAccess, Action<Audit> actionLog, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }
        if (string.IsNullOrWhiteSpace(packageAccess))
        {
            throw new ArgumentNullException(nameof(packageAccess));
        }

        var relationType = await FindPermissionAsync(packageAccess, cancellationToken);

        if (relationType != null)
        {
            // This uses the guid overload. The repository still comes from group.RepositoryId.
            var packageGroupClaim = await FindPackageGroupAccessAsync(packageGuid, group.Id, relationType.ID, group.RepositoryId, cancellationToken);
            if (packageGroupClaim != null)
            {
                PackageAccess_Groups.Remove(packageGroupClaim);
            }
        }

        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        await SaveChanges(actionLog, cancellationToken);
    }

    /// <summary>
    /// Removes the read entity access of users and groups for the package
    /// </summary>
    /// <param name="repoId"></param>
    /// <param name="packageGuid"></param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public virtual async Task<IdentityResult> RemoveEntityReadAccessForPackage(int repoId, string packageGuid, Action<Audit> actionLog, 
        CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }
        
        // Relation type id 5 is matched as a fixed number rather than looked up by name. These
        // queries are deferred and only run when RemoveRange enumerates them.
        var packageAccess_User = PackageAccess_Users.Where(pa => pa.Package == packageGuid && pa.RelationTypeId == 5 && pa.RepositoryId == repoId);
        var packageAccess_Group = PackageAccess_Groups.Where(pa => pa.Package == packageGuid && pa.RelationTypeId == 5 && pa.RepositoryId == repoId);

        // This flushes the separate flag cache before the rows are removed. The claim-store token
        // is cancelled once the rows are marked deleted, so the cached access lists reload.
        _cachedDatoClaims.FlushAll();

        // RemoveRange enumerates the query, which loads the matching rows and marks them deleted.
        // An empty match deletes nothing, and the save then writes nothing.
        PackageAccess_Users.RemoveRange(packageAccess_User);
        PackageAccess_Groups.RemoveRange(packageAccess_Group);
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);

        try
        {
            await SaveChanges(actionLog, cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            return IdentityResult.Failed();
        }
        
        return IdentityResult.Success;
    }
    
    /// <summary>
    /// Applies the given action to the default access of the package and saves it.
    /// </summary>
    /// <param name="repoId"></param>
    /// <param name="packageGuid"></param>
    /// <param name="action"></param>
    /// <param name="actionLog"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public virtual async Task<IdentityResult> ResetDefaultAccessForPackage(int repoId, string packageGuid, Action<PackageAccess> action, Action<Audit> actionLog, 
        CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        if (packageGuid == null)
        {
            throw new ArgumentNullException(nameof(packageGuid));
        }
        
        // This is a synchronous query. It throws if more than one default row exists for the
        // package in this repository.
        var modelDefaultPackageAccess = PackageAccesses.SingleOrDefault(pa => pa.Package == packageGuid && pa.RepositoryId == repoId);
        
        if (modelDefaultPackageAccess == null)
        {
            // A package with no default row counts as success. The action is never invoked and the
            // cache is left untouched.
            return IdentityResult.Success;
        }

        // The caller's action mutates the tracked entity, and change tracking then turns those
        // edits into an update on save. A null action throws here.
        action.Invoke(modelDefaultPackageAccess);
        
        try
        {
            await SaveChanges(actionLog, cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            return IdentityResult.Failed();
        }
        
        // The cache is cleared only after a successful save, matching the create, update and
        // delete methods.
        _memoryCache.Cancel(CACHE_KEYS.CancellationTokenClaimStore);
        return IdentityResult.Success;
    }
    
    /// <summary>
    /// Get a list of all defaults access for models
    /// </summary>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing all default accesses for models
    /// </returns>
    public virtual async Task<IList<PackageAccess>> GetAllDefaultsAccess(CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // All default rows for every repository are cached under one key.
        // GetAllRepositoryDefaultsAccess caches per repository under the same prefix plus the id,
        // and both are released by the same token.
        var accesses = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.PackageAccessDefaults , async entry =>
        {
            // Once an entry is cached, the cancellation token of whichever call loaded it no
            // longer matters. Later calls get the cached list.
            return await PackageAccesses.ToListAsync(cancellationToken);
        }, CACHE_KEYS.CancellationTokenClaimStore);
        return accesses;
    }

    /// <summary>
    /// Get all ModelUserAccess accesses the system have
    /// </summary>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_User>> GetAllUserAccesses(CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // The entire user access table is loaded and cached. The filtered user lookups above
        // depend on this list.
        var accesses = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.PackageAccessUser , async entry =>
        {
            return await PackageAccess_Users.ToListAsync(cancellationToken);
        }, CACHE_KEYS.CancellationTokenClaimStore);
        return accesses;
    }
    
    /// <summary>
    /// Get all ModelGroupAccess accesses the system have
    /// </summary>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns></returns>
    public virtual async Task<IList<PackageAccess_Group>> GetAllGroupAccesses(CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // The entire group access table is loaded and cached. The filtered group lookups above
        // depend on this list.
        var accesses = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.PackageAccessGroup , async entry =>
        {
            return await PackageAccess_Groups.ToListAsync(cancellationToken);
        }, CACHE_KEYS.CancellationTokenClaimStore);
        return accesses;
    }
      
    /// <summary>
    /// Finds and returns a packageAccess_Group with the specified packageGUID, groupId, repoId and RelationId.
    /// </summary>
    /// <param name="packageGUID">The packageGUID to match.</param>
    /// <param name="groupId">The groupId to match.</param>
    /// <param name="relationId">The relationId to match.</param>
    /// <param name="repoId">The repoId to match.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
    /// <returns>
    /// The <see cref="Task"/> that represents the asynchronous operation, containing any items which matched.
    /// </returns>
    protected virtual async Task<PackageAccess_Group> FindPackageGroupAccessAsync(string packageGUID, string groupId, int relationId, int repoId, CancellationToken cancellationToken)
    {
        // This behaves like the user lookup. Duplicate rows for the same key make
        // SingleOrDefaultAsync throw.
        return await PackageAccess_Groups.SingleOrDefaultAsync(
            pau => pau.GroupId == groupId && 
                   pau.RepositoryId == repoId &&
                   pau.Package == packageGUID &&
                   pau.RelationTypeId == relationId, cancellationToken);
    }
    
    /// <summary>
    /// Create a PackageClaim_User relation in table.
    /// </summary>
    /// <param name="package">The item to add the claim to.</param>
    /// <param name="user">The ApplicationUser to add the claim to.</param>
    /// <param name="modlRelationType">The relation type to add</param>
    /// <param name="repoId">The repository ID of the package.</param>
    /// <returns></returns>
    protected virtual PackageAccess_User CreatePackageUserAccess(RepoTreeBranchPackage package, ApplicationUser user, RelationType modlRelationType, int repoId)
    {
        // The repository id is supplied by the caller, whereas group rows take it from the group.
        return new PackageAccess_User { RelationTypeId = modlRelationType.ID, Package = package.Guid, UserId = user.Id, RepositoryId = repoId};
    }
    
    /// <summary>
    /// Create a PackageClaim_Group relation in table.
    /// </summary>
    /// <param name="package">The package to add the claim to.</param>
    /// <param name="group">The ApplicationGroup to add the claim to.</param>
    /// <param name="modlRelationType">The relation type to add</param>
    /// <returns></returns>
    protected virtual PackageAccess_Group CreatePackageGroupAccess(RepoTreeBranchPackage package, ApplicationGroup group, RelationType modlRelationType)
    {
        // The group's RepositoryId ties the new row to that group's repository.
        return new PackageAccess_Group { RelationTypeId = modlRelationType.ID, Package = package.Guid, GroupId = group.Id, RepositoryId = group.RepositoryId};
    }
    
    /// <summary>
    /// Called to save changes to the database context.
    /// </summary>
    protected async Task SaveChanges(Action<Audit> actionLog, CancellationToken cancellationToken)
    {
        // When AutoSaveChanges is false, nothing is written and no audit entry is recorded.
        // Callers still clear the cache and report success, so the caller must save the context
        // itself.
        if (AutoSaveChanges)
        {
            // The audit callback is passed along with the save, so it only runs when a save
            // actually happens.
            await Context.SaveChangesWithAuditAsync(actionLog, cancellationToken);
        }
    }
    #region IDisposable Support

    private bool _disposed;

    /// <summary>
    /// This only sets the flag so that later calls throw ObjectDisposedException. The context and
    /// the caches are not disposed here.
    /// </summary>
    public void Dispose()
    {
        _disposed = true;
    }

    protected void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }
    }

    #endregion
    
    public async Task<IList<PackageAccess>> GetAllRepositoryDefaultsAccess(int repositoryId, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // The key is the defaults prefix followed by the repository id. For example, repository 7
        // uses the prefix plus "7", which is distinct from the unsuffixed all-repositories key.
        var accesses = await _memoryCache.GetOrCreateAsync(CACHE_KEYS.PackageAccessDefaults + repositoryId , async entry =>
        {
            return await PackageAccesses.Where(r => repositoryId == r.RepositoryId).ToListAsync(cancellationToken);
        }, CACHE_KEYS.CancellationTokenClaimStore);
        return accesses;
    }
}
