using System.Security.Claims;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Web; //pro HTML decode
using System.Linq;
using EaInfoportT3.Helpers;

namespace Calvovia.AspNetCore.Authentication  // Jmenný prostor aplikace
{
    public class ClaimsTransformation : IClaimsTransformation
    {
        private readonly ApplicationUserManager _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly SignInManager<ApplicationUser> _signInManager;
        private readonly IConfiguration _configuration;
        private readonly ILogger<ClaimsTransformation> _logger;

        #region Konstruktor
        /// <summary>
        /// Vytváří automaticky instanci (injektuje) služby definované v Startup.cs. 
        /// </summary>
        /// <param name="userManager"></param>
        /// <param name="groupManager"></param>
        /// <param name="signInManager"></param>
        /// <param name="configuration"></param>
        /// <param name="logger"></param>
        public ClaimsTransformation(
            ApplicationUserManager userManager, ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager, SignInManager<ApplicationUser> signInManager, IConfiguration configuration, ILogger<ClaimsTransformation> logger
            )
        {
            _userManager = userManager;
            _groupManager = groupManager;
            _signInManager = signInManager;
            _configuration = configuration;
            _logger = logger;
        }
        #endregion

        #region HlavniMetoda
        /// <summary>
        /// Hlavní metoda pro zpracování dat o přihlášeném uživateli při vstupu 
        /// do aplikace (přístupu k aplikaci). Do claimu předává informace o přihlášeném 
        /// uživateli zvoleným způsobem.
        /// </summary>
        /// <param name="principal"></param>
        /// <returns></returns>    
        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {
            _logger.LogDebug("Starting Transform Claims");
            _logger.LogDebug(principal.ToJson().ToJsonString());
            string username = null;

            string email = null;
            string givenname = null;
            string surname = null;
            string currentClaimType = IdentityConstants.ApplicationScheme; // typ claimu, který aktuálně chceme ("Identity.Application")
            if (principal.Identity.AuthenticationType != currentClaimType)
            {
                var nameAlternatives = new List<string>();
                if (principal.Identity.Name != null) // zakoduje četné možnosti, jak teoreticky může být toto jméno zapsáno v user manageru
                {
                    nameAlternatives.Add(principal.Identity.Name);
                }

                switch (principal.Identity.AuthenticationType)
                {
                    case "NTLM":
                        nameAlternatives.Add(principal.Identity.Name.Split('\\').Last());
                        break;
                    case "AuthenticationTypes.Federation":
                        email = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("EmailContains", "emailaddress"))).Select(u => u.Value).FirstOrDefault() ?? principal.Identity.Name + "@OpenIDEaInfoportT3.cz";
                        givenname = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("GivenNameContains", "givenname"))).Select(u => u.Value).FirstOrDefault();
                        surname = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("SurNameContains", "surname"))).Select(u => u.Value).FirstOrDefault();
                        givenname = HttpUtility.HtmlDecode(givenname);
                        surname = HttpUtility.HtmlDecode(surname); //zbaví se hatečků a podobného balastu v data
                        if (principal.Identity.Name != null)
                        {
                            nameAlternatives.Add(principal.Identity.Name.Split('@').First());
                        }

                        if (_configuration.GetSection("KeyCloak").GetValue("Active", false))
                        {
                            username = principal.Claims.Where(u => u.Type == _configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToUser", principal.Identity.Name)).Select(u => u.Value).SingleOrDefault();
                            nameAlternatives.Add(username);
                        }
                        break;
                }

                if (principal.Identity.AuthenticationType == "AuthenticationTypes.Federation" && _configuration.GetSection("KeyCloak").GetValue("Active", false))
                {
                    ClaimsPrincipal claimsPrincipal = await KeyCloakTransformation(principal, nameAlternatives, currentClaimType, username, email, givenname, surname);
                    return claimsPrincipal;
                }
                else if (principal.Identity.AuthenticationType == "NTLM" && _configuration.GetSection("LDAP").GetValue("automaticLogin", false))
                {
                    ClaimsPrincipal claimsPrincipal = await NtlmTransformation(principal, nameAlternatives, currentClaimType);

                    return claimsPrincipal;
                }
            }
            return principal;
        }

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
            return applicationUser;
        }

        private async Task<ClaimsPrincipal> NtlmTransformation(ClaimsPrincipal principal, List<string> nameAlternatives, string currentClaimType)
        {
            ApplicationUser applicationUser = await AmIExist(nameAlternatives);
            
            if (applicationUser != null)
            {
                ClaimsIdentity applicationUserClaims = new ClaimsIdentity(currentClaimType);
                applicationUserClaims.AddClaims(new Claim[] {
                                                            new Claim(ClaimTypes.Name, applicationUser.UserName),
                                                            new Claim(ClaimTypes.NameIdentifier, applicationUser.Id)
                                                             });
                _signInManager.SignInAsync(applicationUser, isPersistent: true).Wait();//NTLMLogin
                principal = new ClaimsPrincipal(applicationUserClaims);
                return principal;
            }         
            return principal;
        }

        private async Task<ClaimsPrincipal> KeyCloakTransformation(ClaimsPrincipal principal, List<string> nameAlternatives, string currentClaimType, string username, string email, string givenname, string surname)
        {
            ApplicationUser applicationUser = await AmIExist(nameAlternatives);

            string confClaimGroup = _configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToGroup", "groups");
            var groupsInLoggedUser = principal.Claims.Where(c => c.Type == confClaimGroup).Select(c => c.Value).ToList();

            _logger.LogDebug("Logging a list of groups names in OpenId response: {@groupsInLoggedUser}", groupsInLoggedUser);

            bool hasGroupForAdminPortalRole = groupsInLoggedUser.Contains(_configuration.GetSection("KeyCloak")["PortalAdminGroup"]);
            _logger.LogInformation("Has OpenIDUser {name} portal admin group? {hasGroupForAdminPortalRole}", username, hasGroupForAdminPortalRole);

            var allOpenIdGroups = await _groupManager.GetAllOpenIdGroupsAsync();
            _logger.LogDebug("Logging a list of infoport groups with openid link: {@allOpenIdGroups}", allOpenIdGroups);

            bool isUpdated = false;

            foreach (var openIdGroup in allOpenIdGroups)
            {
                bool portalGroupIsEquelToUserOpenIdGroup = groupsInLoggedUser.Where(group => group == openIdGroup.OpenIdGroupName).Any();
                _logger.LogDebug("Infoport group {@openIdGroup} is in OpenId response: {@portalGroupIsEquelToUserOpenIdGroup}", openIdGroup.Name, portalGroupIsEquelToUserOpenIdGroup);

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
                if (applicationUser != null)
                {
                    bool isInGroup = await _groupManager.IsInUserAsync(openIdGroup, applicationUser);
                    _logger.LogDebug("Is user {@applicationUser} in Infoport group {@openIdGroup}: {@isInGroup}", applicationUser.UserName, openIdGroup.Name, isInGroup);
                    if (isInGroup && !portalGroupIsEquelToUserOpenIdGroup)
                    {
                        await _groupManager.RemoveFromUserAsync(openIdGroup, applicationUser);

                        var rolesInInfoportGroup = await _userManager.GetRolesFromRepoAsync(applicationUser, openIdGroup.Repository);
                        if (!rolesInInfoportGroup.Any())
                        {
                            await _userManager.RemoveFromRoleRepoAsync(applicationUser, openIdGroup.Repository, "Repository");
                        }
                        _logger.LogInformation("User {name} removed from group {group}.", username, openIdGroup.Name);
                    } else if(!isInGroup && portalGroupIsEquelToUserOpenIdGroup)
                    {
                        await _groupManager.AddToUserAsync(openIdGroup, applicationUser); //aby bylo možné logovat do infoportu, přidá to skupinu a repo
                        await _userManager.AddToRoleRepoAsync(applicationUser, openIdGroup.Repository, "Repository");

                        applicationUser.RepositoryId = openIdGroup.RepositoryId;
                        var updateResult = await _userManager.UpdateAsync(applicationUser); //aby se hned repo přenastavilo na repositář

                        _logger.LogInformation("User {name} added to group {group}.", username, openIdGroup.Name);
                    }
                }
            }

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

                    ClaimsIdentity applicationUserClaims = new ClaimsIdentity(currentClaimType);

                    applicationUserClaims.AddClaims(new Claim[] {
                                                                    new Claim(ClaimTypes.Name, applicationUser.UserName),
                                                                    new Claim(ClaimTypes.NameIdentifier, applicationUser.Id)
                                                                 });
                    _signInManager.SignInAsync(applicationUser, isPersistent: true).Wait();

                    principal = new ClaimsPrincipal(applicationUserClaims);

                    return principal;
                }
            }
            return principal;
        }
        #endregion
    }
}
