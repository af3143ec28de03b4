/*
 * Builds an OpenIdToken from a principal's claims, reading claim types from one configuration
 * section captured at construction. Email, given name and surname each come from the first claim
 * whose type contains a configured or default text; email falls back to the user name plus a
 * constant suffix.
 */
using System.Security.Claims;
using System.Web;

namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    /// <summary>
    /// Reads the user from the provider's claims; which claim holds what is set in the "KeyCloak"
    /// section (OpenIdConsts).
    /// </summary>
    public class OpenIdManager : IOpenIdManager
    {
        private readonly IConfigurationSection _section;

        public OpenIdManager(IConfiguration configuration)
        {
            _section = configuration.GetSection(OpenIdConsts.OPENID_SECTION);
        }

        public OpenIdToken GetOpenIdToken(ClaimsPrincipal principal)
        {
            var userType = _section.GetValue(OpenIdConsts.CONFIGURABLE_USER_KEY, OpenIdConsts.DEFAULT_USER_TYPE);
            // FindFirst matches the claim type exactly, unlike ClaimContaining; when both it and
            // Identity.Name give null, UserName is null and Email is the suffix alone, since null
            // plus a string yields that string.
            var userName = principal.FindFirst(userType)?.Value ?? principal.Identity?.Name;

            return new OpenIdToken
            {
                UserName = userName,
                Email = ClaimContaining(principal, OpenIdConsts.CONFIGURABLE_EMAIL_KEY, "emailaddress") ?? userName + OpenIdConsts.DEFAULT_OPENID_EMAIL_POST,
                GivenName = HttpUtility.HtmlDecode(ClaimContaining(principal, OpenIdConsts.CONFIGURABLE_GIVENNAME_KEY, "givenname")),
                SurName = HttpUtility.HtmlDecode(ClaimContaining(principal, OpenIdConsts.CONFIGURABLE_SURNAME_KEY, "surname"))
            };
        }

        /// <summary>
        /// The first claim whose type contains the configured text.
        /// </summary>
        private string ClaimContaining(ClaimsPrincipal principal, string key, string defaultText)
        {
            var text = _section.GetValue(key, defaultText);
            // Contains is ordinal and case-sensitive; when several claims match, the first in
            // enumeration order wins, and none gives null.
            return principal.Claims.FirstOrDefault(claim => claim.Type.Contains(text))?.Value;
        }
    }
}
