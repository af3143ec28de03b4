/*
 * Tests the sharing of a diagram's image: the Diagram page, GetDiagram publishing the image under
 * the host's directory, the access-key list and its removal post, and refreshes of the public copy
 * after a forced render. It also checks the downloadable image and the map of element places on
 * it. DiagramImageAsync is the shared step: it calls GetDiagram as the signed-in admin, reads the
 * JSON string path it returns, and maps that path to a file under the host's directory. Keys that
 * one test creates or removes stay in the shared fixture for the tests that run after it.
 */
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using EaInfoportT3.Infoport.DiagramDetailKey;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Start;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The diagram page, the image and map of the sample repository's diagram, and the list of the
/// user's diagram access keys.
/// </summary>
[Collection("Start")]
public class DiagramPageTests : IClassFixture<BrowsingHost>
{
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    /// <summary>
    /// The same diagram GUID with its braces URL-escaped, ready to append to a path.
    /// </summary>
    private const string Query = "?guid=%7B00000000-0000-0000-0000-000000000701%7D";
    private readonly BrowsingHost _host;

    public DiagramPageTests(BrowsingHost host) => _host = host;

    /// <summary>The image GetDiagram names, as a file under the host's directory (its web root here).</summary>
    private async Task<string> DiagramImageAsync(HttpClient browser) =>
        Path.Combine(_host.Host.Directory, (await browser.GetFromJsonAsync<string>("/Diagram/GetDiagram" + Query)).TrimStart('/'));

    [Fact]
    public async Task The_diagram_page_signed_in_without_a_key_frames_nothing_and_GetDiagram_shares_the_image_under_the_web_root()
    {
        var browser = await _host.AdminAsync();

        // Signed in with no key, the page has an iframe that carries only a style and does not
        // call GetDiagram itself.
        var page = await browser.GetStringAsync("/Diagram" + Query);
        Assert.Contains("<iframe id=\"diagram\" style=", page);
        Assert.DoesNotContain("GetDiagram", page);
        var image = await DiagramImageAsync(browser);
        // Path.Combine builds the expected tail with the platform's separator: the repository id
        // folder, then the GUID without braces as the file name.
        Assert.EndsWith(Path.Combine("access", "2", "00000000-0000-0000-0000-000000000701.png"), image);
        // Reading the first byte also proves that the file exists and is not empty.
        Assert.Equal(0x89, File.ReadAllBytes(image)[0]);
    }

    [Fact]
    public async Task The_access_list_link_shows_the_shared_image_signed_out_and_a_wrong_key_none()
    {
        var browser = await _host.AdminAsync();
        var image = await DiagramImageAsync(browser);
        // HtmlDecode turns the &amp; of the rendered href back into &, so the link works as a
        // request path with its key.
        var link = System.Net.WebUtility.HtmlDecode(Regex.Match(await browser.GetStringAsync("/Diagram/GetDiagramAccessList"), "href=\"(/Diagram\\?guid=[^\"]+)\">Domain model<").Groups[1].Value);
        var signedOut = _host.Host.Browser();

        // A new client with no sign-in cookie opens the link. Its frame must point at the same
        // file that GetDiagram returned.
        var frame = Regex.Match(await signedOut.GetStringAsync(link), "<iframe id=\"diagram\" src=\"([^\"]+)\"").Groups[1].Value;
        Assert.Equal(image, Path.Combine(_host.Host.Directory, frame.TrimStart('/')));
        // Swaps the issued key for another GUID. Any key other than the one issued must leave the
        // frame without a src.
        var wrongKey = Regex.Replace(link, "key=[^&]+", "key=%7B00000000-0000-0000-0000-000000000000%7D");
        Assert.DoesNotContain("src=", Regex.Match(await signedOut.GetStringAsync(wrongKey), "<iframe[^>]*>").Value);
    }

    [Fact]
    public async Task A_new_render_refreshes_the_public_copy_of_a_shared_diagram_and_makes_none_for_another()
    {
        var browser = await _host.AdminAsync();
        var shared = await DiagramImageAsync(browser);
        // Sets an old write time, so that any later write to the file is detectable.
        File.SetLastWriteTimeUtc(shared, new DateTime(2000, 1, 1));

        // force=true makes Detail render the diagram again. Diagram 701 has a shared copy, while
        // 702 has none, so only 701's public file may be rewritten.
        await browser.GetStringAsync("/Repository/Detail" + Query + "&force=true");
        await browser.GetStringAsync("/Repository/Detail?guid=%7B00000000-0000-0000-0000-000000000702%7D&force=true");

        Assert.True(File.GetLastWriteTimeUtc(shared).Year > 2000);
        Assert.False(File.Exists(shared.Replace("701", "702")));
    }

