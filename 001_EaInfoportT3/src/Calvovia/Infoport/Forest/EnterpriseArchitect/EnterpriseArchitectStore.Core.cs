using System;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore
    {
        /// <summary>
        /// Serialises the synchronous list loads, which wait on the async ones.
        /// </summary>
        private static readonly object LockLoadList = new();

        /// <summary>
        /// Saves the tracked changes under the given user, unless AutoSaveChanges is off.
        /// </summary>
        protected async Task SaveChanges(ClaimsPrincipal user, CancellationToken cancellationToken)
        {
            if (AutoSaveChanges)
            {
                await Context.SaveChangesAsync(user, cancellationToken);
            }
        }

        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// The context belongs to its list or to the request, so only the store is marked disposed.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
        }
    }
}
