/*
 * Calls NotificationController's subscription actions directly, as requests of a chosen user, and
 * reads the user's subscriptions back through UserOverview. Controller builds each controller over
 * a test scope with a user identified by its NameIdentifier claim and with TempData that stores
 * nothing. The tests cover subscribing and switching off, refusing another user's subscription and
 * answering NotFound for an unknown one, and refusing the portal-wide overview to a user who is
 * not a portal admin.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Controllers;
using EaInfoportT3.Models.NotificationModels;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace EaInfoportT3.Tests.Notify;

public class NotificationTests
{
    /// <summary>
    /// GUIDs of the seeded diagram and of the Customer element, the two items subscribed to.
    /// </summary>
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";

    /// <summary>
    /// Gives the controller TempData without a session or cookies: every load is empty and saves
    /// are dropped.
    /// </summary>
    private sealed class NoTempData : ITempDataProvider
    {
        public IDictionary<string, object> LoadTempData(HttpContext context) => new Dictionary<string, object>();
        public void SaveTempData(HttpContext context, IDictionary<string, object> values) { }
    }

    /// <summary>
    /// The controller as a request of the fixture's user reaches it; the tree services stay behind
    /// the licence, and the subscription screens need none of them.
    /// </summary>
    private static NotificationController Controller(IServiceProvider services, ApplicationUser user)
    {
        var context = new DefaultHttpContext
        {
            RequestServices = services,
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id) }, "test"))
        };
        // The controller is made by hand; its last constructor argument is passed as null.
        return new NotificationController(services.GetRequiredService<UserManager<ApplicationUser>>(),
            services.GetRequiredService<NotificationManager>(), services.GetRequiredService<IConfiguration>(), null)
        {
            ControllerContext = new ControllerContext(new ActionContext(context, new RouteData(), new ControllerActionDescriptor())),
            TempData = new TempDataDictionary(context, new NoTempData())
        };
    }

    /// <summary>
    /// The user's subscriptions as the overview view lists them, read with a default table setup.
    /// </summary>
    private static async Task<IList<NotificationSubscribe>> Overview(NotificationController controller)
    {
        var view = Assert.IsType<ViewResult>(await controller.UserOverview(new CshtmlTableSetupData()));
        return ((NotificationOverviewMV)view.Model).DataSubcribes.ToList();
    }

    [Fact]
    public async Task SubscriptionsAreListedUntilSwitchedOff()
    {
        await using var fixture = new NotifyFixture();
        using var scope = fixture.App.Services.CreateScope();
        var controller = Controller(scope.ServiceProvider, fixture.User);

        // Customer is subscribed daily and the diagram weekly, both by the fixture's user.
        await controller.NotificationEveryDay(Customer, 0);
        await controller.DiagramNotificationEveryWeek(0, Diagram, fixture.Repository.Id, fixture.User.Id, null);

        var subscribes = await Overview(controller);
        // Each subscription is listed with the interval it was made with.
        Assert.Equal(NotificationInterval.Day, subscribes.Single(s => s.GUID == Customer).NotificationInterval);
        Assert.Equal(NotificationInterval.Week, subscribes.Single(s => s.GUID == Diagram).NotificationInterval);

        // After Customer's subscription is switched off, only the diagram's remains.
        await controller.NotificationOff(Customer, 0);
        Assert.Equal(Diagram, Assert.Single(await Overview(controller)).GUID);
    }

    [Fact]
    public async Task AnotherUsersSubscriptionIsRefusedAndAnUnknownOneIsNotFound()
    {
        await using var fixture = new NotifyFixture();
        using var scope = fixture.App.Services.CreateScope();
        // A second user in the fixture's repository, who owns the subscription the reader then
        // asks for.
        var owner = new ApplicationUser { UserName = "owner", NormalizedUserName = "OWNER", Email = "owner@example.org", RepositoryId = fixture.Repository.Id };
        await scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>().CreateAsync(owner);
        var ownerController = Controller(scope.ServiceProvider, owner);
        await ownerController.DiagramNotificationEveryWeek(0, Diagram, fixture.Repository.Id, owner.Id, null);
        // The owner's only subscription, whose id the reader then asks for.
        var subscription = Assert.Single(await Overview(ownerController)).Id;

        var reader = Controller(scope.ServiceProvider, fixture.User);
        // The subscription exists but belongs to the owner, so the reader is refused.
        Assert.IsType<ForbidResult>(await reader.ChangeNotificationTypeForDiagram(subscription, null));
        // The id after the owner's subscription is taken as unknown and must give NotFound.
        Assert.IsType<NotFoundResult>(await reader.ChangeNotificationTypeForDiagram(subscription + 1, null));
    }

    [Fact]
    public async Task ThePortalOverviewOfAllSubscriptionsIsRefusedToAUserWhoIsNoPortalAdmin()
    {
        await using var fixture = new NotifyFixture();
        using var scope = fixture.App.Services.CreateScope();

        // The fixture's user is not a portal admin, so the overview of every subscription is
        // refused.
        Assert.IsType<ForbidResult>(await Controller(scope.ServiceProvider, fixture.User).PortalOverview(new CshtmlTableSetupData()));
    }
}
