/*
 * Audit logging contract for user, group, role and repository administration. Every method is void
 * and starts with the acting username, IP address and request path, then takes the affected users,
 * groups, role names or repositories. Add and remove pairs mirror each other's parameters, so
 * callers log both directions the same way. Update methods take a delegate that yields Variance
 * items for the changed fields.
 */
using System;
using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Extensions.CompareExtension;

namespace EaInfoportT3.AuditLog
{
    public interface IAuditServiceUserGroupRoleRepoChange
    {
        /// <summary>
        /// Bulk role assignment: many users or groups, one role name, within one repository.
        /// </summary>
        void LogAddUsersToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationUser> users, string role, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveUsersToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationUser> users, string role, Calvovia.AspNetCore.Identity.Repository repository);
        void LogAddGroupsToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationGroup> groups, string role, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveGroupsToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationGroup> groups, string role, Calvovia.AspNetCore.Identity.Repository repository);
            
            
        /// <summary>
        /// Single-user repository membership changes, each carrying one role name.
        /// </summary>
        void LogAddUserToRepo(string username, string ipAddress, string path, ApplicationUser user, string roleName, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveUserFromRepo(string username, string ipAddress, string path, ApplicationUser user, string roleName, Calvovia.AspNetCore.Identity.Repository repository);
            
        /// <summary>
        /// User lifecycle events; create, delete and restore take the same parameters, and update
        /// adds the variance delegate.
        /// </summary>
        void LogCreateUser(string username, string ipAddress, string path, ApplicationUser user, Calvovia.AspNetCore.Identity.Repository repository);
        void LogDeleteUser(string username, string ipAddress, string path, ApplicationUser user, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRestoreUser(string username, string ipAddress, string path, ApplicationUser user, Calvovia.AspNetCore.Identity.Repository repository);
        /// <summary>
        /// The Func is passed instead of a list, so the variances are computed only if and when the
        /// implementation invokes it.
        /// </summary>
        void LogUpdateUser(string username, string ipAddress, string path, ApplicationUser user, Calvovia.AspNetCore.Identity.Repository repository, Func<IEnumerable<Variance>> func);
            
        /// <summary>
        /// Role changes on one user, taking role names as plain strings.
        /// </summary>
        void LogAddRolesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<string> roleNames, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveRolesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<string> roleNames, Calvovia.AspNetCore.Identity.Repository repository);
            
        /// <summary>
        /// Group membership changes seen from the user side; the group-side versions follow below.
        /// </summary>
        void LogAddGroupsToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<ApplicationGroup> groups, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveGroupsToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<ApplicationGroup> groups, Calvovia.AspNetCore.Identity.Repository repository);
            
        /// <summary>
        /// The only method that takes several repositories and no single repository; one role
        /// string accompanies them all.
        /// </summary>
        void LogAddRepositoriesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<Calvovia.AspNetCore.Identity.Repository> repositories, string role);
            
        /// <summary>
        /// Repository lifecycle; the repository itself is the subject, so no separate target
        /// repository is passed.
        /// </summary>
        void LogCreateRepo(string username, string ipAddress, string path, Calvovia.AspNetCore.Identity.Repository repository);
        void LogDeleteRepo(string username, string ipAddress, string path, Calvovia.AspNetCore.Identity.Repository repository);
        void LogUpdateRepo(string username, string ipAddress, string path, Calvovia.AspNetCore.Identity.Repository repository, Func<IEnumerable<Variance>> func);
            
        /// <summary>
        /// Group lifecycle, scoped to a repository; update again carries a variance delegate.
        /// </summary>
        void LogCreateGroup(string username, string ipAddress, string path, ApplicationGroup group, Calvovia.AspNetCore.Identity.Repository repository);
        void LogDeleteGroup(string username, string ipAddress, string path, ApplicationGroup group, Calvovia.AspNetCore.Identity.Repository repository);
        void LogUpdateGroup(string username, string ipAddress, string path, ApplicationGroup group, Calvovia.AspNetCore.Identity.Repository repository, Func<IEnumerable<Variance>> func);
            
        /// <summary>
        /// Role changes on one group, mirroring the per-user role methods.
        /// </summary>
        void LogAddRolesToGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<string> roleNames, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveRolesFromGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<string> roleNames, Calvovia.AspNetCore.Identity.Repository repository);
            
        /// <summary>
        /// Membership changes from the group side, listing the users added or removed.
        /// </summary>
        void LogAddUsersToGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<ApplicationUser> users, Calvovia.AspNetCore.Identity.Repository repository);
        void LogRemoveUsersFromGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<ApplicationUser> users, Calvovia.AspNetCore.Identity.Repository repository);
    }
}
