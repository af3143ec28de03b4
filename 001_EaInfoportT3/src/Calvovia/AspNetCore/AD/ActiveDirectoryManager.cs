/*
 * Sits in front of an Active Directory store: each operation first checks that the manager has not
 * been disposed, then rejects null arguments, and then hands the work to the store along with the
 * manager's cancellation token. Creating or updating a directory also goes through the injected
 * validator, and a failed validation result is returned without reaching the store. Directory
 * groups can be linked to or unlinked from application groups, and the queryable views exist only
 * when the store also implements the queryable store interface. Disposing the manager disposes the
 * store, after which any method that calls ThrowIfDisposed throws ObjectDisposedException.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Extensions.ActiveDirectory.Core;
using EaInfoportT3.AD.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;

namespace Calvovia.AspNetCore.AD;

public class ActiveDirectoryManager : IDisposable
{
    /// <summary>
    /// Set by Dispose; ThrowIfDisposed reads it, and it keeps the store from being disposed a
    /// second time.
    /// </summary>
    private bool _disposed;

    public ActiveDirectoryManager(IActiveDirectoryStore activeDirectoryStore, ILogger<ActiveDirectoryManager> logger, IActiveDirectoryValidator activeDirectoryValidator)
    {
        // Store and validator are required, so a null one fails here at construction rather than
        // on first use; the logger is stored as given, without a check.
        ActiveDirectoryStore = activeDirectoryStore ?? throw new ArgumentNullException(nameof (activeDirectoryStore));
        ActiveDirectoryValidator = activeDirectoryValidator ?? throw new ArgumentNullException(nameof (activeDirectoryValidator));
        Logger = logger;
    }

    /// <summary>
    /// Every store call receives this token, and because it is None, store work can't be cancelled
    /// unless a subclass overrides this property.
    /// </summary>
    protected virtual CancellationToken CancellationToken => CancellationToken.None;

    protected IActiveDirectoryStore ActiveDirectoryStore { get; private set; }

    protected IActiveDirectoryValidator ActiveDirectoryValidator { get; private set; }

    public virtual ILogger Logger { get; set; }

    public virtual IQueryable<ActiveDirectory> ActiveDirectories
    {
        get
        {
            // The query surface is available only when the concrete store also implements
            // IQueryableActiveDirectoryStore; otherwise callers get NotSupportedException. Neither
            // queryable property checks whether the manager has been disposed.
            if (ActiveDirectoryStore is not IQueryableActiveDirectoryStore activeDirectoryStore)
                throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);

            return activeDirectoryStore.ActiveDirectories;
        }
    }

    public virtual IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups
    {
        get
        {
            if (ActiveDirectoryStore is not IQueryableActiveDirectoryStore activeDirectoryStore)
                throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);

            return activeDirectoryStore.ActiveDirectoryGroups;
        }
    }

    public virtual async Task<IdentityResult> UpdateActiveDirectoryAsync(ActiveDirectory activeDirectory)
    {
        ThrowIfDisposed();
        if (activeDirectory == null)
            throw new ArgumentNullException(nameof (activeDirectory));
        // Validation runs before any store call, and the validator receives this manager together
        // with the directory; a failed result is returned as it is and the store is never touched.
        IdentityResult result = ActiveDirectoryValidator.ValidateAsync(this, activeDirectory);
        if (!result.Succeeded)
            return result;
        IdentityResult async = await ActiveDirectoryStore.UpdateActiveDirectoryAsync(activeDirectory, CancellationToken);
        return async;
    }

    public virtual Task<ActiveDirectory> FindActiveDirectoryByNameAsync(string activeDirectoryName)
    {
        ThrowIfDisposed();
        if (activeDirectoryName == null)
            throw new ArgumentNullException(nameof (activeDirectoryName));
        return ActiveDirectoryStore.FindActiveDirectoryByNameAsync(activeDirectoryName, CancellationToken);
    }

    public virtual Task<ActiveDirectory> FindActiveDirectoryByIdAsync(int? activeDirectoryId)
    {
        ThrowIfDisposed();
        // A nullable id without a value is rejected in the same way as a null name, so the store
        // only ever receives an id that has a value.
        if (!activeDirectoryId.HasValue)
            throw new ArgumentNullException(nameof (activeDirectoryId));
        return ActiveDirectoryStore.FindActiveDirectoryByIdAsync(activeDirectoryId, CancellationToken);
    }

    public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByNameAsync(string activeDirectoryGroupName)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroupName == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroupName));
        return ActiveDirectoryStore.FindActiveDirectoryGroupByNameAsync(activeDirectoryGroupName, CancellationToken);
    }

    public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByIdAsync(int? activeDirectoryGroupId)
    {
        ThrowIfDisposed();
        if (!activeDirectoryGroupId.HasValue)
            throw new ArgumentNullException(nameof (activeDirectoryGroupId));
        return ActiveDirectoryStore.FindActiveDirectoryGroupByIdAsync(activeDirectoryGroupId, CancellationToken);
    }

    public virtual async Task<IdentityResult> CreateActiveDirectoryAsync(IActiveDirectory activeDirectory)
    {
        ThrowIfDisposed();
        if (activeDirectory == null)
            throw new ArgumentNullException(nameof (activeDirectory));
        // The same rule as for update applies: validate first, and return a failed result before
        // anything is stored.
        var result = ActiveDirectoryValidator.ValidateAsync(this, activeDirectory);
        if (!result.Succeeded)
            return result;
        var async = await ActiveDirectoryStore.CreateActiveDirectoryAsync(activeDirectory, CancellationToken);
        return async;
    }

    public virtual async Task<IdentityResult> DeleteActiveDirectoryAsync(ActiveDirectory activeDirectory)
    {
        ThrowIfDisposed();
        if (activeDirectory == null)
            throw new ArgumentNullException(nameof (activeDirectory));
        // Deletion skips the validator and goes straight to the store.
        var async = await ActiveDirectoryStore.DeleteActiveDirectoryAsync(activeDirectory, CancellationToken);
        return async;
    }

    public virtual async Task<IdentityResult> CreateActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroup == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroup));
        // Unlike directories, groups are created and deleted without running the validator.
        var async = await ActiveDirectoryStore.CreateActiveDirectoryGroupAsync(activeDirectoryGroup, CancellationToken);
        return async;
    }

    public virtual async Task<IdentityResult> DeleteActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroup == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroup));
        var async = await ActiveDirectoryStore.DeleteActiveDirectoryGroupAsync(activeDirectoryGroup, CancellationToken);
        return async;
    }

    /// <summary>
    /// Links a directory group to an application group; both sides must be non-null before the
    /// store is asked to record the link.
    /// </summary>
    public virtual async Task<IdentityResult> AddIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroup == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroup));
        if (group == null)
            throw new ArgumentNullException(nameof (group));
        var async = await ActiveDirectoryStore.AddIdentityDirectoryGroupAsync(activeDirectoryGroup, group, CancellationToken);
        return async;
    }

    public virtual async Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroup == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroup));
        if (group == null)
            throw new ArgumentNullException(nameof (group));
        var async = await ActiveDirectoryStore.RemoveIdentityDirectoryGroupAsync(activeDirectoryGroup, group, CancellationToken);
        return async;
    }

    /// <summary>
    /// This overload removes a link when given the link record itself, rather than the two groups
    /// it joins.
    /// </summary>
    public virtual async Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(IdentityDirectoryGroup identityDirectoryGroup)
    {
        ThrowIfDisposed();
        if (identityDirectoryGroup == null)
            throw new ArgumentNullException(nameof (identityDirectoryGroup));
        var async = await ActiveDirectoryStore.RemoveIdentityDirectoryGroupAsync(identityDirectoryGroup, CancellationToken);
        return async;
    }

    public virtual async Task<List<ActiveDirectoryGroup>> GetActiveDirectoryGroupsInAD(ActiveDirectory activeDirectory)
    {
        ThrowIfDisposed();
        if (activeDirectory == null)
            throw new ArgumentNullException(nameof (activeDirectory));
        var async = await ActiveDirectoryStore.GetActiveDirectoryGroupsInADAsync(activeDirectory, CancellationToken);
        return async;
    }

    public virtual async Task<List<IdentityDirectoryGroup>> GetActiveDirectorieLinqsInApplicationGroupAsync(ApplicationGroup group)
    {
        ThrowIfDisposed();
        if (group == null)
            throw new ArgumentNullException(nameof (group));
        var async = await ActiveDirectoryStore.GetActiveDirectorieLinqsInApplicationGroupAsync(group, CancellationToken);
        return async;
    }

    /// <summary>
    /// Unlike the other lookups, this one is synchronous and returns the store's list directly,
    /// though it still passes the token along.
    /// </summary>
    public virtual List<string> GetApplicationGroupIdsInADGroup(ActiveDirectoryGroup activeDirectoryGroup)
    {
        ThrowIfDisposed();
        if (activeDirectoryGroup == null)
            throw new ArgumentNullException(nameof (activeDirectoryGroup));
        return ActiveDirectoryStore.GetApplicationGroupIdsInADGroup(activeDirectoryGroup, CancellationToken);
    }

    protected void ThrowIfDisposed()
    {
        if (_disposed)
            throw new ObjectDisposedException(GetType().Name);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The store is disposed only on the first call made with disposing true, because the flag is
    /// checked first; a call with disposing false marks the manager as disposed without touching
    /// the store.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && !_disposed)
            ActiveDirectoryStore.Dispose();
        _disposed = true;
    }
}
