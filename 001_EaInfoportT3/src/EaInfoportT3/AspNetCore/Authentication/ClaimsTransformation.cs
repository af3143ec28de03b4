/*
 * Turns a principal signed in through Windows authentication (NTLM, Kerberos or Negotiate) or a
 * federated login into an application principal, and leaves a principal that already carries the
 * application scheme alone. TransformAsync first gathers candidate user names from the incoming
 * identity. It then hands federated logins to the OpenID coordinator when the KeyCloak section is
 * active, or Windows logins to NtlmTransformation when LDAP automatic login is on.
 * NtlmTransformation resolves the application user through the Active Directory manager and checks
 * that the user can reach a repository that is not deleted, switching repositories or signing out
 * as needed. It then signs the user in and builds a new principal, while every other case logs and
 * returns the original principal unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AspNetCore.Authentication.OpenId;
using EaInfoportT3.Helpers;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AspNetCore.Authentication
{
    /// <summary>
    /// Registered as an IClaimsTransformation, so ASP.NET Core calls TransformAsync after
    /// authentication succeeds; the constructor only stores the injected collaborators.
    /// </summary>
    public class ClaimsTransformation : IClaimsTransformation
    {
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly SignInManager<ApplicationUser> _signInManager;
        private readonly OpenIdCordinator _openIdCordinator;
        private readonly IConfiguration _configuration;
        private readonly ILogger<ClaimsTransformation> _logger;
        private readonly IUserActiveDirectoryManager _userActiveDirectoryManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        private readonly InfoportManager _infoportManager;

        public ClaimsTransformation(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager, SignInManager<ApplicationUser> signInManager, IConfiguration configuration, ILogger<ClaimsTransformation> logger, OpenIdCordinator openIdCordinator, IUserActiveDirectoryManager userActiveDirectoryManager, RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager, InfoportManager infoportManager)
        {
            _userManager = userManager;
            _groupManager = groupManager;
            _signInManager = signInManager;
            _openIdCordinator = openIdCordinator;
            _configuration = configuration;
            _logger = logger;
            _userActiveDirectoryManager = userActiveDirectoryManager;
            _repositoryManager = repositoryManager;
            _infoportManager = infoportManager;
        }

        /// <summary>
        /// Returns either a replacement principal built under the application scheme or the very
        /// principal it was given; which one depends on the authentication type, the collected name
        /// alternatives and the KeyCloak and LDAP configuration sections.
        /// </summary>
        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {
            _logger.LogDebug("Starting Transform Claims");

            // Writes the whole incoming principal as JSON at debug level, so debug logs contain
            // every claim value.
            _logger.LogDebug(ClaimsPrincipalHelper.ToJson(principal).ToJsonString());


            var userName = (string)null;
            var userEmail = (string)null;
            var givenName = (string)null;
            var surName = (string)null;

            _logger.LogTrace("username: '{username}' email: '{email}' givenname: '{givenname}' surname: '{surname}'", userName, userEmail, givenName, surName);


            // A principal that already carries the application scheme, such as one restored from
            // the sign-in cookie, needs no work; without this check the directory lookup and
            // sign-in could run again.
            if (principal.Identity.AuthenticationType != IdentityConstants.ApplicationScheme)
            {
                _logger.LogTrace("Transformation is neded");
                var nameAlternatives = new List<string>();
                if (principal.Identity.Name != null)
                {
                    nameAlternatives.Add(principal.Identity.Name);
                }

                switch (principal.Identity.AuthenticationType)
                {
                    case "NTLM":
                        {
                            _logger.LogTrace("NTLM Transformation");
                            // Keeps the part after the last backslash, dropping the domain; a name
                            // with no backslash is added a second time unchanged. The Kerberos and
                            // Negotiate cases below do the same.
                            var name = principal.Identity.Name.Split('\\').Last();
                            nameAlternatives.Add(name);
                            _logger.LogTrace("Add alternative name {name}", name);
                        }break;


                    case "Kerberos":
                        {
                            _logger.LogTrace("Kerberos Transformation");
                            var name = principal.Identity.Name.Split('\\').Last();
                            nameAlternatives.Add(name);
                            _logger.LogTrace("Add alternative name {name}", name);
                        }break;

                    case "Negotiate":
                        {
                            _logger.LogTrace("Negotiate Transformation");
                            var name = principal.Identity.Name.Split('\\').Last();
                            nameAlternatives.Add(name);
                            _logger.LogTrace("Add alternative name {name}", name);
                        }break;

                    case "AuthenticationTypes.Federation":
                        {
                            _logger.LogTrace("AuthenticationTypes.Federation Transformation");
                            // Takes the first claim whose type contains the configured text
                            // (default "emailaddress"); this is a substring match, so full
                            // claim-type URIs also match. With no such claim, the email falls back
                            // to the identity name plus a fixed OpenID domain.
                            userEmail = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue<string>("EmailContains", "emailaddress"))).Select(u => u.Value).FirstOrDefault()
                                ?? principal.Identity.Name + "@OpenIDEaInfoportT3.example";
                            // Given name and surname follow the same substring rule and stay null
                            // when no claim matches.
                            givenName = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue<string>("GivenNameContains", "givenname"))).Select(u => u.Value).FirstOrDefault();
                            surName = principal.Claims.Where(u => u.Type.Contains(_configuration.GetSection("KeyCloak").GetValue<string>("SurNameContains", "surname"))).Select(u => u.Value).FirstOrDefault();

                            // Name claims may arrive HTML-encoded; decoding turns "&amp;" back
                            // into "&".
                            givenName = HttpUtility.HtmlDecode(givenName);
                            surName = HttpUtility.HtmlDecode(surName);

                            if (principal.Identity.Name != null)
                            {
                                nameAlternatives.Add(principal.Identity.Name.Split('@').First());
                            }
                            if (_configuration.GetSection("KeyCloak").GetValue<bool>("Active", false))
                            {
                                // Looks for a claim whose type equals the configured
                                // ClaimToMatchToUser, which defaults to the identity name itself.
                                // SingleOrDefault throws if two claims share that type, and null
                                // is added to the list when none does.
                                var matchedClaim = principal.Claims.Where(u => u.Type == _configuration.GetSection("KeyCloak").GetValue<string>("ClaimToMatchToUser", principal.Identity.Name)).Select(u => u.Value).SingleOrDefault();
                                nameAlternatives.Add(matchedClaim);
                                _logger.LogTrace("Add alternative name {name}", matchedClaim);
                            }
                            _logger.LogTrace("username: '{username}' email: '{email}' givenname: '{givenname}' surname: '{surname}'", userName, userEmail, givenName, surName);
                        }break;

                    default:
                        {
                            _logger.LogTrace("Unknown '{authtype}' Transformation", principal.Identity.AuthenticationType);
                        }break;
                }

                // Only a federated login with KeyCloak active goes to the OpenID coordinator. A
                // federated login with KeyCloak off falls into the LDAP branch, matches none of
                // its Windows types and ends at the error log below.
                if (principal.Identity.AuthenticationType == "AuthenticationTypes.Federation" &&  _configuration.GetSection("KeyCloak").GetValue<bool>("Active", false))
                {
                    _logger.LogDebug("Return OpenIdTransformation principal");
                    return _openIdCordinator.OpenIdTransformation(principal, IdentityConstants.ApplicationScheme);
                }
                else if (_configuration.GetSection("LDAP").GetValue<bool>("automaticLogin", false))
                {
                    // All three Windows types share NtlmTransformation, and they reach it only
                    // when LDAP automaticLogin is enabled.
                    if (principal.Identity.AuthenticationType == "NTLM")
                    {
                        _logger.LogDebug("Return NtlmTransformation principal");
                        return NtlmTransformation(principal, nameAlternatives, IdentityConstants.ApplicationScheme);
                    }
                    else if (principal.Identity.AuthenticationType == "Kerberos")
                    {
                        _logger.LogDebug("Return KerberosTransformation principal");
                        return NtlmTransformation(principal, nameAlternatives, IdentityConstants.ApplicationScheme);
                    }
                    else if (principal.Identity.AuthenticationType == "Negotiate")
                    {
                        _logger.LogDebug("Return NegotiateTransformation principal");
                        return NtlmTransformation(principal, nameAlternatives, IdentityConstants.ApplicationScheme);
                    }
                }
                // Reached whenever no branch returned, for example when LDAP automatic login is
                // off or the type is unknown; the original principal is then returned as it is.
                _logger.LogError("Transformation is neded, but it has not been done");
            } else
            {
                _logger.LogTrace("Transformation is not neded");
            }
            _logger.LogDebug("Return original principal");
            return principal;
        }

        /// <summary>
        /// Maps the name alternatives to an application user, enforces repository access, signs the
        /// user in persistently and returns a principal holding only Name and NameIdentifier
        /// claims. The async calls are blocked on with Result and Wait, so this runs synchronously
        /// inside TransformAsync.
        /// </summary>
        private ClaimsPrincipal NtlmTransformation(ClaimsPrincipal principal, List<string> nameAlternatives, string currentClaimType)
        {
            _logger.LogDebug("Starting Ntlm/Kerberos Transformation");

            // A null user means no match, and the original principal is returned unchanged at the
            // end.
            var applicationUser = _userActiveDirectoryManager.NtlmCheckAndSyncLoginAgainstActiveDirectory(nameAlternatives);
            if (applicationUser != null)
            {
                // Loads the user's current repository; its IsDeleted flag drives the checks below.
                var repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;
                _logger.LogTrace("Application user is in repository '{repoid}'", repo.Id);

                // The user keeps the current repository when it is not deleted and they hold
                // either the Repository role or the AdminPortal role. A deleted repository always
                // forces the search for another one.
                if (!_userManager.IsInRoleAsync(applicationUser, "Repository").Result || repo.IsDeleted)
                {
                    _logger.LogTrace("Application user has not Repository role or Repository is deleted");
                    if (!_userManager.IsInRoleAsync(applicationUser, "AdminPortal").Result || repo.IsDeleted)
                    {
                        _logger.LogTrace("Application user has not Portal Admin");
                        var repoAble = false;
                        //Exist another non deleted repo ?
                        foreach (var repoNonDel in _repositoryManager.GetAllNonDeleteRepositoriesAsync().Result)
                        {
                            // Picks the first non-deleted repository where the user holds
                            // Repository through user claims, or where the user is an AdminPortal
                            // user at all, and switches to it.
                            if (_userManager.IsInRoleRepoAsyncOnlyUserClaims(applicationUser, repoNonDel, "Repository").Result || _userManager.IsInRoleAsync(applicationUser, "AdminPortal").Result)
                            {
                                _infoportManager.SwitchRepository(applicationUser, repoNonDel.Id);
                                repoAble = true;
                                _logger.LogTrace("Try to swith User to repository '{repo}' due to User Claims", repoNonDel.Id);
                                break;
                            }else
                            {
                                // Otherwise a repository is accepted when any of its groups
                                // contains the user; the groups are tested in order until one
                                // matches.
                                var firstUserGroup = _groupManager.GetGroupsInRepoAsync(repoNonDel).Result.FirstOrDefault(group => _groupManager.IsInUserAsync(group, applicationUser).Result);
                                if (firstUserGroup != null)
                                {
                                    _infoportManager.SwitchRepository(applicationUser, repoNonDel.Id);
                                    repoAble = true;
                                    _logger.LogTrace("Try to swith User to repository '{repo}' due to Group {group} Claims", repoNonDel.Id, firstUserGroup.Id);
                                    break;
                                }
                            }                            
                        }
                        // With no reachable repository, the user is signed out and the
                        // untransformed principal is returned, so no application identity is
                        // created.
                        if (!repoAble)
                        {
                            _logger.LogInformation("The user was not switched to another repository and will be logged out.");
                            _signInManager.SignOutAsync().Wait();
                            return principal;
                        }
                    } 
                }

                _logger.LogTrace("Creating new identity {name} {id}", applicationUser.UserName, applicationUser.Id);
                // The identity's authentication type is the scheme passed in, which lets the check
                // at the top of TransformAsync recognise the resulting principal.
                var identity = new ClaimsIdentity(currentClaimType);
                identity.AddClaims(new[]
                {
                            new Claim(ClaimTypes.Name, applicationUser.UserName),
                            new Claim(ClaimTypes.NameIdentifier, applicationUser.Id)
                        });

                // A persistent sign-in issues the application cookie, so later requests arrive
                // already under the application scheme.
                _signInManager.SignInAsync(applicationUser, isPersistent: true).Wait();

                principal = new ClaimsPrincipal(identity);
                _logger.LogDebug("Return new principal");
                return principal;
            }
            else
            {
                _logger.LogDebug("Application user is null");
            }
            _logger.LogDebug("Return original principal");
            return principal;
        }
    }
}
