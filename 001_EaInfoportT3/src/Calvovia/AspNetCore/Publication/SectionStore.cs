/*
 * Keeps Section rows in the Infoport database through one context. Each public method first
 * honours the cancellation token and refuses to run once Dispose has been called. Every write ends
 * in SaveChanges, which turns a concurrency conflict into a failed IdentityResult. Delete and
 * restore only flip IsDeleted and go through UpdateAsync, so no section row is removed here.
 * Lookups by id, root and default read skip deleted sections; the child listing can include them
 * on request, and the parent lookup does not filter them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Publication;
using EaInfoportT3.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Persistence store for sections. Deleting only marks a section as deleted, so its history
    /// stays and RestoreAsync can bring it back.
    /// </summary>
    public class SectionStore : ISectionStore
    {
        /// <summary>
        /// Set by Dispose and checked by ThrowIfDisposed at the start of each store operation.
        /// </summary>
        private bool _disposed;

        public SectionStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
            // A null describer is replaced by a default one, so SaveChanges has something to build
            // its concurrency error from.
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        public InfoportDbContext Context { get; private set; }

        public PublicationErrorDescriber ErrorDescriber { get; set; }

        private DbSet<Section> Sections => Context.Set<Section>();

        public virtual async Task<IdentityResult> CreateAsync(Section section, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null) throw new ArgumentNullException(nameof(section));
            // A creation date set by the caller is kept; only the unset default value gets the
            // local current time.
            if (section.CreationDate == default) section.CreationDate = DateTime.Now;
            Context.Add(section);
            return await SaveChanges(cancellationToken);
        }

        public virtual Task<IdentityResult> RestoreAsync(Section section, CancellationToken cancellationToken) => SetDeleted(section, false, cancellationToken);

        public virtual Task<IdentityResult> DeleteAsync(Section section, CancellationToken cancellationToken) => SetDeleted(section, true, cancellationToken);

        public virtual async Task<IdentityResult> UpdateAsync(Section section, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null) throw new ArgumentNullException(nameof(section));
            // A section this context already tracks is saved with its tracked changes only. A
            // detached one is attached with Update, which marks all its columns as modified.
            if (Context.Entry(section).State == EntityState.Detached) Context.Update(section);
            return await SaveChanges(cancellationToken);
        }

        public virtual Task<Section> FindByIdAsync(int sectionId, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return Sections.FirstOrDefaultAsync(s => s.ID == sectionId && !s.IsDeleted, cancellationToken);
        }

        public virtual Task<Section> FindRootAsync(int repoId, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // If a repository has several undeleted top-level sections, the one with the lowest ID
            // counts as the root; the result is null when there are none.
            return Sections.Where(s => s.RepositoryId == repoId && s.ParentId == null && !s.IsDeleted).OrderBy(s => s.ID).FirstOrDefaultAsync(cancellationToken);
        }

        public virtual async Task<IList<Section>> GetChildSectionsAsync(Section parent, CancellationToken cancellationToken, bool IsDeleted = false)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            // With IsDeleted true the filter keeps deleted children as well. Children are ordered
            // by Position, with ID breaking ties: positions 2, 1, 1 on IDs 5, 9, 7 come out as 7,
            // 9, 5.
            return await Sections.Where(s => s.ParentId == parent.ID && (IsDeleted || !s.IsDeleted))
                .OrderBy(s => s.Position).ThenBy(s => s.ID).ToListAsync(cancellationToken);
        }

        public virtual Task<Section> GetParentAsync(Section section, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null) throw new ArgumentNullException(nameof(section));
            // Deleted parents are returned too. A top-level section has no ParentId, so no row
            // matches and the result is null.
            return Sections.FirstOrDefaultAsync(s => s.ID == section.ParentId, cancellationToken);
        }

        public virtual async Task<IList<Section>> GetSectionsWithDefaultInRepository(int repoId, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            return await Sections.Where(s => s.RepositoryId == repoId && !s.IsDeleted && s.DefaultReadAllowed == true).ToListAsync(cancellationToken);
        }

        private async Task<IdentityResult> SetDeleted(Section section, bool deleted, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null) throw new ArgumentNullException(nameof(section));
            // The flag is set on the instance before saving, so the section in memory keeps the
            // new value even when the save fails.
            section.IsDeleted = deleted;
            return await UpdateAsync(section, cancellationToken);
        }

        private async Task<IdentityResult> SaveChanges(CancellationToken cancellationToken)
        {
            try
            {
                await Context.SaveChangesAsync(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                // Only a concurrency conflict becomes a failed result; any other save error
                // propagates to the caller.
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Only marks the store; the context is left as it is, and later store calls then throw
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose() => _disposed = true;

        private void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
