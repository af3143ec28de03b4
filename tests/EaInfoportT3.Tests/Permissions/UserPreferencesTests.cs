/*
 * Saves preferences for one of two users through RepositorySetupController, then reads them back
 * through a new context, once as that user and once as the other. Each controller gets a
 * ClaimsPrincipal with only a name claim, and null for its other services. The PortalDatabase is
 * disposed with the test class.
 */
using System.Security.Claims;
using EaInfoportT3.Controllers;
using EaInfoportT3.Tests.Identity;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace EaInfoportT3.Tests.Permissions
{
    public sealed class UserPreferencesTests : IDisposable
    {
        private readonly PortalDatabase _database = new PortalDatabase();

        [Fact]
        public async Task SavedPreferencesAreReadBackForTheSignedInUser()
        {
            var anna = _database.AddUser("anna");
            _database.AddUser("bert");

            var saved = await SignedIn(new RepositorySetupController(_database.Context, null, null, null), "anna")
                .UserPreferences_Set(anna.Id, new UserPreferences { ElementFilter = true, ShowStereotype = true });
            // A successful save answers with a redirect to the read action, not a view.
            Assert.Equal("UserPreferences_Get", Assert.IsType<RedirectToActionResult>(saved).ActionName);

            // The preferences actions read the portal database only; the other services stay unset.
            using var context = _database.NewContext();
            var read = await SignedIn(new RepositorySetupController(context, null, null, null), "anna").UserPreferences_Get(anna.Id);
            var preferences = Assert.IsType<UserPreferences>(Assert.IsType<ViewResult>(read).Model);
            Assert.Equal((anna.Id, true, true), (preferences.Id, preferences.ElementFilter, preferences.ShowStereotype));

            // bert passes a null id and gets a model whose ElementFilter is false, so anna's saved
            // row is not returned to him.
            var other = await SignedIn(new RepositorySetupController(context, null, null, null), "bert").UserPreferences_Get(null);
            Assert.False(Assert.IsType<UserPreferences>(Assert.IsType<ViewResult>(other).Model).ElementFilter);
        }

        private static RepositorySetupController SignedIn(RepositorySetupController controller, string userName)
        {
            // An authentication type must be given, or ClaimsIdentity.IsAuthenticated is false.
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, userName) }, "test");
            controller.ControllerContext = new ControllerContext { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(identity) } };
            return controller;
        }

        public void Dispose() => _database.Dispose();
    }
}
