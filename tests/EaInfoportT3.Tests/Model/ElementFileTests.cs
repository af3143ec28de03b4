using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Controllers;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Notify;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// The element files page of ModelController, as a request of a repository administrator reaches
/// it (the tree services that the licence keeps back added as a licensed portal would).
/// </summary>
public class ElementFileTests
{
    [Fact]
    public async Task UploadedFileBecomesAnArtifactWithItsDocument()
    {
        await using var fixture = new NotifyFixture(treeServices: true);
        using var scope = fixture.App.Services.CreateScope();
        var services = scope.ServiceProvider;
        await services.GetRequiredService<RoleManager<ApplicationRole>>().CreateAsync(new ApplicationRole { Name = "AdminRepository" });
        var users = services.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
        await users.AddToRoleRepoAsync(await users.FindByIdAsync(fixture.User.Id), fixture.Repository, "AdminRepository");
        services.GetRequiredService<TreeManager>().GetRepository(fixture.Repository.Id); // as the startup job loads the tree
        var controller = ActivatorUtilities.CreateInstance<ModelController>(services);
        var http = new DefaultHttpContext
        {
            RequestServices = services,
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, fixture.User.Id) }, "test"))
        };
        controller.ControllerContext = new ControllerContext(new ActionContext(http, new RouteData(), new ControllerActionDescriptor()));
        using var content = new MemoryStream("Invoice rules"u8.ToArray());

        var result = await controller.AddElementFilePost(new ElementFileModel
        {
            ParentGuid = "{00000000-0000-0000-0000-000000000003}",
            File = new FormFile(content, 0, content.Length, "File", "rules.txt")
        });

        var guid = (string)Assert.IsType<RedirectToActionResult>(result).RouteValues!["guid"];
        using var context = new EaInfoportT3.Data.RepositoryDbContext(
            new DbContextOptionsBuilder<EaInfoportT3.Data.RepositoryDbContext>().UseNpgsql(fixture.ModelConnection).Options, 0, null);
        var element = await context.TObject.SingleAsync(o => o.ObjectGUID == guid);
        Assert.Equal(("rules.txt", "Artifact"), (element.Name, element.Type));
        Assert.Equal(content.ToArray(), (await context.TDocument.SingleAsync(d => d.DocId == guid)).BinContent);
    }
}