    [Fact]
    public async Task The_diagram_image_and_its_map_of_element_places_answer_for_the_sample_diagram()
    {
        var image = await (await _host.AdminAsync()).GetAsync("/Repository/PrintDiagram" + Query);
        // The image comes as an attachment named after the diagram's name.
        Assert.Equal("Domain model.png", image.Content.Headers.ContentDisposition?.FileName);
        Assert.Equal(0x89, (await image.Content.ReadAsByteArrayAsync())[0]);

        // The map: the places of the diagram's elements on the image, as Repository/Detail takes them.
        using var scope = _host.Host.Services.CreateScope();
        // Positions are read straight from TreeManager, as Repository/Detail uses them. They are
        // sorted by GUID below because their order is not fixed.
        var (positions, _) = scope.ServiceProvider.GetRequiredService<TreeManager>().GetDiagramPositions(2, Diagram, new System.Drawing.Size(100, 100));
        Assert.Equal(new[] { "{00000000-0000-0000-0000-000000000103}", "{00000000-0000-0000-0000-000000000104}" },
            positions.Select(p => p.TargetGUID).OrderBy(g => g));
        Assert.All(positions, p => Assert.True(p.Rectangle.Width > 0 && p.Rectangle.Height > 0));
    }

    [Fact]
    public async Task The_access_list_lists_the_diagram_key_and_its_post_removes_the_checked_ones()
    {
        var browser = await _host.AdminAsync();
        var image = await DiagramImageAsync(browser);

        var list = await browser.GetStringAsync("/Diagram/GetDiagramAccessList");
        Assert.Contains(">Domain model</a>", list);
        // Collects the value of each key's ids checkbox on the list.
        var ids = Regex.Matches(list, "name=\"ids\" value=\"(\\d+)\"").Select(m => m.Groups[1].Value).ToList();
        // Drops whatever ids field Form.Fields picked up, then adds one ids pair per key, so every
        // key is checked in the post.
        var form = Form.Fields(list).Where(f => f.Key != "ids").Concat(ids.Select(id => new KeyValuePair<string, string>("ids", id)));
        var removed = await browser.PostAsync("/Diagram/GetDiagramAccessList", new FormUrlEncodedContent(form));

        // The answer is read as a redirect: its Location carries the success message.
        Assert.Equal("/Diagram/GetDiagramAccessList?message=SuccessRemove", removed.Headers.Location?.ToString());
        Assert.DoesNotContain("Domain model", await browser.GetStringAsync(removed.Headers.Location));
        // Removing the key also removes the public image that GetDiagram had made.
        Assert.False(File.Exists(image));

        // The same form sent again (a double submit) names keys that are gone already.
        var again = await browser.PostAsync("/Diagram/GetDiagramAccessList", new FormUrlEncodedContent(form));
        // Ids that are already gone still lead to the same success redirect.
        Assert.Equal("/Diagram/GetDiagramAccessList?message=SuccessRemove", again.Headers.Location?.ToString());
    }

    [Fact]
    public async Task The_access_list_post_leaves_a_key_of_another_repository()
    {
        var browser = await _host.AdminAsync();
        using var scope = _host.Host.Services.CreateScope();
        // Makes a key for the same diagram in repository 1, which admin, who works in repository
        // 2, does not list.
        var key = await scope.ServiceProvider.GetRequiredService<IDiagramDetailManager>().GetDiagramDetailKey(1, Diagram);
        var id = scope.ServiceProvider.GetRequiredService<IDiagramDetailStore>().GetDiagramAcessList(1).Single(k => k.Key == key).ID;

        // Posts the list's form with only that foreign key's id checked.
        var form = Form.Fields(await browser.GetStringAsync("/Diagram/GetDiagramAccessList")).Where(f => f.Key != "ids").Append(new("ids", id.ToString()));
        await browser.PostAsync("/Diagram/GetDiagramAccessList", new FormUrlEncodedContent(form));

        using var after = _host.Host.Services.CreateScope();
        // The key of repository 1 must still be stored after the post.
        Assert.Contains(after.ServiceProvider.GetRequiredService<IDiagramDetailStore>().GetDiagramAcessList(1), k => k.ID == id);
    }

    [Fact]
    public async Task GetDiagram_shares_the_image_of_a_diagram_that_has_several_keys()
    {
        var browser = await _host.AdminAsync();
        using (var scope = _host.Host.Services.CreateScope())
        {
            var keys = scope.ServiceProvider.GetRequiredService<IDiagramDetailManager>();
            // Asks twice for a key of the diagram in repository 2 before GetDiagram runs.
            // GetDiagram must still publish a readable image.
            await keys.GetDiagramDetailKey(2, Diagram);
            await keys.GetDiagramDetailKey(2, Diagram);
        }

        Assert.Equal(0x89, File.ReadAllBytes(await DiagramImageAsync(browser))[0]);
    }
}
