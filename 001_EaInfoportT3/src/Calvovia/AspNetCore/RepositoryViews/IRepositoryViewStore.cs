using EaInfoportT3.Models.RepoView;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;


namespace Calvovia.AspNetCore.RepositoryViews
{
    /// <summary>
    /// Defines a set of methods that allow the management of <see cref="RepositoryView"/> items in an external store.
    /// The external store can for example be persistent.
    /// </summary>
    public interface IRepositoryViewStore : IRepositoryViewArtefactStore
    {
        /// <summary>
        /// Creates a new entity as an asynchronous operation.
        /// </summary>
        /// <param name="view">The entity to create</param>
        Task<IdentityResult> CreateAsync(RepositoryView view, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Update a entity as an asynchronous operation.
        /// </summary>
        /// <param name="view">The entity to update</param>
        Task<IdentityResult> UpdateAsync(RepositoryView view, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Delete a entity as an asynchronous operation.
        /// </summary>
        /// <param name="view">The entity to delete</param>
        Task<IdentityResult> DeleteAsync(RepositoryView view, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Find back the entity from viewID
        /// </summary>
        /// <param name="viewID">The ID number of the particular view</param>
        ValueTask<RepositoryView> FindByIdAsync(int viewID, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// finds back the view for the particular repository
        /// </summary>
        /// <param name="repo">The repositery number you wish the view returned for</param>
        /// <returns>Any views for the particular repository</returns>
        Task<IList<RepositoryView>> GetRepositoryViewsAsync(int repo, CancellationToken cancellationToken = default(CancellationToken));
        
        /// <summary>
        /// finds back the personal views for the particular user for the particular repository
        /// </summary>
        /// <param name="repo">the repository number of the user</param>
        /// <param name="user">the person/user who's personal views are under question</param>
        /// <returns>any views for the particular user for the particular repository</returns>
        Task<IList<RepositoryView>> GetRepositoryViewsAsync(int repo, ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Checks, if a view of a given guid has been created in a given repository.
        /// Return true, if exists a view, otherwise false.
        /// </summary>
        /// <param name="repo">The repository's ID number</param>
        /// <param name="guid">The "GUID" number of a element</param>
        Task<bool> IsNormalViewExistAsync(int repo, string guid, CancellationToken cancellationToken = default(CancellationToken));
        
        /// <summary>
        /// Checks, if a personal view of a given guid has been created for a given user in a given repository.
        /// Return true, if exists a view, otherwise false.
        /// </summary>
        /// <param name="repo">The repository's ID number</param>
        /// <param name="user">The user for whom there is being created a view for</param>
        /// <param name="guid">The "GUID" number of a element</param>
        Task<bool> IsUserViewExistAsync(int repo, ApplicationUser user, string guid, CancellationToken cancellationToken = default(CancellationToken));
        
        /// <summary>
        /// Checks, if a repositoryview of a repository is committed as a user - there is a limit of personal views per user per repository.
        /// Return true, if exists a user view, otherwise false.
        /// </summary>
        /// <param name="repo">the repository ID number</param>
        /// <param name="user">the user</param>
        /// <param name="viewId">The repository view ID number</param>
        Task<bool> IsNormalViewAsync(int repo, ApplicationUser user, int viewId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
