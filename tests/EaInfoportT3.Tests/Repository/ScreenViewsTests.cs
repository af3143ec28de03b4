/*
 * Walks the repository, search and view screens as the admin from BrowsingHost: each test reads a
 * page, picks out a form or link with a regular expression, posts it and reads the target it is
 * redirected to. FormOf limits Form.Fields to the one form that posts to a given action, so pages
 * holding several forms post the right fields. Some tests prepare data through scoped services
 * first (TreeManager, the RepositoryDbContextList); DiscussAsync is shared by two tests, so Place
 * order may carry more than one discussion and the checks use Contains. Changes stay on the shared
 * host for later tests of the class.
 */
using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Data;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Start;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The repository, search and view screens as the signed-in admin meets them on the sample
/// repository, read back from their pages, and the forms on them posted to their actions.
/// </summary>
[Collection("Start")]
public class ScreenViewsTests : IClassFixture<BrowsingHost>
{
    /// <summary>
    /// Percent-encoded GUIDs, usable in query strings and in expected href text unchanged.
    /// </summary>
    private const string Customer = "%7B00000000-0000-0000-0000-000000000103%7D", PlaceOrder = "%7B00000000-0000-0000-0000-000000000106%7D";
    private const string Business = "%7B00000000-0000-0000-0000-000000000002%7D", Diagram = "%7B00000000-0000-0000-0000-000000000701%7D";
    private readonly BrowsingHost _host;

    public ScreenViewsTests(BrowsingHost host) => _host = host;

    /// <summary>The fields of the page's form that posts to action.</summary>
    private static List<KeyValuePair<string, string>> FormOf(string page, string action) =>
        Form.Fields(Regex.Match(page, $"<form [^>]*action=\"{Regex.Escape(action)}\".*?</form>", RegexOptions.Singleline).Value);

    [Fact]
    public async Task The_detail_screens_show_the_connector_tags_the_ea_path_the_diagram_with_its_map_and_marked_notes()
    {
        var browser = await _host.AdminAsync();

        // The edit link is HTML-encoded, so its separators appear as &amp; in the page text.
        var tags = await browser.GetStringAsync("/Repository/Detail_ConnectorTag?connectorId=1");
        Assert.Contains("<td>Cardinality</td>", tags);
        Assert.Contains("<td>1..*</td>", tags);
        Assert.Contains("/Repository/EditConnectorTag?connectorId=1&amp;view=0&amp;propertyId=1", tags);
        // GetEaPath answers with plain text, the dot-joined package path down to the element,
        // trimmed of whitespace.
        Assert.Equal("Model.Data.Customer", (await browser.GetStringAsync("/Repository/GetEaPath?guid=" + Customer)).Trim());

        var diagram = await browser.GetStringAsync("/Repository/Detail?guid=" + Diagram);
        var image = Regex.Match(diagram, "<img src=\"(/[^\"]+)\"").Groups[1].Value; // the diagram's (the icon menu's script builds another)
        // The image address maps to a file under the host's directory, so the diagram must have
        // been written to disk.
        Assert.True(File.Exists(Path.Combine(_host.Host.Directory, image.TrimStart('/'))));
        // The image map needs one rect area of four integers linking to Customer with view=0.
        Assert.Matches($"<area shape=\"rect\" coords=\"\\d+,\\d+,\\d+,\\d+\" href=\"/Repository\\?guid={Customer}&amp;view=0\"", diagram);

        // The tree's look at the element loads its notes as the glossary marks them.
        await browser.GetAsync("/Tree/IsActivity?guid=" + PlaceOrder);
        // The glossary term is wrapped in an abbr holding its definition; the match includes the
        // single quotes of the rendered attribute.
        Assert.Contains("The <abbr title='A person or company that buys goods'>customer</abbr> places",
            await browser.GetStringAsync("/Repository/Detail?guid=" + PlaceOrder));
    }

