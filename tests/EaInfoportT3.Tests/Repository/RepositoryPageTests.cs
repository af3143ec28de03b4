/*
 * Drives the repository page and its side actions over HTTP as the admin from BrowsingHost,
 * reading status codes, Location headers and page text back. The client doesn't follow redirects
 * itself, so each test asserts the redirect and then requests its target. Some tests first change
 * state through scoped services from a DI scope on the host (TreeManager, InfoportManager,
 * UserManager) and browse afterwards; as the host is shared by the class, those changes stay for
 * the later tests. The shared-link tests use a second client that never signs in.
 */
using System.Net;
using System.Text.RegularExpressions;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Start;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The repository page the signed-in admin browses the sample repository on, and the lists it
/// loads into its detail pane.
/// </summary>
[Collection("Start")]
public class RepositoryPageTests : IClassFixture<BrowsingHost>
{
    /// <summary>
    /// Already percent-encoded braces, so it goes into query strings and expected Location text
    /// unchanged.
    /// </summary>
    private const string Customer = "%7B00000000-0000-0000-0000-000000000103%7D";
    /// <summary>
    /// Kept braced; callers escape it with Uri.EscapeDataString or WebUtility.UrlEncode, or send it
    /// as a form field.
    /// </summary>
    private const string Business = "{00000000-0000-0000-0000-000000000002}";
    private readonly BrowsingHost _host;

    public RepositoryPageTests(BrowsingHost host) => _host = host;

    [Fact]
    public async Task The_page_shows_the_repository_browser_whose_tree_loads_the_seeded_packages()
    {
        var browser = await _host.AdminAsync();
        var page = await browser.GetStringAsync("/Repository");

        Assert.Contains("Repository Browser", page);
        // The tree data address is taken from the page's script rather than written here; no match
        // gives an empty string.
        var treeData = Regex.Match(page, "url: \"(/Repository/TreeData)\"").Groups[1].Value;
        Assert.Contains("\"Business\"", await browser.GetStringAsync(treeData));
    }

