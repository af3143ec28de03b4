/*
 * Async loaders for per-repository security users, groups and locks. Each takes a repo id, an
 * optional force flag defaulting to false, and a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Forest.EnterpriseArchitect
{
    public interface IEnterpriseArchitectCache
    {
        Task<IList<TSecUser>> LoadSecUserListAsync(int repo, bool force = false, CancellationToken cancellationToken = default);
        Task<IList<TSecUserGroup>> LoadSecUserGroupListAsync(int repo, bool force = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes one security user id and returns a list of strings rather than group entities.
        /// </summary>
        Task<IList<string>> FindSecUserGroupListAsync(int repo, string secUserId, bool force = false, CancellationToken cancellationToken = default);
        
        
        /// <summary>
        /// All three lock loaders carry Obsolete, so builds warn at each call site.
        /// </summary>
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        Task<IDictionary<string, TSecLock>> LoadSecLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default);
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        Task<ICollection<string>> LoadObjectLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default);
        [Obsolete("Zámky se mají odstranit (viz GALVEREX)")]
        Task<ICollection<string>> LoadDiagramLockListAsync(int repo, bool force = false, CancellationToken cancellationToken = default);
    }
}
