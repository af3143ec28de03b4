/*
 * Gives callers a directory and directory-group API without cancellation tokens: each method
 * checks that the manager is not disposed, rejects null arguments and forwards to the
 * IActiveDirectoryStore given at construction. The token passed on is the CancellationToken
 * property, which is None unless a subclass overrides it, so forwarded calls are not cancelled
 * from here. Results, including failed IdentityResults for concurrency conflicts, are handed back
 * unchanged. Disposing the manager disposes the store once.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Extensions.ActiveDirectory.Core;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.ActiveDirectory
{
    public class ActiveDirectoryManager
    {
        private bool _disposed;

        public ActiveDirectoryManager(
            IActiveDirectoryStore activeDirectoryStore,
            ILogger<ActiveDirectoryManager> logger)
        {
            // The store is required and the manager disposes it; the logger is kept as given, null
            // included.
            ActiveDirectoryStore = activeDirectoryStore ?? throw new ArgumentNullException(nameof(activeDirectoryStore));
            Logger = logger;
        }

        /// <summary>
        /// Virtual, so a subclass can supply a token other than None for every forwarded call.
        /// </summary>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        protected IActiveDirectoryStore ActiveDirectoryStore { get; private set; }

        public virtual ILogger Logger { get; set; }

        public virtual IQueryable<ActiveDirectory> ActiveDirectories
        {
            get
            {
                // Only stores implementing IQueryableActiveDirectoryStore, such as
                // ActiveDirectoryStore, can back this; any other store makes the getter throw
                // NotSupportedException rather than return null.
                var queryableStore = ActiveDirectoryStore as IQueryableActiveDirectoryStore;
                if (queryableStore == null)
                {
                    throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);
                }
                return queryableStore.ActiveDirectories;
            }
        }

        /// <summary>
        /// Same check as ActiveDirectories; the query does not include each group's
        /// ActiveDirectory, so add Include when it is needed.
        /// </summary>
        public virtual IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups
        {
            get
            {
                var queryableStore = ActiveDirectoryStore as IQueryableActiveDirectoryStore;
                if (queryableStore == null)
                {
                    throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);
                }
                return queryableStore.ActiveDirectoryGroups;
            }
        }

        /// <summary>
        /// A concurrency conflict arrives from ActiveDirectoryStore as a failed result, not an
        /// exception.
        /// </summary>
        public virtual async Task<IdentityResult> UpdateActiveDirectoryAsync(ActiveDirectory activeDirectory)
        {
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            var result = await ActiveDirectoryStore.UpdateActiveDirectoryAsync(activeDirectory, CancellationToken);

            return result;
        }

        public virtual Task<ActiveDirectory> FindActiveDirectoryByNameAsync(string activeDirectoryName)
        {
            ThrowIfDisposed();
            // Null throws here, although the store would run the query with a null name.
            if (activeDirectoryName == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryName));
            }
            return ActiveDirectoryStore.FindActiveDirectoryByNameAsync(activeDirectoryName, CancellationToken);
        }

        public virtual Task<ActiveDirectory> FindActiveDirectoryByIdAsync(int? activeDirectoryId)
        {
            ThrowIfDisposed();
            // A null id throws here, although the store would simply return null for it; this
            // check turns int? into a required argument.
            if (!activeDirectoryId.HasValue)
            {
                throw new ArgumentNullException(nameof(activeDirectoryId));
            }
            return ActiveDirectoryStore.FindActiveDirectoryByIdAsync(activeDirectoryId, CancellationToken);
        }

        public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByNameAsync(string activeDirectoryGroupName)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroupName == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroupName));
            }
            return ActiveDirectoryStore.FindActiveDirectoryGroupByNameAsync(activeDirectoryGroupName, CancellationToken);
        }

        /// <summary>
        /// The group comes back with its ActiveDirectory loaded, because the store's lookup by id
        /// includes it.
        /// </summary>
        public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByIdAsync(int? activeDirectoryGroupId)
        {
            ThrowIfDisposed();
            if (!activeDirectoryGroupId.HasValue)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroupId));
            }
            return ActiveDirectoryStore.FindActiveDirectoryGroupByIdAsync(activeDirectoryGroupId, CancellationToken);
        }

        /// <summary>
        /// The store accepts any IActiveDirectory, but this method accepts only ActiveDirectory;
        /// insert errors are not caught by ActiveDirectoryStore and reach the caller.
        /// </summary>
        public virtual async Task<IdentityResult> CreateActiveDirectoryAsync(ActiveDirectory activeDirectory)
        {
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            var result = await ActiveDirectoryStore.CreateActiveDirectoryAsync(activeDirectory, CancellationToken);
       
            return result;
        }

        /// <summary>
        /// With ActiveDirectoryStore, a row already deleted elsewhere comes back as a failed result
        /// from its concurrency handling.
        /// </summary>
        public virtual async Task<IdentityResult> DeleteActiveDirectoryAsync(ActiveDirectory activeDirectory)
        {
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            var result = await ActiveDirectoryStore.DeleteActiveDirectoryAsync(activeDirectory, CancellationToken);

            return result;
        }

        public virtual async Task<IdentityResult> CreateActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }

            var result = await ActiveDirectoryStore.CreateActiveDirectoryGroupAsync(activeDirectoryGroup, CancellationToken);

            return result;
        }

        public virtual async Task<IdentityResult> DeleteActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }

            var result = await ActiveDirectoryStore.DeleteActiveDirectoryGroupAsync(activeDirectoryGroup, CancellationToken);

            return result;
        }

        /// <summary>
        /// Both sides must be non-null; ActiveDirectoryStore records only their Ids in a new link
        /// row.
        /// </summary>
        public virtual async Task<IdentityResult> AddIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            var result = await ActiveDirectoryStore.AddIdentityDirectoryGroupAsync(activeDirectoryGroup, group, CancellationToken);

            return result;
        }

        public virtual async Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // With ActiveDirectoryStore the result is null when no link exists for the pair, so
            // check it before reading Succeeded.
            var result = await ActiveDirectoryStore.RemoveIdentityDirectoryGroupAsync(activeDirectoryGroup, group, CancellationToken);

            return result;
        }

        /// <summary>
        /// Throws on null, whereas ActiveDirectoryStore on its own returns an empty list.
        /// </summary>
        public virtual async Task<List<ActiveDirectoryGroup>> GetActiveDirectoryGroupsInAD(ActiveDirectory activeDirectory)
        {
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            var result = await ActiveDirectoryStore.GetActiveDirectoryGroupsInADAsync(activeDirectory, CancellationToken);

            return result;
        }

        public virtual List<string> GetApplicationGroupIdsInADGroup(ActiveDirectoryGroup activeDirectoryGroup)
        {
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }

            // Synchronous: ActiveDirectoryStore runs the query with ToList and blocks, using the
            // token only for its upfront check.
            var result = ActiveDirectoryStore.GetApplicationGroupIdsInADGroup(activeDirectoryGroup, CancellationToken);

            return result;
        }

        /// <summary>
        /// Every public method calls this first; the queryable properties do not.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Disposes the store and marks the manager disposed; a second call finds the flag set and
        /// does not dispose the store again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false the store is left alone and only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                ActiveDirectoryStore.Dispose();
            }

            _disposed = true;
        }
    }
}
