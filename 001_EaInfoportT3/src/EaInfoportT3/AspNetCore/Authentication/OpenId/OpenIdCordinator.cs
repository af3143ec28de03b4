using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    /// <summary>
    /// Maps a user signed in at the OpenID provider to a portal account: the account is created on
    /// the first sign-in, joins the portal groups the token's group claim names (and their
    /// repositories), becomes a portal administrator when the token names the portal admin group,
    /// and is signed in.
    /// </summary>
    public class OpenIdCordinator
    {
        private readonly IOpenIdManager _openIdManager;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly SignInManager<ApplicationUser> _signInManager;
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

        public ClaimsPrincipal OpenIdTransformation(ClaimsPrincipal principal, string currentClaimType)
        {
            var token = _openIdManager.GetOpenIdToken(principal);
            if (string.IsNullOrEmpty(token.UserName))
            {
                _logger.LogWarning("OpenID token carries no user name");
                return principal;
            }

            var section = _configuration.GetSection(OpenIdConsts.OPENID_SECTION);
            var groups = _groupManager.Groups.Where(group => token.Groups.Contains(group.Name)).ToList();
            // With OnlyOpenIdGroups, a user in none of the portal's groups gets no account.
            if (groups.Count == 0 && section.GetValue("OnlyOpenIdGroups", false))
            {
                _logger.LogInformation("OpenID user {name} is in no portal group", token.UserName);
                return principal;
            }

            var user = _userManager.FindByNameAsync(token.UserName).Result;
            if (user == null)
            {
                user = new ApplicationUser { UserName = token.UserName, Email = token.Email, FirstName = token.GivenName, SurName = token.SurName, RepositoryId = 1 };
                var result = _userManager.CreateAsync(user).Result;
                if (!result.Succeeded)
                {
                    _logger.LogError("I couldn't create a user in DB: {name}", token.UserName);
                    return principal;
                }
            }

            foreach (var group in groups)
            {
                if (!_groupManager.IsInUserAsync(group, user).Result)
                    _ = _userManager.AddToGroupAsync(user, group).Result;
                _ = _userManager.AddToRoleRepoAsync(user, new Repository { Id = group.RepositoryId }, "Repository").Result;
            }

            var portalAdminGroup = section[OpenIdConsts.CONFIGURABLE_PORTAL_ADMIN_GROUP_KEY];
            if (!string.IsNullOrEmpty(portalAdminGroup) && token.Groups.Contains(portalAdminGroup) && !_userManager.IsInRoleAsync(user, "AdminPortal").Result)
                _ = _userManager.AddToRoleAsync(user, "AdminPortal").Result;

            _signInManager.SignInAsync(user, isPersistent: false).Wait();

            var identity = new ClaimsIdentity(currentClaimType);
            identity.AddClaims(new[]
            {
                new Claim(ClaimTypes.Name, user.UserName),
                new Claim(ClaimTypes.NameIdentifier, user.Id)
            });
            return new ClaimsPrincipal(identity);
        }
    }
}
