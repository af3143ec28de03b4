/*
 * Reads and writes repository records through an EF Core DbContext it is given. It answers which
 * repositories a user is assigned to by looking for that user's rows in the user-role set whose
 * RepoId names the repository. Writes stage a change on the context and then go through SaveAsync,
 * which turns a concurrency conflict into a failed IdentityResult and lets other database errors
 * throw. Several lookups take an IsDeleted argument and keep only the rows whose flag equals it.
 * Methods call ThrowIfDisposed before their work, and Dispose only sets the flag that check reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// EF Core store of repositories (Repositories); a user is assigned to a repository by holding
    /// a role in it (AspNetUserRoles.RepoId).
    /// </summary>
    public class RepositoryStore<TRepo, TUser, TGroup, TContext> : IQueryableRepositoryStore<TRepo, TUser, TGroup>
        where TRepo : Repository
        where TUser : ApplicationUser
        where TGroup : ApplicationGroup
        where TContext : DbContext
    {
        /// <summary>
        /// Set by Dispose; once true, every method that calls ThrowIfDisposed throws
        /// ObjectDisposedException.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The context is required; when no describer is given, a new RepositoryErrorDescriber
        /// supplies the error texts.
        /// </summary>
        public RepositoryStore(TContext context, RepositoryErrorDescriber describer = null)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
            ErrorDescriber = describer ?? new RepositoryErrorDescriber();
        }

        public TContext Context { get; }

        public RepositoryErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// A live query over the context's set, so LINQ on it is translated to SQL; it has no
        /// IsDeleted or Kind filter of its own.
        /// </summary>
        public virtual IQueryable<TRepo> Repositories => Context.Set<TRepo>();

        /// <summary>
        /// Used only inside queries as join and subquery sources.
        /// </summary>
        private DbSet<ApplicationUserRole> UserRoles => Context.Set<ApplicationUserRole>();
        private DbSet<ApplicationRole> Roles => Context.Set<ApplicationRole>();

        /// <summary>
        /// Only DbUpdateConcurrencyException becomes a failed result; any other exception from
        /// SaveChangesAsync reaches the caller.
        /// </summary>
        private async Task<IdentityResult> SaveAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Context.SaveChangesAsync(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }

        public virtual Task<IdentityResult> CreateAsync(TRepo repo, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            // Add marks the repository as Added; nothing reaches the database until SaveAsync
            // runs.
            Context.Add(repo);
            return SaveAsync(cancellationToken);
        }

        public virtual Task<IdentityResult> UpdateAsync(TRepo repo, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            // Attach starts tracking a detached instance; if the context already tracks a
            // different instance with the same Id, EF throws here.
            Context.Attach(repo);
            // The stamp is replaced before Update, which marks every property Modified, so the new
            // stamp is written along with all other columns.
            repo.ConcurrencyStamp = Guid.NewGuid().ToString();
            Context.Update(repo);
            return SaveAsync(cancellationToken);
        }

        /// <summary>
        /// Soft delete: the repository is flagged and stays in the table.
        /// </summary>
        public virtual Task<IdentityResult> DeleteAsync(TRepo repo, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            // The flag is saved only if this context tracks repo, as it does for an instance
            // returned by FindByIdAsync or FindByNameAsync on this store.
            repo.IsDeleted = true;
            return SaveAsync(cancellationToken);
        }

        public virtual ValueTask<TRepo> FindByIdAsync(int repoId, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Returns null when no row has this id; deleted repositories are returned too.
            return Context.Set<TRepo>().FindAsync(new object[] { repoId }, cancellationToken);
        }

        public virtual Task<TRepo> FindByNameAsync(string repoName, bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Matching either column lets a caller pass the plain or the normalized name, e.g. an
            // exact Name match is found even when NormalizedName holds another form.
            return Repositories.FirstOrDefaultAsync(r => (r.NormalizedName == repoName || r.Name == repoName) && r.IsDeleted == IsDeleted, cancellationToken);
        }

        public virtual Task SetNormalizedRepositoryNameAsync(TRepo repo, string normalizedName, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            // Only the in-memory value changes; it reaches the database with the next CreateAsync
            // or UpdateAsync.
            repo.NormalizedName = normalizedName;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetRepositoryNameAsync(TRepo repo, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            return Task.FromResult(repo.Name);
        }

        public virtual Task<int> GetRepositoryIdAsync(TRepo repo, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(repo);
            return Task.FromResult(repo.Id);
        }

        public virtual async Task<TRepo> GetRepoByGroupAsync(TGroup group, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(group);
            // Returns null when the group's RepositoryId names no repository.
            return await FindByIdAsync(group.RepositoryId, cancellationToken);
        }

        public virtual async Task<IList<TRepo>> GetReposWhereUserHasRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(user);
            var userId = user.Id;
            // A role row counts only when its RoleId names a role with this normalized name and
            // its RepoId names a repository; Distinct returns each repository once even if several
            // rows lead to it.
            return await (from userRole in UserRoles
                          join role in Roles on userRole.RoleId equals role.Id
                          join repo in Repositories on userRole.RepoId equals repo.Id
                          where userRole.UserId == userId && role.NormalizedName == normalizedRoleName
                          select repo).Distinct().ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<TRepo>> GetAssignedReposInUser(TUser user, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(user);
            var userId = user.Id;
            // The Any subquery yields each repository at most once however many roles the user
            // holds in it; deleted repositories are not filtered out.
            return await (from repo in Repositories
                          where UserRoles.Any(ur => ur.UserId == userId && ur.RepoId == repo.Id)
                          select repo).ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<TRepo>> GetAssignedReposInUserWithoutPortal(TUser user, CancellationToken cancellationToken = default)
        {
            // The Kind filter runs in memory on the loaded list, e.g. assigned repositories of
            // Kind 1 and 2 leave only those of Kind 2.
            return (await GetAssignedReposInUser(user, cancellationToken)).Where(r => r.Kind != RepositoryDBType.PortalDB).ToList();
        }

        /// <summary>
        /// The model repositories, without the portal's own.
        /// </summary>
        public virtual async Task<IList<TRepo>> GetReposAsync(bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // IsDeleted false returns the live model repositories; the portal's own (Kind 1) is
            // left out either way.
            return await Repositories.Where(r => r.IsDeleted == IsDeleted && r.Kind != RepositoryDBType.PortalDB).ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<TRepo>> GetAllReposAsync(bool IsDeleted, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Unlike GetReposAsync, this keeps the portal's own repository.
            return await Repositories.Where(r => r.IsDeleted == IsDeleted).ToListAsync(cancellationToken);
        }

        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                // The message names the runtime type of the store, which may be a subclass.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        public void Dispose()
        {
            // The context passed to the constructor is not disposed here.
            _disposed = true;
        }
    }
}
