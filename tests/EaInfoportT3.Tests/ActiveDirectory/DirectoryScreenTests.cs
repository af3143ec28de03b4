using System.DirectoryServices;
using System.Net;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Microsoft.Extensions.DependencyInjection;
using EaInfoportT3.Tests.Start;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.ActiveDirectory
{
    /// <summary>
    /// The running program with LDAP on and the stand-in directory: the administrator's AD screens
    /// and the sign-in page as a browser uses them.
    /// </summary>
    [Collection("Start")]
    public class DirectoryScreenTests
    {
        /// <summary>
        /// The key names differ from the fixture's connection string (Server, Uid, Pwd), but they
        /// point at the same server and account.
        /// </summary>
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";

        /// <summary>
        /// Reads the login page for its form fields, sets user name and password, and posts. The
        /// response is returned unchecked: a redirect means signed in, and the page again with 200
        /// means refused.
        /// </summary>
        private static async Task<HttpResponseMessage> SignIn(HttpClient browser, string userName, string password)
        {
            var form = Form.Fields(await browser.GetStringAsync("/Account/Login"));
            return await browser.PostAsync("/Account/Login", form.With("UserName", userName).With("Password", password));
        }

        [Fact]
        public async Task TheAdministratorRegistersADirectoryLinksItsGroupToAPortalGroupAndItsUserSignsIn()
        {
            var database = "infoport_ad_" + Guid.NewGuid().ToString("N")[..12];
            StandInDirectory.Configuration = DirectoryPortal.Settings(ldap: true, openId: false, connection: "");
            using (var host = new StartHost($$"""
                {
                  "ConnectionStrings": { "InfoportConnection_Npgsql": "{{Server}};Database={{database}}" },
                  "LDAP": { "active": true },
                  "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                }
                """).Start())
            {
                var admin = host.Browser();
                await SignIn(admin, "admin", "admin123");

                var toPortal = await admin.GetAsync("/ManageAD/ActiveDirectoryFromRepository");
                // The first answer redirects, and following it gives a second redirect, to the
                // directories list.
                var toList = await admin.GetAsync(toPortal.Headers.Location);
                Assert.Equal("/ManageAD/ActiveDirectories", toList.Headers.Location.ToString());
                var form = Form.Fields(await admin.GetStringAsync("/ManageAD/ActiveDirectoryCreate"))
                    .With("Name", "Corp").With("Path", DirectoryPortal.DirectoryPath).With("UserName", "svc").With("Password", "svc-secret");
                Assert.Equal(HttpStatusCode.Redirect, (await admin.PostAsync("/ManageAD/ActiveDirectoryCreate", form)).StatusCode);
                Assert.Contains(DirectoryPortal.DirectoryPath, await admin.GetStringAsync("/ManageAD/ActiveDirectories"));

                // A portal group's screens link a directory group to it and unlink it again; its link
                // to another portal group stays.
                using var scope = host.Services.CreateScope();
                var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>();
                var portalGroup = new ApplicationGroup("Corp readers", RepositoryMVHelper.PortalId);
                var otherGroup = new ApplicationGroup("Corp writers", RepositoryMVHelper.PortalId);
                await groups.CreateAsync(portalGroup);
                await groups.CreateAsync(otherGroup);
                // {0} becomes Add or Remove; the form is read with the portal group's id in the
                // query but posted without it.
                var links = "/ManageAD/ActiveDirectory_Groups_ActiveDirectoryGroups{0}/1?ApplicationGroupId=" + portalGroup.Id;
                var add = Form.Fields(await admin.GetStringAsync(string.Format(links, "Add"))).With("ActiveDirectoryGroups", "Readers");
                Assert.Equal(HttpStatusCode.Redirect, (await admin.PostAsync("/ManageAD/ActiveDirectory_Groups_ActiveDirectoryGroupsAdd/1", add)).StatusCode);
                var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();
                var linked = Assert.Single(await manager.GetActiveDirectoryGroupsInAD(manager.ActiveDirectories.Single()));
                // A second link, to otherGroup, is made directly; the screen's removal of the
                // first link must leave it in place.
                await manager.AddIdentityDirectoryGroupAsync(linked, otherGroup);
                var remove = Form.Fields(await admin.GetStringAsync(string.Format(links, "Remove"))).With("ActiveDirectoryGroups", linked.Id.ToString());
                var removed = await admin.PostAsync("/ManageAD/ActiveDirectory_Groups_ActiveDirectoryGroupsRemove/1", remove);
                Assert.Contains("SuccessfullyRemoved", removed.Headers.Location.ToString());
                Assert.Equal(new[] { otherGroup.Id }, manager.GetApplicationGroupIdsInADGroup(linked));
                // The directory group's own remove form, sent twice, finds the link gone the second time.
                var unlink = Form.Fields(await admin.GetStringAsync("/ManageAD/ActiveDirectory_ActiveDirectoryGroup_GroupsRemove/" + linked.Id)).With("ApplicationGroups", otherGroup.Id);
                // Posted twice: both answers must still redirect with SuccessfullyRemoved, though
                // the second finds no link to remove.
                foreach (var _ in new[] { 1, 2 })
                    Assert.Contains("SuccessfullyRemoved", (await admin.PostAsync("/ManageAD/ActiveDirectory_ActiveDirectoryGroup_GroupsRemove/" + linked.Id, unlink)).Headers.Location?.ToString());

                // A new browser each time, so the refused sign-in leaves no cookie behind for the
                // next.
                var refused = await SignIn(host.Browser(), "jnovak", "wrong");
                var signedIn = await SignIn(host.Browser(), "jnovak", "novak-secret");
                Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
                Assert.Equal(HttpStatusCode.Redirect, signedIn.StatusCode);
            }

            // The pools are cleared first so no idle connection keeps the database open for the
            // forced drop.
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection);
            drop.ExecuteNonQuery();
        }
    }
}
