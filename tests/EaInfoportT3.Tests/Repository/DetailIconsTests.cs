using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The detail's icon menu (the compiled Views/Repository/Shared/Icons the detail renders) and the
/// package headline's link to the repository page, as the signed-in admin meets them on the sample
/// repository.
/// </summary>
[Collection("Start")]
public class DetailIconsTests : IClassFixture<BrowsingHost>
{
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}", Customer = "{00000000-0000-0000-0000-000000000103}";
    private readonly BrowsingHost _host;

    public DetailIconsTests(BrowsingHost host) => _host = host;

    [Fact]
    public async Task A_diagram_detail_offers_its_ea_path_and_elements_an_element_its_diagrams_a_dialog_no_menu()
    {
        var browser = await _host.AdminAsync();

        var diagram = await browser.GetStringAsync("/Repository/Detail?guid=" + Uri.EscapeDataString(Diagram));
        Assert.Contains("id=\"repository-icon-ea-url\" class=\"fas fa-sitemap\" data-controller=\"Repository\" data-action=\"GetEaPath\"", diagram);
        Assert.Contains($"data-action=\"DiagramElements\" data-id=\"{Diagram}\" data-attribute-guid=\"{Diagram}\"", diagram);

        var element = await browser.GetStringAsync("/Repository/Detail?guid=" + Uri.EscapeDataString(Customer));
        Assert.Contains($"data-action=\"ElementDiagrams\" data-id=\"{Customer}\"", element);
        Assert.DoesNotContain("DiagramElements", element);
        Assert.DoesNotContain("repository-icon-hide-unhide", await browser.GetStringAsync("/Repository/Detail?dialog=true&guid=" + Uri.EscapeDataString(Customer)));
    }

    [Fact]
    public async Task The_package_headline_opens_the_repository_page_on_the_package()
    {
        var browser = await _host.AdminAsync();
        var permissions = await browser.GetStringAsync("/Repository/x_PackagePermissions?guid=%7B00000000-0000-0000-0000-000000000002%7D");

        var link = WebUtility.HtmlDecode(Regex.Match(permissions, "<h3>\\s*<a href=\"([^\"]+)\"").Groups[1].Value);

        Assert.Contains("TreeDetail( { data: { guid: \"{00000000-0000-0000-0000-000000000002}\"", await browser.GetStringAsync(link));
    }
}
