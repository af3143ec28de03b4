/*
 * Exercises package read permissions and access keys by calling RepositoryController actions
 * directly, as the fixture's administrator, reader or stranger, and checking redirects, rendered
 * views and the tree JSON each user gets. Controller builds every controller in a new service
 * scope with a signed-in principal, an endpoint and temp data, so scoped services are not shared
 * between calls. Render runs an action's result into a memory stream to read its HTML, and InTree
 * searches the tree data level by level for a package guid. All tests share one fixture and its
 * database, so permission changes and keys made by one test stay for the others.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Infoport;
using EaInfoportT3.Controllers;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.RepositoryViewModels7;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Permissions
{
    /// <summary>
    /// Package permissions and access keys through RepositoryController, over the program's
    /// services, its portal database and a seeded EA repository.
    /// </summary>
    public sealed class PackagePermissionTests : IClassFixture<PermissionsFixture>
    {
        /// <summary>
        /// Guids of packages in the seeded repository; the tests treat Data as lying under Model,
        /// since its permission path lists Model and Data, and Business as a package beside Data.
        /// </summary>
        private const string Model = "{00000000-0000-0000-0000-000000000001}", Business = "{00000000-0000-0000-0000-000000000002}", Data = "{00000000-0000-0000-0000-000000000003}";
        private readonly PermissionsFixture _f;

        public PackagePermissionTests(PermissionsFixture fixture) => _f = fixture;

        [Fact]
        public async Task ReadGivenToOneUserShowsThePackageToHimAndHidesItFromAnother()
        {
            var (admin, _) = Controller(_f.Admin);
            // Turning off default read on Business leaves explicit grants as the only way to see
            // it; the redirect shows the edit was accepted.
            Assert.IsType<RedirectToActionResult>(await admin.x_PackageEditPermissions(Business, "", ModelClaimFlag.None,
                new PackageAccess { DefaultReadAllowed = false }));
            // Grants Read on Business to the reader alone, passing the permissions page's action
            // name with the user ids.
            Assert.IsType<RedirectToActionResult>(await admin.x_PackagePermissions_UsersAdd(Business, "", ModelClaimFlag.Read,
                nameof(RepositoryController.x_PackagePermissions), new[] { _f.Reader.Id }));

            // The Read permissions page of Business, rendered, must list the reader by user name.
            var page = await Render(admin, nameof(RepositoryController.x_PackagePermissions), await admin.x_PackagePermissions(new TableSetupData(), Business, permission: ModelClaimFlag.Read));
            Assert.Contains("reader", page);

            // The read is for that package alone: the package beside it stays hidden from the reader.
            Assert.Equal((true, false, false), (InTree(_f.Reader, Business), InTree(_f.Stranger, Business), InTree(_f.Reader, Data)));
        }

        [Fact]
        public async Task ReadGivenBelowIsTakenBackWhenTheParentsDefaultReadChanges()
        {
            var (admin, _) = Controller(_f.Admin);
            // Business keeps no default of its own (the case above may have given it one).
            await admin.x_PackageEditPermissions(Business, "", ModelClaimFlag.None, new PackageAccess());
            // A direct Read grant on Data, confirmed in the reader's tree before the parent
            // changes.
            await admin.x_PackagePermissions_UsersAdd(Data, "", ModelClaimFlag.Read, nameof(RepositoryController.x_PackagePermissions), new[] { _f.Reader.Id });
            Assert.True(InTree(_f.Reader, Data));

            // Turning off default read on Model, above Data, must hide Data from the reader
            // although the grant on Data came first.
            Assert.IsType<RedirectToActionResult>(await admin.x_PackageEditPermissions(Model, "", ModelClaimFlag.None,
                new PackageAccess { DefaultReadAllowed = false }));
            Assert.False(InTree(_f.Reader, Data));
        }

        [Fact]
        public async Task PermissionDetailShowsARowForEachPackageOfThePath()
        {
            var (admin, _) = Controller(_f.Admin);
            var page = await Render(admin, nameof(RepositoryController.x_PackagePermissionsDetail),
                await admin.x_PackagePermissionsDetail(Data, "", _f.Reader.Id, ModelClaimFlag.Read, ModelClaimFlag.None));
            // Counts table rows whose first cell is Model or Data, one for each package on Data's
            // path, so exactly 2.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(page, "<tr><td>(Model|Data)</td>").Count);
        }

        [Fact]
        public void PackageMissingFromTheCachedListGetsOnlyItsOwnClaims()
        {
            // A package made after the repository's package list was cached, or one of another repository.
            var models = _f.Services.CreateScope().ServiceProvider.GetRequiredService<ModelManager>();
            // A guid that is in no cached package list gets no claims for the reader, as nothing
            // was granted on it.
            Assert.Equal(ModelClaimFlag.None, models.SolveClaims(_f.Repository.Id, _f.Reader, "{00000000-0000-0000-0000-000000000999}", "New"));
        }

        /// <summary>
        /// The page the action's view renders.
        /// </summary>
        private static async Task<string> Render(Controller controller, string action, IActionResult result)
        {
            // The view is found and its links built from these route values, which the bare route
            // data made by Controller lacks.
            controller.RouteData.Values["controller"] = "Repository";
            controller.RouteData.Values["action"] = action;
            var body = new MemoryStream();
            // The view writes into the response body, so swapping in a memory stream captures the
            // HTML, read back as UTF-8.
            controller.HttpContext.Response.Body = body;
            await result.ExecuteResultAsync(controller.ControllerContext);
            return System.Text.Encoding.UTF8.GetString(body.ToArray());
        }

        /// <summary>
        /// Whether the package is among the nodes of the tree the repository page loads for the user.
        /// </summary>
        private bool InTree(Calvovia.AspNetCore.Identity.ApplicationUser user, string guid)
        {
            // TreeData's JsonResult holds the top-level nodes. Each pass of the loop replaces the
            // list with all children of the current level, treating null Nodes as empty, until a
            // node has the guid or a level is empty. Example: for a package two levels down, the
            // first pass finds no match, the next level contains it, and the loop stops with a
            // non-empty list, so the result is true.
            var nodes = (IEnumerable<TreeViewNodeJson>)Assert.IsType<JsonResult>(Controller(user).Item1.TreeData()).Value;
            while (nodes.Any() && nodes.All(n => n.Guid != guid)) nodes = nodes.SelectMany(n => n.Nodes ?? new List<TreeViewNodeJson>()).ToList();
            return nodes.Any();
        }

        [Fact]
        public async Task AccessKeyIsListedCheckedAndConvertedToAnotherUser()
        {
            var (admin, sp) = Controller(_f.Admin);
            // Creates an access key for the reader on Business, with audit information built over
            // a blank HttpContext.
            sp.GetRequiredService<InfoportManager>().GetUserAuthorizeKey(Business, _f.Reader, new BasicAuditInformation(new DefaultHttpContext()));
            var tree = sp.GetRequiredService<TreeManager>();
            // Single fails if the shared database holds more than one key on Business for this
            // repository.
            var listed = tree.GetAccessKeysListIDUsernameGuidNameofdiagram(_f.Repository.Id).Single(k => k.Guid == Business);
            Assert.Equal(("reader", "Business"), (listed.UserName, listed.ArtefactName));
            var page = await Render(admin, nameof(RepositoryController.GetAccessKeysList), await admin.GetAccessKeysList(new TableSetupData()));
            // The keys page must render the key's checkbox, valued with its ID, followed by the
            // user and package cells.
            Assert.Contains($"value=\"{listed.ID}\" /></td><td>reader</td><td>Business</td>", page);

            // Checking the key against the administrator returns a partial view whose model must
            // list exactly this key as convertible.
            var check = Assert.IsType<PartialViewResult>(await admin.CheckKeys(new[] { listed.ID.ToString() }, _f.Admin.Id, false));
            var keys = Assert.IsType<ConvertAccessKeys>(check.Model);
            Assert.Equal(listed.ID, keys.ConvertableAccessKeys.Single().ID);

            await admin.ConvertKeys(keys);
            // After conversion the same key ID is listed under the administrator's user name.
            Assert.Equal(_f.Admin.UserName, tree.GetAccessKeysListIDUsernameGuidNameofdiagram(_f.Repository.Id).Single(k => k.ID == listed.ID).UserName);
        }

        /// <summary>
        /// RepositoryController as a request of the user gets it, in its own scope.
        /// </summary>
        private (RepositoryController, IServiceProvider) Controller(Calvovia.AspNetCore.Identity.ApplicationUser user)
        {
            // A new scope for each controller keeps its scoped services apart from those of other
            // calls and of the fixture.
            var sp = _f.Services.CreateScope().ServiceProvider;
            // Giving the identity an authentication type makes it count as authenticated; the
            // claims carry the user's Id and name.
            var http = new DefaultHttpContext { RequestServices = sp, User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id), new Claim(ClaimTypes.Name, user.UserName) }, "test")) };
            http.SetEndpoint(new Endpoint(null, null, "test")); // links as endpoint routing gives them
            // ActivatorUtilities fills the controller's constructor from the scope's services.
            var controller = ActivatorUtilities.CreateInstance<RepositoryController>(sp);
            // Empty route data and a bare action descriptor are enough for the actions; Render
            // adds the route values it needs.
            controller.ControllerContext = new ControllerContext(new ActionContext(http, new Microsoft.AspNetCore.Routing.RouteData(), new Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor()));
            // ActivatorUtilities does not set TempData, so it is attached here over the scope's
            // provider.
            controller.TempData = new TempDataDictionary(http, sp.GetRequiredService<ITempDataProvider>());
            return (controller, sp);
        }
    }
}
