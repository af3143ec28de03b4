/*
 * Calls RepositoryController's writing actions directly, as a signed-in user's request would reach
 * them, and reads the result back through TreeManager or ModelManager from a new scope. Every test
 * builds its controller with Controller, which gives the controller its own service scope and an
 * HttpContext whose user is identified only by a NameIdentifier claim. PermissionsFixture, shared
 * by every test in the class, provides the services, the seeded repository, the administrator and
 * a user without edit rights. Reading back from a separate scope shows that what was saved
 * persists beyond the scope of the controller that wrote it.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Permissions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// RepositoryController's writing actions as a repository administrator's requests reach them,
/// over the program's services (with the tree services the licence keeps back) and a seeded EA
/// repository.
/// </summary>
public class RepositoryScreenTests : IClassFixture<PermissionsFixture>
{
    /// <summary>
    /// GUIDs of the seeded Order and Customer elements and of the diagram, with braces and not
    /// URL-encoded, as the controller takes them.
    /// </summary>
    private const string Order = "{00000000-0000-0000-0000-000000000104}";
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    private readonly PermissionsFixture _f;

    public RepositoryScreenTests(PermissionsFixture fixture) => _f = fixture;

    /// <summary>
    /// Each call makes a new scope, so each controller has its own scoped services. Without a user
    /// it acts as the fixture's administrator.
    /// </summary>
    private RepositoryController Controller(ApplicationUser user = null)
    {
        var sp = _f.Services.CreateScope().ServiceProvider;
        var http = new DefaultHttpContext
        {
            RequestServices = sp,
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, (user ?? _f.Admin).Id) }, "test"))
        };
        // ActivatorUtilities fills the constructor from the scope's services, so the controller
        // gets the same dependencies the program would give it.
        var controller = ActivatorUtilities.CreateInstance<RepositoryController>(sp);
        // An empty RouteData and a bare action descriptor are enough for the actions called here.
        controller.ControllerContext = new ControllerContext(new ActionContext(http, new RouteData(), new ControllerActionDescriptor()));
        return controller;
    }

    [Fact]
    public async Task StatusSetOnTheTreeIsTheElementsStatus()
    {
        // The first argument is passed as 0; the status is set on Order.
        Assert.IsType<OkResult>(Controller().SetElementStatus(0, Order, "Implemented"));

        // Read from a fresh scope, so the status comes from storage and not from the controller's
        // services.
        Assert.Equal("Implemented", await _f.Services.CreateScope().ServiceProvider.GetRequiredService<TreeManager>()
            .GetElementStatusAsync(_f.Repository.Id, Order));
    }

    [Fact]
    public void UploadedDocumentDownloadsAgain()
    {
        // The bytes start like RTF so that they are stored and returned as an RTF document.
        var content = @"{\rtf1 Order rules}"u8.ToArray();
        using var stream = new MemoryStream(content);
        // The stream's length is used as the file length, so the whole content is uploaded under
        // the file name rules.rtf.
        Assert.IsType<OkResult>(Controller().UploadDocument(Order, new FormFile(stream, 0, stream.Length, "file", "rules.rtf")));

        // A second controller downloads the file and must return the same name and the same bytes.
        var download = Assert.IsType<FileContentResult>(Controller().DownloadDocument(Order));
        Assert.Equal("rules.rtf", download.FileDownloadName);
        Assert.Equal(content, download.FileContents);
    }

    /// <summary>The export and import that ExportPackageToXML and ImportPackageFromXML call.</summary>
    [Theory]
    [InlineData("{00000000-0000-0000-0000-000000000003}", ImportResults.Success)]
    [InlineData("{00000000-0000-0000-0000-000000000002}", ImportResults.GuidsAreNotEqual)]
    public void ExportedPackageImportsBackIntoItselfOnly(string target, ImportResults expected)
    {
        // Export writes the package whose GUID ends in 003 to a file and returns that file's path,
        // which is then opened for the import.
        var tree = _f.Services.CreateScope().ServiceProvider.GetRequiredService<TreeManager>();
        var file = tree.Export(_f.Repository.Id, "{00000000-0000-0000-0000-000000000003}", true);

        using var stream = File.OpenRead(file);
        // Importing into the package it was exported from gives Success; importing into package
        // 002 gives GuidsAreNotEqual.
        Assert.Equal(expected, tree.Import(_f.Repository.Id, target, new FormFile(stream, 0, stream.Length, "file", "data.xml"),
            true, false, false, ModelRepositoryFixture.Request()));
    }

    [Fact]
    public void ElementDeletedFromTheDiagramLeavesIt()
    {
        // Removing Customer from the diagram answers with a redirect.
        Assert.IsType<RedirectToActionResult>(Controller().DeleteElementFromDiagram(Diagram, Customer));

        // Customer is no longer among the diagram's elements, as TreeManager reads them from a
        // fresh scope.
        Assert.DoesNotContain(_f.Services.CreateScope().ServiceProvider.GetRequiredService<TreeManager>()
            .DiagramElements(_f.Repository.Id, Diagram), e => e.Guid == Customer);
    }

    /// <summary>The editor's places come back shifted so that none lies left of the diagram.</summary>
    [Fact]
    public async Task MovedElementKeepsItsNewPlace()
    {
        // The dictionary key is the object id, 4 for Order. With Left -30 the box lies left of the
        // diagram, so all places are moved right by 30: Left becomes 0, Right 70 + 30 = 100, and
        // Top -20 and Bottom -80 stay as they were.
        Controller().UpdateDiagramPosition(Diagram, new Dictionary<int, Dictionary<string, string>>
        {
            [4] = new() { ["Left"] = "-30", ["Right"] = "70", ["Top"] = "-20", ["Bottom"] = "-80" }
        });

        // Key 4 is checked through Order's GUID, which shows that object 4 is Order.
        var place = (await _f.Services.CreateScope().ServiceProvider.GetRequiredService<ModelManager>()
            .GetDiagramPositionsAsync(_f.Repository.Id, Diagram)).Single(p => p.ObjectGUID == Order).Rectangle;
        Assert.Equal((0, 100, -20, -80), (place.Left, place.Right, place.Top, place.Bottom));
    }

    /// <summary>A user without edit rights in the diagram's package moves nothing.</summary>
    [Fact]
    public async Task MoveByAUserWhoMayNotEditTheDiagramIsRefused()
    {
        // The stranger may not edit the diagram's package, so the action answers Unauthorized.
        Assert.IsType<UnauthorizedResult>(Controller(_f.Stranger).UpdateDiagramPosition(Diagram, new Dictionary<int, Dictionary<string, string>>
        {
            [4] = new() { ["Left"] = "500", ["Right"] = "600", ["Top"] = "-20", ["Bottom"] = "-80" }
        }));

        // Left 500 would mean the move had been stored all the same.
        Assert.NotEqual(500, (await _f.Services.CreateScope().ServiceProvider.GetRequiredService<ModelManager>()
            .GetDiagramPositionsAsync(_f.Repository.Id, Diagram)).Single(p => p.ObjectGUID == Order).Rectangle.Left);
    }

    /// <summary>The diagram's connector list posts the link's id, the box and the diagram, no connector id.</summary>
    [Fact]
    public void HiddenConnectorIsListedHidden()
    {
        // Hides connector 1 on the diagram; the action answers Ok.
        Assert.IsType<OkResult>(Controller().HideConnectorOnDiagram(1, Diagram, true, 0));
        DbInitializer.DefineDynamicDetail(_f.Services.CreateScope().ServiceProvider.GetRequiredService<InfoportDbContext>()); // the layouts a fresh install seeds

        // The view's model carries the diagram's connectors in its Detail.
        var model = (ElementPropertyViewModel<string>)Assert.IsType<ViewResult>(Controller().DiagramConnectors(Diagram)).Model!;
        // Each connector is read as a dictionary of column name to value.
        IEnumerable<IDictionary<string, string>> connectors = model.Detail.Connectors;
        // The diagram has exactly one connector, and it is marked hidden with the value 1.
        Assert.Equal("1", Assert.Single(connectors)["Hidden"]);
    }
}
