/*
 * Wraps a repository manager so that creating, deleting and updating repositories are audited once
 * they succeed. The same applies to granting or revoking a role for a set of users within one
 * repository. Each method awaits the manager and logs through the audit service only if the
 * IdentityResult Succeeded. It then returns the result unchanged, so failures and exceptions leave
 * no entry here.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Audit;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Extensions.CompareExtension;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Identity.Audited;

public sealed class AuditedFactoryRepositoryManager
{
    private readonly IAuditServiceUserGroupRoleRepoChange _auditServiceUserGroupRoleChange;
    private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;

    public AuditedFactoryRepositoryManager(RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager, IAuditServiceUserGroupRoleRepoChange auditServiceUserGroupRoleRepoChange)
    {
        _repositoryManager = repositoryManager;
        _auditServiceUserGroupRoleChange = auditServiceUserGroupRoleRepoChange;
    }
    
    /// <summary>
    /// There are two audit paths. logAudit is handed to the manager for use during creation, while
    /// the audit service records the creation only after success. The encryption flag is forwarded
    /// untouched.
    /// </summary>
    public async Task<IdentityResult> CreateAsync(BasicAuditInformation information, Action<Audit> logAudit, Repository repository, bool encryption)
    {
        var result = await _repositoryManager.CreateAsync(repository, logAudit, encryption);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogCreateRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath,  repository);
        }
        
        return result;
    }
    
    public async Task<IdentityResult> DeleteAsync(BasicAuditInformation information, Repository repository)
    {
        var result = await _repositoryManager.DeleteAsync(repository);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogDeleteRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath,  repository);
        }
        
        return result;
    }
    
    /// <summary>
    /// encryption goes to the manager, while func goes uninvoked to the log call.
    /// </summary>
    public async Task<IdentityResult> UpdateAsync(BasicAuditInformation information, Repository repository, Func<IEnumerable<Variance>> func, bool encryption)
    {
        var result = await _repositoryManager.UpdateAsync(repository, encryption);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogUpdateRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, repository, func);
        }
    
        return result;
    }
    
    /// <summary>
    /// The same repo is both the target of the role change and the subject of the entry; the users
    /// list is logged as one entry.
    /// </summary>
    public async Task<IdentityResult> AddToRoleUsersAsync(BasicAuditInformation information, Repository repo, IList<ApplicationUser> users, string role)
    {
        var result = await _repositoryManager.AddToRoleUsersAsync(repo, users, role);
    
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogAddUsersToRoleInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, users, role, repo);
        }
        return result;
    }

    public async Task<IdentityResult> RemoveFromRoleUsersAsync(BasicAuditInformation information, Repository repo, IList<ApplicationUser> users, string role)
    {
        var result = await _repositoryManager.RemoveFromRoleUsersAsync(repo, users, role);
        
        if (result.Succeeded)
        {
            _auditServiceUserGroupRoleChange.LogRemoveUsersToRoleInRepo(information.RequestUserName, information.RequestIpAddress, information.RequestPath, users, role, repo);
        }
        return result;
    }
}
