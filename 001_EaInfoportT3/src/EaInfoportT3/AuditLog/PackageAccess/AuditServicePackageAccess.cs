/*
 * Turns Audit records for package permission tables into readable log entries naming who changed
 * what. ParseAuditObjectToAuditLog dispatches on the table name to a user, group or
 * default-permission handler. Each handler parses the audit's JSON values into a string
 * dictionary, resolves repository, user or group names by blocking on the managers' async lookups,
 * and picks the message from the request path in BasicAuditInformation. Any parsing or lookup
 * failure is logged as an error and the entry is skipped.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using EaInfoport.Audit;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity.Audited;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Publication;
using Microsoft.Extensions.Logging;
using Serilog.Context;

namespace EaInfoportT3.AuditLog.PackageAccess;

public class AuditServicePackageAccess : AuditService<AuditServicePackageAccess>, IAuditServicePackageAccess {
    private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
    private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
    
    /// <summary>
    /// Used by all three value readers to turn RepositoryId into a repository name.
    /// </summary>
    private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;

    public AuditServicePackageAccess(
        ILogger<AuditServicePackageAccess> logger, 
        ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, 
        RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
        ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager) : base(logger) {
        _userManager = userManager;
        _repositoryManager = repositoryManager;
        _groupManager = groupManager;
    }

    public void ParseAuditObjectToAuditLog(BasicAuditInformation information, Calvovia.Models.Audit.Audit audit) {
        // Without request information, no entry is written.
        if (information is null) return;
        
        // Table names other than these three are ignored.
        switch (audit.TableName) {
            case "PackageAccess_User":
                LogPackageAccess_User(information, audit);
                break;
            case "PackageAccess_Group":
                LogPackageAccess_Group(information, audit);
                break;
            case "PackageAccess":
                LogPackageAccess(information, audit);
                break;
        }
        
    }
    
    private void LogPackageAccess_User(BasicAuditInformation information, Calvovia.Models.Audit.Audit audit) {
        if (audit is null) {
            _logger.LogError("Audit is null in method: LogPackageAccess_User");
            return;
        }
        
        // When the audit has no new values, its old values are read instead, so removals still
        // yield the relation, user, package and repository.
        var userValues = GetUserValues(audit.NewValues is null ? audit.OldValues : audit.NewValues);
        // Null means parsing or a lookup failed, and GetUserValues has already logged the error.
        if (userValues is null) return;
        
        // The three paths are checked separately; any other request path resolves the names but
        // writes no entry.
        if (information.RequestPath == "/Repository/x_PackagePermissions_UsersAdd")
            _logger.LogInformation("User {username}, {ipAddress}, {path} has assigned user permission {relation} to a user {user} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, userValues.Item1, userValues.Item2, userValues.Item3, userValues.Item4);
        
        if (information.RequestPath == "/Repository/x_PackagePermissions_UsersRemove")
            _logger.LogInformation("User {username}, {ipAddress}, {path} has unassigned user permission {relation} to a user {user} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, userValues.Item1, userValues.Item2, userValues.Item3, userValues.Item4);

        if (information.RequestPath == "/Repository/x_PackageEditPermissions")
            _logger.LogInformation("User {username}, {ipAddress}, {path} changed default permisson therefore user permission are removed {relation} to a user {user} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, userValues.Item1, userValues.Item2, userValues.Item3, userValues.Item4);
    }
    
    private void LogPackageAccess_Group(BasicAuditInformation information, Calvovia.Models.Audit.Audit audit) {
        if (audit is null) {
            _logger.LogError("Audit is null in method: LogPackageAccess_Group");
            return;
        }
        
        // Same fallback to old values as for users.
        var groupValues = GetGroupValues(audit.NewValues is null ? audit.OldValues : audit.NewValues);
        if (groupValues is null) return;
        
        if (information.RequestPath == "/Repository/x_PackagePermissions_GroupsAdd")
            _logger.LogInformation("User {username}, {ipAddress}, {path} has assigned group permission {relation} to a group {group} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, groupValues.Item1, groupValues.Item2, groupValues.Item3, groupValues.Item4);

        if (information.RequestPath == "/Repository/x_PackagePermissions_GroupsRemove")
            _logger.LogInformation("User {username}, {ipAddress}, {path} has unassigned group permission {relation} to a group {group} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, groupValues.Item1, groupValues.Item2, groupValues.Item3, groupValues.Item4);

        if (information.RequestPath == "/Repository/x_PackageEditPermissions")
            _logger.LogInformation("User {username}, {ipAddress}, {path} changed default permisson therefore group permission are removed {relation} to a group {group} on a package {package} in the repository {repo}",
                information.RequestUserName, information.RequestIpAddress, information.RequestPath, groupValues.Item1, groupValues.Item2, groupValues.Item3, groupValues.Item4);
    }
    
    private void LogPackageAccess(BasicAuditInformation information, Calvovia.Models.Audit.Audit audit) {
        if (audit is null) {
            _logger.LogError("Audit is null in method: LogPackageAccess");
            return;
        }
        
        // Only NewValues is read. If it is null, deserialization throws inside GetDefaultValues
        // and is caught there, so nothing is logged.
        var defaultValues = GetDefaultValues(audit.NewValues);
        if (defaultValues is null) return;

        _logger.LogInformation("User {username}, {ipAddress}, {path} changed default permisson. Default Read Allowed : {relation1} Default Baseline Allowed : {relation2} on a package {package} in the repository {repo}",
            information.RequestUserName, information.RequestIpAddress, information.RequestPath, defaultValues.Item1, defaultValues.Item2, defaultValues.Item3, defaultValues.Item4);
    }
    
    private static IDictionary<string, string> GetDictionary(string value) {
        // Lookups below use the dictionary's default case-sensitive key comparison, so the JSON
        // keys must match names such as RepositoryId and Package exactly.
        return JsonSerializer.Deserialize<Dictionary<string, string>>(value, JsonDefaults.Audit);
    }

    private Tuple<PublicationRelationEnum, string, string, string> GetUserValues(string values) {
        try {
            var dic = GetDictionary(values);
            // The async lookups are waited on synchronously. A missing key throws
            // KeyNotFoundException, a non-numeric id throws FormatException, and a user that is
            // not found makes .UserName throw on null. All of these land in the catch and turn
            // into null. A repository that is not found is not an error and gives the text Not
            // Found Repository.
            var repo = _repositoryManager.FindByIdAsync(Convert.ToInt32(dic["RepositoryId"])).GetAwaiter().GetResult();
            return new Tuple<PublicationRelationEnum, string, string, string>(
                (PublicationRelationEnum)Convert.ToInt32(dic["RelationTypeId"]),
                _userManager.FindByIdAsync(dic["UserId"]).Result.UserName,
                dic["Package"],
                repo?.Name ?? "Not Found Repository");
        }
        catch (Exception e) {
            _logger.LogError(e.Message);
            return null;
        }
    }
    
    private Tuple<PublicationRelationEnum, string, string, string> GetGroupValues(string values) {
        try {
            var dic = GetDictionary(values);
            var repo = _repositoryManager.FindByIdAsync(Convert.ToInt32(dic["RepositoryId"])).GetAwaiter().GetResult();
            return new Tuple<PublicationRelationEnum, string, string, string>(
                (PublicationRelationEnum)Convert.ToInt32(dic["RelationTypeId"]),
                _groupManager.FindByIdAsync(dic["GroupId"]).Result.Name,
                dic["Package"],
                repo?.Name ?? "Not Found Repository");
        }
        catch (Exception e) {
            _logger.LogError(e.Message);
            return null;
        }
    }
    
    private Tuple<bool, bool, string, string> GetDefaultValues(string values) {
        try {
            var dic = GetDictionary(values);
            var repo = _repositoryManager.FindByIdAsync(Convert.ToInt32(dic["RepositoryId"])).GetAwaiter().GetResult();
            return new Tuple<bool, bool, string, string>(
                Convert.ToBoolean(dic["DefaultReadAllowed"]),
                Convert.ToBoolean(dic["DefaultBaselineAllowed"]),
                dic["Package"],
                repo?.Name ?? "Not Found Repository");
        }
        catch (Exception e) {
            _logger.LogError(e.Message);
            return null;
        }
        
    }
}
