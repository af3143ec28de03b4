/*
 * Passes repository view lookups, writes and existence checks straight to the view store given at
 * construction, adding no logic of its own.
 */
using System;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.RepositoryViews
{
    /// <summary>
    /// The repository views (named selections of artefacts) through their store.
    /// </summary>
    public class RepositoryViewManager
    {
        private readonly IRepositoryViewStore _store;

        public RepositoryViewManager(IRepositoryViewStore store)
        {
            // A null store is refused here, so the pass-through members need no checks of their
            // own.
            _store = store ?? throw new ArgumentNullException(nameof(store));
        }

        public async Task<RepositoryView> FindByIdAsync(int viewId)
        {
            // This is the only member that awaits; the others hand back the store's task
            // unchanged.
            return await _store.FindByIdAsync(viewId);
        }

        public Task<IdentityResult> CreateAsync(RepositoryView view)
        {
            return _store.CreateAsync(view);
        }

        public Task<IdentityResult> UpdateAsync(RepositoryView view)
        {
            return _store.UpdateAsync(view);
        }

        public Task<bool> IsNormalView(int repo, ApplicationUser user, int viewId)
        {
            // The name drops the Async suffix of the store method it calls, but the call is still
            // asynchronous.
            return _store.IsNormalViewAsync(repo, user, viewId);
        }

        public Task<bool> IsNormalViewExistAsync(int repo, string guid)
        {
            return _store.IsNormalViewExistAsync(repo, guid);
        }

        public Task<bool> IsUserViewExist(int repo, ApplicationUser user, string guid)
        {
            return _store.IsUserViewExistAsync(repo, user, guid);
        }
    }
}
