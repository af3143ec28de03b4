using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Publication;
using EaInfoportT3.Data;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Persistence store for publication change logs.
    /// </summary>
    public class PublicationChangeLogStore : IPublicationChangeLogStore, IDisposable
    {
        /// <summary>
        /// Set only by Dispose; every guarded call after that throws. The context is not disposed
        /// by this store.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// When false, CreateAsync only adds the entry to the context and reports success without
        /// writing it.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;

        public PublicationChangeLogStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));

            // A default describer is created when none is injected, so ErrorDescriber is non-null
            // after construction unless it is reassigned.
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        /// <summary>
        /// Gets the database context for this store.
        /// </summary>
        public InfoportDbContext Context { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="PublicationErrorDescriber"/> for any error that occurred with the current operation.
        /// </summary>
        public PublicationErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// Gets the <see cref="DbSet{TEntity}"/> of publicationChangeLogs.
        /// </summary>
        /// <value>
        /// Th <see cref="DbSet{TEntity}"/>.
        /// </value>
        private DbSet<PublicationChangeLog> ChangeLogs => Context.Set<PublicationChangeLog>();



        /// <summary>
        /// Return list of changes for single envelope
        /// </summary>
        /// <param name="envelope">Envelope</param>
        public virtual async Task<IList<PublicationChangeLog>> GetPublicationChangeLogsForEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken, bool IsDeleted = false)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            if (envelope == null)
            {
                throw new ArgumentNullException(nameof(envelope));
            }

            // The filter uses the key of the given envelope, so the instance need not be tracked
            // or fully loaded. An unknown ID yields an empty list.
            var query1 = ChangeLogs.Where(l => l.EnvelopeId.Equals(envelope.ID))
                                    .Include(p => p.Envelope)
                                    .Include(e => e.Envelope.Section)
                                    .Include(u => u.ChangeUser)
                                    .Include(s => s.ChangeType)
                                    .Include(ps => ps.Envelope.Status)
                                    .Include(pa => pa.Envelope.Artifact);


            return await query1.ToListAsync(cancellationToken);
        }



        /// <summary>
        /// CREATE 
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual async Task<IdentityResult> CreateAsync(PublicationChangeLog publicationChangeLog, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            if (publicationChangeLog == null)
            {
                throw new ArgumentNullException(nameof(publicationChangeLog));
            }

            // Add also marks the untracked entities reachable from the log entry, such as its
            // Envelope or ChangeUser, as new rows. Callers usually pass tracked entities or only
            // set the foreign keys.
            Context.Add(publicationChangeLog);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // Only concurrency conflicts become a failed result, and it carries no error
                // entries. Other update errors are thrown to the caller.
                return IdentityResult.Failed();
#pragma warning restore CS0618 // Type or member is obsolete
            }

            return IdentityResult.Success;
        }




        /// <summary>
        /// Saves the current store.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
        /// <returns>A <see cref="Task"/> that represents the asynchronous operation.</returns>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            if (AutoSaveChanges) await Context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Dispose the store
        /// </summary>
        public void Dispose() => _disposed = true;

        /// <summary>
        /// Throws if this class has been disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
