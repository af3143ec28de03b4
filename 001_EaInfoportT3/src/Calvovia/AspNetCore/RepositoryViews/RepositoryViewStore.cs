/*
 * Stores repository views and their artefacts through one Entity Framework Core context. Create,
 * update and delete report their outcome as an IdentityResult, and the queries find views by
 * repository and owner. A view with no user is a shared view, while a view with a user belongs to
 * that user. Writes first stage the change in the context and then call SaveChanges, which only
 * saves while AutoSaveChanges is true. Dispose just sets a flag that makes most later calls throw;
 * the context itself stays open.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using EaInfoportT3.Models.RepoView;

namespace Calvovia.AspNetCore.RepositoryViews
{
    /// <summary>
    /// Persistence store for repository views and their artefacts.
    /// </summary>
    public class RepositoryViewStore : IRepositoryViewStore, IRepositoryViewArtefactStore, IDisposable
    {
        /// <summary>
        /// Set by Dispose and checked by ThrowIfDisposed; the three existence checks below never
        /// read it.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// When false, SaveChanges does nothing, so create, update and delete only stage changes
        /// and return Success; the caller must then save the context before anything reaches the
        /// database.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;


        public RepositoryViewStore(InfoportDbContext context)
        {
            // A null context is rejected here, so every other member can use InfoportDbContext
            // without checking it.
            InfoportDbContext = context ?? throw new ArgumentNullException(nameof(context));
        }

   
        public InfoportDbContext InfoportDbContext { get; private set; }

        public virtual DbSet<RepositoryView> RepositoryViews => InfoportDbContext.Set<RepositoryView>();

        public virtual DbSet<RepositoryViewArtefact> RepositoryViewArtefacts => InfoportDbContext.Set<RepositoryViewArtefact>();




        public ValueTask<RepositoryView?> FindByIdAsync(int viewID, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            // FindAsync checks entities the context already tracks before it queries by primary
            // key, and it yields null when no view has this ID.
            return RepositoryViews.FindAsync(new object[] { viewID }, cancellationToken);
        }



        public async Task<IdentityResult> CreateAsync(RepositoryView view, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (view == null) throw new ArgumentNullException(nameof(view));

            InfoportDbContext.Add(view);
            try
            {
                // Only a concurrency failure is turned into a failed result; any other exception
                // thrown while saving goes back to the caller, and the added view stays tracked.
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // The result is Failed with no errors listed, so callers can't tell why it failed.
                return IdentityResult.Failed();
#pragma warning restore CS0618 // Type or member is obsolete
            }

            return IdentityResult.Success;
        }


        public async Task<IdentityResult> DeleteAsync(RepositoryView view, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (view == null) throw new ArgumentNullException(nameof(view));

            InfoportDbContext.Remove(view);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                // The inner exception's message is preferred because it usually holds the database
                // detail; the same text becomes both Code and Description.
                var message = ex.InnerException?.Message ?? ex.Message;
                return IdentityResult.Failed(new IdentityError { Description = message, Code = message });
            }

            return IdentityResult.Success;
        }

        public async Task<IdentityResult> UpdateAsync(RepositoryView view, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (view == null) throw new ArgumentNullException(nameof(view));

            // Update marks the whole entity as Modified, so all of its columns are written, not
            // just the ones that changed.
            InfoportDbContext.Attach(view);
            InfoportDbContext.Update(view);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                var message = ex.InnerException?.Message ?? ex.Message;
                return IdentityResult.Failed(new IdentityError { Description = message, Code = message });
            }

            return IdentityResult.Success;
        }



        /// <summary>
        /// Return all the Views for the specified RepositoryID  - 
        /// for specified user, second method returns the user's own views
        /// </summary>
        public async Task<IList<RepositoryView>> GetRepositoryViewsAsync(int repo, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            // Only shared views qualify, meaning views with no owning user; the repository is
            // matched through the view's Repository navigation.
            var query = RepositoryViews.Where(v => v.Repository.Id == repo && v.User == null);
            var rol = await query.ToListAsync(cancellationToken);

            return rol;
        }

        public async Task<IList<RepositoryView>> GetRepositoryViewsAsync(int repo, ApplicationUser user,
  CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // A null user is rejected because the comparison below would otherwise match shared
            // views instead of the user's own.
            if (user is null) throw new ArgumentNullException(nameof(user));


            // Returns only the views that this user owns in the repository; shared views are not
            // included.
            var query = RepositoryViews.Where(v => v.Repository.Id == repo && v.User == user);
            var rol = await query.ToListAsync(cancellationToken);

            return rol;
        }




        /// <summary>
        /// Same methods for Artefacts
        /// </summary>
        public async Task<IdentityResult> CreateAsync(RepositoryViewArtefact artefact,
             CancellationToken cancellationToken = default)
        {
            // Works the same way as the view overload above, including the empty failure on a
            // concurrency exception.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (artefact == null) throw new ArgumentNullException(nameof(artefact));

            InfoportDbContext.Add(artefact);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                return IdentityResult.Failed();
#pragma warning restore CS0618 // Type or member is obsolete
            }

            return IdentityResult.Success;
        }


        public async Task<IdentityResult> DeleteAsync(RepositoryViewArtefact artefact,
             CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (artefact == null) throw new ArgumentNullException(nameof(artefact));

            InfoportDbContext.Remove(artefact);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                var message = ex.InnerException?.Message ?? ex.Message;
                return IdentityResult.Failed(new IdentityError { Description = message, Code = message });
            }

            return IdentityResult.Success;
        }

        public async Task<bool> IsNormalViewExistAsync(int repo, String guid, CancellationToken cancellationToken = default)
        {
            // Several artefacts in different views or repositories can share one guid, so each
            // one's view is checked in turn. For example, if the guid sits in view 4, owned by a
            // user, and in view 9, shared in repo, view 4 fails the test and view 9 returns true.
            var viewListUnderRepoWithArtefactID = await RepositoryViewArtefacts.Where(x => x.Guid.Equals(guid)).ToListAsync(cancellationToken);
            if (viewListUnderRepoWithArtefactID.Count == 0) return false;

            RepositoryView normalView = null;
            foreach (var artefact in viewListUnderRepoWithArtefactID)
            {
                // Each artefact costs one database query, and the loop stops at the first match.
                normalView = await RepositoryViews.SingleOrDefaultAsync(v => v.ID == artefact.RepositoryViewId && v.UserId == null && v.RepositoryId == repo, cancellationToken);
                if (normalView is not null) return true;
            }

            return false;
        }
        public async Task<bool> IsUserViewExistAsync(int repo, ApplicationUser user, String guid, CancellationToken cancellationToken = default)
        {
            // Works like IsNormalViewExistAsync, but a view only counts when its UserId matches
            // the given user.
            var viewListUnderRepoWithArtefactID = await RepositoryViewArtefacts.Where(x => x.Guid.Equals(guid)).ToListAsync(cancellationToken);
            if (viewListUnderRepoWithArtefactID.Count == 0) return false;

            RepositoryView userView = null;
            foreach (var artefact in viewListUnderRepoWithArtefactID)
            {
                userView = await RepositoryViews.SingleOrDefaultAsync(v => v.ID == artefact.RepositoryViewId && v.UserId == user.Id && v.RepositoryId == repo, cancellationToken);
                if (userView is not null) return true;
            }

            return false;
        }

        public async Task<bool> IsNormalViewAsync(int repo, ApplicationUser user, int viewId, CancellationToken cancellationToken = default)
        {

            // Returns true only when the view with this ID is in repo and its UserId matches the
            // given user.
            RepositoryView normalView = await RepositoryViews.SingleOrDefaultAsync(v => v.ID == viewId && v.UserId == user.Id && v.RepositoryId == repo, cancellationToken);
            if (normalView is not null) return true;


            return false;
        }


        /// <summary>
        /// Saves the current store.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
        /// <returns>A <see cref="Task"/> that represents the asynchronous operation.</returns>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            // Saves every change the shared context has pending, not only those made through this
            // store.
            if (AutoSaveChanges) await InfoportDbContext.SaveChangesAsync(cancellationToken);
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
            // GetType().Name is used so that a subclass reports its own type name in the
            // exception.
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
