using System.Security.Claims;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Infoport;
using EaInfoportT3.Controllers;
using EaInfoportT3.Tests.Permissions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// A connector tag added on its screens (RepositoryController) by a repository administrator:
/// through the automation interface into the repository, then shown on its edit form.
/// </summary>
public class ConnectorTagTests : IClassFixture<PermissionsFixture>
{
    private readonly PermissionsFixture _f;

    public ConnectorTagTests(PermissionsFixture fixture) => _f = fixture;

    [Fact]
    public async Task AddedConnectorTagOpensInItsEditForm()
    {
        var sp = _f.Services.CreateScope().ServiceProvider;
        var http = new DefaultHttpContext
        {
            RequestServices = sp,
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, _f.Admin.Id) }, "test"))
        };
        var controller = ActivatorUtilities.CreateInstance<RepositoryController>(sp);
        controller.ControllerContext = new ControllerContext(new ActionContext(http, new RouteData(), new ControllerActionDescriptor()));

        var added = Assert.IsType<RedirectToActionResult>(await controller.AddConnectorTagData(new ModelMV
        {
            Guid = "1", Type = ModelType.ConnectorTag, Kind = DetailKind.TaggedValue,
            OutputData = new Dictionary<string, string> { { "Property", "Multiplicity" }, { "Value", "0..1" } }
        }));

        Assert.Equal(nameof(RepositoryController.EditConnectorTag), added.ActionName);
        var form = Assert.IsType<ViewResult>(await controller.EditConnectorTag(1, 0, (int)added.RouteValues!["propertyId"]));
        Assert.Equal("/Views/Model/ConnectorTagEdit.cshtml", form.ViewName);
        Assert.Equal("0..1", ((ModelMV)form.Model).InputData["Value"]);
    }
}
