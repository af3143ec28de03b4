/*
 * Runs the whole program against two PostgreSQL databases made for this class and drives the user,
 * group and role management screens over HTTP as the seeded administrator. ManageScreensHost
 * creates the model repository database before the program starts, passes both connection strings
 * in its settings, and drops both databases on dispose. Through the class fixture every test in
 * ManageScreensTests shares that one host and its data, so each test creates users and groups
 * under names of its own. A test signs in through Administrator, chooses a repository with
 * SwitchRepository, and posts forms with Submit. It then checks list pages for a name that forms
 * the whole text of an element.
 */
using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Tests.Start;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Identity
{
    /// <summary>
    /// The program started with a portal database and a model repository database of its own on
    /// PostgreSQL; the start migrates and seeds the portal database, whose repository 1 is the
    /// portal and repository 2 the model repository of the settings.
    /// </summary>
    public sealed class ManageScreensHost : IDisposable
    {
        /// <summary>
        /// Shared connection prefix: each connection appends its own Database part.
        /// </summary>
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";
        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens, and the first 12 of them make the
        /// database name unique to this host instance.
        /// </summary>
        private readonly string _portal = "infoport_manage_" + Guid.NewGuid().ToString("N")[..12];
        private readonly string _model = "earepo_manage_" + Guid.NewGuid().ToString("N")[..12];

        public ManageScreensHost()
        {
            // Only the model repository database is created here, through the maintenance database
            // "postgres", so it exists before the program receives its connection string.
            Sql("postgres", $"CREATE DATABASE \"{_model}\"");
            // The $$ raw string keeps single braces as literal JSON, and only the double-brace
            // holes are filled in. Logging below Warning is switched off.
            Host = new StartHost($$"""
                {
                  "ConnectionStrings": {
                    "InfoportConnection_Npgsql": "{{Server}};Database={{_portal}}",
                    "RepositoryConnection_Npgsql": "{{Server}};Database={{_model}}"
                  },
                  "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                }
                """).Start();
        }

        public StartHost Host { get; }

        /// <summary>
        /// Looks up a role's Id in the portal database by its name. ExecuteScalar returns null when
        /// no row matches, and the cast then yields null.
        /// </summary>
        public string RoleId(string name) => (string)Sql(_portal, $"SELECT \"Id\" FROM \"AspNetRoles\" WHERE \"Name\" = '{name}'");

        /// <summary>
        /// Opens a new connection for every call and returns the first column of the first row, or
        /// null.
        /// </summary>
        private static object Sql(string database, string sql)
        {
            using var connection = new NpgsqlConnection(Server + ";Database=" + database);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            return command.ExecuteScalar();
        }

        public void Dispose()
        {
            // The host is disposed first and the pools are cleared so no idle connection holds the
            // databases. FORCE then ends any sessions that remain, and both drops run in one
            // command.
            Host.Dispose();
            NpgsqlConnection.ClearAllPools();
            Sql("postgres", $"DROP DATABASE IF EXISTS \"{_portal}\" WITH (FORCE); DROP DATABASE IF EXISTS \"{_model}\" WITH (FORCE)");
        }
    }

    /// <summary>
    /// The seeded administrator manages users, groups and roles on the ManageUser, ManageGroup and
    /// ManageRole screens as a browser does, switching between the portal and the model repository.
    /// </summary>
    [Collection("Start")]
    public class ManageScreensTests : IClassFixture<ManageScreensHost>
    {
        /// <summary>
        /// Repository ids as the host's summary gives them: 1 is the portal, 2 the model
        /// repository.
        /// </summary>
        private const int Portal = 1;
        private const int ModelRepository = 2;
        private readonly ManageScreensHost _host;

        public ManageScreensTests(ManageScreensHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Each call returns a new client with its own cookies, signed in as the administrator and
        /// switched to the given repository. The test fails at once if the switch does not answer
        /// with a redirect.
        /// </summary>
        private async Task<HttpClient> Administrator(int repository)
        {
            var browser = _host.Host.Browser();
            var login = Form.Fields(await browser.GetStringAsync("/Account/Login"));
            await browser.PostAsync("/Account/Login", login.With("UserName", "admin").With("Password", "admin123"));
            Assert.Equal(HttpStatusCode.Redirect, (await browser.GetAsync($"/Account/SwitchRepository?id={repository}")).StatusCode);
            return browser;
        }

        /// <summary>
        /// Fills the form at url with the given values (a name given twice posts both) and posts it.
        /// </summary>
        private static async Task<HttpResponseMessage> Submit(HttpClient browser, string url, params (string Name, string Value)[] values)
        {
            // Loads the form first so every field the page renders is posted back unchanged, apart
            // from the ones given.
            var fields = Form.Fields(await browser.GetStringAsync(url));
            // Every page field whose name appears among the values is dropped, and each value is
            // appended after it. For example ("Users", a), ("Users", b) posts Users twice and none
            // of the page's own Users fields.
            fields.RemoveAll(field => values.Any(value => value.Name == field.Key));
            fields.AddRange(values.Select(value => new KeyValuePair<string, string>(value.Name, value.Value)));
            return await browser.PostAsync(url, fields);
        }

        private static async Task<string> CreateUser(HttpClient browser, string name)
        {
            var created = await Submit(browser, "/ManageUser/UserCreate", ("UserName", name), ("Email", name + "@example.org"), ("Password", "Secret1!"));
            // The create screen redirects to UserEdit/{id}, and the id is the path segment up to
            // any query string. A missing Location header makes this throw.
            return Regex.Match(created.Headers.Location.ToString(), "UserEdit/([^?]+)").Groups[1].Value;
        }

        /// <summary>
        /// Matches the text only as the whole content of an element, whitespace allowed. So "ben"
        /// is not found inside "&gt;Benjamin&lt;", and the comparison is case-sensitive.
        /// Regex.Escape keeps names with regex characters literal.
        /// </summary>
        private static async Task<bool> Lists(HttpClient browser, string url, string text)
            => Regex.IsMatch(await browser.GetStringAsync(url), $">\\s*{Regex.Escape(text)}\\s*<");

        [Fact]
        public async Task CreatedUsersAndAnEditAreListed()
        {
            var browser = await Administrator(ModelRepository);

            await CreateUser(browser, "anna");
            var ben = await CreateUser(browser, "ben");
            // Only the changed fields are given; the rest of the user's data is posted back as the
            // edit form rendered it.
            var edited = await Submit(browser, $"/ManageUser/UserEdit/{ben}", ("FirstName", "Benjamin"), ("Department", "Operations"));

            Assert.Equal(HttpStatusCode.Redirect, edited.StatusCode);
            Assert.True(await Lists(browser, "/ManageUser/Users", "anna"));
            Assert.True(await Lists(browser, "/ManageUser/Users", "ben"));
            // The edited department shows up on the user list as an element's whole text.
            Assert.True(await Lists(browser, "/ManageUser/Users", "Operations"));
        }

        [Fact]
        public async Task APasswordThePolicyRefusesKeepsTheOldOne()
        {
            var browser = await Administrator(ModelRepository);
            var kim = await CreateUser(browser, "kim");

            // "abc" is shorter than the five characters the password policy asks for, so the edit
            // page comes back with the policy message.
            var refused = await Submit(browser, $"/ManageUser/UserEdit/{kim}", ("Password", "abc"));

            Assert.Contains("Passwords must be at least 5 characters.", await refused.Content.ReadAsStringAsync());
            // A separate client with no session signs in with the password set at creation. A
            // redirect is taken as the sign-in being accepted, which shows the refused edit did
            // not change the password.
            var visitor = _host.Host.Browser();
            var signedIn = await visitor.PostAsync("/Account/Login", Form.Fields(await visitor.GetStringAsync("/Account/Login")).With("UserName", "kim").With("Password", "Secret1!"));
            Assert.Equal(HttpStatusCode.Redirect, signedIn.StatusCode);
        }

        /// <summary>
        /// In the portal, where the administrator signs in, and in a model repository.
        /// </summary>
        [Fact]
        public async Task AnEmptyOrTakenUserNameShowsTheFormsError()
        {
            foreach (var repository in new[] { Portal, ModelRepository })
            {
                var browser = await Administrator(repository);
                // The name differs per repository ("carl1", "carl2") because both passes run on
                // the same shared data.
                var name = "carl" + repository;
                await CreateUser(browser, name);

                var taken = await Submit(browser, "/ManageUser/UserCreate", ("UserName", name), ("Email", "other@example.org"), ("Password", "Secret1!"));
                var empty = await Submit(browser, "/ManageUser/UserCreate", ("UserName", ""), ("Email", "none@example.org"), ("Password", "Secret1!"));

                // Refused forms are rendered again with status 200 instead of redirecting.
                Assert.Equal(HttpStatusCode.OK, taken.StatusCode);
                Assert.Contains($"User name {name} is already taken.", await taken.Content.ReadAsStringAsync());
                Assert.Equal(HttpStatusCode.OK, empty.StatusCode);
                // The empty name is caught by form validation, which marks the field with this CSS
                // class.
                Assert.Contains("field-validation-error", await empty.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task AGroupWithBothUsersAndARoleIsListedOnEachSide()
        {
            var browser = await Administrator(ModelRepository);
            var dora = await CreateUser(browser, "dora");
            var emil = await CreateUser(browser, "emil");
            var created = await Submit(browser, "/ManageGroup/GroupCreate", ("Name", "Architects"), ("Description", "Architecture"));
            // The group id is read from the redirect to GroupEdit, the same way CreateUser reads a
            // user id.
            var group = Regex.Match(created.Headers.Location.ToString(), "GroupEdit/([^?]+)").Groups[1].Value;

            // The repeated name posts both users in one submission.
            await Submit(browser, $"/ManageGroup/Group_UsersAdd/{group}", ("Users", dora), ("Users", emil));
            var tree = _host.RoleId("Tree");
            // The role is given from the role's side, by posting the group's id to the Tree role's
            // screen.
            await Submit(browser, $"/ManageRole/Role_GroupsAdd/{tree}", ("Groups", group));

            Assert.True(await Lists(browser, "/ManageGroup/Groups", "Architects"));
            Assert.True(await Lists(browser, $"/ManageGroup/Group_Users/{group}", "dora"));
            Assert.True(await Lists(browser, $"/ManageGroup/Group_Users/{group}", "emil"));
            // Membership and role are then checked from each side: the group, the user and the
            // role pages.
            Assert.True(await Lists(browser, $"/ManageUser/User_Groups/{emil}", "Architects"));
            Assert.True(await Lists(browser, $"/ManageGroup/Group_Roles/{group}", "Tree"));
            Assert.True(await Lists(browser, $"/ManageRole/Role_Groups/{tree}", "Architects"));
        }

        [Fact]
        public async Task ARepositoryRoleGivenFromEitherSideIsListedOnBoth()
        {
            var browser = await Administrator(ModelRepository);
            var fay = await CreateUser(browser, "fay");
            var gil = await CreateUser(browser, "gil");
            var publication = _host.RoleId("Publication");

            // From the user's side the role is posted by its name; from the role's side the user
            // is posted by id.
            await Submit(browser, $"/ManageUser/User_RolesAdd/{fay}", ("Roles", "Publication"));
            await Submit(browser, $"/ManageRole/Role_UsersAdd/{publication}", ("Users", gil));

            Assert.True(await Lists(browser, $"/ManageUser/User_Roles/{fay}", "Publication"));
            Assert.True(await Lists(browser, $"/ManageUser/User_Roles/{gil}", "Publication"));
            Assert.True(await Lists(browser, $"/ManageRole/Role_Users/{publication}", "fay"));
            Assert.True(await Lists(browser, $"/ManageRole/Role_Users/{publication}", "gil"));
        }

        [Fact]
        public async Task ADeletedUserLeavesTheListAndComesBackRestored()
        {
            var browser = await Administrator(Portal);
            var hugo = await CreateUser(browser, "hugo");

            // With no values the delete form is posted exactly as it was rendered.
            await Submit(browser, $"/ManageUser/UserDelete/{hugo}");
            // A deleted user moves from the user list to the list of deleted users, and restoring
            // moves it back.
            Assert.False(await Lists(browser, "/ManageUser/Users", "hugo"));
            Assert.True(await Lists(browser, "/ManageUser/UsersDeleted", "hugo"));

            await Submit(browser, $"/ManageUser/UserRestore/{hugo}");
            Assert.True(await Lists(browser, "/ManageUser/Users", "hugo"));
            Assert.False(await Lists(browser, "/ManageUser/UsersDeleted", "hugo"));
        }

        [Fact]
        public async Task ADeletedUserIsRefusedAtSignIn()
        {
            var browser = await Administrator(Portal);
            // The inner await runs first: the user is created, then its id is posted to the delete
            // screen.
            await Submit(browser, $"/ManageUser/UserDelete/{await CreateUser(browser, "jan")}");

            var visitor = _host.Host.Browser();
            var refused = await visitor.PostAsync("/Account/Login", Form.Fields(await visitor.GetStringAsync("/Account/Login")).With("UserName", "jan").With("Password", "Secret1!"));

            // A deleted account gets the same message as a wrong user name or password.
            Assert.Contains("Invalid user name or password.", await refused.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task AUserRemovedFromTheModelRepositoryLeavesItsListAndItsRepositories()
        {
            var browser = await Administrator(ModelRepository);
            var ida = await CreateUser(browser, "ida");
            // A user created while the model repository is chosen appears, seen from the portal,
            // among its repositories as SingleRepositoryMigration, the model repository's name.
            Assert.True(await Lists(await Administrator(Portal), $"/ManageUser/User_Repos/{ida}", "SingleRepositoryMigration"));

            browser = await Administrator(ModelRepository);
            // UserRemove takes the user out of the chosen model repository only.
            await Submit(browser, $"/ManageUser/UserRemove/{ida}");
            Assert.False(await Lists(browser, "/ManageUser/Users", "ida"));

            browser = await Administrator(Portal);
            // The account itself remains on the portal's user list; only its link to the model
            // repository is gone.
            Assert.True(await Lists(browser, "/ManageUser/Users", "ida"));
            Assert.False(await Lists(browser, $"/ManageUser/User_Repos/{ida}", "SingleRepositoryMigration"));
        }
    }
}
