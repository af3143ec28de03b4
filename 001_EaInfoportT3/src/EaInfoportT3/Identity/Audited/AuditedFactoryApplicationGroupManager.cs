/*
 * Wraps a group manager so that each group change is followed by an audit entry: creating,
 * deleting or updating a group, linking roles to groups, and adding or removing users. Every
 * method awaits the matching call on the group manager and writes to the audit service only when
 * the returned IdentityResult reports success. It then passes that result back unchanged. The
 * caller supplies a BasicAuditInformation snapshot of who made the request, from where and on
 * which path. The caller also supplies the repository that labels the entry.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Extensions.CompareExtension;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Identity.Audited;

public sealed class AuditedFactoryApplicationGroupManager

{
    /// <summary>
    /// Audit sink shared by every method here; it is only called after the manager reports success.
    /// </summary>
    private readonly IAuditServiceUserGroupRoleRepoChange _auditServiceUserGroupRoleChange;
    /// <summary>
    /// Performs the actual group changes; this class adds no checks of its own before calling it.
    /// </summary>
    private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _applicationGroupManager;

    public AuditedFactoryApplicationGroupManager(ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> applicationGroupManager, IAuditServiceUserGroupRoleRepoChange auditServiceUserGroupRoleRepoChange)
    {
        _applicationGroupManager = applicationGroupManager;
        _auditServiceUserGroupRoleChange = auditServiceUserGroupRoleRepoChange;
    }
  
    public async Task<IdentityResult> CreateAsync(BasicAuditInformation information, ApplicationGroup group, Repository repository)
    {
        // The repository argument is not passed to the manager; it only labels the audit entry. A
        // failed result skips logging and is returned as is. An exception from the manager
        // propagates with nothing logged.
        var result = await _applicationGroupManager.CreateAsync(group);
    
        if (result.Succeeded)
        {
            // Runs after the manager call has completed, so an exception thrown here reaches the
            // caller even though the manager already finished creating the group.
            _auditServiceUserGroupRoleChange.LogCreateGroup(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, repository);
        }
        
        return result;
    }
   
    public async Task<IdentityResult> DeleteAsync(BasicAuditInformation information, ApplicationGroup group, Repository repository)
    {
        var result = await _applicationGroupManager.DeleteAsync(group);

        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogDeleteGroup(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, repository);
        }
        
        return result;
    }
    
    /// <summary>
    /// The func delegate is not invoked in this method; it is handed uninvoked to the log call, so
    /// the variances it yields are produced only if the audit service calls it.
    /// </summary>
    public async Task<IdentityResult> UpdateAsync(BasicAuditInformation information, ApplicationGroup group, Repository repository, Func<IEnumerable<Variance>> func)
    {
        var result = await _applicationGroupManager.UpdateAsync(group);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogUpdateGroup(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, repository, func);
        }
    
        return result;
    }

    /// <summary>
    /// One role, many groups: the whole list goes into a single log entry, written only when the
    /// manager reports success for the call as a whole.
    /// </summary>
    public async Task<IdentityResult> AddRoleToGroupsAsync(BasicAuditInformation information, string role, IList<ApplicationGroup> groups, Repository repository)
    {
        var result = await _applicationGroupManager.AddRoleToGroupsAsync(role, groups);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddGroupsToRoleInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, groups, role, repository);
        }
        
        return result;
        
    }
    public async Task<IdentityResult> RemoveRoleFromGroupsAsync(BasicAuditInformation information, string role, IList<ApplicationGroup> groups, Repository repository)
    {
        var result = await _applicationGroupManager.RemoveRoleFromGroupsAsync(role, groups);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveGroupsToRoleInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, groups, role, repository);
        }
        
        return result;
    }
    
    /// <summary>
    /// The mirror case of AddRoleToGroupsAsync: many roles on one group, recorded in a single log
    /// call with the same list of role names.
    /// </summary>
    public async Task<IdentityResult> AddRolesToGroupAsync(BasicAuditInformation information, ApplicationGroup group, IList<string> roles, Repository repository)
    {
        var result = await _applicationGroupManager.AddRolesAsync(group, roles);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddRolesToGroupInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, roles, repository);
        }
        
        return result;
    }
    
    public async Task<IdentityResult> RemoveRolesFromGroupAsync(BasicAuditInformation information, ApplicationGroup group, IList<string> roles, Repository repository)
    {
        var result = await _applicationGroupManager.RemoveRolesAsync(group, roles);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveRolesFromGroupInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, roles, repository);
        }
        
        return result;
    }
    
    /// <summary>
    /// Users and group go to the manager; the repository again serves only the audit entry.
    /// </summary>
    public async Task<IdentityResult> AddUsersAsync(BasicAuditInformation information, ApplicationGroup group, IList<ApplicationUser> users, Repository repository)
    {
        var result = await _applicationGroupManager.AddUsersAsync(group, users);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddUsersToGroupInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, users, repository);
        }
        
        return result;
    }
    
    public async Task<IdentityResult> RemoveUsersAsync(BasicAuditInformation information, ApplicationGroup group, IList<ApplicationUser> users, Repository repository)
    {
        var result = await _applicationGroupManager.RemoveUsersAsync(group, users);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveUsersFromGroupInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, group, users, repository);
        }
        
        return result;
    }
}
