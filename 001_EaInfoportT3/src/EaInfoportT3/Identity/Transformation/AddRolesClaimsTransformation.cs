/*
 * Replaces a principal from any other authentication scheme with an Identity.Application principal
 * built from the matching stored user, so later code sees that user's stored name and id.
 */
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;

namespace EaInfoportT3.Identity.Transformation
{
    public class AddRolesClaimsTransformation : IClaimsTransformation
    {
        private readonly UserManager<ApplicationUser> _userManager;
        public AddRolesClaimsTransformation(UserManager<ApplicationUser> userManager)
        {
            _userManager = userManager;
        }
        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {

            if (principal.Identity.AuthenticationType != "Identity.Application")
            {
                var newIdentity = new ClaimsIdentity("Identity.Application");

                // A name such as DOMAIN\name is tried whole first, then as the text after its last
                // backslash, so accounts stored without the domain part still match.
                var user = await _userManager.FindByNameAsync(principal.Identity.Name) ?? await _userManager.FindByNameAsync(principal.Identity.Name.Split('\\').Last());
          
                if (user != null)
                {
                    newIdentity.AddClaims(new[]
                    {
                        new Claim(ClaimTypes.Name, user.UserName),
                        new Claim(ClaimTypes.NameIdentifier, user.Id),
                    });
                    // The new principal carries only these two claims, and the incoming claims are
                    // dropped; with no matching user the incoming principal is returned unchanged.
                    return new ClaimsPrincipal(newIdentity);
                }
            }
            return principal;
        }
    }
}
