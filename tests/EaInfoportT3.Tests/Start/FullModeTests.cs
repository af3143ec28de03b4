/*
 * Starts the program as a separate host with its own settings and checks signing in and out, a
 * refused sign-in, the error status page of a screen behind the licence and the status page of an
 * unknown address. FullModeHost gives one PostgreSQL database per class that uses it and drops it
 * after disposing the host. UpgradeTests migrates a new database only up to the 7_4 migration,
 * adds a user, lets a host start upgrade it and counts the layout items. XFrameTests starts a host
 * with only the XFrame setting and reads the login page's headers.
 */
using System.Net;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Start
{
    /// <summary>
    /// The program started with a settings file on a database of its own on PostgreSQL, which
    /// the start migrates and seeds; the request logging is on, so each posted form passes it.
    /// </summary>
    public sealed class FullModeHost : IDisposable
    {
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";

        public FullModeHost()
        {
            // The first 12 hex digits of a GUID keep the name unique per instance; they are
            // lowercase and need no escaping in the quoted DROP.
            Database = "infoport_start_" + Guid.NewGuid().ToString("N")[..12];
            // In a $$ raw string single braces stay literal JSON and {{...}} interpolates, so
            // Server and Database go into the connection string.
            Host = new StartHost($$"""
                {
                  "ConnectionStrings": { "InfoportConnection_Npgsql": "{{Server}};Database={{Database}}" },
                  "Licence": { "Key": "any-key" },
                  "Insights": { "Request": true },
                  "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                }
                """).Start();
        }

        public string Database { get; }

        public StartHost Host { get; }

        /// <summary>
        /// The host is disposed first so it closes its connections; pools are then cleared and WITH
        /// (FORCE) ends any remaining sessions before the drop.
        /// </summary>
        public void Dispose()
        {
            Host.Dispose();
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{Database}\" WITH (FORCE)", connection);
            drop.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// All four tests share one FullModeHost, while each uses its own client, so a sign-in in one
    /// test doesn't reach another.
    /// </summary>
    [Collection("Start")]
    public class FullModeTests : IClassFixture<FullModeHost>
    {
        private readonly StartHost _host;

        public FullModeTests(FullModeHost fullMode)
        {
            _host = fullMode.Host;
        }

        /// <summary>
        /// Reads the login page's form fields, including its antiforgery token, and posts them as
        /// admin with the given password, returning the response without following it.
        /// </summary>
        private static async Task<HttpResponseMessage> SignIn(HttpClient browser, string password)
        {
            var form = Form.Fields(await browser.GetStringAsync("/Account/Login"));
            return await browser.PostAsync("/Account/Login", form.With("UserName", "admin").With("Password", password));
        }

        [Fact]
        public async Task TheSeededAdministratorSignsInSeesHomeAndSignsOut()
        {
            var browser = _host.Browser();

            // A right sign-in redirects; following the Location lands on the home page.
            var signIn = await SignIn(browser, "admin123");
            Assert.Equal(HttpStatusCode.Redirect, signIn.StatusCode);

            var home = await browser.GetAsync(signIn.Headers.Location);
            Assert.Equal(HttpStatusCode.OK, home.StatusCode);
            var page = await home.Content.ReadAsStringAsync();
            Assert.Contains("Signed in as admin", page);
            Assert.Contains("<title>Home - Infoport</title>", page);
            Assert.Contains("var CalvoviaLocalizer", page);

            // After sign-out the root redirects to the login page again.
            var signOut = await browser.GetAsync("/Account/Logout");
            Assert.Equal(HttpStatusCode.Redirect, signOut.StatusCode);
            var afterwards = await browser.GetAsync("/");
            Assert.Equal(HttpStatusCode.Redirect, afterwards.StatusCode);
            Assert.Contains("/Account/Login", afterwards.Headers.Location.ToString());
        }

        [Fact]
        public async Task AWrongPasswordIsRefusedWithTheFormsMessage()
        {
            var browser = _host.Browser();

            var signIn = await SignIn(browser, "not-the-password");

            // A wrong password renders the login page again with 200, and the root still
            // redirects, so no sign-in cookie was set.
            Assert.Equal(HttpStatusCode.OK, signIn.StatusCode);
            var page = await signIn.Content.ReadAsStringAsync();
            Assert.Contains("Invalid user name or password.", page);
            Assert.Contains("<a href=\"/Account/Login\">Log in</a>", page);
            Assert.Equal(HttpStatusCode.Redirect, (await browser.GetAsync("/")).StatusCode);
        }

        /// <summary>
        /// No key passes the licence: the Repository module stays off, so the screens that need the
        /// tree services fail, and the exception ends in the status page.
        /// </summary>
        [Fact]
        public async Task AScreenBehindTheLicenceGetsTheErrorStatusPageWhateverTheKey()
        {
            var browser = _host.Browser();
            await SignIn(browser, "admin123");

            // Search needs the tree services; with the Repository module off the request fails
            // with 500 and the status page.
            var response = await browser.GetAsync("/Search");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Status 500", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task AnUnknownAddressGetsTheStatusPage()
        {
            // A fresh client with no sign-in gets the 404 status page rather than a redirect to
            // login.
            var response = await _host.Browser().GetAsync("/No/Such/Page");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("Status 404", await response.Content.ReadAsStringAsync());
        }
    }

    /// <summary>
    /// Creates and drops its own database within the test, so no fixture is needed.
    /// </summary>
    [Collection("Start")]
    public class UpgradeTests
    {
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";

        /// <summary>
        /// A portal database of version 7.4 with a user is upgraded at start: the layouts that the
        /// 7.5 step defines are not defined a second time by the 7.6, 8.2 and 8.7 steps.
        /// </summary>
        [Fact]
        public void APortalDatabaseOf74IsUpgradedWithEachLayoutItemOnce()
        {
            var database = "infoport_upgrade_" + Guid.NewGuid().ToString("N")[..12];
            // An AppContext switch is process-wide, so legacy timestamp handling holds for all
            // later Npgsql use in the process.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            using (var older = new InfoportDbContext(new DbContextOptionsBuilder<InfoportDbContext>().UseNpgsql($"{Server};Database={database}").Options))
            {
                // Applies the migrations up to and including 20200416153700_7_4, giving the
                // version the start then upgrades.
                older.GetService<IMigrator>().Migrate("20200416153700_7_4");
                // A user row on repository 1, so the upgrade runs over a database that already
                // holds users.
                older.Database.ExecuteSqlRaw("INSERT INTO \"AspNetUsers\" (\"Id\", \"UserName\", \"NormalizedUserName\", \"AccessFailedCount\", \"EmailConfirmed\", \"IsDeleted\", \"LockoutEnabled\", " +
                    "\"PhoneNumberConfirmed\", \"Preferences_ElementFilter\", \"TwoFactorEnabled\", \"RepositoryId\") VALUES ('reader-id', 'reader', 'READER', 0, false, false, false, false, false, false, 1)");
            }

            // The finally drops the database even when an assertion fails.
            try
            {
                // Only the connection string and logging are set; starting the host upgrades the
                // database.
                using var host = new StartHost($$"""
                    {
                      "ConnectionStrings": { "InfoportConnection_Npgsql": "{{Server}};Database={{database}}" },
                      "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                    }
                    """).Start();

                using var scope = host.Services.CreateScope();
                var portal = scope.ServiceProvider.GetRequiredService<InfoportDbContext>();
                // One Package search-result item, six recent-problems items and one Constraint
                // attribute item are expected; a layout defined again would raise these counts.
                Assert.Equal(1, portal.DetailItems.Count(di => di.DetailKind == DetailKind._SearchResult && di.Name == "Package"));
                Assert.Equal(6, portal.DetailItems.Count(di => di.DetailKind == DetailKind._SearchRecentProblems));
                Assert.Equal(1, portal.DetailItems.Count(di => di.DetailKind == DetailKind._DetailPageAttribute && di.Name == "Constraint"));
            }
            finally
            {
                NpgsqlConnection.ClearAllPools();
                using var connection = new NpgsqlConnection(Server + ";Database=postgres");
                connection.Open();
                using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection);
                drop.ExecuteNonQuery();
            }
        }
    }

    [Collection("Start")]
    public class XFrameTests
    {
        [Fact]
        public async Task WithXFrameOnThePortalMayBeFramedAndItsCookiesCrossSites()
        {
            // Only the XFrame setting is given to this host.
            using var host = new StartHost("""{ "XFrame": { "Active": true } }""").Start();

            var response = await host.Browser().GetAsync("/Account/Login");

            Assert.False(response.Headers.Contains("X-Frame-Options"));
            // GetValues throws if there is no Set-Cookie header, so the login page must set at
            // least one cookie, and each must end with secure and samesite=none.
            Assert.All(response.Headers.GetValues("Set-Cookie"), cookie => Assert.EndsWith("; secure; samesite=none", cookie));
        }
    }
}
