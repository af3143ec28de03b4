/*
 * Wraps the Enterprise Architect store with an in-memory cache of security user and user-group
 * lists, one entry per repository number. Each load either reads the cache, filling it from the
 * store on a miss, or with force reloads from the store and overwrites the entry.
 * FindSecUserGroupListAsync filters the group list down to one user's group ids. The lock loaders
 * return new empty collections and touch neither store nor cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Models;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Models.Repository;
namespace EaInfoportT3.Forest.EnterpriseArchitect
{
    /// <summary>
    /// Caches data loaded from the Enterprise Architect store per repository.
    /// </summary>
    public class EnterpriseArchitectCache : IEnterpriseArchitectCache
    {
        private readonly Calvovia.Infoport.Forest.EnterpriseArchitect.IEnterpriseArchitectStore Store;
        private readonly ILogger Logger;
        private readonly IMemoryCache MemoryCache;

        public EnterpriseArchitectCache(Calvovia.Infoport.Forest.EnterpriseArchitect.IEnterpriseArchitectStore enterpriseArchitectStore, ILogger<EnterpriseArchitectCache> logger, IMemoryCache memoryCache)
        {
            // Null dependencies are rejected here so the methods can use the fields without
            // checks.
            this.Store = enterpriseArchitectStore ?? throw new ArgumentNullException(nameof(enterpriseArchitectStore));
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.MemoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
        }

        /// <summary>
        /// The key formats repo with the custom format 0, so repo 7 gives LoadSecUserListAsync_7.
        /// The store call takes no repository argument; repo only separates cache entries. On a
        /// miss the caller's token is not passed to the store.
        /// </summary>
        public virtual async Task<IList<TSecUser>> LoadSecUserListAsync(int repo, bool force = false, CancellationToken cancellationToken = default)
        {
            if (force)
            {
                var list = await this.Store.LoadSecUserListAsync(cancellationToken);
                this.MemoryCache.Set($"LoadSecUserListAsync_{repo:0}", list);
                return list;
            }
            else return await this.MemoryCache.GetOrCreateAsync<IList<TSecUser>>($"LoadSecUserListAsync_{repo:0}", (entry) =>
            {
                return this.Store.LoadSecUserListAsync();
            });
        }

        /// <summary>
        /// Follows the same force-or-cache pattern; a miss loads with CancellationToken.None, so
        /// cancelling the caller does not cancel the cache fill.
        /// </summary>
        public virtual async Task<IList<TSecUserGroup>> LoadSecUserGroupListAsync(int repo, bool force = false, CancellationToken cancellationToken = default)
        {
            if (force)
            {
                var list = await this.Store.LoadSecUserGroupListAsync(cancellationToken);
                this.MemoryCache.Set($"LoadSecUserGroupListAsync_{repo:0}", list);
                return list;
            }
            else return await this.MemoryCache.GetOrCreateAsync<IList<TSecUserGroup>>($"LoadSecUserGroupListAsync_{repo:0}", (entry) =>
            {
                return this.Store.LoadSecUserGroupListAsync(CancellationToken.None);
            });
        }

        /// <summary>
        /// Matches UserId with an exact, case-sensitive comparison and returns the GroupId values
        /// in list order. Duplicates are kept, and the list is empty when nothing matches; force
        /// reloads the group list first.
        /// </summary>
        public virtual async Task<IList<string>> FindSecUserGroupListAsync(int repo, string secUserId, bool force = false, CancellationToken cancellationToken = default)
        {

            return (from sug in await this.LoadSecUserGroupListAsync(repo, force, cancellationToken) where sug.UserId == secUserId select sug.GroupId).ToList();

        }

        #region t_seclock

        /// <summary>
        /// Locks are no longer in use; an empty dictionary is returned.
        /// </summary>
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        public virtual async Task<IDictionary<string, TSecLock>> LoadSecLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default)
        {
            return new Dictionary<string, TSecLock>();
        }


        #endregion
        #region t_objectlock

        /// <summary>
        /// Locks are no longer in use; an empty collection is returned.
        /// </summary>
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        public virtual async Task<ICollection<string>> LoadObjectLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default)
        {
            return new Collection<string>();
        }

        #endregion
        #region t_diagramlock

        /// <summary>
        /// Locks are no longer in use; an empty collection is returned.
        /// </summary>
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        public virtual async Task<ICollection<string>> LoadDiagramLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default)
        {
            return new Collection<string>();
        }


        #endregion
    }
}
