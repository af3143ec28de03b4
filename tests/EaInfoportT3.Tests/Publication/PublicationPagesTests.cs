/*
 * Runs the web program in a test host against a new PostgreSQL portal database and a seeded EA
 * repository, signs in through the login form, and walks the publication pages as a browser would.
 * SignedInAsync writes the settings, starts the program once plain and then again with TreeManager
 * added, and drops the database in a finally block. WithPublishedEnvelope builds on it: it creates
 * a section, publishes the fixture's diagram into it, and reads the section and envelope ids from
 * a redirect and a page link before handing them to the check. The tests post forms read from the
 * pages themselves, changing single fields with With, and check redirects, rendered text and which
 * actions refuse a GET.
 */
using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Tests.EaRepository;
using EaInfoportT3.Tests.Start;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Publication
{
    /// <summary>
    /// The program with the tree services the licence keeps back, added as TreeExtension adds them
    /// for a licensed Repository module.
    /// </summary>
    public class TreeServicesHost : StartHost
    {
        public TreeServicesHost(string appsettingsJson) : base(appsettingsJson)
        {
        }

        /// <summary>
        /// The base configuration runs first, so TreeManager is registered as a scoped service on
        /// top of the program's own services and the tree pages can resolve it.
        /// </summary>
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            builder.ConfigureTestServices(services => services.AddScoped<EaInfoportT3.Services.Repository.TreeManager>());
        }

        /// <summary>
        /// The local PostgreSQL server; each run appends its own database name to it.
        /// </summary>
        private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";

        /// <summary>
        /// Runs the check in the program on a new portal database with the EA repository of the
        /// settings and a web root (from which it serves published images), with the administrator
        /// signed in and switched to that repository.
        /// </summary>
        public static Task SignedInAsync(Func<HttpClient, Task> run) => SignedInAsync((browser, _) => run(browser));

        /// <summary>As above, the check getting the EA repository's connection string too.</summary>
        public static async Task SignedInAsync(Func<HttpClient, string, Task> run)
        {
            // The program's timestamp mode, set before the EA repository is made in this process.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            // The EA repository fixture is disposed at the end of the method, after the finally
            // block has dropped the portal database.
            using var repository = new EaRepositoryFixture();
            // The N format gives 32 hex digits with no dashes, of which the first 12 are kept,
            // e.g. infoport_pages_3f2a9c0b1d4e, so each run gets its own database.
            var database = "infoport_pages_" + Guid.NewGuid().ToString("N")[..12];
            // With $$ the single braces stay JSON and {{...}} are the holes; the repository's
            // connection string is used both as its connection and as its FilePath, and logging is
            // cut to warnings on the console.
            var settings = $$"""
                {
                  "ConnectionStrings": { "InfoportConnection_Npgsql": "{{Server}};Database={{database}}", "RepositoryConnection_Npgsql": "{{repository.ConnectionString}}" },
                  "Repository": { "FilePath": "{{repository.ConnectionString}}" },
                  "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                }
                """;
            // Both starts sit inside the try, so the database is dropped even when a start or the
            // check fails.
            try
            {
                // The first start registers the repository of the settings; the next one attaches it.
                new StartHost(settings).Start().Dispose();
                using var host = new TreeServicesHost(settings);
                System.IO.Directory.CreateDirectory(Path.Combine(host.Directory, "wwwroot"));
                host.Start();
                var browser = host.Browser();
                // Posting the login page's own fields back keeps any hidden fields it renders,
                // with only the name and password replaced.
                var login = Form.Fields(await browser.GetStringAsync("/Account/Login"));
                await browser.PostAsync("/Account/Login", login.With("UserName", "admin").With("Password", "admin123"));
                await browser.GetAsync("/Account/SwitchRepository?id=2");
                await run(browser, repository.ConnectionString);
            }
            finally
            {
                // Clearing the pools closes this process's idle connections, and WITH (FORCE) ends
                // any other sessions, so the drop is not refused for a database in use; it runs
                // from the postgres database because one cannot drop the database one is connected
                // to.
                NpgsqlConnection.ClearAllPools();
                using var connection = new NpgsqlConnection(Server + ";Database=postgres");
                connection.Open();
                new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection).ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The publication pages render as a browser gets them: the seeded administrator, in the model
    /// repository of the settings, creates a section and publishes a diagram in it.
    /// </summary>
    [Collection("Start")]
    public class PublicationPagesTests
    {
        /// <summary>
        /// Signed in as the administrator in the program, creates a section that approves at once
        /// and publishes the diagram in it; the check gets the browser, the section and the envelope.
        /// </summary>
        private static Task WithPublishedEnvelope(Func<HttpClient, string, string, Task> check) => TreeServicesHost.SignedInAsync(async browser =>
        {
            // The section is created with default read on and approval off, so the envelope posted
            // next needs no approval step.
            var created = await browser.PostAsync("/Publication/SectionCreate/1", Form.Fields(await browser.GetStringAsync("/Publication/SectionCreate/1"))
                .With("Name", "Processes").With("DefaultReadAllowed", "true").With("ApproveRequired", "false"));
            // The new section's id comes from the redirect's Location, e.g. one ending in
            // /Section/7 yields "7".
            var section = Regex.Match(created.Headers.Location.ToString(), @"/Section/(\d+)").Groups[1].Value;
            var create = $"/Publication/EnvelopeCreate?guid={WebUtility.UrlEncode(PublicationFixture.DiagramGuid)}&id={section}";
            Assert.Equal(HttpStatusCode.Redirect, (await browser.PostAsync("/Publication/EnvelopeCreate", Form.Fields(await browser.GetStringAsync(create)).With("save", "true"))).StatusCode);
            // Regex.Match takes the first envelope link on the section page, which holds only this
            // envelope at this point.
            var envelope = Regex.Match(await browser.GetStringAsync($"/Publication/Section/{section}"), @"/Publication/Envelope/(\d+)").Groups[1].Value;

            await check(browser, section, envelope);
        });

        [Fact]
        public Task TheSectionAndEnvelopePagesRender() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            // Every section page, its permission pages for Read and Approver, and their add and
            // remove pages with a returnBack, must show the section name Processes.
            foreach (var page in new[] { $"SectionEdit?ID={section}", $"SectionDelete/{section}", $"SectionLog/{section}", $"SectionHistoricalPubliaction/{section}",
                $"SectionPermissions?id={section}&permission=Read", $"SectionPermissionsGroups?id={section}&permission=Approver",
                $"SectionPermissions_UsersAdd?id={section}&permission=Read&returnBack=SectionPermissions", $"SectionPermissions_UsersRemove?id={section}&permission=Read&returnBack=SectionPermissions",
                $"SectionPermissions_GroupsAdd?id={section}&permission=Approver&returnBack=SectionPermissionsGroups", $"SectionPermissions_GroupsRemove?id={section}&permission=Approver&returnBack=SectionPermissionsGroups" })
                Assert.Contains("Processes", await browser.GetStringAsync("/Publication/" + page));
            // Each envelope page must show the text Domain model.
            foreach (var page in new[] { "EnvelopeEdit", "EnvelopeStatus", "EnvelopeRepublicate", "EnvelopeDelete", "EnvelopeLog" })
                Assert.Contains("Domain model", await browser.GetStringAsync($"/Publication/{page}/{envelope}"));
        });

        /// <summary>
        /// Finds the first form whose tag contains /Publication/ plus the action and a closing
        /// quote, which is the end of its action address; Singleline lets . span lines and the lazy
        /// .*? stops at that form's own &lt;/form&gt;.
        /// </summary>
        private static List<KeyValuePair<string, string>> FormOf(string page, string action) =>
            Form.Fields(Regex.Match(page, $"<form [^>]*/Publication/{action}\".*?</form>", RegexOptions.Singleline).Value);

        [Fact]
        public Task ThePublishedEnvelopeShowsItsImageAndDiscussionWhosePostIsDeletedByItsPostedForm() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            // The discussion tab's form: a topic on the envelope, then a post under it from the topic's posts.
            var topic = await (await browser.PostAsync("/Publication/DiscussionCreate", FormOf(await browser.GetStringAsync($"/Publication/Envelope/{envelope}"), "DiscussionCreate").With("context", "Gross?"))).Content.ReadAsStringAsync();
            // The body DiscussionCreate returns is used as the new topic's guid, which addresses
            // its posts list.
            var posts = $"/Publication/DiscussionPostList?discussionGuid={topic}";
            // A post made from the posts page's own form must answer 200 rather than a redirect.
            Assert.Equal(HttpStatusCode.OK, (await browser.PostAsync("/Publication/DiscussionPostCreate", FormOf(await browser.GetStringAsync(posts), "DiscussionPostCreate").With("context", "Yes"))).StatusCode);

            var page = await browser.GetStringAsync($"/Publication/Envelope/{envelope}");

            Assert.Contains("Domain model", page);
            Assert.Contains($"/Publication/DiscussionDetail?discussionGuid={topic}\">Gross?</a>", page);
            // The first img on the envelope page is fetched at its src as rendered and must be
            // served as PNG.
            var image = await browser.GetAsync(Regex.Match(page, "<img src=\"([^\"]+)\"").Groups[1].Value);
            Assert.Equal("image/png", image.Content.Headers.ContentType?.MediaType);
            // The topic's pages: its detail with the count of its posts, and the posts.
            Assert.Contains($"DiscussionPostList?discussionGuid={topic}\">1</a>", await browser.GetStringAsync($"/Publication/DiscussionDetailFull?discussionGuid={topic}"));
            Assert.Contains("<td>Yes</td>", await browser.GetStringAsync(posts));
            // The post goes by its delete form, not by a GET of its address.
            var delete = FormOf(await browser.GetStringAsync(posts), "DiscussionDelete");
            // The delete form's first field holds the post's guid; a GET with it must be refused
            // with 405, so the address alone cannot delete.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await browser.GetAsync("/Publication/DiscussionDelete?discussionGuid=" + delete[0].Value)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await browser.PostAsync("/Publication/DiscussionDelete", delete)).StatusCode);
            // After the form's POST the post's row must be gone from the list.
            Assert.DoesNotContain("<td>Yes</td>", await browser.GetStringAsync(posts));
        });

        [Fact]
        public Task TheEnvelopeMovesIntoASectionOpenedOnItsMovePage() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            // Archive is created inside the envelope's section, so the move page can offer it.
            await browser.PostAsync($"/Publication/SectionCreate/{section}", Form.Fields(await browser.GetStringAsync($"/Publication/SectionCreate/{section}"))
                .With("Name", "Archive").With("DefaultReadAllowed", "true").With("ApproveRequired", "false"));
            var move = await browser.GetStringAsync($"/Publication/EnvelopeMove/{envelope}");

            // Takes the form holding the button labelled Archive; the tempered ((?!</form>).)*
            // keeps the match inside one form, so it cannot begin at an earlier form and run on
            // into Archive's. Posting it opens that section on the move page.
            var opened = await browser.PostAsync("/Publication/EnvelopeMove", Form.Fields(Regex.Match(move, "<form [^>]*>((?!</form>).)*>Archive</button>.*?</form>", RegexOptions.Singleline).Value));
            // The page returned then carries the form marked publication-move, whose post does the
            // move and redirects back to the envelope.
            var moved = await browser.PostAsync("/Publication/EnvelopeMove", Form.Fields(Regex.Match(await opened.Content.ReadAsStringAsync(), "<form [^>]*publication-move.*?</form>", RegexOptions.Singleline).Value));

            Assert.StartsWith($"/Publication/Envelope/{envelope}", moved.Headers.Location?.OriginalString);
            // The envelope's page shows Archive in its path followed by a separator.
            Assert.Contains(">Archive</a> <span>/</span>", await browser.GetStringAsync(moved.Headers.Location.OriginalString));
        });

        [Fact]
        public Task ASectionMovesDownByItsPostedFormAndNotByAGet() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            // Alpha is created before Beta inside the section.
            foreach (var name in new[] { "Alpha", "Beta" })
                await browser.PostAsync($"/Publication/SectionCreate/{section}", Form.Fields(await browser.GetStringAsync($"/Publication/SectionCreate/{section}"))
                    .With("Name", name).With("DefaultReadAllowed", "true").With("ApproveRequired", "false"));
            // Finds the first a or form element whose href or action is a SectionOrder address
            // ending in true; \1 closes the same tag as opened, and group 2 is the address,
            // HTML-encoded in the page, hence decoded before use.
            var down = Regex.Match(await browser.GetStringAsync($"/Publication/Section/{section}"), "<(a|form)[^>]* (?:href|action)=\"(/Publication/SectionOrder[^\"]*true)\".*?</\\1>", RegexOptions.Singleline);

            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await browser.GetAsync(WebUtility.HtmlDecode(down.Groups[2].Value))).StatusCode);
            // Ordering an envelope must refuse a GET too.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await browser.GetAsync($"/Publication/PublicationOrder?actualSectionId={section}&publicationID={envelope}&shuffleRight=true")).StatusCode);
            // Posting the element's own fields to its address moves the first section down, so
            // Beta must now appear before Alpha.
            await browser.PostAsync(WebUtility.HtmlDecode(down.Groups[2].Value), Form.Fields(down.Value));
            var moved = await browser.GetStringAsync($"/Publication/Section/{section}");
            Assert.True(moved.IndexOf("Beta") < moved.IndexOf("Alpha"));
        });

        [Fact]
        public Task AStatusChangeEndsOnTheEnvelopePage() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            // The status form is posted with a reason and the Historized status as its integer
            // value.
            var form = Form.Fields(await browser.GetStringAsync($"/Publication/EnvelopeStatus/{envelope}"))
                .With("DecissionReason", "replaced").With("statusID", ((int)Calvovia.Models.Publication.EnvelopeStatusEnum.Historized).ToString());
            var moved = await browser.PostAsync($"/Publication/EnvelopeStatus/{envelope}", form);

            // The redirect after the status change must lead back to the envelope's page, which
            // still renders.
            Assert.StartsWith($"/Publication/Envelope/{envelope}", moved.Headers.Location?.OriginalString);
            Assert.Contains("Domain model", await browser.GetStringAsync(moved.Headers.Location.OriginalString));
        });

        [Fact]
        public Task AnEmptySelectionReturnsToItsPageOfItsPermissionWithTheMessage() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            foreach (var page in new[] { "SectionPermissions_UsersAdd", "SectionPermissions_UsersRemove", "SectionPermissions_GroupsAdd", "SectionPermissions_GroupsRemove" })
            {
                // The form is posted as rendered, with nothing selected, for the Approver
                // permission.
                var back = await browser.PostAsync("/Publication/" + page, Form.Fields(await browser.GetStringAsync($"/Publication/{page}?id={section}&permission=Approver&returnBack=SectionPermissions")));

                // The response must redirect to the same page for the section with a query; the
                // null-forgiving ! is there because the Location must be set.
                Assert.StartsWith($"/Publication/{page}/{section}?", back.Headers.Location!.OriginalString);
                var shown = await browser.GetStringAsync(back.Headers.Location.OriginalString);
                // The page redirected to keeps Approver in its permissionTo field and shows an
                // alert paragraph.
                Assert.Contains(new KeyValuePair<string, string>("permissionTo", "Approver"), Form.Fields(shown));
                Assert.Contains("<p class=\"alert\">", shown);
            }
        });

        /// <summary>
        /// An empty section name shows the field's message; the section's read rights of eleven
        /// publication users page on through the list's form, and a user on the second page of the
        /// users to add is granted Approver from it.
        /// </summary>
        [Fact]
        public Task AnEmptySectionNameIsExplainedAndTheEleventhUsersRightIsOnTheNextPage() => TreeServicesHost.SignedInAsync(async browser =>
        {
            // The create form posted with an empty name must return the required-field message in
            // its body.
            var refused = await browser.PostAsync("/Publication/SectionCreate/1", Form.Fields(await browser.GetStringAsync("/Publication/SectionCreate/1")).With("Name", ""));
            Assert.Contains("The Name field is required.", await refused.Content.ReadAsStringAsync());

            // Names reader01 to reader11; eleven users make the read rights list need a second
            // page, as checked below.
            var readers = Enumerable.Range(1, 11).Select(i => $"reader{i:00}").ToList();
            foreach (var name in readers)
            {
                var created = await browser.PostAsync("/ManageUser/UserCreate", Form.Fields(await browser.GetStringAsync("/ManageUser/UserCreate"))
                    .With("UserName", name).With("Email", name + "@example.org").With("Password", "Secret1!"));
                // The new user's id is read from the UserEdit redirect and opens its roles form,
                // which then adds the Publication role.
                var roles = "/ManageUser/User_RolesAdd/" + Regex.Match(created.Headers.Location.ToString(), "UserEdit/([^?]+)").Groups[1].Value;
                await browser.PostAsync(roles, Form.Fields(await browser.GetStringAsync(roles)).With("Roles", "Publication"));
            }

            var first = await browser.GetStringAsync("/Publication/SectionPermissions?id=1&permission=Read");
            var pager = Regex.Match(first, "<form id=\"CshtmlForm_Publication_SectionPermissions\" action=\"([^\"]+)\".*?</form>", RegexOptions.Singleline);
            // The first page must show a link to page 2.
            Assert.Contains("<a href=\"#\">2</a>", first);
            // The list's paging form gives the address and fields; with Paging_pageNumber set to 2
            // they become the query of a GET for the second page.
            var next = await browser.GetStringAsync(Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(WebUtility.HtmlDecode(pager.Groups[1].Value), Form.Fields(pager.Value).With("Paging_pageNumber", "2")));
            // Every reader must appear on one of the two pages.
            Assert.All(readers, name => Assert.Contains($"<td>{name}</td>", first + next));

            var add = await browser.GetStringAsync("/Publication/SectionPermissions_UsersAdd?id=1&permission=Approver&returnBack=SectionPermissions");
            var addPager = Regex.Match(add, "<form id=\"CshtmlForm_SectionPermissions_UsersAddApprover\" action=\"([^\"]+)\".*?</form>", RegexOptions.Singleline);
            // The add-users page for Approver is paged the same way to reach its second page.
            var addNext = await browser.GetStringAsync(Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(WebUtility.HtmlDecode(addPager.Groups[1].Value), Form.Fields(addPager.Value).With("Paging_pageNumber", "2")));
            // The first checkbox row of a reader there gives the checkbox value and the user name.
            var last = Regex.Match(addNext, "value=\"([^\"]+)\" /></td><td>(reader\\d+)</td>");
            Assert.True(last.Success);
            var form = Form.Fields(Regex.Match(addNext, "<form [^>]*post.*?</form>", RegexOptions.Singleline).Value);
            // The page's post form is sent with users set to that value, granting that reader
            // Approver.
            await browser.PostAsync("/Publication/SectionPermissions_UsersAdd", form.With("users", last.Groups[1].Value));
            // The reader must now be listed on the page that removes Approver users.
            Assert.Contains($"<td>{last.Groups[2].Value}</td>", await browser.GetStringAsync("/Publication/SectionPermissions_UsersRemove?id=1&permission=Approver&returnBack=SectionPermissions"));
        });

        /// <summary>
        /// A second envelope of the diagram, renamed on its edit form, stays after the first; the
        /// section log dates the changes.
        /// </summary>
        [Fact]
        public Task AnEditedEnvelopeKeepsItsPlaceAndTheSectionLogDatesIt() => WithPublishedEnvelope(async (browser, section, envelope) =>
        {
            var create = $"/Publication/EnvelopeCreate?guid={WebUtility.UrlEncode(PublicationFixture.DiagramGuid)}&id={section}";
            // A second envelope of the same diagram in the same section.
            await browser.PostAsync("/Publication/EnvelopeCreate", Form.Fields(await browser.GetStringAsync(create)).With("save", "true"));
            // The distinct envelope ids in the order the page links them.
            IEnumerable<string> Envelopes(string page) => Regex.Matches(page, @"/Publication/Envelope/(\d+)").Select(m => m.Groups[1].Value).Distinct();
            // The second envelope is the one whose id differs from the first.
            var second = Envelopes(await browser.GetStringAsync($"/Publication/Section/{section}")).Single(id => id != envelope);

            await browser.PostAsync($"/Publication/EnvelopeEdit/{second}", Form.Fields(await browser.GetStringAsync($"/Publication/EnvelopeEdit/{second}")).With("Name", "Process model"));

            // Renaming the second envelope must leave the first one ahead of it.
            Assert.Equal(new[] { envelope, second }, Envelopes(await browser.GetStringAsync($"/Publication/Section/{section}")));
            // The log must show a date and time: two digits, any character, two digits, any
            // character, four digits, then hours, minutes and seconds, since the unescaped dots
            // match any character.
            Assert.Matches(@">\s*\d\d.\d\d.\d{4} \d\d:\d\d:\d\d\s*<", await browser.GetStringAsync($"/Publication/SectionLog/{section}"));
        });
    }
}
