/*
 * Turns each change to users, groups, roles and repositories into a single information-level log
 * line. Every public method only builds the action text and passes it to the private Log, which
 * writes the acting user, address and path first and the repository name last. Lists of users or
 * groups become their names joined by spaces through Names. Update methods take a delegate, which
 * Changes runs while the line is built, and it joins the differences the delegate returns. Nothing
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AuditLog.PackageAccess;
using EaInfoportT3.Extensions.CompareExtension;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AuditLog.UserGroupRoleRepo;

/// <summary>
/// Writes changes of users, groups, roles and repositories to the audit log, each line starting
/// with the acting user, address and request path.
/// </summary>
public class AuditServiceUserGroupRoleRepoChange : AuditService<AuditServiceUserGroupRoleRepoChange>, IAuditServiceUserGroupRoleRepoChange {

    /// <summary>
    /// The logger goes to the base class, and every method here writes through the _logger it
    /// inherits from there.
    /// </summary>
    public AuditServiceUserGroupRoleRepoChange(ILogger<AuditServiceUserGroupRoleRepoChange> logger) : base(logger) {}

    private void Log(string username, string ipAddress, string path, string action, string repository) {
        _logger.LogInformation("User: {username}, {ipaddress}, {path} {action} in the repository {repo}", username, ipAddress, path, action, repository);
    }

    /// <summary>
    /// Joins each UserName with single spaces. An empty list gives an empty string, so the line
    /// reads "added users  to role X".
    /// </summary>
    private static string Names(IEnumerable<ApplicationUser> users) => string.Join(" ", users.Select(u => u.UserName));
    /// <summary>
    /// The same join over group names: groups Dev and Ops give "Dev Ops".
    /// </summary>
    private static string Names(IEnumerable<ApplicationGroup> groups) => string.Join(" ", groups.Select(g => g.Name));
    /// <summary>
    /// The delegate runs here, while the message string is built. Each returned Variance is turned
    /// into text by string.Join and separated by a space.
    /// </summary>
    private static string Changes(Func<IEnumerable<Variance>> func) => string.Join(" ", func());

    /// <summary>
    /// Role-membership lines put the role in the action text and the repository in the repo value.
    /// The remove variants read "from role".
    /// </summary>
    public void LogAddUsersToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationUser> users, string role, Repository repository) =>
        Log(username, ipAddress, path, $"added users {Names(users)} to role {role}", repository?.Name);
    public void LogRemoveUsersToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationUser> users, string role, Repository repository) =>
        Log(username, ipAddress, path, $"removed users {Names(users)} from role {role}", repository?.Name);
    public void LogAddGroupsToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationGroup> groups, string role, Repository repository) =>
        Log(username, ipAddress, path, $"added groups {Names(groups)} to role {role}", repository?.Name);
    public void LogRemoveGroupsToRoleInRepo(string username, string ipAddress, string path, IList<ApplicationGroup> groups, string role, Repository repository) =>
        Log(username, ipAddress, path, $"removed groups {Names(groups)} from role {role}", repository?.Name);

    /// <summary>
    /// One user and the role name passed in. The repository may be null, since only ?.Name is read
    /// from it.
    /// </summary>
    public void LogAddUserToRepo(string username, string ipAddress, string path, ApplicationUser user, string roleName, Repository repository) =>
        Log(username, ipAddress, path, $"added user {user.UserName} with role {roleName}", repository?.Name);
    public void LogRemoveUserFromRepo(string username, string ipAddress, string path, ApplicationUser user, string roleName, Repository repository) =>
        Log(username, ipAddress, path, $"removed user {user.UserName} with role {roleName}", repository?.Name);

    /// <summary>
    /// Lifecycle lines carry only the user name. The user must not be null, because UserName is
    /// read without a null check.
    /// </summary>
    public void LogCreateUser(string username, string ipAddress, string path, ApplicationUser user, Repository repository) =>
        Log(username, ipAddress, path, $"created user {user.UserName}", repository?.Name);
    public void LogDeleteUser(string username, string ipAddress, string path, ApplicationUser user, Repository repository) =>
        Log(username, ipAddress, path, $"deleted user {user.UserName}", repository?.Name);
    public void LogRestoreUser(string username, string ipAddress, string path, ApplicationUser user, Repository repository) =>
        Log(username, ipAddress, path, $"restored user {user.UserName}", repository?.Name);
    /// <summary>
    /// The interpolated string is built before Log is called, so func runs and its differences are
    /// computed even when the information level is filtered out.
    /// </summary>
    public void LogUpdateUser(string username, string ipAddress, string path, ApplicationUser user, Repository repository, Func<IEnumerable<Variance>> func) =>
        Log(username, ipAddress, path, $"updated user {user.UserName}: {Changes(func)}", repository?.Name);

    /// <summary>
    /// Role names are joined with spaces as given: Reader and Author become "Reader Author".
    /// </summary>
    public void LogAddRolesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<string> roleNames, Repository repository) =>
        Log(username, ipAddress, path, $"added roles {string.Join(" ", roleNames)} to user {user.UserName}", repository?.Name);
    public void LogRemoveRolesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<string> roleNames, Repository repository) =>
        Log(username, ipAddress, path, $"removed roles {string.Join(" ", roleNames)} from user {user.UserName}", repository?.Name);

    /// <summary>
    /// The group names, joined by Names, go in the action text, and the single repository goes in
    /// the repo value.
    /// </summary>
    public void LogAddGroupsToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<ApplicationGroup> groups, Repository repository) =>
        Log(username, ipAddress, path, $"added user {user.UserName} to groups {Names(groups)}", repository?.Name);
    public void LogRemoveGroupsToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<ApplicationGroup> groups, Repository repository) =>
        Log(username, ipAddress, path, $"removed user {user.UserName} from groups {Names(groups)}", repository?.Name);

    /// <summary>
    /// Unlike the other methods, this one puts all repository names, joined by spaces, in the repo
    /// value, for example "Main Archive". Each repository in the list must be non-null, because
    /// r.Name is read directly.
    /// </summary>
    public void LogAddRepositoriesToUserInRepo(string username, string ipAddress, string path, ApplicationUser user, IList<Repository> repositories, string role) =>
        Log(username, ipAddress, path, $"added user {user.UserName} with role {role}", string.Join(" ", repositories.Select(r => r.Name)));

    /// <summary>
    /// Repository lines have fixed action text, so the repository name is the only thing in them
    /// that says which repository changed.
    /// </summary>
    public void LogCreateRepo(string username, string ipAddress, string path, Repository repository) =>
        Log(username, ipAddress, path, "created the repository", repository?.Name);
    public void LogDeleteRepo(string username, string ipAddress, string path, Repository repository) =>
        Log(username, ipAddress, path, "deleted the repository", repository?.Name);
    /// <summary>
    /// As with user updates, func runs while the line is formatted, before the level check inside
    /// the logger.
    /// </summary>
    public void LogUpdateRepo(string username, string ipAddress, string path, Repository repository, Func<IEnumerable<Variance>> func) =>
        Log(username, ipAddress, path, $"updated the repository: {Changes(func)}", repository?.Name);

    /// <summary>
    /// Group lines name the group in the action text. The group must be non-null, because
    /// group.Name is read directly.
    /// </summary>
    public void LogCreateGroup(string username, string ipAddress, string path, ApplicationGroup group, Repository repository) =>
        Log(username, ipAddress, path, $"created group {group.Name}", repository?.Name);
    public void LogDeleteGroup(string username, string ipAddress, string path, ApplicationGroup group, Repository repository) =>
        Log(username, ipAddress, path, $"deleted group {group.Name}", repository?.Name);
    public void LogUpdateGroup(string username, string ipAddress, string path, ApplicationGroup group, Repository repository, Func<IEnumerable<Variance>> func) =>
        Log(username, ipAddress, path, $"updated group {group.Name}: {Changes(func)}", repository?.Name);

    /// <summary>
    /// The role names are joined with spaces and followed by the group name.
    /// </summary>
    public void LogAddRolesToGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<string> roleNames, Repository repository) =>
        Log(username, ipAddress, path, $"added roles {string.Join(" ", roleNames)} to group {group.Name}", repository?.Name);
    public void LogRemoveRolesFromGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<string> roleNames, Repository repository) =>
        Log(username, ipAddress, path, $"removed roles {string.Join(" ", roleNames)} from group {group.Name}", repository?.Name);

    /// <summary>
    /// User names come from Names and are followed by the group name.
    /// </summary>
    public void LogAddUsersToGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<ApplicationUser> users, Repository repository) =>
        Log(username, ipAddress, path, $"added users {Names(users)} to group {group.Name}", repository?.Name);
    public void LogRemoveUsersFromGroupInRepo(string username, string ipAddress, string path, ApplicationGroup group, IList<ApplicationUser> users, Repository repository) =>
        Log(username, ipAddress, path, $"removed users {Names(users)} from group {group.Name}", repository?.Name);
}
