/*
 * Turns a principal authenticated by the OpenID provider into a principal for a portal account.
 * OpenIdTransformation reads the provider's token, builds candidate user names and runs
 * KeyCloakTransformation synchronously. That method looks up a live account with AmIExist, then
 * walks every portal group linked to an OpenID group, creating the account, refreshing its profile
 * and adding or removing memberships according to the group claims. Afterwards it grants or
 * withdraws AdminPortal, signs the account in and returns a new principal holding only its name
 * and id. With no account and no admin group, the incoming principal comes back unchanged.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    /// <summary>
    /// Maps a user signed in at the OpenID provider to a portal account (the first commit's
    /// KeyCloakTransformation): the live account found under one of the user's names, created when
    /// the token names a portal group linked by its OpenId group name or the portal admin group; it
    /// joins and leaves those groups as the token says, holds AdminPortal while the token names the
    /// admin group, and is signed in.
    /// </summary>
    public class OpenIdCordinator
    {
        private readonly IOpenIdManager _openIdManager;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly SignInManager<ApplicationUser> _signInManager;
        /// <summary>
        /// Read from the KeyCloak section. ClaimToMatchToGroup (default "groups") names the claim
        /// type that carries group names, and PortalAdminGroup names the group that grants
        /// AdminPortal.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly ILogger<OpenIdCordinator> _logger;

        public OpenIdCordinator(IOpenIdManager openIdManager, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager, SignInManager<ApplicationUser> signInManager,
            IConfiguration configuration, ILogger<OpenIdCordinator> logger)
        {
            _openIdManager = openIdManager;
            _userManager = userManager;
            _groupManager = groupManager;
            _signInManager = signInManager;
            _configuration = configuration;
            _logger = logger;
        }

        /// <summary>
        /// The user's names: the principal's name, its part before '@' and the claim the KeyCloak
        /// section matches to the user (OpenIdManager reads it with the e-mail and names).
        /// </summary>
        public ClaimsPrincipal OpenIdTransformation(ClaimsPrincipal principal, string currentClaimType)
        {
            var token = _openIdManager.GetOpenIdToken(principal);
            var nameAlternatives = new List<string>();
            // A name containing '@' also contributes its part before the first '@'. A name without
            // one is added twice, which only repeats a lookup.
            if (principal.Identity.Name != null)
            {
                nameAlternatives.Add(principal.Identity.Name);
                nameAlternatives.Add(principal.Identity.Name.Split('@').First());
            }
            // The token user name is tried last and may be null, since AmIExist skips null
            // entries. It is also the name used when an account is created.
            nameAlternatives.Add(token.UserName);
            // Blocks on the async work through Result, so any exception surfaces wrapped in an
            // AggregateException.
            return KeyCloakTransformation(principal, nameAlternatives, currentClaimType, token.UserName, token.Email, token.GivenName, token.SurName).Result;
        }

        /// <summary>
        /// Returns the first account, in list order, that is not flagged deleted. A deleted match
        /// does not stop the search, and null means no live account exists under any of the names.
        /// </summary>
        private async Task<ApplicationUser> AmIExist(List<string> myNameAlternatives)
        {
            ApplicationUser applicationUser = null;
            foreach (var nameAlternative in myNameAlternatives)
            {
                if (nameAlternative != null)
                {
                    applicationUser = await _userManager.FindByNameAsync(nameAlternative);
                    if (applicationUser != null && !applicationUser.IsDeleted)
                    {
                        return applicationUser;
                    }
                }
            }
            return null;
        }

        private async Task<ClaimsPrincipal> KeyCloakTransformation(ClaimsPrincipal principal, List<string> nameAlternatives, string currentClaimType, string username, string email, string givenname, string surname)
        {
            ApplicationUser applicationUser = await AmIExist(nameAlternatives);

            string confClaimGroup = _configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToGroup", "groups");
            // Group names are compared as exact, case-sensitive strings against each linked
            // group's OpenIdGroupName.
            var groupsInLoggedUser = principal.Claims.Where(c => c.Type == confClaimGroup).Select(c => c.Value).ToList();

            _logger.LogDebug("Logging a list of groups names in OpenId response: {@groupsInLoggedUser}", groupsInLoggedUser);

            bool hasGroupForAdminPortalRole = groupsInLoggedUser.Contains(_configuration.GetSection("KeyCloak")["PortalAdminGroup"]);
            _logger.LogInformation("Has OpenIDUser {name} portal admin group? {hasGroupForAdminPortalRole}", username, hasGroupForAdminPortalRole);

            // Only portal groups that carry an OpenId link take part, so memberships in other
            // groups are not touched by this method.
            var allOpenIdGroups = await _groupManager.GetAllOpenIdGroupsAsync();
            _logger.LogDebug("Logging a list of infoport groups with openid link: {@allOpenIdGroups}", allOpenIdGroups);

            // Keeps the token's profile data from being written more than once per call. It is set
            // after the first successful UpdateAsync on a matching group.
            bool isUpdated = false;

            foreach (var openIdGroup in allOpenIdGroups)
            {
                bool portalGroupIsEquelToUserOpenIdGroup = groupsInLoggedUser.Where(group => group == openIdGroup.OpenIdGroupName).Any();
                _logger.LogDebug("Infoport group {@openIdGroup} is in OpenId response: {@portalGroupIsEquelToUserOpenIdGroup}", openIdGroup.Name, portalGroupIsEquelToUserOpenIdGroup);

                // An account is created only when the token names at least one linked group, and
                // the new account starts with RepositoryId 1. Once created, it is non-null for the
                // rest of the pass, so the sync below adds it to this group at once.
                if (applicationUser == null && portalGroupIsEquelToUserOpenIdGroup)
                {
                    _logger.LogInformation("User {name} does not exist.", username);
                    var result = await _userManager.CreateAsync(new ApplicationUser { Email = email, UserName = username, FirstName = givenname, SurName = surname, RepositoryId = 1 });
                    if (result.Succeeded)
                    {
                        applicationUser = await _userManager.FindByNameAsync(username);
                        _logger.LogInformation("User {name} created.", username);
                    }
                }
                else
                {
                    _logger.LogInformation("User {name} does exist.", username);
                    if (!isUpdated && portalGroupIsEquelToUserOpenIdGroup)
                    {
                        // Email, first name and last name are copied from the token. UpdateAsync
                        // runs even when none of them differ.
                        if (applicationUser.Email != email) 
                        { 
                            applicationUser.Email = email; 
                        }
                        if(applicationUser.FirstName != givenname)
                        {
                            applicationUser.FirstName = givenname;
                        }
                        if (applicationUser.SurName != surname)
                        {
                            applicationUser.SurName = surname;
                        }
                        var result = await _userManager.UpdateAsync(applicationUser);
                        if(result.Succeeded)
                        {
                            _logger.LogInformation("User {name} updated.", username);
                            isUpdated = true;
                        }
                    }
                }
                // Membership sync runs for every linked group, matched or not, so a group missing
                // from the token removes the account from it.
                if (applicationUser != null)
                {
                    bool isInGroup = await _groupManager.IsInUserAsync(openIdGroup, applicationUser);
                    _logger.LogDebug("Is user {@applicationUser} in Infoport group {@openIdGroup}: {@isInGroup}", applicationUser.UserName, openIdGroup.Name, isInGroup);
                    if (isInGroup && !portalGroupIsEquelToUserOpenIdGroup)
                    {
                        await _groupManager.RemoveFromUserAsync(openIdGroup, applicationUser);

                        var rolesInInfoportGroup = await _userManager.GetSpecialListRolesAsync(applicationUser, new Repository() { Id = openIdGroup.RepositoryId });
                        var groupsInRepository = await _groupManager.GetGroupsInUserRepoAsync(applicationUser, new Repository() { Id = openIdGroup.RepositoryId });
                        // The Repository role for the group's repository is dropped only when the
                        // account has no group left there and no other role there. Example:
                        // leaving the last group of repository 4 while holding only Repository
                        // there removes that role; holding any other role there keeps it.
                        if (!groupsInRepository.Any() && !rolesInInfoportGroup.Any(r => r.Role.Name != "Repository"))
                        {
                            await _userManager.RemoveFromRoleRepoAsync(applicationUser, new Repository() { Id = openIdGroup.RepositoryId }, "Repository");
                        }
                        _logger.LogInformation("User {name} removed from group {group}.", username, openIdGroup.Name);
                    } else if(!isInGroup && portalGroupIsEquelToUserOpenIdGroup)
                    {
                        await _groupManager.AddToUserAsync(openIdGroup, applicationUser); //aby bylo možné logovat do infoportu, přidá to skupinu a repo
                        await _userManager.AddToRoleRepoAsync(applicationUser, new Repository() { Id = openIdGroup.RepositoryId }, "Repository");

                        // When several groups are added in one call, the repository of the last
                        // one added ends up as the account's RepositoryId.
                        applicationUser.RepositoryId = openIdGroup.RepositoryId;
                        var updateResult = await _userManager.UpdateAsync(applicationUser); //aby se hned repo přenastavilo na repositář

                        _logger.LogInformation("User {name} added to group {group}.", username, openIdGroup.Name);
                    }
                }
            }

            // A token that names the admin group but no linked group still gets an account,
            // created here.
            if (applicationUser != null || hasGroupForAdminPortalRole)
            {
                if (applicationUser == null)
                {
                    _logger.LogInformation("User {name} does not exist.", username);
                    var addUserResult = await _userManager.CreateAsync(new ApplicationUser { Email = email, UserName = username, FirstName = givenname, SurName = surname, RepositoryId = 1 });
                    if (addUserResult.Succeeded)
                    {
                        applicationUser = await _userManager.FindByNameAsync(username);
                        _logger.LogInformation("User {name} created.", username);
                    }
                }
                if (applicationUser != null)
                {
                    // The role is checked without a repository but added and removed through the
                    // repository-scoped calls with Id 1. As a result, the admin state follows the
                    // token on every sign-in.
                    bool hasUserPermission = await _userManager.IsInRoleAsync(applicationUser, "AdminPortal");
                    if (!hasGroupForAdminPortalRole && hasUserPermission)
                    {
                        await _userManager.RemoveFromRoleRepoAsync(applicationUser, new Repository() { Id = 1 }, "AdminPortal");
                        _logger.LogInformation("Permission Admin Portal have been removed for user {user}.", username);
                    }
                    else if (hasGroupForAdminPortalRole && !hasUserPermission)
                    {
                        await _userManager.AddToRoleRepoAsync(applicationUser, new Repository() { Id = 1 }, "AdminPortal");
                        _logger.LogInformation("Permission Admin Portal have been added for user {user}.", username);
                    }

                    // The new identity uses the caller's claim type as its authentication type and
                    // holds only Name and NameIdentifier; other provider claims are not carried
                    // over.
                    ClaimsIdentity applicationUserClaims = new ClaimsIdentity(currentClaimType);

                    applicationUserClaims.AddClaims(new Claim[] {
                                                                    new Claim(ClaimTypes.Name, applicationUser.UserName),
                                                                    new Claim(ClaimTypes.NameIdentifier, applicationUser.Id)
                                                                 });
                    // Signs in persistently and waits for it synchronously before the principal is
                    // replaced.
                    _signInManager.SignInAsync(applicationUser, isPersistent: true).Wait();

                    principal = new ClaimsPrincipal(applicationUserClaims);

                    return principal;
                }
            }
            // Reached when no account exists or could be created and the token lacks the admin
            // group; nothing is signed in.
            return principal;
        }
    }
}
