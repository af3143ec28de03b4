/*
 * Declares the storage contract for directories, their groups, and the links between directory
 * groups and application groups. Write operations report their outcome as an IdentityResult, while
 * lookups return entities or lists. The interface extends IDisposable, so callers dispose the
 * store when finished.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AD.Models;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.AD
{
    public interface IActiveDirectoryStore : System.IDisposable
    {
        
        #region ActiveDirectory

        /// <summary>
        /// Creation accepts the IActiveDirectory abstraction, whereas delete and update take the
        /// concrete ActiveDirectory type.
        /// </summary>
        Task<IdentityResult> CreateActiveDirectoryAsync(IActiveDirectory activeDirectory, CancellationToken cancellationToken);

        Task<IdentityResult> DeleteActiveDirectoryAsync(ActiveDirectory activeDirectory, CancellationToken cancellationToken);

        #endregion
        
        #region ActiveDirectoryGroup
     
        Task<IdentityResult> CreateActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken);

        Task<IdentityResult> DeleteActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken);

        /// <summary>
        /// Links one directory group to one application group; the two-argument removal below takes
        /// the same pair.
        /// </summary>
        Task<IdentityResult> AddIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group, CancellationToken cancellationToken);

        Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup, ApplicationGroup group, CancellationToken cancellationToken);

        /// <summary>
        /// This overload removes an existing link record directly, and its token defaults so
        /// callers may omit it.
        /// </summary>
        Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(IdentityDirectoryGroup identityDirectoryGroup, CancellationToken cancellationToken = default);
       
        #endregion 
        
        #region Find

        Task<ActiveDirectory> FindActiveDirectoryByNameAsync(string name,
            CancellationToken cancellationToken);

        /// <summary>
        /// The id is nullable, so a caller holding an optional id can pass it without unwrapping.
        /// </summary>
        Task<ActiveDirectory> FindActiveDirectoryByIdAsync(int? id, CancellationToken cancellationToken);

        Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByNameAsync(string name,
            CancellationToken cancellationToken);

        Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByIdAsync(int? id, CancellationToken cancellationToken);

        #endregion 
        
        #region Manager
        
        Task<IdentityResult> UpdateActiveDirectoryAsync(ActiveDirectory activeDirectory, CancellationToken cancellationToken);
        
        #endregion
        
        #region Group applications  

        /// <summary>
        /// Returns the groups belonging to one directory as a materialised list rather than a
        /// query.
        /// </summary>
        Task<List<ActiveDirectoryGroup>> GetActiveDirectoryGroupsInADAsync(
            ActiveDirectory activeDirectory, CancellationToken cancellationToken);

        Task<List<IdentityDirectoryGroup>> GetActiveDirectorieLinqsInApplicationGroupAsync(ApplicationGroup applicationGroup, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the other members this runs synchronously, returning the string ids of
        /// application groups linked to the directory group.
        /// </summary>
        System.Collections.Generic.List<string> GetApplicationGroupIdsInADGroup(
            ActiveDirectoryGroup activeDirectoryGroup, CancellationToken cancellationToken);
        
        #endregion
    }
}
