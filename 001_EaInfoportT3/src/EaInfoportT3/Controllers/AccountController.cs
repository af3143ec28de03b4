using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Sign-in and sign-out at the paths the login audit watches (/Account/Login, /Account/Logout).
    /// </summary>
    public partial class AccountController : Controller
    {
        private readonly SignInManager<ApplicationUser> _signInManager;

        public AccountController(SignInManager<ApplicationUser> signInManager)
        {
            _signInManager = signInManager;
        }

        [AllowAnonymous]
        [HttpGet]
        public IActionResult Login(string returnUrl = null)
        {
            return View(new AccountMV { ReturnURL = returnUrl });
        }

        /// <summary>
        /// A successful sign-in redirects (302), which the login audit counts as success; a
        /// refused one renders the form again with its message.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Login(AccountMV model, [FromServices] IUserActiveDirectoryManager userActiveDirectoryManager)
        {
            if (ModelState.IsValid)
            {
                // A directory account signs in against the directory (its portal user created or synced); others against the portal database, where a deleted user signs in no more.
                var directoryUser = userActiveDirectoryManager.CheckAndSyncLoginAgainstActiveDirectory(new ActiveDirectoryLoginInfo { UserName = model.UserName, Password = model.Password });
                if (directoryUser != null) await _signInManager.SignInAsync(directoryUser, false);
                var result = directoryUser != null ? Microsoft.AspNetCore.Identity.SignInResult.Success
                    : (await _signInManager.UserManager.FindByNameAsync(model.UserName))?.IsDeleted == true ? Microsoft.AspNetCore.Identity.SignInResult.Failed
                    : await _signInManager.PasswordSignInAsync(model.UserName, model.Password, false, false);
                if (result.Succeeded)
                {
                    return LocalRedirect(Url.IsLocalUrl(model.ReturnURL) ? model.ReturnURL : "/");
                }

                ModelState.AddModelError(string.Empty, "Invalid user name or password.");
            }

            return View(model);
        }

        /// <summary>
        /// Makes repository id (or RepositoryId) the signed-in user's current one and goes on to
        /// returnAction of returnController, the home page when none is given.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SwitchRepository(int? id, int? repositoryId, string returnAction, string returnController,
            [FromServices] InfoportManager infoportManager)
        {
            var user = await _signInManager.UserManager.GetUserAsync(User);
            if (user == null)
            {
                return Challenge();
            }

            infoportManager.SwitchRepository(user, id ?? repositoryId ?? 0);
            await _signInManager.RefreshSignInAsync(user);
            return RedirectToAction(returnAction ?? "Index", returnController ?? "Home");
        }

        /// <summary>
        /// Where the sign-in cookie sends a signed-in user whom a policy refuses: the Forbidden page.
        /// </summary>
        [HttpGet]
        public IActionResult AccessDenied(string returnUrl = null)
        {
            return this.ForbiddenView(InfoportController.View.FullPage, InfoportController.Access.Page);
        }

        /// <summary>
        /// With an OpenID provider (KeyCloak, AzureAd) signs out of the mode's cookie and OpenID
        /// Connect, whose sign-out calls the provider's end-session and comes back to "/"
        /// (SignedOutRedirectUri); then of the portal's Identity cookie where the mode registers it
        /// (last, as OpenID Connect's sign-out reads the provider's cookie, which the claims
        /// transformation signs in again).
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Logout([FromServices] IAuthenticationSchemeProvider schemes)
        {
            var openId = await schemes.GetSchemeAsync(OpenIdConnectDefaults.AuthenticationScheme) != null;
            if (openId)
            {
                await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
                await HttpContext.SignOutAsync(OpenIdConnectDefaults.AuthenticationScheme);
            }

            if (await schemes.GetSchemeAsync(IdentityConstants.ApplicationScheme) != null)
            {
                await _signInManager.SignOutAsync();
            }

            return openId ? new EmptyResult() : RedirectToAction(nameof(Login));
        }
    }
}
