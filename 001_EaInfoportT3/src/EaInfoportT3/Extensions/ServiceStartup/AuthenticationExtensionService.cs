/*
 * Registers the application's authentication, choosing one of four setups from configuration:
 * Negotiate when LDAP and its automatic login are both on, KeyCloak OpenID Connect, Azure AD
 * through Microsoft.Identity.Web, or ASP.NET Core Identity cookies as the fallback. The checks run
 * in that order and each branch returns, so the earliest match wins. Turning on both LDAP and
 * KeyCloak stops startup with an exception. Every branch also registers the URLKEY scheme with
 * ValidateUrlKeyAuthenticationHandler next to its default schemes. In the Negotiate, KeyCloak and
 * fallback branches, the idle timeout comes from Background:AutomaticLogoutMinutes, which defaults
 * to 30.
 */
using EaInfoportT3.AspNetCore.Authentication;
using EaInfoportT3.Handlers.Authentication;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Identity.Web;
using Microsoft.Identity.Web.UI;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EaInfoportT3.Extensions.ServiceStartup
{
    public static class AuthenticationExtensionService
    {
        /// <summary>
        /// Every branch below registers ValidateUrlKeyAuthenticationHandler under this scheme name,
        /// alongside that branch's default schemes.
        /// </summary>
        public const string DP_AUTHENTICATION = "URLKEY";

        public static void AddCalvoviaAuthenticationCollection(this IServiceCollection services, IConfiguration configuration)
        {
            // Both flags default to false when the section or the key is missing.
            var ldapIsActive = configuration.GetSection("LDAP").GetValue("active", false);
            var openIdIsActive = configuration.GetSection("KeyCloak").GetValue("active", false);
            if (ldapIsActive && openIdIsActive)
            {
                throw new InvalidOperationException("Nekonzistentní konfigurace přihlašování: nelze mít současně zapnuté 'LDAP:active' (Active Directory / LDAP) a 'KeyCloak:active' (OpenID). Vypněte jednu z těchto voleb v konfiguraci.");
            }

            // LDAP:automaticLogin counts only while LDAP:active is true; LDAP active without
            // automatic login registers nothing here and falls through, past KeyCloak (which must
            // then be off), to the AzureAd check and then to the fallback.
            var ldapisAutomaticLogin = ldapIsActive && configuration.GetSection("LDAP").GetValue("automaticLogin", false);
            if (ldapisAutomaticLogin)
            {
                services.AddAuthentication(options =>
                {
                    // Negotiate is the default for authenticate and challenge, so an
                    // unauthenticated request is challenged for Negotiate credentials instead of
                    // being redirected to a login page.
                    options.DefaultAuthenticateScheme = "Negotiate";
                    options.DefaultSignInScheme = "Negotiate";
                    options.DefaultChallengeScheme = "Negotiate";
                })
                    .AddScheme<ValidateUrlKeyAuthenticationSchemeOptions, ValidateUrlKeyAuthenticationHandler>(AuthenticationExtensionService.DP_AUTHENTICATION, (op => { }))
                    .AddNegotiate()
                    .AddIdentityCookies()
                    .ApplicationCookie.Configure(options =>
                    {
                        // With sliding expiration the cookie is reissued on a request once more
                        // than half its lifetime has passed, so a setting of 30 signs the user out
                        // after about 30 idle minutes.
                        options.SlidingExpiration = true;
                        options.ExpireTimeSpan = TimeSpan.FromMinutes(configuration.GetSection("Background").GetValue<int>("AutomaticLogoutMinutes", 30));
                    });

                // The claims transformation and the OpenId services are registered in the
                // Negotiate, KeyCloak and Azure AD branches, but not in the fallback branch.
                services.AddTransient<IClaimsTransformation, ClaimsTransformation>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdCordinator>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.IOpenIdManager, EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdManager>();
                return;
            }

            if (openIdIsActive)
            {
                // KeyCloak:Scopes is read as a string array, and each entry is added to the
                // requested scopes below.
                var scopes = configuration.GetSection("KeyCloak").GetSection("Scopes").Get<string[]>();

                services.AddAuthentication(options =>
                {
                    // The cookie keeps users signed in, and only a challenge goes to OpenID
                    // Connect, which redirects to the identity provider.
                    options.DefaultAuthenticateScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                    options.DefaultSignInScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                    options.DefaultChallengeScheme = OpenIdConnectDefaults.AuthenticationScheme;
                })
                .AddScheme<ValidateUrlKeyAuthenticationSchemeOptions, ValidateUrlKeyAuthenticationHandler>(AuthenticationExtensionService.DP_AUTHENTICATION, (op => { }))
                .AddCookie(cookieOptions =>
                {
                    cookieOptions.Cookie.Name = "opeid.dpt.cookie";
                    cookieOptions.ExpireTimeSpan = TimeSpan.FromMinutes(configuration.GetSection("Background").GetValue<int>("AutomaticLogoutMinutes", 30));
                    // SameAsRequest marks the cookie Secure only when the request arrived over
                    // HTTPS.
                    cookieOptions.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                    cookieOptions.SlidingExpiration = true;
                })
                .AddOpenIdConnect(options =>
                {
                    options.SignInScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                    options.Authority = configuration.GetSection("KeyCloak")["ServerRealm"];
                    options.ClientId = configuration.GetSection("KeyCloak")["ClientId"];
                    options.ClientSecret = configuration.GetSection("KeyCloak")["ClientSecret"];
                    options.MetadataAddress = configuration.GetSection("KeyCloak")["Metadata"];
                    // Discovery metadata must come over HTTPS, so an http authority or metadata
                    // address is rejected by the handler.
                    options.RequireHttpsMetadata = true;
                    // After the code is redeemed, the handler also calls the userinfo endpoint;
                    // the claim action below decides which of its JSON keys become claims.
                    options.GetClaimsFromUserInfoEndpoint = true;
                    foreach (var scope in scopes)
                    {
                        options.Scope.Add(scope);
                    }
                    // The claim name defaults to groups; MapJsonKey copies the userinfo JSON key
                    // of that name into a claim of the same name, e.g. a setting of roles maps the
                    // roles key to a roles claim.
                    var claimToMatchToGroup = configuration.GetValue("KeyCloak:ClaimToMatchToGroup", "groups");
                    options.ClaimActions.MapJsonKey(claimToMatchToGroup, claimToMatchToGroup);
                    // SaveTokens stores the received tokens in the cookie's authentication
                    // properties; ResponseType code selects the authorization code flow.
                    options.SaveTokens = true;
                    options.ResponseType = "code";
                    options.SignedOutCallbackPath = "/signout-callback-oidc";
                    options.SignedOutRedirectUri = "/";
                    // Unspecified leaves the SameSite attribute off the nonce and correlation
                    // cookies, and SameAsRequest sets Secure on them only for HTTPS requests.
                    options.NonceCookie.SameSite = SameSiteMode.Unspecified;
                    options.NonceCookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                    options.CorrelationCookie.SameSite = SameSiteMode.Unspecified;
                    options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                    // The handler, wrapped by SessionExpiration, picks the callback sent to
                    // KeyCloak. KeyCloak:RedirectUri may hold several absolute URIs separated by
                    // semicolons, and with two or more, the one whose host equals the request host
                    // (ignoring case) is used; e.g. with entries for hosts A and B, a request to
                    // host b gets B's entry. No match throws, and with a single entry the
                    // configured string is used as is.
                    options.Events.OnRedirectToIdentityProvider = SessionExpiration.WrapRedirectToIdentityProvider(async context =>
                    {
                        var redirectUri = configuration.GetSection("KeyCloak")["RedirectUri"];
                        var redirectUris = redirectUri.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                        if (redirectUris.Count > 1)
                        {
                            var host = context.Request.Host.Host;
                            context.ProtocolMessage.RedirectUri = redirectUris.FirstOrDefault(uri => new Uri(uri).Host.Equals(host, StringComparison.OrdinalIgnoreCase))
                                ?? throw new InvalidOperationException("Host '" + host + "' nemá povolený redirect v appsettings v sekci KeyCloak/RedirectUri");
                        }
                        else
                        {
                            context.ProtocolMessage.RedirectUri = redirectUri;
                        }
                        await Task.CompletedTask;
                    });
                    // A remote failure redirects to the site root, and HandleResponse stops the
                    // handler's default error processing.
                    options.Events.OnRemoteFailure = context =>
                    {
                        context.Response.Redirect("/");
                        context.HandleResponse();
                        return Task.CompletedTask;
                    };
                    // Role checks read the standard role claim URI, and the identity's Name reads
                    // the name claim.
                    options.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidateIssuer = true,         // Ensure the token is issued by a trusted authority
                        RoleClaimType = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role",
                        NameClaimType = "name",
                    };
                })
                .AddIdentityCookies();

                services.AddTransient<IClaimsTransformation, ClaimsTransformation>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdCordinator>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.IOpenIdManager, EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdManager>();
                return;
            }

            // Reached only when LDAP automatic login and KeyCloak are both off; Azure AD is
            // checked after them, so either of those wins over it.
            var activeDirectoryIsActive = configuration.GetSection("AzureAd").GetValue("active", false);
            if (activeDirectoryIsActive)
            {
                services.AddAuthentication(options =>
                {
                    // All defaults point at OpenID Connect, and AddMicrosoftIdentityWebApp reads
                    // the AzureAd section and adds the cookie scheme that holds the session.
                    options.DefaultScheme = OpenIdConnectDefaults.AuthenticationScheme;
                    options.DefaultAuthenticateScheme = OpenIdConnectDefaults.AuthenticationScheme;
                    options.DefaultSignInScheme = OpenIdConnectDefaults.AuthenticationScheme;
                    options.DefaultChallengeScheme = OpenIdConnectDefaults.AuthenticationScheme;
                })
                    .AddScheme<ValidateUrlKeyAuthenticationSchemeOptions, ValidateUrlKeyAuthenticationHandler>(AuthenticationExtensionService.DP_AUTHENTICATION, (op => { }))
                    .AddMicrosoftIdentityWebApp(configuration.GetSection("AzureAd"), OpenIdConnectDefaults.AuthenticationScheme, CookieAuthenticationDefaults.AuthenticationScheme, false);
                // This Configure is registered after AddMicrosoftIdentityWebApp, so the events
                // read here are the ones that call already set, and they are wrapped instead of
                // replaced.
                services.Configure<OpenIdConnectOptions>(OpenIdConnectDefaults.AuthenticationScheme, options =>
                {
                    options.Events.OnRedirectToIdentityProvider = SessionExpiration.WrapRedirectToIdentityProvider(options.Events.OnRedirectToIdentityProvider);

                    // The earlier failure handler runs first, and the redirect to the root happens
                    // only if that handler did not already handle the response.
                    var previous = options.Events.OnRemoteFailure;
                    options.Events.OnRemoteFailure = async context =>
                    {
                        if (previous != null)
                        {
                            await previous(context);
                        }

                        if (context.Result?.Handled != true)
                        {
                            context.Response.Redirect("/");
                            context.HandleResponse();
                        }
                    };
                });

                services.AddTransient<IClaimsTransformation, ClaimsTransformation>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdCordinator>();
                services.AddScoped<EaInfoportT3.AspNetCore.Authentication.OpenId.IOpenIdManager, EaInfoportT3.AspNetCore.Authentication.OpenId.OpenIdManager>();
                // Razor Pages plus AddMicrosoftIdentityUI add the library's sign-in and sign-out
                // pages.
                services.AddRazorPages().AddMicrosoftIdentityUI();
                return;
            }

            // If AD is not active and OpenID is not active
            services.AddAuthentication(o =>
            {
                // In the fallback, Identity's application cookie authenticates and challenges by
                // redirecting to its login path, while sign-in defaults to the external cookie
                // scheme.
                o.DefaultScheme = IdentityConstants.ApplicationScheme;
                o.DefaultSignInScheme = IdentityConstants.ExternalScheme;
            })
                .AddScheme<ValidateUrlKeyAuthenticationSchemeOptions, ValidateUrlKeyAuthenticationHandler>(AuthenticationExtensionService.DP_AUTHENTICATION, (op => { }))
                .AddIdentityCookies()
                .ApplicationCookie.Configure(options =>
                {
                    options.SlidingExpiration = true;
                    options.ExpireTimeSpan = TimeSpan.FromMinutes(configuration.GetSection("Background").GetValue<int>("AutomaticLogoutMinutes", 30));
                    // The existing login-redirect event is wrapped by SessionExpiration rather
                    // than replaced.
                    options.Events.OnRedirectToLogin = SessionExpiration.WrapRedirectToLogin(options.Events.OnRedirectToLogin);
                });
            // Only this branch sets a default policy: an [Authorize] with no policy then requires
            // a user authenticated by the Identity application cookie.
            services.AddAuthorization(options =>
            {
                var defaultAuthorizationPolicyBuilder = new AuthorizationPolicyBuilder(
                  IdentityConstants.ApplicationScheme);
                defaultAuthorizationPolicyBuilder =
                  defaultAuthorizationPolicyBuilder.RequireAuthenticatedUser();
                options.DefaultPolicy = defaultAuthorizationPolicyBuilder.Build();
            });
        }
    }
}