    [Fact]
    public async Task The_package_permission_screens_save_the_default_rights_and_give_a_group_a_right()
    {
        var browser = await _host.AdminAsync();
        // The Architects group is created first so the group screens below have a group to list.
        await browser.PostAsync("/ManageGroup/GroupCreate", Form.Fields(await browser.GetStringAsync("/ManageGroup/GroupCreate")).With("Name", "Architects"));

        var edit = await browser.GetStringAsync("/Repository/x_PackageEditPermissions?guid=" + Business);
        // Sets DefaultReadAllowed to false on the edit form, which redirects to the permissions
        // screen; reopening the edit page must show false selected.
        var saved = await browser.PostAsync("/Repository/x_PackageEditPermissions", FormOf(edit, "/Repository/x_PackageEditPermissions").With("DefaultReadAllowed", "false"));
        Assert.StartsWith("/Repository/x_PackagePermissions?", saved.Headers.Location?.OriginalString);
        Assert.Contains("<option value=\"false\" selected=\"selected\">", await browser.GetStringAsync("/Repository/x_PackageEditPermissions?guid=" + Business));

        var groups = await browser.GetStringAsync("/Repository/x_PackagePermissionsGroups?permission=Read&guid=" + Business);
        Assert.Contains("<td>Architects</td>", groups);
        Assert.Contains("<td>Architects</td>", await browser.GetStringAsync("/Repository/x_PackagePermissions_GroupsAdd?permission=Read&guid=" + Business));
        // The add-groups form is posted as the groups page renders it; the redirect target then
        // offers a remove form, so the group holds the right.
        var added = await browser.PostAsync("/Repository/x_PackagePermissions_GroupsAdd", FormOf(groups, "/Repository/x_PackagePermissions_GroupsAdd"));
        Assert.StartsWith("/Repository/x_PackagePermissionsGroups?", added.Headers.Location?.OriginalString);
        Assert.Contains("action=\"/Repository/x_PackagePermissions_GroupsRemove\"", await browser.GetStringAsync(added.Headers.Location));
        Assert.Contains("<td>Architects</td>", await browser.GetStringAsync("/Repository/x_PackagePermissions_GroupsRemove?permission=Read&guid=" + Business));

        // The package's permission tabs list the repository's groups and users.
        Assert.Contains("<span>Architects</span>", await browser.GetStringAsync("/Repository/Detail_Permission_Group?guid=" + Business));
        // The permission tabs list the repository's groups and users, including admin.
        Assert.Contains("<span>admin</span>", await browser.GetStringAsync("/Repository/Detail_Permission_User?guid=" + Business));
    }

    /// <summary>A discussion on Place order, opened from the artefact's discussion tab, with one post.</summary>
    private static async Task<string> DiscussAsync(HttpClient browser)
    {
        // The reviewable discussion tab carries the create form for this element.
        var tab = await browser.GetStringAsync($"/Repository/Detail_Discussion?reviewable=true&guid={PlaceOrder}");
        var created = await browser.PostAsync("/Repository/DiscussionCreate", FormOf(tab, "/Repository/DiscussionCreate").With("context", "Is this complete?"));
        // The create action answers with the new discussion's GUID as its body, used below as
        // discussionGuid.
        var discussion = await created.Content.ReadAsStringAsync();
        var posts = await browser.GetStringAsync("/Repository/DiscussionPostList?discussionGuid=" + Uri.EscapeDataString(discussion));
        await browser.PostAsync("/Repository/DiscussionPostCreate", FormOf(posts, "/Repository/DiscussionPostCreate").With("context", "Yes it is"));
        // Returned escaped, ready for query strings.
        return Uri.EscapeDataString(discussion);
    }

    [Fact]
    public async Task A_discussion_and_its_post_show_on_the_discussion_pages()
    {
        var browser = await _host.AdminAsync();
        var discussion = await DiscussAsync(browser);

        Assert.Contains("<td>Is this complete?</td>", await browser.GetStringAsync("/Repository/DiscussionList?elementGuid=" + PlaceOrder));
        // The detail links the post list with a count of 1, since each call to DiscussAsync makes
        // a new discussion with one post.
        Assert.Contains($"DiscussionPostList?discussionGuid={discussion}\">1</a>", await browser.GetStringAsync("/Repository/DiscussionDetail?discussionGuid=" + discussion));
        var posts = await browser.GetStringAsync("/Repository/DiscussionPostList?discussionGuid=" + discussion);
        // The post's GUID is taken from its detail link in the list.
        var post = Regex.Match(posts, "DiscussionPostDetail\\?postGuid=([^\"]+)\">Yes it is</a>").Groups[1].Value;
        Assert.Contains("<dd>Yes it is</dd>", await browser.GetStringAsync("/Repository/DiscussionPostDetail?postGuid=" + post));

        var edited = FormOf(await browser.GetStringAsync("/Repository/DiscussionDetail?discussionGuid=" + discussion), "/Repository/DiscussionEdit")
            .With("context", "Is this done?").With("priority", "HIGH").With("status", "RS_CLSD");
        // The edit post answers 200 rather than redirecting.
        Assert.Equal(HttpStatusCode.OK, (await browser.PostAsync("/Repository/DiscussionEdit", edited)).StatusCode);
        var detail = await browser.GetStringAsync("/Repository/DiscussionDetailFull?discussionGuid=" + discussion);
        Assert.Contains("<dd>Is this done?</dd>", detail);
        Assert.Contains("<option value=\"HIGH\" selected=\"selected\">", detail);
    }

