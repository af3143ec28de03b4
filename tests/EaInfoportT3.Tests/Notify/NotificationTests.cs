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
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace EaInfoportT3.Tests.Notify;

public class NotificationTests
{
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";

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
        return new NotificationController(services.GetRequiredService<UserManager<ApplicationUser>>(),
            services.GetRequiredService<NotificationManager>(), services.GetRequiredService<IConfiguration>(), null)
        {
            ControllerContext = new ControllerContext { HttpContext = context },
            TempData = new TempDataDictionary(context, new NoTempData())
        };
    }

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

        await controller.NotificationEveryDay(Customer, 0);
        await controller.DiagramNotificationEveryWeek(0, Diagram, fixture.Repository.Id, fixture.User.Id, null);

        var subscribes = await Overview(controller);
        Assert.Equal(NotificationInterval.Day, subscribes.Single(s => s.GUID == Customer).NotificationInterval);
        Assert.Equal(NotificationInterval.Week, subscribes.Single(s => s.GUID == Diagram).NotificationInterval);

        await controller.NotificationOff(Customer, 0);
        Assert.Equal(Diagram, Assert.Single(await Overview(controller)).GUID);
    }

    [Fact]
    public async Task ChangeOnASubscribedDiagramEndsInAMailNamingIt()
    {
        using var sink = new SmtpSink();
        await using var fixture = new NotifyFixture(new Dictionary<string, string>
        {
            ["MailKit:SMTP:Address"] = "127.0.0.1",
            ["MailKit:SMTP:Port"] = sink.Port.ToString(),
            ["MailKit:SMTP:AuthenticationActive"] = "false",
            ["MailKit:SMTP:SenderEmail"] = "portal@example.org",
            ["MailKit:SMTP:DiagramThumbnail"] = "false",
            ["MailKit:SMTP:RedirectAddress"] = "http://portal.example.org",
        });
        using var scope = fixture.App.Services.CreateScope();
        var services = scope.ServiceProvider;
        await services.GetRequiredService<NotificationManager>()
            .ChangeNotificationIntervalAsync(fixture.Repository.Id, fixture.User.Id, Diagram, NotificationInterval.Week, ArtefactType.Diagram);

        // The licence has no notification feature: the test builds the weekly run as a licensed
        // portal would, with the tree services the licence keeps back.
        var options = services.GetRequiredService<IOptions<NotificationServiceOptions>>().Value;
        Assert.False(options.HasNotificationLicence);
        options.HasNotificationLicence = true;
        var service = ActivatorUtilities.CreateInstance<NotificationWeekService>(services,
            Options.Create(options), ActivatorUtilities.CreateInstance<TreeManager>(services));

        await service.NotifyAsync();
        Assert.Empty(sink.Mails);

        fixture.Sql("UPDATE t_object SET name = 'Client' WHERE object_id = 3");
        await service.NotifyAsync();

        var mail = Assert.Single(sink.Mails);
        Assert.Contains("reader@example.org", mail);
        Assert.Contains("Domain model", mail);
    }
}
