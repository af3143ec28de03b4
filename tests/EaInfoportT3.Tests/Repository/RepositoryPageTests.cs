using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Tests.Start;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The repository page the signed-in admin browses the sample repository on, and the lists it
/// loads into its detail pane.
/// </summary>
[Collection("Start")]
public class RepositoryPageTests : IClassFixture<BrowsingHost>
{
    private const string Customer = "%7B00000000-0000-0000-0000-000000000103%7D";
    private readonly BrowsingHost _host;

    public RepositoryPageTests(BrowsingHost host) => _host = host;

    [Fact]
    public async Task The_page_shows_the_repository_browser_whose_tree_loads_the_seeded_packages()
    {
        var browser = await _host.AdminAsync();
        var page = await browser.GetStringAsync("/Repository");

        Assert.Contains("<div id=\"repository-tree\">", page);
        var treeData = Regex.Match(page, "url: \"(/Repository/TreeData)\"").Groups[1].Value;
        Assert.Contains("\"Business\"", await browser.GetStringAsync(treeData));
    }

    [Fact]
    public async Task The_element_diagrams_list_names_the_diagram_the_element_is_placed_on()
    {
        var list = await (await _host.AdminAsync()).GetStringAsync("/Repository/ElementDiagrams?guid=" + Customer);
        Assert.Contains(">Domain model</a>", list);
    }

    [Fact]
    public async Task An_edited_element_ends_on_the_repository_page_showing_it()
    {
        var browser = await _host.AdminAsync();
        const string edit = "/Model/Edit?Guid=" + Customer + "&Type=Element";
        var saved = await browser.PostAsync("/Model/EditData", Form.Fields(await browser.GetStringAsync(edit)).With("OutputData[Name]", "Client"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        var page = await browser.GetAsync(saved.Headers.Location);
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        Assert.Contains("{00000000-0000-0000-0000-000000000103}", await page.Content.ReadAsStringAsync());
    }
}
