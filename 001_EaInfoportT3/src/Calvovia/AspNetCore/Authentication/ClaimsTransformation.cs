/*
 * Maps a principal from Windows (NTLM) or federated (KeyCloak) sign-in onto a local application
 * user account. TransformAsync leaves alone principals that already use the Identity.Application
 * scheme. For other principals it builds a list of candidate user names from the external
 * identity. It then dispatches by authentication type, but only when that type's config switch in
 * the "KeyCloak" or "LDAP" section is on; otherwise it returns the principal unchanged. The NTLM
 * path resolves the candidates through AmIExist and signs the user in, while the federation path
 * passes the candidates plus email and names to KeyCloakTransformation.
 */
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
            // Principals that already have this authentication type come from the application's
            // own cookie and are returned as they are; the identity built in NtlmTransformation
            // uses this same type, so it is not transformed again.
            string currentClaimType = IdentityConstants.ApplicationScheme; // typ claimu, který aktuálně chceme ("Identity.Application")
            if (principal.Identity.AuthenticationType != currentClaimType)
            {
                var nameAlternatives = new List<string>();
                // The full name is added first, so AmIExist tries it before any shortened form
                // added below.
                if (principal.Identity.Name != null) // zakoduje četné možnosti, jak teoreticky může být toto jméno zapsáno v user manageru
                {
                    nameAlternatives.Add(principal.Identity.Name);
                }

                switch (principal.Identity.AuthenticationType)
                {
                    case "NTLM":
                        // For example "DOMAIN\jnovak" adds "jnovak"; a name with no backslash is
                        // simply added a second time.
                        nameAlternatives.Add(principal.Identity.Name.Split('\\').Last());
                        break;
                    case "AuthenticationTypes.Federation":
                        // Claim types are matched by substring, so a long URI type ending in
                        // "emailaddress" matches the short default. If no claim matches, the email
                        // is built from the identity name plus a fixed domain suffix.
                        email = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("EmailContains", "emailaddress"))).Select(u => u.Value).FirstOrDefault() ?? principal.Identity.Name + "@OpenIDEaInfoportT3.cz";
                        givenname = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("GivenNameContains", "givenname"))).Select(u => u.Value).FirstOrDefault();
                        surname = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue("SurNameContains", "surname"))).Select(u => u.Value).FirstOrDefault();
                        // HtmlDecode turns entities such as "&#233;" back into characters; a null
                        // value stays null.
                        givenname = HttpUtility.HtmlDecode(givenname);
                        surname = HttpUtility.HtmlDecode(surname); //zbaví se hatečků a podobného balastu v data
                        if (principal.Identity.Name != null)
                        {
                            nameAlternatives.Add(principal.Identity.Name.Split('@').First());
                        }

                        if (_configuration.GetSection("KeyCloak").GetValue("Active", false))
                        {
                            // The result is null when no claim has the configured type; AmIExist
                            // skips null entries, so adding it is harmless.
                            username = principal.Claims.Where(u => u.Type == _configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToUser", principal.Identity.Name)).Select(u => u.Value).SingleOrDefault();
                            nameAlternatives.Add(username);
                        }
                        break;
                }

                // When KeyCloak is not active, federated principals skip both branches and are
                // returned unchanged, even though email and names were read above.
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

        /// <summary>
        /// Tries each candidate in list order and returns the first user that exists and is not
        /// flagged deleted. A deleted match does not stop the search, so a later candidate can
        /// still match. Returns null for an empty list or when nothing matches.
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

        private async Task<ClaimsPrincipal> NtlmTransformation(ClaimsPrincipal principal, List<string> nameAlternatives, string currentClaimType)
        {
            ApplicationUser applicationUser = await AmIExist(nameAlternatives);
            
            if (applicationUser != null)
            {
                // The new identity gets the Identity.Application type, so a later pass through
                // TransformAsync leaves it alone. Only the name and id claims are carried over,
                // and the external claims are not copied.
                ClaimsIdentity applicationUserClaims = new ClaimsIdentity(currentClaimType);
                applicationUserClaims.AddClaims(new Claim[] {
                                                            new Claim(ClaimTypes.Name, applicationUser.UserName),
                                                            new Claim(ClaimTypes.NameIdentifier, applicationUser.Id)
                                                             });
                // Signs in with a persistent cookie, so later requests authenticate through the
                // application scheme instead of NTLM; the call blocks until sign-in completes.
                _signInManager.SignInAsync(applicationUser, isPersistent: true).Wait();//NTLMLogin
                principal = new ClaimsPrincipal(applicationUserClaims);
                return principal;
            }         
            // With no matching local user, the original NTLM principal is returned unchanged.
            return principal;
        }
        #endregion
    }
}
