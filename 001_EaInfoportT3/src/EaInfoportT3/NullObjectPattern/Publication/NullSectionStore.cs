/*
 * Section store in which only creation works. CreateAsync adds the section to the injected
 * InfoportDbContext and saves at once, turning a concurrency conflict into a failed
 * IdentityResult. Every other store member throws NotImplementedException. Disposal only sets a
 * flag that CreateAsync checks; the context itself is left open for its owner to dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Data;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.NullObjectPattern.Publication
{
    public sealed class NullSectionStore : ISectionStore, IDisposable
    {
        private InfoportDbContext Context { get; set; }
        private PublicationErrorDescriber ErrorDescriber { get; set; }
        /// <summary>
        /// Starts true, and with a private setter nothing in the class changes it, so SaveChanges
        /// always reaches SaveChangesAsync.
        /// </summary>
        private bool AutoSaveChanges { get; set; } = true;
        private bool _disposed;

        /// <summary>
        /// A null context is rejected immediately. A missing describer is replaced by a new default
        /// one, so ErrorDescriber is never null.
        /// </summary>
        public NullSectionStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        public async Task<IdentityResult> CreateAsync(Section section, CancellationToken cancellationToken)
        {
            // Cancellation is checked first, then disposal, then the argument. A cancelled token
            // therefore throws OperationCanceledException even when section is null.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            // Only DbUpdateConcurrencyException is caught below. Any other save error propagates
            // to the caller, and the section stays added to the shared context.
            Context.Add(section);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency conflict comes back as a failed result carrying the describer's
                // error, not as an exception.
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        public Task<IdentityResult> DeleteAsync(Section section, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        public Task<Section> FindByIdAsync(int sectionId, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        public Task<Section> FindRootAsync(int repoId, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }
        
        public Task<IList<Section>> GetChildSectionsAsync(Section parent, CancellationToken cancellationToken, bool IsDeleted = false)
        {
            throw new NotImplementedException();
        }

        public Task<Section> GetParentAsync(Section section, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        public Task<IList<Section>> GetSectionsWithDefaultInRepository(int repoId, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public Task<IdentityResult> RestoreAsync(Section section, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        public Task<IdentityResult> UpdateAsync(Section section, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves only when AutoSaveChanges is set. Otherwise the added entity would wait for
        /// someone else to save the context.
        /// </summary>
        private async Task SaveChanges(CancellationToken cancellationToken)
        {
            if (AutoSaveChanges)
            {
                await Context.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Does not dispose Context. After this call CreateAsync throws ObjectDisposedException,
        /// while the other members still throw NotImplementedException. Calling it again has no
        /// further effect.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
