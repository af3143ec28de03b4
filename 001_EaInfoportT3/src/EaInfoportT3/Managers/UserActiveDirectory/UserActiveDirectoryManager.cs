/*
 * Logs a user in against Active Directory, finds, creates or restores the matching application
 * user, and syncs that user's application groups and repository roles from the configured
 * AD-to-group relations. Both public entry points go through ProcessActiveDirectoryLogin, which
 * picks password or NTLM lookup by the runtime type of its argument. For every principal context
 * in which the user is found, the relations are checked. Membership in a mapped AD group, or the
 * OnlyActiveDirectoryGroups setting being off, resolves the user once and then syncs groups for
 * that context. Identity-store calls are blocked on with .Result, so the whole path runs
 * synchronously.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Managers.ActiveDirectoryApplicationGroupRelation;
using EaInfoportT3.Proxies;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Managers.UserActiveDirectory;

public class UserActiveDirectoryManager : IUserActiveDirectoryManager
{
    protected readonly ILogger<UserActiveDirectoryManager> _logger;
    protected readonly IConfiguration _configuration;
    protected readonly IActiveDirectoryApplicationGroupRel ActiveDirectoryApplicationGroupRel;
    protected readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>
        _applicationUserManager;

    protected readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>
        _applicationGroupManager;

    /// <summary>
    /// The proxy is refreshed before each login, so every call works with the current set of
    /// contexts.
    /// </summary>
    protected readonly PrincipalContextProxy _principalContextProxy;

    public UserActiveDirectoryManager(ILogger<UserActiveDirectoryManager> logger,
        IActiveDirectoryApplicationGroupRel activeDirectoryApplicationGroupRel, PrincipalContextProxy principalContextProxy,
        ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> applicationUserManager, IConfiguration configuration, ApplicationGroupManager<ApplicationGroup,  ApplicationUser, Repository> applicationGroupManager)
    {
        _logger = logger;
        ActiveDirectoryApplicationGroupRel = activeDirectoryApplicationGroupRel;
        _principalContextProxy = principalContextProxy;
        _applicationUserManager = applicationUserManager;
        _configuration = configuration;
        _applicationGroupManager = applicationGroupManager;
    }

    /// <summary>
    /// Password login: a user name is found in a context only when ValidateCredentials also
    /// succeeds there.
    /// </summary>
    public ApplicationUser CheckAndSyncLoginAgainstActiveDirectory(ActiveDirectoryLoginInfo loginInfo)
    {
        return ProcessActiveDirectoryLogin(loginInfo);
    }

    /// <summary>
    /// NTLM login checks no password; it tries each name alternative in list order.
    /// </summary>
    public ApplicationUser NtlmCheckAndSyncLoginAgainstActiveDirectory(List<string> myNameAlternatives)
    {
        return ProcessActiveDirectoryLogin(myNameAlternatives);
    }

    protected virtual IList<PrincipalContext> GetPrincipalContextsForLogin()
    {
        _principalContextProxy.RefreshPrincipalContext();
        return _principalContextProxy.PrincipalContexts;
    }

    /// <summary>
    /// A List&lt;string&gt; selects the NTLM path; any other argument is unboxed to
    /// ActiveDirectoryLoginInfo, and a different type throws InvalidCastException.
    /// </summary>
    private ApplicationUser ProcessActiveDirectoryLogin(object loginInfo)
    {
        // `user` is shared across contexts: it is resolved at the first qualifying context, and
        // later contexts only add group syncs.
        ApplicationUser? user = null;

        foreach (var context in GetPrincipalContextsForLogin())
        {
            _logger.LogInformation($"Start sync with {context.Name}");

            UserPrincipal? userPrincipal;
            if (loginInfo is List<string> names)
            {
                userPrincipal = NtlmGetUserFromActiveDirectory(context, names);
            }
            else
            {
                userPrincipal = GetUserFromActiveDirectory(context, (ActiveDirectoryLoginInfo)loginInfo);
            }

            // A context where the user is missing, or the password fails, is skipped; if every
            // context is skipped, the result is null.
            if (userPrincipal == null) continue;

            var groupsWithInfo = GetGroupsFromActiveDirectoryWithUser(context, userPrincipal);

            // Item1 is true for a mapped AD group the user belongs to. When the setting is false,
            // the sync also runs for users in no mapped group, and it removes them from every
            // mapped application group.
            if (groupsWithInfo.Any(group => group.Item1) || !OnlyActiveDirectoryGroups())
            {
                user ??= GetAndCheckPermissionsOrCreateUserFromInfoportAsync(userPrincipal);
                // Because of ??=, this null can only come from the first resolution, when creating
                // or restoring the user failed.
                if (user == null) return null;

                SyncUserWithGroups(user, groupsWithInfo);
            }
        }

        _logger.LogDebug("ADSync is finished");
        return user;
    }

    /// <summary>
    /// Users are matched by SamAccountName. New users start with RepositoryId 1. A soft-deleted
    /// user is restored, and email and names are overwritten from AD when they differ. A failed
    /// update is only logged, and the user is still returned.
    /// </summary>
    protected virtual ApplicationUser? GetAndCheckPermissionsOrCreateUserFromInfoportAsync(UserPrincipal userPrincipal)
    {
        var applicationDbUser = _applicationUserManager.FindByNameAsync(userPrincipal.SamAccountName).Result;

        if (applicationDbUser == null)
        {
            _logger.LogInformation($"I didn't find a user in DB: {userPrincipal.SamAccountName}");
            var applicationDbUserToAdd = new ApplicationUser
            {
                Email = userPrincipal.UserPrincipalName,
                UserName = userPrincipal.SamAccountName,
                FirstName = userPrincipal.GivenName,
                SurName = userPrincipal.Surname,
                RepositoryId = 1
            };

            var createUserResult = _applicationUserManager.CreateAsync(applicationDbUserToAdd).Result;

            if (!createUserResult.Succeeded)
            {
                _logger.LogError($"I couldn't create a user in DB: {userPrincipal.SamAccountName}");
                return null;
            }

            _logger.LogInformation($"I created a user in DB: {applicationDbUserToAdd.UserName}");

            return applicationDbUserToAdd;
        }

        // After a successful restore, control falls through to the profile comparison below.
        if (applicationDbUser.IsDeleted)
        {
            _logger.LogInformation(
                $"User {applicationDbUser.UserName} was deleted but is valid in AD, restoring...");
            var restoreResult = _applicationUserManager.RestoreAsync(applicationDbUser).Result;
            if (!restoreResult.Succeeded)
            {
                _logger.LogError($"Failed to restore user {applicationDbUser.UserName}");
                return null;
            }
            _logger.LogInformation($"User {applicationDbUser.UserName} successfully restored");
        }

        if (applicationDbUser.Email != userPrincipal.UserPrincipalName ||
            applicationDbUser.FirstName != userPrincipal.GivenName ||
            applicationDbUser.SurName != userPrincipal.Surname)
        {
            applicationDbUser.Email = userPrincipal.UserPrincipalName;
            applicationDbUser.FirstName = userPrincipal.GivenName;
            applicationDbUser.SurName = userPrincipal.Surname;
            var updateUserResult = _applicationUserManager.UpdateAsync(applicationDbUser).Result;

            if (!updateUserResult.Succeeded)
            {
                _logger.LogError($"I didn't update a user in DB: {applicationDbUser.UserName}");
            }
        }

        _logger.LogInformation($"I found a user in DB: {applicationDbUser.UserName}");

        return applicationDbUser;
    }

    protected virtual UserPrincipal? GetUserFromActiveDirectory(PrincipalContext context,
        ActiveDirectoryLoginInfo loginInfo)
    {
        // The user is looked up before the password is checked, which makes "not found" and "wrong
        // password" separate warnings.
        var userPrincipal = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, loginInfo.UserName);
        if (userPrincipal == null)
        {
            _logger.LogWarning($"User {loginInfo.UserName} not found.");
            return null;
        }

        var validateCredentialsResult = false;
        try
        {
            validateCredentialsResult = context.ValidateCredentials(loginInfo.UserName, loginInfo.Password);
        }
        catch (Exception)
        {
            // Any exception from ValidateCredentials leaves the result false, so the login is
            // treated as a wrong password.
            _logger.LogInformation("User {userName} tried to log in with wrong password.", loginInfo.UserName);
        }

        if (!validateCredentialsResult)
        {
            _logger.LogWarning($"User exists in Active Directory, but the provided password is not valid.");
            return null;
        }

        _logger.LogInformation($"User Information:");
        _logger.LogInformation($"Username: {userPrincipal.SamAccountName}");
        _logger.LogInformation($"Display Name: {userPrincipal.DisplayName}");
        _logger.LogInformation($"Email Address: {userPrincipal.EmailAddress}");

        _logger.LogInformation($"User exists in Active Directory, and password is valid.");
        return userPrincipal;
    }

    protected virtual UserPrincipal? NtlmGetUserFromActiveDirectory(PrincipalContext context, List<string> myNameAlternatives)
    {
        // The first alternative that resolves wins; later names are not tried.
        foreach (var myName in myNameAlternatives)
        {
            _logger.LogDebug($"Looking for user with name: {myName}");
            var userPrincipal = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, myName);
            
            if (userPrincipal != null)
            {
                _logger.LogInformation($"User Information:");
                _logger.LogInformation($"Username: {userPrincipal.SamAccountName}");
                _logger.LogInformation($"Display Name: {userPrincipal.DisplayName}");
                _logger.LogInformation($"Email Address: {userPrincipal.EmailAddress}");

                _logger.LogInformation($"User exists in Active Directory");
                return userPrincipal;
            }
        }

        var allNames = string.Join(", ", myNameAlternatives);
        _logger.LogWarning($"User {allNames} not found.");
        return null;
    }

    protected virtual bool IsUserInActiveDirectoryGroup(PrincipalContext context, UserPrincipal userPrincipal,
        string groupNameActiveDirectory)
    {
        // The group is looked up by name; a group missing from this context counts as "not a
        // member".
        var groupPrincipal = GroupPrincipal.FindByIdentity(context, groupNameActiveDirectory);
        if (groupPrincipal == null)
        {
            _logger.LogWarning($"I didn't find a group in ActiveDirectory: {groupNameActiveDirectory}");
            return false;
        }

        _logger.LogInformation($"I found a group in ActiveDirectory: {groupPrincipal.Name}");
        // An exception from IsMemberOf is swallowed, and the method then reports the user as not
        // in the group.
        try
        {
            if (userPrincipal.IsMemberOf(groupPrincipal))
            {
                _logger.LogInformation(
                    $"User: {userPrincipal.SamAccountName} is in a group: {groupPrincipal.Name}");
                return true;
            }
        }
        catch (Exception)
        {
            //ignored
        }

        _logger.LogInformation(
            $"User: {userPrincipal.SamAccountName} is NOT in a group: {groupPrincipal.Name}");
        return false;
    }

    private IList<Tuple<bool, IList<ApplicationGroup>>> GetGroupsFromActiveDirectoryWithUser(PrincipalContext context,
        UserPrincipal userPrincipal)
    {
        // Each relation pairs an AD group (Key) with the application groups mapped to it (Value).
        var relations = ActiveDirectoryApplicationGroupRel.GetActiveDirectoryGroupsWithRelationToApplicationGroupsAsync();
        var relationsToAdd = new List<Tuple<bool, IList<ApplicationGroup>>>();

        // This projection only feeds the debug and warning logs; the loop below works on
        // `relations` itself.
        var relationsList = relations
            .Select((relation, index) => new
            {
                Index = index,
                ActiveDirectoryGroupId = relation.Key?.Id,
                ActiveDirectoryGroupName = relation.Key?.Name,
                ApplicationGroupsCount = relation.Value?.Count ?? 0,
                ApplicationGroups = relation.Value?.Select(group => new
                {
                    group.Id,
                    group.Name,
                    group.RepositoryId
                }).ToList()
            }).ToList();

        _logger.LogDebug(
            "Relations between Infoport and AD (count: {RelationCount}): {@RelationSummary}",
            relationsList.Count,
            relationsList);

        // Relations with a blank name or no application groups are only warned about here.
        // Zero-group relations are still processed below, because the loop skips only a null key
        // or a blank name.
        var invalidRelations = relationsList
            .Where(x => string.IsNullOrWhiteSpace(x.ActiveDirectoryGroupName) || x.ApplicationGroupsCount == 0)
            .ToList();

        if (invalidRelations.Any())
        {
            _logger.LogWarning(
                "Potentially invalid AD relations detected: {@InvalidRelations}",
                invalidRelations);
        }

        foreach (var relation in relations)
        {
            if (relation.Key == null)
            {
                _logger.LogWarning(
                    "Skipping AD relation because ActiveDirectoryGroup is null. ApplicationGroupsCount: {ApplicationGroupsCount}",
                    relation.Value?.Count ?? 0);
                continue;
            }

            if (string.IsNullOrWhiteSpace(relation.Key.Name))
            {
                _logger.LogWarning(
                    "Skipping AD relation because ActiveDirectoryGroup name is empty. ActiveDirectoryGroupId: {ActiveDirectoryGroupId}, ApplicationGroupsCount: {ApplicationGroupsCount}",
                    relation.Key.Id,
                    relation.Value?.Count ?? 0);
                continue;
            }

            // One query to AD is made per valid relation, and its membership flag is kept
            // alongside that relation's application groups.
            relationsToAdd.Add(Tuple.Create(IsUserInActiveDirectoryGroup(context, userPrincipal, relation.Key.Name),
                relation.Value));
        }

        _logger.LogDebug($"Count of items for sync: {relationsToAdd.Count}");

        return relationsToAdd;
    }

    /// <summary>
    /// Each group is added or removed according to its flag, and the repository ids touched are
    /// collected so that the "Repository" role can be granted or revoked per repository afterwards.
    /// </summary>
    private void SyncUserWithGroups(ApplicationUser applicationUser,
        IList<Tuple<bool, IList<ApplicationGroup>>> applicationGroups)
    {
        HashSet<int> addedRepoIds = new();
        HashSet<int> removedRepoIds = new();

        foreach (var (inGroup, groups) in applicationGroups)
        {
            // The add or remove results are discarded, so a failed change here is neither logged
            // nor retried.
            var action = inGroup ? (Func<ApplicationUser, ApplicationGroup, Task<IdentityResult>>)_applicationUserManager.AddToGroupAsync 
                : _applicationUserManager.RemoveFromGroupAsync;
        
            // Distinct removes repeats within one relation only. A group listed under a "member"
            // relation and a later "non-member" relation is added and then removed, because
            // relations are applied in order.
            foreach (var group in groups.Distinct())
            {
                _ = action(applicationUser, group).Result;
            
                if (inGroup)
                    addedRepoIds.Add(group.RepositoryId);
                else
                    removedRepoIds.Add(group.RepositoryId);
            }
        }

        // Example: the user gains a group in repository 3 and loses another group in repository 3.
        // Id 3 stays in addedRepoIds, drops out of removedRepoIds, and the role is not revoked.
        removedRepoIds.ExceptWith(addedRepoIds);
        foreach (var repoId in addedRepoIds)
        {
            // The role is requested for every added repository on each login; a failed result is
            // ignored without logging.
            var result = _applicationUserManager.AddToRoleRepoAsync(applicationUser, new Repository {Id = repoId}, "Repository").Result;
            if (result.Succeeded)
            {
                _logger.LogDebug("User was added into Repository with id: {@repoId}", repoId);
            }
        }
    
        foreach (var repoId in removedRepoIds)
        {
            var repo = new Repository {Id = repoId};
            var roles = _applicationUserManager.GetRolesFromRepoAsync(applicationUser, repo).Result;
        
            // The role is revoked only when "Repository" is the user's sole role there and the
            // user has no groups left in that repository, so other roles or remaining groups keep
            // access.
            if (roles.Count == 1 && roles.Contains("Repository") && 
                _applicationGroupManager.GetGroupsInUserRepoAsync(applicationUser, repo).Result.Count == 0)
            {
                var result = _applicationUserManager.RemoveFromRoleRepoAsync(applicationUser, repo, "Repository").Result;
                if (result.Succeeded)
                {
                    _logger.LogDebug("User was removed from Repository with id: {@repoId}", repoId);
                }
            }
        }
    }

    private bool OnlyActiveDirectoryGroups()
    {
        // The value is read from the LDAP section and defaults to false when the key is missing.
        return _configuration.GetSection("LDAP").GetValue("OnlyActiveDirectoryGroups", false);
    }
}