    [Fact]
    public async Task The_searches_find_the_recently_discussed_artefact_its_discussions_and_a_recent_problem()
    {
        var browser = await _host.AdminAsync();
        // The discussion made here is what makes Place order a recently discussed artefact.
        await DiscussAsync(browser);
        using (var scope = _host.Host.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<RepositoryDbContextList>()[2].Database.ExecuteSqlRaw("UPDATE t_objectproblems SET datereported = now()");

        Assert.Contains(">Place order</a>", await browser.GetStringAsync("/Search/RecentDiscussedArtefacts?Phrase=7"));
        var discussions = await browser.GetStringAsync("/Search/DiscussionsView?guid=" + PlaceOrder);
        Assert.Contains("<p>Is this complete?</p>", discussions);
        Assert.Contains(": Yes it is</li>", discussions);
        var problems = await browser.GetStringAsync("/Search/RecentProblems?Phrase=7");
        Assert.Contains(">Order</a>", problems);
        Assert.Contains("Total can be negative", problems);
    }

    [Fact]
    public async Task A_repository_view_is_listed_edited_and_deleted()
    {
        using (var scope = _host.Host.Services.CreateScope())
        {
            var tree = scope.ServiceProvider.GetRequiredService<TreeManager>();
            // Creates a repository view from Customer's detail in repository 2, so the view list
            // has an entry.
            tree.SwitchInfoportView(2, tree.GetDetail(2, Uri.UnescapeDataString(Customer))); // the view a published artefact makes
        }
        var browser = await _host.AdminAsync();
        Assert.Contains("/View/ViewList", await browser.GetStringAsync("/View"));
        // The id of the first view edit link in the list.
        var id = Regex.Match(await browser.GetStringAsync("/View/ViewList"), "/View/ViewEdit/(\\d+)\">").Groups[1].Value;

        // Renames the view to Buyers; the save redirects to the list, which links the view's
        // repository page.
        var saved = await browser.PostAsync("/View/ViewEdit", Form.Fields(await browser.GetStringAsync("/View/ViewEdit/" + id)).With("Name", "Buyers"));
        var list = await browser.GetStringAsync(saved.Headers.Location);
        Assert.Contains(">Buyers</a>", list);
        Assert.Contains("/Repository?view=" + id, list); // the view the repository page opens
        // Posts the delete page's own form; the list it redirects to no longer names the view.
        var deleted = await browser.PostAsync("/View/ViewDelete", Form.Fields(await browser.GetStringAsync("/View/ViewDelete/" + id)));
        Assert.DoesNotContain("Buyers", await browser.GetStringAsync(deleted.Headers.Location));
    }

    [Fact]
    public async Task A_user_a_policy_refuses_is_sent_to_the_forbidden_page()
    {
        var admin = await _host.AdminAsync();
        // The admin creates an ordinary user with no extra rights.
        await admin.PostAsync("/ManageUser/UserCreate", Form.Fields(await admin.GetStringAsync("/ManageUser/UserCreate"))
            .With("UserName", "reader").With("Email", "reader@infoport.example").With("Password", "Reader123!"));
        // A separate client, so the reader's cookies don't mix with the admin's.
        var reader = _host.Host.Browser();
        await reader.PostAsync("/Account/Login", Form.Fields(await reader.GetStringAsync("/Account/Login")).With("UserName", "reader").With("Password", "Reader123!"));

        var refused = await reader.GetAsync("/View");
        // The refused request redirects to /Account/AccessDenied, which itself answers 403 with
        // the forbidden text.
        Assert.Equal("/Account/AccessDenied", refused.Headers.Location?.AbsolutePath);
        var page = await reader.GetAsync(refused.Headers.Location);
        Assert.Equal(HttpStatusCode.Forbidden, page.StatusCode);
        Assert.Contains("403 Forbidden", await page.Content.ReadAsStringAsync());
    }
}
