using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Extensions.Identity.Core;
using Calvovia.AspNetCore.Identity;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;

namespace Calvovia.Synchronize
{
    public class SyncManager: IDisposable
    {
        /// <summary>
        /// The <see cref="ILogger"/> used to log messages from the manager.
        /// </summary>
        private readonly ILogger<SyncManager> Logger;
        private bool _disposed;

        public SyncManager(EnterpriseArchitectCacheFactoryRepositories enterpriseArchitectCacheFactoryRepositories, 
            IUserStore<ApplicationUser> userStore, ILogger<SyncManager> logger, ILookupNormalizer keyNormalizer)
        {
            EnterpriseArchitectCacheFactoryRepositories = enterpriseArchitectCacheFactoryRepositories ?? throw new ArgumentNullException(nameof(enterpriseArchitectCacheFactoryRepositories));
            UserStore = userStore;
            KeyNormalizer = keyNormalizer;
            Logger = logger;
        }

        protected internal EnterpriseArchitectCacheFactoryRepositories EnterpriseArchitectCacheFactoryRepositories { get; set; }

        /// <summary>
        /// The storage that will be used when loading and saving user
        /// information.
        /// </summary>
        protected IUserStore<ApplicationUser> UserStore { get; private set; }

        /// <summary>
        /// Gets the cancellation token associated with the current request.
        /// </summary>
        /// <value>
        /// The <see cref="CancellationToken"/> associated with the current request.
        /// </value>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        /// <summary>
        /// Gets the <see cref="ILookupNormalizer"/> used to normalize things like user and role
        /// names.
        /// </summary>
        /// <value>
        /// The <see cref="ILookupNormalizer"/> used to normalize things like user and role names.
        /// </value>
        public ILookupNormalizer KeyNormalizer { get; set; }        

        /// <summary>
        /// Links portal users of a repository to the modelling tool's security users by setting the
        /// tool's user id on the user's repository role row. Users without a match, or without the
        /// Repository role, are logged and skipped.
        /// </summary>
        public virtual async Task SynchronizeSparxUsers(Calvovia.AspNetCore.Identity.Repository repo)
        {
            ThrowIfDisposed();
            if (repo == null)
            {
                throw new ArgumentNullException(nameof(repo));
            }

            Logger.LogDebug("Start SynchronizeSparxUsers For Repository {repoId}", repo.Id);
            // Throws NotSupportedException if the configured user store does not implement the
            // repository role interface.
            var userStore = GetApplicationUserRoleRepoStore();
            var users = await userStore.GetUsersInRepoAsync(repo, false, CancellationToken);
            Logger.LogTrace("InfoportUsers: {count}", users.Count);

            var repository = EnterpriseArchitectCacheFactoryRepositories.Resolve(repo.Id);
            var sparxUsers = await repository.LoadSecUserListAsync(repo.Id, true, CancellationToken);
            Logger.LogTrace("SparxUsers: {count}", sparxUsers.Count);

            // Distinct is applied because the store may return the same user more than once, for
            // example once per role. Without it a user could be processed twice.
            foreach (var user in users.Distinct())
            {
                // Matching falls back in a fixed order: first the exact user name, then the email
                // address, then the user name with any domain prefix removed. The comparisons are
                // ordinal and case-sensitive.
                var sparxUser = sparxUsers.FirstOrDefault(su => su.UserLogin == user.UserName);
                if (sparxUser == null)
                {
                    sparxUser = sparxUsers.FirstOrDefault(su => su.UserLogin == user.Email);
                }

                if (sparxUser == null)
                {
                    // Split always returns at least one element, so Last never fails here. For
                    // example, "CORP\jdoe" gives "jdoe", and a name with no backslash gives the
                    // whole name back.
                    var withoutDomen = user.UserName.Split('\\').Last() ?? "";
                    sparxUser = sparxUsers.FirstOrDefault(su => su.UserLogin == withoutDomen);
                }

                if (sparxUser != null)
                {

                    Logger.LogTrace("SparxUser Found ID: {UserId} UserLogin: {UserLogin} for InfoportUser ID: {userId} UserName: {UserName}", sparxUser.UserId, sparxUser.UserLogin, user.Id, user.UserName);
                    // The role name is passed in normalized form because the store compares
                    // against normalized role names. If no normalizer is set, the raw name is
                    // used.
                    var role = NormalizeKey("Repository");
                    var storeIsInRole = await userStore.IsInRoleRepoAsync(user, repo, role, CancellationToken);
                    if (storeIsInRole)
                    {
                        Logger.LogTrace("Joining SparxUser: {UserId} into repo: {repoId} as InfoportUser: {userId}", sparxUser.UserId, repo.Id, user.Id);
                        // The tool's user id is attached only when the user already holds the
                        // Repository role in this repository.
                        await GetApplicationSparxUserStore().AddToSparxIdToTableUserRoleRepo(user, repo, role, sparxUser.UserId, CancellationToken);
                    }
                    else
                    {
                        Logger.LogTrace("InfoportUser: {UserName} is not in {repoId} Repository role", user.UserName, repo.Id);
                    }
                    
                }
                else
                {
                    Logger.LogTrace("SparxUser is null for InfoportUser: {UserName}", user.UserName);
                }
                
            }
            Logger.LogDebug("Finish SynchronizeSparxUsers For Repository {repoId}", repo.Id);
        }

        /// <summary>
        /// Gets the user store as an <see cref="IApplicationUserRoleRepoStore{TUser, TRepository}"/>.
        /// </summary>
        /// <returns>
        /// The current store as an <see cref="IApplicationUserRoleRepoStore{TUser, TRepository}"/>.
        /// </returns>
        private IApplicationUserRoleRepoStore<ApplicationUser, Calvovia.AspNetCore.Identity.Repository> GetApplicationUserRoleRepoStore()
            => UserStore as IApplicationUserRoleRepoStore<ApplicationUser, Calvovia.AspNetCore.Identity.Repository> ??
               throw new NotSupportedException(Resources.StoreNotIApplicationUserRoleRepoStore);

        private IApplicationSparxUserStore<ApplicationUser, Calvovia.AspNetCore.Identity.Repository, ApplicationUserRole> GetApplicationSparxUserStore()
            => UserStore as IApplicationSparxUserStore<ApplicationUser, Calvovia.AspNetCore.Identity.Repository, ApplicationUserRole> ??
               throw new NotSupportedException(Resources.StoreNotIApplicationSparxUserStore);



        /// <summary>
        /// Returns the normalized form of the specified <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key to normalize.</param>
        /// <returns>
        /// A normalized representation of the specified <paramref name="key"/>.
        /// </returns>
        public virtual string NormalizeKey(string key)
        {
            // Falls back to the unmodified key when no normalizer was injected.
            return (KeyNormalizer == null) ? key : KeyNormalizer.NormalizeName(key);
        }

        /// <summary>
        /// Throws if this class has been disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Dispose this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the stores.
        /// </summary>
        /// <param name="disposing">If true, dispose all managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                // This disposes the injected user store, so it must not be shared with a caller
                // that keeps using it.
                UserStore.Dispose();
            }

            _disposed = true;
        }
    }
}
