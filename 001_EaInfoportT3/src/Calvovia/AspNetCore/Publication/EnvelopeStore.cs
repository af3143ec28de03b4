/*
 * Reads and writes publication envelopes and their artifacts through the Entity Framework context
 * it is given. Envelope reads run through one query that also loads section, artifact, status and
 * both users. The section listings share one helper that hides deleted rows unless asked to show
 * them and sorts by position. Every write ends in one save that turns a concurrency conflict into
 * a failed IdentityResult. Delete and restore only flip IsDeleted and then go through UpdateAsync,
 * and once Dispose has run the guarded calls throw.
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
    /// Persistence store for envelopes (publications) and their artifacts. Deleting only marks an
    /// envelope as deleted, so its change log stays.
    /// </summary>
    public class EnvelopeStore : IEnvelopeStore
    {
        /// <summary>
        /// Set by Dispose and checked by ThrowIfDisposed at the start of the guarded calls.
        /// </summary>
        private bool _disposed;

        public EnvelopeStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
            // Without a describer, a default one supplies the concurrency error text.
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        public InfoportDbContext Context { get; private set; }

        public PublicationErrorDescriber ErrorDescriber { get; set; }

        private DbSet<Artifact> Artifacts => Context.Set<Artifact>();

        /// <summary>
        /// Envelopes with the navigation the views read: section, artifact, status and users.
        /// </summary>
        private IQueryable<Envelope> Envelopes => Context.Set<Envelope>()
            .Include(e => e.Section).Include(e => e.Artifact).Include(e => e.Status)
            .Include(e => e.RequestorUser).Include(e => e.ApproverUser);

        /// <summary>
        /// Passes a filter that accepts every status, so in-approval, approved, denied and
        /// historized envelopes are all listed.
        /// </summary>
        public virtual Task<IList<Envelope>> GetEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default) =>
            InSection(section, IsDeleted, e => true, cancellationToken);

        /// <summary>
        /// Every envelope that is not historized: in approval, approved or denied.
        /// </summary>
        public virtual Task<IList<Envelope>> GetActiveEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default) =>
            InSection(section, IsDeleted, e => e.StatusID != (int)EnvelopeStatusEnum.Historized, cancellationToken);

        /// <summary>
        /// Historized envelopes only, which is the exact complement of GetActiveEnvelopesAsync
        /// within the same section.
        /// </summary>
        public virtual Task<IList<Envelope>> GetInactiveEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default) =>
            InSection(section, IsDeleted, e => e.StatusID == (int)EnvelopeStatusEnum.Historized, cancellationToken);

        public virtual Task<Envelope> FindByIdAsync(int envelopeId, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Deleted envelopes are never found here. To restore one, the caller needs the
            // envelope from a listing called with IsDeleted set to true. Gives null when there is
            // no match.
            return Envelopes.FirstOrDefaultAsync(e => e.ID == envelopeId && !e.IsDeleted, cancellationToken);
        }

        public virtual async Task<IdentityResult> UpdateAsync(Envelope envelope, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));
            // A tracked entity is picked up by the change tracker at save time. A detached one is
            // attached through Update, which marks all of its properties as modified so the whole
            // row is written.
            if (Context.Entry(envelope).State == EntityState.Detached) Context.Update(envelope);
            return await SaveChanges(cancellationToken);
        }

        public virtual async Task<IdentityResult> CreateAsync(Envelope envelope, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));
            // Add leaves the key for the database to generate; after the save the envelope carries
            // its new ID, which later change-log rows rely on.
            Context.Add(envelope);
            return await SaveChanges(cancellationToken);
        }

        public virtual Task<IdentityResult> DeleteAsync(Envelope envelope, CancellationToken cancellationToken) => SetDeleted(envelope, true, cancellationToken);

        public virtual Task<IdentityResult> RestoreAsync(Envelope envelope, CancellationToken cancellationToken) => SetDeleted(envelope, false, cancellationToken);

        public virtual Task<Artifact> FindArtifactByEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));
            // Null when no artifact has the envelope's ArtifactID.
            return Artifacts.FirstOrDefaultAsync(a => a.ID == envelope.ArtifactID, cancellationToken);
        }

        public virtual Task<List<Artifact>> GetAnotherVersionsByArtifactAsync(Artifact artifact, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (artifact == null) throw new ArgumentNullException(nameof(artifact));
            // Same GUID but another row, oldest ID first. With artifacts 4, 9 and 12 sharing a
            // GUID, passing 9 gives [4, 12], and a single version gives an empty list.
            return Artifacts.Where(a => a.Guid == artifact.Guid && a.ID != artifact.ID).OrderBy(a => a.ID).ToListAsync(cancellationToken);
        }

        public virtual Task<Envelope> FindEnvelopeByArtifactAsync(Artifact artifact, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (artifact == null) throw new ArgumentNullException(nameof(artifact));
            // The first non-deleted envelope that points to this artifact, or null.
            return Envelopes.FirstOrDefaultAsync(e => e.ArtifactID == artifact.ID && !e.IsDeleted, cancellationToken);
        }

        public virtual Task<List<Artifact>> GetAllVersionsByDiagramGuidAsync(string guid, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Every stored artifact with the GUID, including those whose envelopes are deleted.
            // The manager counts this list to number the next version.
            return Artifacts.Where(a => a.Guid == guid).OrderBy(a => a.ID).ToListAsync(cancellationToken);
        }

        private async Task<IList<Envelope>> InSection(Section section, bool isDeleted, System.Linq.Expressions.Expression<Func<Envelope, bool>> filter, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null) throw new ArgumentNullException(nameof(section));
            // When isDeleted is true, deleted envelopes are shown along with the others, not
            // instead of them. Ties in Position fall back to ID, so envelopes with positions 2, 1
            // and 1 and IDs 8, 5 and 3 come out as 3, 5, 8.
            return await Envelopes.Where(e => e.SectionID == section.ID && (isDeleted || !e.IsDeleted)).Where(filter)
                .OrderBy(e => e.Position).ThenBy(e => e.ID).ToListAsync(cancellationToken);
        }

        private async Task<IdentityResult> SetDeleted(Envelope envelope, bool deleted, CancellationToken cancellationToken)
        {
            // Checks only for null here; the cancellation and disposal checks happen in
            // UpdateAsync.
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));
            envelope.IsDeleted = deleted;
            return await UpdateAsync(envelope, cancellationToken);
        }

        private async Task<IdentityResult> SaveChanges(CancellationToken cancellationToken)
        {
            try
            {
                // Only a concurrency conflict becomes a failed result; any other exception reaches
                // the caller.
                await Context.SaveChangesAsync(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// The context is left as it is; only later calls on this store are refused.
        /// </summary>
        public void Dispose() => _disposed = true;

        private void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
