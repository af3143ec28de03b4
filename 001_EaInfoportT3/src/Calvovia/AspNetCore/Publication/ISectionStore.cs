using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Interface defines basic CRUD operations for <see cref="Section"/>
    /// </summary>
    public interface ISectionStore : IDisposable
    {
        /// <summary>
        /// Creates a new section and save it in the database
        /// </summary>
        /// <param name="section">Section to create</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> CreateAsync(Section section, CancellationToken cancellationToken);

        /// <summary>
        /// Restores the section from the database (only in relation to IsDeleted status)
        /// </summary>
        /// <param name="section">Section to restore</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> RestoreAsync(Section section, CancellationToken cancellationToken);

        /// <summary>
        /// Deletes the section from the database with history
        /// </summary>
        /// <param name="section">Section to delete</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> DeleteAsync(Section section, CancellationToken cancellationToken);

        /// <summary>
        /// Update information in a section
        /// </summary>
        /// <param name="section">Section FromFrontEnd to update data into</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> UpdateAsync(Section section, CancellationToken cancellationToken);

        /// <summary>
        /// Finds the section in the store with non-special id
        /// </summary>
        /// <param name="sectionId">Getting the <see cref="Section"/> object based on unique <see cref="Section"/> Id</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Section"/> of the operation</returns>
        Task<Section> FindByIdAsync(int sectionId, CancellationToken cancellationToken);

        /// <summary>
        /// Finds the root in store from this repository without parrentID
        /// </summary>
        /// <param name="repoId">Repository ID that the root node binds to</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Section"/> of the operation</returns>
        Task<Section> FindRootAsync(int repoId, CancellationToken cancellationToken);

        /// <summary>
        /// Gets all child sections under the selected parent section
        /// </summary>
        /// <param name="parent">Section to get the children from</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <param name="IsDeleted">Gets also not visible (deleted) child</param>
        /// <returns>A <see cref="Section"/> of the operation</returns>
        Task<IList<Section>> GetChildSectionsAsync(Section parent, CancellationToken cancellationToken, bool IsDeleted = false);

        /// <summary>
        /// Gets a section that is a parent and starts from the selected section
        /// </summary>
        /// <param name="section">Section to get the parent from</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Section"/> of the operation</returns>
        Task<Section> GetParentAsync(Section section, CancellationToken cancellationToken);

        /// <summary>
        /// Gets a list of sections from one repository where those that already contain a standard section are not included.
        /// This is required for the menu where it is determined whether a user can create a section with the main or a higher level in the package.  
        /// </summary>
        /// <param name="repoId">the repository from what get it</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Section"/> of the operation</returns>
        Task<IList<Section>> GetSectionsWithDefaultInRepository(int repoId,CancellationToken cancellationToken = default(CancellationToken));
    }
}