    [Fact]
    public async Task A_repository_not_assigned_to_the_user_is_refused_and_the_assigned_one_opens()
    {
        var browser = await _host.AdminAsync();

        // Repository 3 isn't assigned to admin and redirects to the status page with 401; Location
        // is null when there is no redirect, which fails the comparison.
        Assert.Equal("/Home/StatusCode?statusCode=401", (await browser.GetAsync("/Repository?repositoryId=3")).Headers.Location?.ToString());
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync("/Repository?repositoryId=2")).StatusCode);
    }

    [Fact]
    public async Task The_element_diagrams_list_names_the_diagram_the_element_is_placed_on()
    {
        // The list links each diagram the element is placed on by name.
        var list = await (await _host.AdminAsync()).GetStringAsync("/Repository/ElementDiagrams?guid=" + Customer);
        Assert.Contains(">Domain model</a>", list);
    }

    [Fact]
    public async Task An_edited_element_ends_on_the_repository_page_showing_it()
    {
        var browser = await _host.AdminAsync();
        const string edit = "/Model/Edit?Guid=" + Customer + "&Type=Element";
        // Posts the edit page's own form fields with the name set to Client.
        var saved = await browser.PostAsync("/Model/EditData", Form.Fields(await browser.GetStringAsync(edit)).With("OutputData[Name]", "Client"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        // The redirect is followed by hand and must land on a page naming the element's GUID.
        var page = await browser.GetAsync(saved.Headers.Location);
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        Assert.Contains("{00000000-0000-0000-0000-000000000103}", await page.Content.ReadAsStringAsync());
        // The page opens the tree down to the element it names, through ListData.
        Assert.Contains("\"text\":\"Client\"", await browser.GetStringAsync("/Repository/ListData?root=&guid=" + Customer));
    }

    [Fact]
    public async Task The_tree_opened_from_a_package_that_does_not_hold_the_element_opens_it_again_from_the_top()
    {
        var browser = await _host.AdminAsync();
        // Task.Run plus Task.WhenAny with a 30 second delay bounds the request, so a ListData call
        // that never returns fails the Assert.Same check instead of blocking the run. The root
        // package doesn't hold Customer, so the answer must include the ...001 node, where the
        // tree starts again.
        var list = Task.Run(() => browser.GetStringAsync("/Repository/ListData?root=" + Uri.EscapeDataString(Business) + "&guid=" + Customer));
        Assert.Same(list, await Task.WhenAny(list, Task.Delay(TimeSpan.FromSeconds(30))));
        Assert.Contains("\"guid\":\"{00000000-0000-0000-0000-000000000001}\"", await list);
    }

    /// <summary>
    /// UserManager is scoped, so admin is looked up in the caller's scope.
    /// </summary>
    private async Task<ApplicationUser> Admin(IServiceScope scope) =>
        await scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>().FindByNameAsync("admin");

    [Fact]
    public async Task A_view_opens_from_the_views_page_and_the_users_first_view_from_his_views()
    {
        // The scope ends before browsing; the views it creates are already stored.
        using (var scope = _host.Host.Services.CreateScope())
        {
            var tree = scope.ServiceProvider.GetRequiredService<TreeManager>();
            // Node of package ...003 in repository 2, used for both views.
            var data = tree.GetNode(2, "{00000000-0000-0000-0000-000000000003}");
            tree.SwitchInfoportView(2, data); // a view of the repository, named after the package
            tree.SwitchFavourite(2, await Admin(scope), data); // and one of admin's own
        }
        var browser = await _host.AdminAsync();

        // First view link on the View page; its page must mark a repository view (data-type-user
        // false) named Data.
        var link = Regex.Match(await browser.GetStringAsync("/View"), "href=\"(/Repository\\?view=\\d+)\"").Groups[1].Value;
        Assert.Matches("id=\"IsViewRepository\" data-id=\"\\d+\" data-type-user=\"false\">\\s*Data\\s*<", await browser.GetStringAsync(link));
        var own = await browser.GetAsync("/View/UserViews");
        // UserViews redirects to /Repository?view=N for admin's own view; N is taken from that
        // Location and must be the page's data-id.
        var id = Regex.Match(own.Headers.Location?.OriginalString ?? "", "^/Repository\\?view=(\\d+)$").Groups[1].Value;
        Assert.Contains($"id=\"IsViewRepository\" data-id=\"{id}\"", await browser.GetStringAsync(own.Headers.Location));
    }

    [Fact]
    public async Task A_legacy_address_opens_the_repository_page_on_its_element()
    {
        var browser = await _host.AdminAsync();

        // An old-style /Php/Index address redirects to the repository page on the same GUID, whose
        // script opens the detail with the decoded braces.
        var moved = await browser.GetAsync("/Php/Index?Id=" + Customer);

        Assert.Equal("/Repository?guid=" + Customer, moved.Headers.Location?.OriginalString);
        Assert.Contains("TreeDetail( { data: { guid: \"{00000000-0000-0000-0000-000000000103}\"", await browser.GetStringAsync(moved.Headers.Location));
    }

    /// <summary>
    /// Granting a package permission (the users-add screen's post) goes back to the screen it came
    /// from for the same permission, and with nothing selected to the users-add screen of it.
    /// </summary>
    [Fact]
    public async Task A_package_permission_post_goes_back_to_the_screen_of_its_permission()
    {
        var browser = await _host.AdminAsync();
        string adminId;
        // Admin's Id is what the users field of the post takes.
        using (var scope = _host.Host.Services.CreateScope()) adminId = (await Admin(scope)).Id;
        var list = await browser.GetStringAsync("/Repository/x_PackagePermissions?permission=Read&guid=" + WebUtility.UrlEncode(Business));
        // Only the antiforgery token is kept from the permissions page; guid, permissionTo and
        // returnBack are added by hand.
        var form = Form.Fields(list).Where(f => f.Key == "__RequestVerificationToken").ToList()
            .With("guid", Business).With("permissionTo", "Read").With("returnBack", "x_PackagePermissions");

        // With no users field the post returns to the users-add screen with
        // message=SelectedRequired; the second post adds admin.
        var empty = await browser.PostAsync("/Repository/x_PackagePermissions_UsersAdd", form);
        var granted = await browser.PostAsync("/Repository/x_PackagePermissions_UsersAdd", form.With("users", adminId));

        Assert.StartsWith("/Repository/x_PackagePermissions_UsersAdd?", empty.Headers.Location?.OriginalString);
        Assert.Contains("&permission=Read&message=SelectedRequired", empty.Headers.Location.OriginalString);
        // The page the grant returns to shows the granted permission's label.
        Assert.Contains("PackagePermission (perm_model_Read)", await browser.GetStringAsync(granted.Headers.Location));
    }

    /// <summary>
    /// A link with the key the licensed "LinkWithKey" feature issues (Repository/GetUserAuthorizeKey)
    /// opens signed out; the detail the page loads checks the key.
    /// </summary>
    [Fact]
    public async Task A_shared_link_opens_signed_out_and_the_detail_it_loads_checks_its_key()
    {
        string key;
        // The key is issued for Customer and admin, with audit data built from an empty
        // DefaultHttpContext.
        using (var scope = _host.Host.Services.CreateScope())
            key = scope.ServiceProvider.GetRequiredService<InfoportManager>().GetUserAuthorizeKey("{00000000-0000-0000-0000-000000000103}", await Admin(scope), new BasicAuditInformation(new DefaultHttpContext()));
        // A fresh client with no sign-in cookie, so the key alone must open the page.
        var visitor = _host.Host.Browser();

        var page = await visitor.GetAsync($"/Repository?guid={Customer}&key={WebUtility.UrlEncode(key)}");

        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        Assert.Contains($"key: \"{key}\"", await page.Content.ReadAsStringAsync());
        Assert.Contains("A person who buys goods", await visitor.GetStringAsync($"/Repository/Detail?guid={Customer}&key={WebUtility.UrlEncode(key)}"));
        // %7Bwrong%7D decodes to {wrong}; a key that doesn't match gives 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await visitor.GetAsync($"/Repository/Detail?guid={Customer}&key=%7Bwrong%7D")).StatusCode);
    }

    [Fact]
    public async Task A_shared_link_of_a_user_renamed_since_is_refused_like_a_wrong_key()
    {
        string key;
        using (var scope = _host.Host.Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>();
            // A new user on repository 2; the key is issued under the old user name and the name
            // is changed afterwards.
            var olga = new ApplicationUser { UserName = "olga", Email = "olga@example.org", RepositoryId = 2 };
            Assert.True((await users.CreateAsync(olga)).Succeeded);
            key = scope.ServiceProvider.GetRequiredService<InfoportManager>().GetUserAuthorizeKey("{00000000-0000-0000-0000-000000000103}", olga, new BasicAuditInformation(new DefaultHttpContext()));
            Assert.True((await users.SetUserNameAsync(olga, "olga.new")).Succeeded);
        }

        var detail = await _host.Host.Browser().GetAsync($"/Repository/Detail?guid={Customer}&key={WebUtility.UrlEncode(key)}");

        // The key issued before the rename is refused just like a wrong key.
        Assert.Equal(HttpStatusCode.Forbidden, detail.StatusCode);
    }
}
