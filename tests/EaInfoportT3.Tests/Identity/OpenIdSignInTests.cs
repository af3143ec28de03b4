/*
 * Starts the program in KeyCloak mode on a portal database of its own. It checks how a principal
 * handed over by OpenID Connect becomes a portal account with groups and roles, and how logout
 * leaves both the portal and the provider. OpenIdHost starts the program in its constructor and
 * saves one group linked to a provider group name. The sign-in tests call the registered
 * IClaimsTransformation directly with a hand-built principal, then read the account back through
 * fresh scopes with Account. The logout test builds an authentication cookie with the program's
 * own ticket format and follows each redirect by hand. All sign-in tests share one host and
 * database, so each uses its own user names.
 */
using System.Net;
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Tests.Start;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Identity
{
    using Repository = Calvovia.AspNetCore.Identity.Repository;

    /// <summary>
    /// The program in KeyCloak mode on a portal database of its own, with a portal group of the
    /// model repository (2) linked to the provider's group "modellers". No provider runs: its
    /// endpoints are handed to OpenID Connect as they would be read from its metadata.
    /// </summary>
    public sealed class OpenIdHost : StartHost
    {
        /// <summary>
        /// Base of the endpoints given to OpenID Connect; the logout test checks that its redirects
        /// start with it.
        /// </summary>
        public const string Provider = "https://provider.example";
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";
        private readonly string _portal;

        /// <summary>
        /// The public constructor makes the unique database name, and the private one receives it
        /// both for the settings passed to the base and for the drop in Dispose.
        /// </summary>
        public OpenIdHost() : this("infoport_openid_" + Guid.NewGuid().ToString("N")[..12])
        {
        }

        /// <summary>
        /// Members of the provider group named in PortalAdminGroup are expected to get AdminPortal,
        /// as the first test checks.
        /// </summary>
        private OpenIdHost(string portal) : base($$"""
            {
              "ConnectionStrings": { "InfoportConnection_Npgsql": "{{Server}};Database={{portal}}" },
              "KeyCloak": {
                "active": true, "ServerRealm": "{{Provider}}", "ClientId": "portal", "ClientSecret": "secret", "Scopes": [ "openid" ],
                "RedirectUri": "http://localhost/signin-oidc", "PortalAdminGroup": "portal-admins"
              },
              "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
            }
            """)
        {
            _portal = portal;
            // Start runs before the scope is taken, and the group is saved to the database the
            // started program uses. The constructor cannot await, so Wait blocks on the save.
            Start();
            using var scope = Services.CreateScope();
            var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
            // OpenIdGroupName is the value a "groups" claim must carry for the transformation to
            // put a user into this group of repository 2.
            groups.CreateAsync(new ApplicationGroup("Modellers", 2) { OpenIdGroupName = "modellers" }).Wait();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            // ConfigureTestServices runs after the program's own registrations. This configuration
            // of the OpenID Connect scheme's named options is therefore applied after the
            // program's.
            builder.ConfigureTestServices(services => services.Configure<OpenIdConnectOptions>(OpenIdConnectDefaults.AuthenticationScheme, options =>
                options.Configuration = new OpenIdConnectConfiguration
                {
                    Issuer = Provider, AuthorizationEndpoint = Provider + "/authorize", EndSessionEndpoint = Provider + "/endsession"
                }));
        }

        protected override void Dispose(bool disposing)
        {
            // The base shuts the program down first; the pools are then cleared so the forced drop
            // meets no idle connection.
            base.Dispose(disposing);
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_portal}\" WITH (FORCE)", connection);
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The provider's user (a Federation principal, as OpenID Connect hands it) mapped to a portal
    /// account by the claims transformation, and the sign-out in KeyCloak mode.
    /// </summary>
    [Collection("Start")]
    public class OpenIdSignInTests : IClassFixture<OpenIdHost>
    {
        private readonly OpenIdHost _host;

        public OpenIdSignInTests(OpenIdHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Builds the principal as the provider would hand it, with one "groups" claim per group.
        /// The surname claim carries an HTML character reference, which the first test expects to
        /// arrive decoded on the account. "name" is set as the name claim type.
        /// </summary>
        private static ClaimsPrincipal Federation(string userName, params string[] groups)
        {
            var claims = new List<Claim>
            {
                new("preferred_username", userName), new("name", "Jan Novák"), new(ClaimTypes.Email, userName + "@example.org"),
                new(ClaimTypes.GivenName, "Jan"), new(ClaimTypes.Surname, "Nov&#225;k")
            };
            claims.AddRange(groups.Select(group => new Claim("groups", group)));
            return new ClaimsPrincipal(new ClaimsIdentity(claims, "AuthenticationTypes.Federation", "name", ClaimTypes.Role));
        }

        /// <summary>
        /// A new scope per call. The transformation runs outside any request, so an HttpContext
        /// whose RequestServices is this scope is placed in the accessor first.
        /// </summary>
        private async Task<ClaimsPrincipal> Transform(ClaimsPrincipal principal)
        {
            using var scope = _host.Services.CreateScope();
            scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
            return await scope.ServiceProvider.GetRequiredService<IClaimsTransformation>().TransformAsync(principal);
        }

        /// <summary>
        /// The user's account, its OpenId groups, whether it holds Repository in the model repository
        /// and AdminPortal in the portal, read afresh.
        /// </summary>
        private (ApplicationUser User, int Accounts, string Groups, bool Repository, bool AdminPortal) Account(string userName)
        {
            using var scope = _host.Services.CreateScope();
            var users = scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
            var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
            // Every account with this user name is counted, so a second account made by a later
            // sign-in would show as a count above 1. Single throws when there is none or more than
            // one.
            var accounts = users.Users.Where(u => u.UserName == userName).ToList();
            var user = accounts.Single();
            // Blocks on each task with Result. Groups joins, comma-separated, the names of the
            // OpenId-linked groups the user belongs to, or gives "" when there are none.
            return (user, accounts.Count,
                string.Join(",", groups.GetAllOpenIdGroupsAsync().Result.Where(group => groups.IsInUserAsync(group, user).Result).Select(group => group.Name)),
                users.GetRolesFromRepoAsync(user, new Repository { Id = 2 }).Result.Contains("Repository"),
                users.IsInRoleAsync(user, "AdminPortal").Result);
        }

        [Fact]
        public async Task ProviderUserGetsAnAccountJoinsAndLeavesTheOpenIdGroupAndIsNotSignedInOnceDeleted()
        {
            // First sign-in with both linked provider groups creates the account.
            var signedIn = await Transform(Federation("jnovak", "modellers", "portal-admins"));

            // The returned principal is the application sign-in, named by the user name.
            Assert.Equal((IdentityConstants.ApplicationScheme, "jnovak"), (signedIn.Identity.AuthenticationType, signedIn.Identity.Name));
            var account = Account("jnovak");
            // The claims fill the account, the surname decoded, and the account is placed in
            // repository 2.
            Assert.Equal(("jnovak@example.org", "Jan", "Novák", 2), (account.User.Email, account.User.FirstName, account.User.SurName, account.User.RepositoryId));
            Assert.Equal(("Modellers", true, true), (account.Groups, account.Repository, account.AdminPortal));

            // The same user comes back holding only a provider group that no portal group is
            // linked to.
            await Transform(Federation("jnovak", "testers"));

            account = Account("jnovak");
            // Still one account, but it has left the linked group and lost both Repository and
            // AdminPortal.
            Assert.Equal((1, "", false, false), (account.Accounts, account.Groups, account.Repository, account.AdminPortal));

            using (var scope = _host.Services.CreateScope())
            {
                var users = scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
                var user = await users.FindByNameAsync("jnovak");
                // The account is marked deleted through the user manager, as the manage screens'
                // delete does.
                user.IsDeleted = true;
                await users.UpdateAsync(user);
            }

            // For a deleted account the principal comes back with its provider authentication
            // type, so no application sign-in takes place.
            var deleted = await Transform(Federation("jnovak", "modellers", "portal-admins"));

            Assert.Equal("AuthenticationTypes.Federation", deleted.Identity.AuthenticationType);
            // The deleted account is not put back into the group and gets no AdminPortal, and
            // still only one account exists. Each Account call reads through a fresh scope.
            Assert.Equal((1, "", false), (Account("jnovak").Accounts, Account("jnovak").Groups, Account("jnovak").AdminPortal));
        }

        [Fact]
        public async Task LeavingTheOpenIdGroupKeepsRepositoryWhileAnotherGroupOrRoleThereHoldsIt()
        {
            // Both users join the linked Modellers group and so gain Repository in repository 2.
            await Transform(Federation("kdvorak", "modellers"));
            await Transform(Federation("lsvoboda", "modellers"));
            using (var scope = _host.Services.CreateScope())
            {
                var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
                var users = scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
                // One user also joins Reviewers, a group in repository 2 with no provider link;
                // the other is given AdminRepository there directly.
                var reviewers = new ApplicationGroup("Reviewers", 2);
                await groups.CreateAsync(reviewers);
                await groups.AddToUserAsync(reviewers, await users.FindByNameAsync("kdvorak"));
                await users.AddToRoleRepoAsync(await users.FindByNameAsync("lsvoboda"), new Repository { Id = 2 }, "AdminRepository");
            }

            // Both then leave the linked group, yet each keeps Repository through the other group
            // or role in that repository.
            await Transform(Federation("kdvorak", "testers"));
            await Transform(Federation("lsvoboda", "testers"));

            Assert.Equal(("", true), (Account("kdvorak").Groups, Account("kdvorak").Repository));
            Assert.Equal(("", true), (Account("lsvoboda").Groups, Account("lsvoboda").Repository));
        }

        [Fact]
        public async Task LogoutEndsTheProviderSessionAndComesBackHome()
        {
            // The ticket is protected with the cookie scheme's own data format from the options
            // the program configured, so the program reads it as a cookie it issued.
            var cookie = _host.Services.GetRequiredService<IOptionsMonitor<CookieAuthenticationOptions>>().Get(CookieAuthenticationDefaults.AuthenticationScheme)
                .TicketDataFormat.Protect(new AuthenticationTicket(Federation("logout", "modellers"), CookieAuthenticationDefaults.AuthenticationScheme));
            // Without automatic redirects or cookie handling, every redirect and Set-Cookie header
            // can be inspected, and the cookie is sent by hand in a header.
            var browser = _host.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = false });
            // The cookie name must be the one the program's cookie scheme reads.
            browser.DefaultRequestHeaders.Add("Cookie", "opeid.dpt.cookie=" + cookie);
            // The page shows the signed-in name, which proves the cookie was accepted.
            Assert.Contains("<span>logout</span>", await browser.GetStringAsync("/"));

            var logout = await browser.GetAsync("/Account/Logout");

            Assert.Equal(HttpStatusCode.Redirect, logout.StatusCode);
            Assert.StartsWith(OpenIdHost.Provider + "/endsession?", logout.Headers.Location.AbsoluteUri);
            var cookies = logout.Headers.GetValues("Set-Cookie").ToList();
            // The scheme cookie must be cleared with an empty value. Of the Set-Cookie headers for
            // the identity cookie, the last one is what a browser keeps, and it must clear it too.
            Assert.Contains(cookies, header => header.StartsWith("opeid.dpt.cookie=;"));
            Assert.StartsWith(".AspNetCore.Identity.Application=;", cookies.Last(header => header.StartsWith(".AspNetCore.Identity.Application=")));
            // Without the cookie the following requests act as a signed-out browser.
            browser.DefaultRequestHeaders.Remove("Cookie");
            // The state from the end-session URL is sent back to the sign-out callback, as the
            // provider would after ending its session.
            var state = QueryHelpers.ParseQuery(logout.Headers.Location.Query)["state"];
            var back = await browser.GetAsync("/signout-callback-oidc?state=" + Uri.EscapeDataString(state));
            // The callback redirects to the home page.
            Assert.Equal("/", back.Headers.Location.AbsolutePath);
            var home = await browser.GetAsync("/");
            // Signed out, the home page challenges again and redirects to the provider's authorize
            // endpoint.
            Assert.StartsWith(OpenIdHost.Provider + "/authorize?", home.Headers.Location.AbsoluteUri);
        }
    }
}
