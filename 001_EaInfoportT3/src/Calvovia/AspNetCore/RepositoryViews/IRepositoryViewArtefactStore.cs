using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.RepoView;
using Microsoft.AspNetCore.Identity;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.RepositoryViews
{
    /// <summary>
    /// Defines a set of methods that allow the management of <see cref="RepositoryViewArtefact"/> items in an external store.
    /// The external store can for example be persistent.
    /// </summary>
    public interface IRepositoryViewArtefactStore : IDisposable
    {
        /// <summary>
        /// Creates a new entity as an asynchronous operation.
        /// </summary>
        /// <param name="artefact">The entity to create</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the result of the creation.</returns>
        Task<IdentityResult> CreateAsync(RepositoryViewArtefact artefact, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Delete a entity as an asynchronous operation.
        /// </summary>
        /// <param name="artefact">The entity to delete</param>
        /// <returns>The <see cref="Task"/> that represents the asynchronous operation, containing the result of the deleteion.</returns>
        Task<IdentityResult> DeleteAsync(RepositoryViewArtefact artefact, CancellationToken cancellationToken = default(CancellationToken));
    }
}
