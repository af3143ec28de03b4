/*
 * Persists directories, directory groups and the link rows that tie a directory group to an
 * application group, all through the one InfoportDbContext passed in at construction. Each public
 * method first honours the cancellation token, then refuses to run after Dispose, then checks its
 * arguments before touching the context. Writes are staged on the context and go through
 * SaveChanges, so AutoSaveChanges decides whether they reach the database at once or wait for the
 * caller to save. Update, delete and link removal turn a concurrency conflict into a failed
 * IdentityResult; other save errors propagate.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AD.Models;
using EaInfoportT3.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.AD
{
    public class ActiveDirectoryStore : IActiveDirectoryStore, IDisposable, IQueryableActiveDirectoryStore
    {
        private bool _disposed;

        /// <summary>
        /// When false, SaveChanges does nothing, so added, updated and removed entities stay
        /// tracked until someone saves the context, and the concurrency catches below never fire.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;

        /// <summary>
        /// The context is required; a missing describer falls back to a default instance, which
        /// only supplies the concurrency-failure error.
        /// </summary>
        public ActiveDirectoryStore(InfoportDbContext infoportDbContext, ActiveDirectoryErrorDescriber describer = null)
        {
            InfoportDbContext = infoportDbContext ?? throw new ArgumentNullException(nameof(infoportDbContext));
            ErrorDescriber = describer ?? new ActiveDirectoryErrorDescriber();
        }

        public InfoportDbContext InfoportDbContext { get; private set; }

        public ActiveDirectoryErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// Each access asks the context for the set again; the public Rel property returns this
        /// same set typed as a query.
        /// </summary>
        private DbSet<IdentityDirectoryGroup> IdentityDirectoryGroups => InfoportDbContext.Set<IdentityDirectoryGroup>();

        /// <summary>
        /// Queries built on these properties run when enumerated and are tracked by the shared
        /// context.
        /// </summary>
        public virtual IQueryable<ActiveDirectory> ActiveDirectories
        {
            get
            {
                return InfoportDbContext.Set<ActiveDirectory>();
            }
        }

        public virtual IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups
        {
            get
            {
                return InfoportDbContext.Set<ActiveDirectoryGroup>();
            }
        }

        public virtual IQueryable<IdentityDirectoryGroup> ActiveDirectoryGroupsApplicationGroupsRel => IdentityDirectoryGroups;

        public virtual async Task<IdentityResult> UpdateActiveDirectoryAsync(ActiveDirectory activeDirectory, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            // Attach starts tracking a detached entity, and Update then marks it and all its
            // properties modified, so the save writes every column rather than only changed ones.
            InfoportDbContext.Attach(activeDirectory);
            InfoportDbContext.Update(activeDirectory);

            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                // A conflict becomes a failed result instead of an exception; any other save error
                // still throws.
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }

            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> CreateActiveDirectoryAsync(IActiveDirectory activeDirectory, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            // Add tracks the object as new under its runtime type; no catch surrounds the save, so
            // any save error reaches the caller.
            InfoportDbContext.Add(activeDirectory);
            await SaveChanges(cancellationToken);

            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> DeleteActiveDirectoryAsync(ActiveDirectory activeDirectory, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectory == null)
            {
                throw new ArgumentNullException(nameof(activeDirectory));
            }

            // Remove marks the entity deleted, tracking it first if it was detached; the row goes
            // only when a save actually runs.
            InfoportDbContext.Remove(activeDirectory);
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


        public virtual async Task<IdentityResult> CreateActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }

            // Same shape as CreateActiveDirectoryAsync: staged as new, saved if AutoSaveChanges is
            // on, save errors not caught.
            InfoportDbContext.Add(activeDirectoryGroup);
            await SaveChanges(cancellationToken);

            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> DeleteActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }

            // A concurrency conflict, such as the row already being gone, comes back as a failed
            // result.
            InfoportDbContext.Remove(activeDirectoryGroup);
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

        public virtual async Task<IdentityResult> AddIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Only the two Ids are copied into the new link row, so the group's Id must already be
            // assigned; adding a pair that already exists throws, on Add or on save, and is not
            // caught here.
            IdentityDirectoryGroups.Add(CreateIdentityDirectoryGroup(activeDirectoryGroup, group));
            await SaveChanges(cancellationToken);

            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (activeDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(activeDirectoryGroup));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Looks the link up by its two key values; when none exists the method returns null
            // rather than an IdentityResult, so callers must check for null before reading
            // Succeeded.
            var idg = await FindIdentityDirectoryGroupAsync(activeDirectoryGroup.Id, group.Id, cancellationToken);
            if (idg != null)
            {
                IdentityDirectoryGroups.Remove(idg);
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
            return null;
        }

        /// <summary>
        /// Removes a link row the caller already holds, such as one from
        /// GetActiveDirectorieLinqsInApplicationGroupAsync, without looking it up again.
        /// </summary>
        public virtual async Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(IdentityDirectoryGroup identityDirectoryGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (identityDirectoryGroup == null)
            {
                throw new ArgumentNullException(nameof(identityDirectoryGroup));
            }

            IdentityDirectoryGroups.Remove(identityDirectoryGroup);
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
        /// Overridable factory for link rows; Recursive is left at false.
        /// </summary>
        protected virtual IdentityDirectoryGroup CreateIdentityDirectoryGroup(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group)
        {
            return new IdentityDirectoryGroup { ActiveDirectoryGroupId = activeDirectoryGroup.Id, ApplicationGroupId = group.Id };
        }

        /// <summary>
        /// FindAsync takes key values in the order of the entity's composite key, here directory
        /// group id then application group id, and checks entities the context already tracks
        /// before querying the database.
        /// </summary>
        protected virtual Task<IdentityDirectoryGroup> FindIdentityDirectoryGroupAsync(int activeDirectoryGroupId, string groupId, CancellationToken cancellationToken)
        {
            return IdentityDirectoryGroups.FindAsync(new object[] { activeDirectoryGroupId, groupId }, cancellationToken).AsTask();
        }

        /// <summary>
        /// No order is applied, so if several rows share a name any one of them may come back; no
        /// match gives null.
        /// </summary>
        public virtual Task<ActiveDirectory> FindActiveDirectoryByNameAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return ActiveDirectories.FirstOrDefaultAsync(r => r.Name == name, cancellationToken);
        }

        /// <summary>
        /// A null id matches no row, so the result is then null.
        /// </summary>
        public virtual Task<ActiveDirectory> FindActiveDirectoryByIdAsync(int? id, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return ActiveDirectories.FirstOrDefaultAsync(r => r.Id == id, cancellationToken);
        }

        /// <summary>
        /// Unlike the lookup by id, the group's ActiveDirectory is not included, so that navigation
        /// stays null unless the context already tracks the directory.
        /// </summary>
        public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByNameAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return ActiveDirectoryGroups.FirstOrDefaultAsync(r => r.Name == name, cancellationToken);
        }

        public virtual Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByIdAsync(int? id, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Include loads the owning directory in the same query, so callers can read
            // group.ActiveDirectory directly.
            return ActiveDirectoryGroups.Include(ad => ad.ActiveDirectory).FirstOrDefaultAsync(r => r.Id == id, cancellationToken);
        }

        public virtual async Task<List<ActiveDirectoryGroup>> GetActiveDirectoryGroupsInADAsync(ActiveDirectory activeDirectory, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // A null directory yields an empty list here instead of an exception.
            if (activeDirectory == null)
            {
                return new List<ActiveDirectoryGroup>();
            }

            // The inner join keeps only groups whose ActiveDirectory is set, then filters on the
            // requested Id; for directory Id 3 and groups pointing at directories 3, 3 and 5, the
            // two groups of directory 3 come back. Only Id is read from the argument.
            var result = await ActiveDirectoryGroups.Join(ActiveDirectories, activeDirectoryGroup => activeDirectoryGroup.ActiveDirectory.Id, ad => ad.Id, (activeDirectoryGroup, ad) => new { activeDirectoryGroup, ad })
                .Where(c => c.ad.Id.Equals(activeDirectory.Id))
                .Select(c => c.activeDirectoryGroup).ToListAsync(cancellationToken);

            return result;
        }

        public virtual Task<List<IdentityDirectoryGroup>> GetActiveDirectorieLinqsInApplicationGroupAsync(ApplicationGroup applicationGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (applicationGroup == null)
            {
                throw new ArgumentNullException(nameof(applicationGroup));
            }

            // Returns the link rows themselves, not the directory groups, matched on the
            // application group's string Id.
            return IdentityDirectoryGroups.Where(idg => idg.ApplicationGroupId == applicationGroup.Id).ToListAsync(cancellationToken);
        }

        public virtual List<string> GetApplicationGroupIdsInADGroup(ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            // Runs synchronously with ToList and blocks the caller; the token is checked only
            // before the query, not during it.
            var result = IdentityDirectoryGroups.Where(idg => idg.ActiveDirectoryGroupId.Equals(activeDirectoryGroup.Id)).Select(id => id.ApplicationGroupId).ToList();

            return result;
        }

        /// <summary>
        /// Every write goes through here so that AutoSaveChanges is honoured in one place.
        /// </summary>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            if (AutoSaveChanges)
            {
                await InfoportDbContext.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Only sets the flag that ThrowIfDisposed checks; the context is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
        }

        /// <summary>
        /// Every public method except Dispose calls this; the queryable properties do not, so they
        /// still work after Dispose.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
