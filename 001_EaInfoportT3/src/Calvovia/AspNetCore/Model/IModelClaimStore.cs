using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Audit;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AuditEntity = Calvovia.Models.Audit.Audit;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// access permissions of a repository can be accessed to a certain degree by users and groups, otherwise they cannot view the contents of the repository
    /// </summary>
    public interface IModelClaimStore : IDisposable
    {
        /////////////////////////////////////////////////////////////////////////////
        // SQL query of 'PACKAGEACCESS'
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// clean memory cache for package access
        /// </summary>
        IdentityResult CleanMemoryCacheForPackageAccess();

        /// <summary>
        /// creates access permissions item for selected package asynchronously
        /// </summary>
        /// <param name="package">package provides information in the model</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IdentityResult> CreatePackageAccessAsync(PackageAccess packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// updates the specified access permissions item asynchronously
        /// </summary>
        /// <param name="package">package provides information in the model</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IdentityResult> UpdatePackageAccessAsync(PackageAccess packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// deletes the specified access permissions item asynchronously
        /// </summary>
        /// <param name="package">package provides information in the model</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IdentityResult> DeletePackageAccessAsync(PackageAccess packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// gets an existing access permissions item from the model
        /// </summary>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="packageGuid">unique identification of the package in the repository</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a <see cref="Package"/> of the operation</returns>
        Task<PackageAccess> GetPackageAccessAsync(int repoId, string packageGuid, CancellationToken cancellationToken = default(CancellationToken));

        ///////////////////////
        // USER permissions
        ///////////////////////

        /// <summary>
        /// queries for permission items for the specified package and user
        /// </summary>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="user">user provides information in the application</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<int>> GetAccessIdsInPackageByUserAsync(int repoId, string packageGuid, ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for user id collection in repository for critical access permissions on a selected package
        /// </summary>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<string>> GetUserIdsInRepositoryByAccessAsync(int repoId, RepoTreeBranchPackage package, string packageAccess, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for information about user claim in package the specified permissions
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<bool> IsInAccessUserAsync(ApplicationUser user, RepoTreeBranchPackage package, string sectionPermission, int repoId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// adds an permissions access claim for the specified user in package asynchronously
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task AddToAccessToUserInPackageAsync(ApplicationUser user, RepoTreeBranchPackage package, string packageAccess, int repoId, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// removes an permissions acces claim for the specified user in package asynchronously
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task RemoveFromAccessToUserInPackageAsync(ApplicationUser user, RepoTreeBranchPackage package, string packageAccess, int repoId, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// removes an permissions acces claim for the specified user in package asynchronously
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task RemoveFromAccessToUserInPackageAsync(ApplicationUser user, string packageGuid, string packageAccess, int repoId, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        ///////////////////////
        // GROUP permissions
        ///////////////////////

        /// <summary>
        /// queries for permission items for the specified package and group
        /// </summary>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="group">group provides information in the application</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<int>> GetAccessIdsInPackageByGroupAsync(int repoId, string packageGuid, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for group id collection in repository for critical access permissions on a selected package
        /// </summary>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<string>> GetGroupIdsInRepositoryByAccessAsync(int repoId, RepoTreeBranchPackage package, string packageAccess, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for information about group claim in package the specified permissions
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<bool> IsInAccessGroupAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// adds an permissions access claim for the specified group in package asynchronously
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task AddToAccessToGroupInPackageAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// removes an permissions acces claim for the specified group in package asynchronously
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task RemoveFromAccessToGroupInPackageAsync(ApplicationGroup group, RepoTreeBranchPackage package, string packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// removes an permissions acces claim for the specified group in package asynchronously
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">the unique id of package</param>
        /// <param name="permissionClaim">access permission defined in a class</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task RemoveFromAccessToGroupInPackageAsync(ApplicationGroup group, string packageGuid, string packageAccess, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        ///////////////////////
        // Additional logic
        ///////////////////////

        /// <summary>
        /// queries for access permissions based on user, package and permission
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="PackageAccess">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_User>> GetUserPackageAccesses(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for access permissions based on user, package and permission
        /// </summary>
        /// <param name="user">user provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="packageAccess">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_User>> GetUserPackageAccesses(int repoId, ApplicationUser user, string packageAccess, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for access permissions based on group, package and permission
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="packageAccess">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_Group>> GetGroupPackageAccesses(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// queries for access permissions based on group, package and permission
        /// </summary>
        /// <param name="group">group provides information in the application</param>
        /// <param name="package">package provides information in the model</param>
        /// <param name="packageAccess">access permission defined in a class</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_Group>> GetGroupPackageAccesses(ApplicationGroup group, string packageAccess, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// clears read access for all
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="packageGuid">unique identification of the package in the repository</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IdentityResult> RemoveEntityReadAccessForPackage(int repoId, string packageGuid, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// clears read access for all
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <param name="repoId">unique identification in the database</param>
        /// <param name="packageGuid">unique identification of the package in the repository</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IdentityResult> ResetDefaultAccessForPackage(int repoId, string packageGuid, Action<PackageAccess> action, Action<AuditEntity> actionLog, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// gets an all access defaults records
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess>> GetAllDefaultsAccess(CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// gets an all defaults repository permission records
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess>> GetAllRepositoryDefaultsAccess(int repositoryId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// gets an user accesses records
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_User>> GetAllUserAccesses(CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// gets an group accesses records
        /// </summary>
        /// <param name="cancellationToken">used to cancel the operation</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task<IList<PackageAccess_Group>> GetAllGroupAccesses(CancellationToken cancellationToken = default(CancellationToken));
    }
}
