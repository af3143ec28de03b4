/*
 * Wraps a user manager so each successful user change is audited: creation, deletion, restore,
 * role grants within one or several repositories, group membership and updates. Each method awaits
 * the corresponding user manager call. Only when the IdentityResult has Succeeded does it call the
 * audit service with the requester's name, IP address and path from BasicAuditInformation. It then
 * returns that result unchanged. Failed results and exceptions from the manager produce no audit
 * entry. The log calls are not awaited and run only after the manager call has finished.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Extensions.CompareExtension;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Identity.Audited;

public sealed class AuditedFactoryApplicationUserManager

{
    /// <summary>
    /// Owns user storage and role and group assignment; every call reaches it before anything is
    /// logged.
    /// </summary>
    private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _applicationUserManager;
    private readonly IAuditServiceUserGroupRoleRepoChange _auditServiceUserGroupRoleChange;

    public AuditedFactoryApplicationUserManager(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> applicationUserManager, IAuditServiceUserGroupRoleRepoChange auditServiceUserGroupRoleRepoChange)
    {
        _applicationUserManager = applicationUserManager;
        _auditServiceUserGroupRoleChange = auditServiceUserGroupRoleRepoChange;
    }
    
    /// <summary>
    /// Overload with a password: the password goes only to the manager and is not part of the audit
    /// entry. A null password is allowed by the signature and forwarded as is.
    /// </summary>
    public async Task<IdentityResult> CreateUserInRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, string? password)
    {
        var result = await _applicationUserManager.CreateUserInRepoAsync(user, repo, password);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogCreateUser(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repo);
        }
        
        return result;
    }
    
    /// <summary>
    /// Overload without a password; it writes the same LogCreateUser entry as the overload above,
    /// so the audit trail does not show which of the two created the user.
    /// </summary>
    public async Task<IdentityResult> CreateUserInRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo)
    {
        var result = await _applicationUserManager.CreateUserInRepoAsync(user, repo);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogCreateUser(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repo);
        }
        
        return result;
    }
    
    /// <summary>
    /// The manager deletes by user alone; the repository is passed only to the log call.
    /// </summary>
    public async Task<IdentityResult> DeleteAsync(BasicAuditInformation information, ApplicationUser user, Repository repository)
    {
        var result = await _applicationUserManager.DeleteAsync(user);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogDeleteUser(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repository);
        }
        
        return result;
    }
    
    /// <summary>
    /// Same shape as DeleteAsync: a successful restore is logged against the given repository,
    /// which the manager never receives.
    /// </summary>
    public async Task<IdentityResult> RestoreAsync(BasicAuditInformation information, ApplicationUser user, Repository repository)
    {
        var result = await _applicationUserManager.RestoreAsync(user);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRestoreUser(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repository);
        }
        
        return result;
    }

    /// <summary>
    /// Here the repository also goes to the manager, so the roles are granted within repo and the
    /// same repo tags the entry. The manager takes roles last, while the log call takes roles
    /// before repo.
    /// </summary>
    public async Task<IdentityResult> AddToRolesRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, IList<string> roles)
    {
        var result = await _applicationUserManager.AddToRolesRepoAsync(user, repo, roles);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddRolesToUserInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, roles, repo);
        }
        
        return result;
    }

    public async Task<IdentityResult> RemoveFromRolesRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, IList<string> roles)
    {
        var result = await _applicationUserManager.RemoveFromRolesRepoAsync(user, repo, roles);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveRolesToUserInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, roles, repo);
        }
        
        return result;
    }
    
    /// <summary>
    /// Single-role variant, logged through LogAddUserToRepo with one role name instead of a list.
    /// </summary>
    public async Task<IdentityResult> AddToRoleRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, string role)
    {
        var result = await _applicationUserManager.AddToRoleRepoAsync(user, repo, role);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddUserToRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, role, repo);
        }
        
        return result;
    }
    
    public async Task<IdentityResult> RemoveFromRoleRepoAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, string role)
    {
        var result = await _applicationUserManager.RemoveFromRoleRepoAsync(user, repo, role);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveUserFromRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, role, repo);
        }
        
        return result;
    }
    
    /// <summary>
    /// Group membership is changed without the repository; the repository only labels the audit
    /// entry.
    /// </summary>
    public async Task<IdentityResult> AddToGroupsAsync(BasicAuditInformation information, ApplicationUser user, IList<ApplicationGroup> groups, Repository repository)
    {
        var result = await _applicationUserManager.AddToGroupsAsync(user, groups);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddGroupsToUserInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, groups, repository);
        }
    
        return result;
    }
    
    public async Task<IdentityResult> RemoveFromGroupsAsync(BasicAuditInformation information, ApplicationUser user, IList<ApplicationGroup> groups, Repository repository)
    {
        var result = await _applicationUserManager.RemoveFromGroupsAsync(user,groups);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveGroupsToUserInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, groups, repository);
        }
    
        return result;
    }
    
    /// <summary>
    /// One role across many repositories: the log call receives the whole repos list plus the role,
    /// with no single repository argument.
    /// </summary>
    public async Task<IdentityResult> AddToRoleReposAsync(BasicAuditInformation information, ApplicationUser user, IList<Repository> repos, string role)
    {
        var result = await _applicationUserManager.AddToRoleReposAsync(user, repos, role);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddRepositoriesToUserInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repos, role);
        }
    
        return result;
    }
    
    /// <summary>
    /// func is not invoked here; it is passed uninvoked to LogUpdateUser together with the updated
    /// user and repo.
    /// </summary>
    public async Task<IdentityResult> UpdateAsync(BasicAuditInformation information, ApplicationUser user, Repository repo, Func<IEnumerable<Variance>> func)
    {
        var result = await _applicationUserManager.UpdateAsync(user);
    
        if (result.Succeeded){
            _auditServiceUserGroupRoleChange.LogUpdateUser(information.RequestUserName, information.RequestIpAddress, information.RequestPath, user, repo, func);
        }
    
        return result;
    }
}
