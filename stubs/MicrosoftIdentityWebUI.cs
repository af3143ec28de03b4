// Stand-in for the Microsoft.Identity.Web.UI package (not served): AddMicrosoftIdentityUI adds the
// sign-in and sign-out pages of a Microsoft Entra ID (Azure AD) sign-in,
// /MicrosoftIdentity/Account/SignIn and /MicrosoftIdentity/Account/SignOut.
using System.Reflection;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Identity.Web.UI.Areas.MicrosoftIdentity.Controllers;

namespace Microsoft.Identity.Web.UI
{
    public static class MicrosoftIdentityUIExtensions
    {
        public static IMvcBuilder AddMicrosoftIdentityUI(this IMvcBuilder builder)
        {
            builder.ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new AccountControllerFeatureProvider()));
            return builder;
        }

        /// <summary>The account controller serves only where the UI is added.</summary>
        private class AccountControllerFeatureProvider : IApplicationFeatureProvider<ControllerFeature>
        {
            public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature)
            {
                if (!feature.Controllers.Contains(typeof(AccountController).GetTypeInfo()))
                    feature.Controllers.Add(typeof(AccountController).GetTypeInfo());
            }
        }
    }
}

namespace Microsoft.Identity.Web.UI.Areas.MicrosoftIdentity.Controllers
{
    [NonController]
    [AllowAnonymous]
    [Area("MicrosoftIdentity")]
    [Route("[area]/[controller]/[action]")]
    public class AccountController : Controller
    {
        [HttpGet("{scheme?}")]
        public IActionResult SignIn(string scheme)
        {
            return Challenge(new AuthenticationProperties { RedirectUri = Url.Content("~/") }, scheme ?? OpenIdConnectDefaults.AuthenticationScheme);
        }

        [HttpGet("{scheme?}")]
        public IActionResult SignOut(string scheme)
        {
            // Sign-out sends the browser back to the site root in this stub; the package's
            // controller sends it to its own SignedOut page in the MicrosoftIdentity area.
            return SignOut(new AuthenticationProperties { RedirectUri = Url.Content("~/") },
                CookieAuthenticationDefaults.AuthenticationScheme, scheme ?? OpenIdConnectDefaults.AuthenticationScheme);
        }
    }
}
