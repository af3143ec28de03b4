/*
 * Replaces the directory-facing hooks of UserActiveDirectoryManager so that login can run without
 * reaching an Active Directory server. Principals are built locally from the login name or from a
 * configured ActiveDirectory:StubUserName. Group membership is answered from the
 * ActiveDirectory:StubGroups names, and the final user lookup searches only the application's user
 * store. Configuration is read again on each call rather than cached.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Managers.ActiveDirectoryApplicationGroupRelation;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.Proxies;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.NullObjectPattern.ActiveDirectory
{
    /// <summary>
    /// A stub (null-object) implementation of <see cref="UserActiveDirectoryManager"/> that replaces the real AD-backed
    /// manager when no Active Directory is configured. All AD-connection paths are bypassed; membership of AD groups
    /// is read from the <c>ActiveDirectory:StubGroups</c> section of the active configuration.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Expected appsettings shape:
    /// </para>
    /// <code>
    /// "ActiveDirectory": {
    ///   "StubGroups": [
    ///     { "AdGroupName": "Admin_Group",    "InfoportGroupId": "A503D5AD-BB60-417B-9ECF-0BCC94ECEA31" },
    ///     { "AdGroupName": "ReadWrite_Group",  "InfoportGroupId": "6FC8125E-EAAE-480E-BFA4-89637D9D2C61" },
    ///     { "AdGroupName": "ReadOnly_Group",   "InfoportGroupId": "F54C75F9-2137-480F-91F2-22567C27E55C" },
    ///     { "AdGroupName": "User_Group",        "InfoportGroupId": "F44F5473-3244-4797-9F4E-B93E13AC7964" }
    ///   ]
    /// }
    /// </code>
    /// </remarks>
    public class StubUserActiveDirectoryManager : UserActiveDirectoryManager
    {
        private readonly IConfiguration _stubConfiguration;
        private readonly ILogger<StubUserActiveDirectoryManager> _stubLogger;

        public StubUserActiveDirectoryManager(
            ILogger<StubUserActiveDirectoryManager> logger,
            IActiveDirectoryApplicationGroupRel activeDirectoryApplicationGroupRel,
            PrincipalContextProxy principalContextProxy,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> applicationUserManager,
            IConfiguration configuration,
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> applicationGroupManager)
            : base(logger, activeDirectoryApplicationGroupRel, principalContextProxy,
                applicationUserManager, configuration, applicationGroupManager)
        {
            _stubConfiguration = configuration;
            _stubLogger = logger;
        }
        
        protected override IList<PrincipalContext> GetPrincipalContextsForLogin()
        {
            _stubLogger.LogWarning("[STUB] Returning dummy PrincipalContext – no real AD connection.");
            // ContextType.Machine targets the local machine store, so no domain connection is
            // attempted here.
            PrincipalContext stubContext = new PrincipalContext(ContextType.Machine);
            return new List<PrincipalContext> { stubContext };
        }

        protected override UserPrincipal GetUserFromActiveDirectory(
            PrincipalContext context,
            ActiveDirectoryLoginInfo loginInfo)
        {
            _stubLogger.LogWarning(
                "[STUB] GetUserFromActiveDirectory bypassed. Returning stub principal for '{UserName}'.",
                loginInfo.UserName);
            // The principal carries only the login info's UserName; no password or directory check
            // happens in this step.
            return BuildStubUserPrincipal(loginInfo.UserName);
        }
        protected override UserPrincipal NtlmGetUserFromActiveDirectory(
            PrincipalContext context,
            List<string> myNameAlternatives)
        {
            // A configured StubUserName takes priority over the NTLM names; otherwise the first
            // alternative is used. Example: with StubUserName unset and alternatives [DOM\svc1,
            // svc1], the principal gets DOM\svc1. With neither present, the principal gets a null
            // name.
            string stubUserName = _stubConfiguration
                .GetSection("ActiveDirectory")
                .GetValue<string>("StubUserName")
                                  ?? myNameAlternatives.FirstOrDefault();

            _stubLogger.LogWarning(
                "[STUB] NtlmGetUserFromActiveDirectory bypassed. Returning stub principal for '{UserName}'.",
                stubUserName);
            return BuildStubUserPrincipal(stubUserName);
        }

        /// <summary>
        /// Every user counts as a member of every configured group, because userPrincipal and
        /// context are not consulted; only the group name decides.
        /// </summary>
        protected override bool IsUserInActiveDirectoryGroup(
            PrincipalContext context,
            UserPrincipal userPrincipal,
            string groupNameActiveDirectory)
        {
            // Stub groups are defined in the "ActiveDirectory:StubGroups" section of appsettings.
            // Each entry: { "AdGroupName": "...", "InfoportGroupId": "..." }
            IEnumerable<string> stubGroupNames = _stubConfiguration
                .GetSection("ActiveDirectory:StubGroups")
                .Get<List<StubGroupEntry>>()
                ?.Select(x => x.AdGroupName)
                ?? Array.Empty<string>();

            // Matching ignores case, so "admin_group" matches a configured "Admin_Group", unlike
            // the store's name lookup, which compares exactly. A missing section gives an empty
            // list, and every check then returns false.
            bool isMember = stubGroupNames.Contains(groupNameActiveDirectory, StringComparer.OrdinalIgnoreCase);

            _stubLogger.LogDebug(
                "[STUB] IsUserInActiveDirectoryGroup '{Group}' → {Result}",
                groupNameActiveDirectory,
                isMember);

            return isMember;
        }

        /// <summary>
        /// Never creates or imports a user: an account absent from the store yields null for the
        /// caller to handle.
        /// </summary>
        protected override ApplicationUser GetAndCheckPermissionsOrCreateUserFromInfoportAsync(
            UserPrincipal userPrincipal)
        {
            // Only look up the user in our own database — no importing from AD
            string userName = userPrincipal.SamAccountName;

            _stubLogger.LogWarning(
                "[STUB] GetAndCheckPermissionsOrCreateUserFromInfoportAsync – looking up '{UserName}' in DB only.",
                userName);

            // The lookup key is the principal's SamAccountName, so the stored UserName must equal
            // the login name (or StubUserName) for the user to be found.
            ApplicationUser applicationUser = _applicationUserManager.FindByNameAsync(userName).Result;

            if (applicationUser is null)
            {
                _stubLogger.LogWarning("[STUB] User '{UserName}' not found in DB.", userName);
            }
            else
            {
                _stubLogger.LogInformation(
                    "[STUB] User '{UserName}' found in DB (Id: {UserId}).", applicationUser.UserName, applicationUser.Id);
            }

            return applicationUser;
        }
        /// <summary>
        /// This is a private copy of the entry shape also declared in StubActiveDirectoryStore;
        /// both bind the same StubGroups section, so the property names must match the
        /// configuration keys.
        /// </summary>
        private record StubGroupEntry(string AdGroupName, string InfoportGroupId);

        /// <summary>
        /// Creates an unsaved UserPrincipal on a local machine context; only SamAccountName is set,
        /// so all other principal properties stay unset.
        /// </summary>
        private static UserPrincipal BuildStubUserPrincipal(string userName)
        {
            PrincipalContext ctx = new PrincipalContext(ContextType.Machine);
            UserPrincipal principal = new UserPrincipal(ctx) { SamAccountName = userName };
            return principal;
        }
    }
}
