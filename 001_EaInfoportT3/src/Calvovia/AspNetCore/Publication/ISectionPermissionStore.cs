using Calvovia.AspNetCore.Identity;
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
    /// This interface contains functions for permission, that define, if the user can use the apllication on the specific section ( = package).
    /// Theese functions update the permission for user and group in specific section. 
    /// </summary>
    public interface ISectionPermissionStore : IDisposable
    {
        //////////////////////////////////////////
        // Users in
        //////////////////////////////////////////

        /// <summary>
        /// Gets collected UserIds that have permissions to this section
        /// </summary>
        /// <param name="user">User to get UserIds</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A <see cref="IList<int>"/> of the operation</returns>
        Task<IList<string>> GetUserIdsInSectionByPermissionAsync(Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Add permissions to the users in this section
        /// </summary>
        /// <param name="user">The user</param>
        /// <param name="section">The section</param>
        /// <param name="sectionPermission">It is a claim</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task AddToPermissionToUserInSectionAsync(ApplicationUser user, Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Remove permissions from the users in this section
        /// </summary>
        /// <param name="user">The user</param>
        /// <param name="section">The section</param>
        /// <param name="sectionPermission">It is a SectionPermission, defined in this folder in class <see cref="SectionPermissionFlag"/></param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task RemoveFromPermissionUserInSectionAsync(ApplicationUser user, Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Determines whether the specified user, section contains this claim or not
        /// </summary>
        /// <param name="user">The user to check for the claim</param>
        /// <param name="section">the section to check for the claim</param>
        /// <param name="sectionPermission">It is a SectionPermission, defined in this folder in class <see cref="SectionPermissionFlag"/></param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task<bool> IsInPermissionUserAsync(ApplicationUser user, Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Gets collected SectionIds in a specific section
        /// </summary>
        /// <param name="user">User to get Ids</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A <see cref="IList<int>"/> of the operation</returns>
        Task<IList<int>> GetPermissionIdsInSectionByUserAsync(Section section, ApplicationUser user, CancellationToken cancellationToken);


        /// <summary>
        /// Query for the right to read or to edit (or both) from all sections. User must have at least 1 claim section.Granted(user,"read") or section.Granted(user,"edit")
        /// </summary>
        /// <param name="user">The user to being checked</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A List of items <see cref="SectionUserRelation"/> of the operation</returns>
        Task<IList<SectionUserRelation>> GetSectionUserRelations(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken));
        Task<SectionUserRelation> GetSectionUserRelationByUserIdAndSectionId(ApplicationUser user, Section section, CancellationToken cancellationToken = default(CancellationToken));

        /////////////////////////////////////////////
        // Groups in
        /////////////////////////////////////////////

        /// <summary>
        /// Gets collected GroupIds that have permissions to this section
        /// </summary>
        /// <param name="Group">Group to get GroupIds</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A <see cref="IList<int>"/> of the operation</returns>
        Task<IList<string>> GetGroupIdsInSectionByPermissionAsync(Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Add permissions to the groups in this section
        /// </summary>
        /// <param name="Group">The Group</param>
        /// <param name="section">The section</param>
        /// <param name="sectionPermission">It is a SectionPermission, defined in this folder in class <see cref="SectionPermissionFlag"/></param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task AddToPermissionToGroupInSectionAsync(ApplicationGroup group, Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Remove permissions from the groups in this section
        /// </summary>
        /// <param name="user">The group</param>
        /// <param name="section">The section</param>
        /// <param name="sectionPermission">It is a section, defined in this folder in class <see cref="SectionPermissionFlag"/></param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task RemoveFromPermissionGroupInSectionAsync(ApplicationGroup group, Section section, string sectionPermission, CancellationToken cancellationToken);

        /// <summary>
        /// Determines whether the specified Group, section contains this claim or not
        /// </summary>
        /// <param name="group">The group to check for the claim</param>
        /// <param name="section">the section to check for the claim</param>
        /// <param name="sectionPermission">It is a SectionPermission, defined in this folder in class <see cref="SectionPermissionFlag"/></param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task<bool> IsInPermissionGroupAsync(ApplicationGroup group, Section section, string sectionPermission, CancellationToken cancellationToken);


        /// <summary>
        /// Gets collected SectionIds in a specific section
        /// </summary>
        /// <param name="Group">Group to get Ids</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A <see cref="IList<int>"/> of the operation</returns>
        Task<IList<int>> GetPermissionIdsInSectionByGroupAsync(Section section, ApplicationGroup group, CancellationToken cancellationToken);


        /// <summary>
        /// Query for the right to read or to edit (or both) from all sections. Group must have at least 1 claim section.Granted(group,"read") or section.Granted(group,"edit")
        /// </summary>
        /// <param name="group">The group to being checked</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A List of items <see cref="SectionUserRelation"/> of the operation</returns>
        Task<SectionUserRelation> GetSectionGroupRelationByGroupIdAndSectionId(ApplicationGroup group, Section section, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Lists every section relation held by the group. It returns the SectionUserRelation type,
        /// the same as the user variant, so the group side of the API shares one relation model
        /// with users. The per-section lookup above it returns a single relation for a given group
        /// and section. Callers should be prepared for a missing relation when the group has no
        /// claim on that section. The group add and remove methods take no audit callback and
        /// return no result. This differs from the model package store, so any auditing for section
        /// permissions has to be done by the caller. When a permission is checked with
        /// IsInPermissionGroupAsync, only the group's own claim on the section is tested. Inherited
        /// rights are reported separately through GetPermissionSource, which looks at the context
        /// instance of the parent or of the section itself.
        /// </summary>
        Task<IList<SectionUserRelation>> GetSectionGroupRelations(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Query for the origin of indirect rights, in our case it is context instance of parent or self
        /// </summary>
        /// <param name="section">the section to being checked</param>
        /// <param name="user">the user to being checked</param>
        /// <param name="sectionPermission">permission defined by EA</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>A selected item for object, this is <see cref="SectionUserRelation"/> or <see cref="SectionGroupRelation"/> of the operation</returns>
        Task<object> GetPermissionSource(Section section, ApplicationUser user, string sectionPermission, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Removes the Read Permission from all Claims (user and group) and Users, Groups related to the Section
        /// </summary>
        /// <param name="section">Should delete all claims and relations to this section</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        Task<IdentityResult> RemoveReadPermissionsForSection(Section section, CancellationToken cancellationToken = default(CancellationToken));
    }
}
