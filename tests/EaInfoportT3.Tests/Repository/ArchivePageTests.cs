using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The archive of a diagram's images: a forced render in a repository that archives (as the
/// image regeneration job asks for it) moves the replaced image to the archive, whose pages the
/// signed-in admin opens.
/// </summary>
[Collection("Start")]
public class ArchivePageTests : IClassFixture<BrowsingHost>
{
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    private readonly BrowsingHost _host;

    public ArchivePageTests(BrowsingHost host) => _host = host;

    /// <summary>The archive page of the diagram after two forced renders, in admin's browser.</summary>
    private async Task<(HttpClient browser, string list)> ArchivedAsync()
    {
        using (var scope = _host.Host.Services.CreateScope())
        {
            var treeManager = scope.ServiceProvider.GetRequiredService<TreeManager>();
            treeManager.GetDiagramImage(2, Diagram, int.MaxValue, force: true);
            treeManager.GetDiagramImage(2, Diagram, int.MaxValue, force: true);
        }
        var browser = await _host.AdminAsync();
        return (browser, await browser.GetStringAsync("/Archive?guid=" + Uri.EscapeDataString(Diagram)));
    }

    [Fact]
    public async Task The_archive_lists_the_replaced_image_of_the_diagram()
    {
        var (_, list) = await ArchivedAsync();
        Assert.Matches("/Archive/Detail\\?namefile=00000000-0000-0000-0000-000000000701[^&\"]*\\.png", list);
    }

    [Fact]
    public async Task The_detail_page_shows_the_archived_image_at_its_place_under_the_web_root()
    {
        var (browser, list) = await ArchivedAsync();
        var detail = WebUtility.HtmlDecode(Regex.Match(list, "href=\"(/Archive/Detail[^\"]*)\"").Groups[1].Value);
        var image = Regex.Match(await browser.GetStringAsync(detail), "<img src=\"/([^\"]*)\"").Groups[1].Value;

        // The controller names the folder with backslashes ("archive\2\"), which a browser reads
        // as slashes. The sample host has no wwwroot folder: the web root is then the content root.
        var environment = _host.Host.Services.GetRequiredService<IWebHostEnvironment>();
        Assert.True(File.Exists(Path.Combine(environment.WebRootPath ?? environment.ContentRootPath, image.Replace('\\', '/'))), image);
    }
}
