/*
 * Entity Framework store for discussions. Every read starts from the Discussions property, which
 * loads the creator, modifier and publication and leaves out rows marked IsDeleted. Writes go
 * through SaveChanges, which turns a concurrency conflict into a failed IdentityResult and lets
 * every other exception through. Deleting is an edit that sets IsDeleted. Dispose only sets a flag
 * that makes later calls throw; the context is not disposed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Discussions
{
    /// <summary>
    /// Discussions of envelopes in the portal database: a topic has no parent, its posts have the
    /// topic as parent. Deleting only marks the discussion as deleted.
    /// </summary>
    public class DiscussionStore : IDiscussionStore
    {
        private bool _disposed;

        public DiscussionStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            // A null context fails at once; without a describer a default one supplies the
            // concurrency error text.
            Context = context ?? throw new ArgumentNullException(nameof(context));
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        public InfoportDbContext Context { get; private set; }

        public PublicationErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// Shared base of every read. Because of the IsDeleted filter, a deleted topic is not found
        /// by id, and deleted posts are neither listed nor counted.
        /// </summary>
        private IQueryable<Discussion> Discussions => Context.Set<Discussion>()
            .Include(d => d.CreatedUser).Include(d => d.ModifiedUser).Include(d => d.Publication).Where(d => !d.IsDeleted);

        public Task<Discussion> GetDiscussionByIdAsync(int discussionId, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            return Discussions.FirstOrDefaultAsync(d => d.ID == discussionId, cancellationToken);
        }

        public Task<List<Discussion>> GetDiscussionsListAsync(Envelope envelope, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Topics only: rows with no parent, for one envelope, newest first.
            return Discussions.Where(d => d.PublicationID == envelope.ID && d.ParentID == null).OrderByDescending(d => d.CreatedDate).ToListAsync(cancellationToken);
        }

        public Task<List<Discussion>> GetDiscussionsPostListAsync(Discussion discussion, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Direct children only, oldest first; a row whose parent is itself a post is not
            // included.
            return Discussions.Where(d => d.ParentID == discussion.ID).OrderBy(d => d.CreatedDate).ToListAsync(cancellationToken);
        }

        public Task<int> GetNumberOfPostsAsync(Discussion discussion, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Uses the same filter as the post list, so the count equals the length of
            // GetDiscussionsPostListAsync for the same topic.
            return Discussions.CountAsync(d => d.ParentID == discussion.ID, cancellationToken);
        }

        public async Task<IdentityResult> DiscussionCreateAsync(Discussion discussion, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            Context.Add(discussion);
            return await SaveChanges(cancellationToken);
        }

        public async Task<IdentityResult> DiscussionEditAsync(Discussion discussion, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // An entity this context already tracks has its changes found on save. A detached one
            // is attached with Update, which marks all of its properties as modified.
            if (Context.Entry(discussion).State == EntityState.Detached) Context.Update(discussion);
            return await SaveChanges(cancellationToken);
        }

        public async Task<IdentityResult> DiscussionDeleteAsync(Discussion discussion, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // The row stays in the table; the flag only makes the Discussions filter hide it from
            // every later read.
            discussion.IsDeleted = true;
            return await DiscussionEditAsync(discussion, cancellationToken);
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
                // reaches the caller as an exception.
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        public void Dispose() => _disposed = true;

        private void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
