/*
 * Tests detail page layouts on PostgreSQL with the layouts the program seeds, in two ways.
 * DynamicDetailTests saves, reads and deletes layouts through DynamicDetailController, built from
 * a service provider made in its constructor, and checks what the element's detail would show by
 * reading back through an InfoportManager built over a fresh DbmsInfoport. This shows which
 * level's layout applies: a user's, a group's or the seeded default. DynamicDetailStepsTests walks
 * the same screens in the started program as the administrator, pulling links, form fields and
 * item ids out of the HTML with regular expressions, and checks the layout rows the page shows
 * after saving and after deleting.
 */
using System.Net;
using System.Text.RegularExpressions;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.StartupExtensions;
using EaInfoportT3.Tests.Identity;
using EaInfoportT3.Tests.Start;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace EaInfoportT3.Tests.Permissions
{
    /// <summary>
    /// A detail page layout set through DynamicDetailController and read back as the element's
    /// detail reads it (InfoportManager), on PostgreSQL with the layouts the program seeds.
    /// </summary>
    public sealed class DynamicDetailTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own portal database, which Dispose frees.
        /// </summary>
        private readonly PortalDatabase _db = new PortalDatabase();
        private readonly ServiceProvider _services;

        /// <summary>
        /// Seeds the detail layouts first, then registers logging, a memory cache, empty
        /// configuration, identity and DynamicDetail. Each scope gets its own context from
        /// NewContext, so nothing a controller has loaded is shared with the read-backs.
        /// </summary>
        public DynamicDetailTests()
        {
            DbInitializer.DefineDynamicDetail(_db.Context);
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddMemoryCache();
            services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            services.AddScoped(_ => _db.NewContext());
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            services.AddScoped<IRepositoryStore<Repository, ApplicationUser, ApplicationGroup>, RepositoryStore<Repository, ApplicationUser, ApplicationGroup, InfoportDbContext>>();
            services.AddDynamicDetail();
            _services = services.BuildServiceProvider();
        }

        [Fact]
        public async Task LayoutSetForAnElementTypeIsTheDetailOfThatType()
        {
            // Item looks up an element detail item's id by its name; Single throws if the name is
            // missing or repeated.
            var anna = _db.AddUser("anna");
            int Item(string name) => _db.Context.DetailItems.Single(i => i.DetailKind == DetailKind.Element && i.Name == name).ID;
            // A layout for anna alone: artefact, element, type Class, with a single row (key 0)
            // holding Name and Notes at size 6 each.
            var layout = new DynamicDetailMV
            {
                Enum_For = EnumDynamicDetailFor.User, EntityId = anna.Id, Enum_Type = EnumDynamicDetailType.Artefact,
                Enum_Artefact = EnumDynamicDetailType_Artefact.Element, DetailType = "Class",
                DetailBundleItems = { [0] = new Dictionary<int, DynamicDetailItem> { [0] = new DynamicDetailItem { ID = Item("Name"), Size = 6 }, [1] = new DynamicDetailItem { ID = Item("Notes"), Size = 6 } } }
            };

            using (var scope = _services.CreateScope())
            {
                // Saving answers with a redirect; the layout is then read back through the screen
                // that edits it.
                Assert.IsType<RedirectToActionResult>(await Controller(scope).SaveDynamicDetail(layout));
                var shown = (DynamicDetailMV)Assert.IsType<ViewResult>(await Controller(scope).SetDynamicDetail(new DynamicDetailMV
                {
                    Enum_For = EnumDynamicDetailFor.User, EntityId = anna.Id, Enum_Artefact = EnumDynamicDetailType_Artefact.Element, DetailType = "Class"
                })).Model;
                // The layout has one row, and its items come back in the order they were saved.
                Assert.Equal(new[] { "Name", "Notes" }, shown.SignedList.Single().Select(i => i.DetailItem.Name));
                // Notes is in the row, so it is no longer offered among the unused items.
                Assert.DoesNotContain(shown.UnsignedList, i => i.Name == "Notes");
            }

            // The element's detail page reads its layout through InfoportManager (its other services are not used here).
            using var context = _db.NewContext();
            // A fresh cache, so nothing stored by the controllers' scope can answer for the
            // database.
            var cache = new MemoryCache(new MemoryCacheOptions());
            var infoport = new InfoportManager(new DbmsInfoport(context, NullLogger<DbmsInfoport>.Instance, cache, null, new ConfigurationBuilder().Build(), null, null, null), null, null, null, cache);
            // anna's Class layout has no header row, and its items keep the sizes that were saved.
            var classDetail = infoport.GetDetailBundlesWithItemsByUserWithoutHeader(anna, DetailKind.Element, "Class", null);
            Assert.Equal(new[] { ("Name", 6), ("Notes", 6) }, classDetail.Single().Select(i => (i.Name, i.Size)));
            // anna has no Component layout, so another level applies: its first row holds Notes
            // alone at size 12.
            var componentDetail = infoport.GetDetailBundlesWithItemsByUserWithoutHeader(anna, DetailKind.Element, "Component", null);
            Assert.Equal(("Notes", 12), (componentDetail[0].Single().Name, componentDetail[0].Single().Size));
        }

        [Fact]
        public void WithNoLayoutForAnElementItsDetailHasNoRows()
        {
            // cara has no layout of her own.
            var cara = _db.AddUser("cara");
            // The default layout of elements is taken away, so no level has a page for an element.
            _db.Context.Regid_DetailPages.RemoveRange(_db.Context.Regid_DetailPages.Where(r => r.DetailPage!.DetailKind == DetailKind.Element));
            _db.Context.SaveChanges();

            using var context = _db.NewContext();
            var cache = new MemoryCache(new MemoryCacheOptions());
            var infoport = new InfoportManager(new DbmsInfoport(context, NullLogger<DbmsInfoport>.Instance, cache, null, new ConfigurationBuilder().Build(), null, null, null), null, null, null, cache);
            // Both methods return empty for an element, for Attribute as well as for Class.
            Assert.Empty(infoport.GetDetailBundlesWithItemsByUser(cara, DetailKind.Element, "Attribute", ""));
            Assert.Empty(infoport.GetDetailBundlesWithItemsByUserWithoutHeader(cara, DetailKind.Element, "Class", null));
        }

        [Fact]
        public async Task AfterAGroupsTabLayoutIsDeletedItsMemberSeesTheTabsOfTheNextLevelAgain()
        {
            // ben belongs to the group Architects, whose element tabs are set and then removed
            // twice.
            var ben = _db.AddUser("ben");
            var architects = new ApplicationGroup("Architects", _db.ModelRepository.Id);
            await _db.GroupManager.CreateAsync(architects);
            await _db.GroupManager.AddUsersAsync(architects, new[] { ben });
            // Builds a new model on each call, so a save or delete never gets a model that an
            // earlier call has already used.
            DynamicDetailMV Tabs() => new() { Enum_For = EnumDynamicDetailFor.Group, EntityId = architects.Id, Enum_Type = EnumDynamicDetailType.Tab, Enum_Tab = EnumDynamicDetailType_Tab.DetailPageElement };
            // The Attribute tab's item id among the detail page element items.
            var attribute = _db.Context.DetailItems.Single(i => i.DetailKind == DetailKind._DetailPageElement && i.Name == "Attribute").ID;
            // ben's element tabs as seeded, before any group layout exists.
            var seeded = ElementTabsOf(ben);

            // The first pass removes the group's tabs with DeleteDynamicDetail, the second by
            // saving the layout with no rows; both must bring back the seeded tabs.
            foreach (var delete in new[] { true, false })
            {
                using (var scope = _services.CreateScope())
                {
                    // A single tab, Attribute, in the first row.
                    var save = Tabs();
                    save.DetailBundleItems[0] = new Dictionary<int, DynamicDetailItem> { [0] = new DynamicDetailItem { ID = attribute, Size = 1 } };
                    await Controller(scope).SaveDynamicDetail(save);
                }
                // The group's layout now replaces the seeded tabs for ben.
                Assert.Equal(new[] { "Attribute" }, ElementTabsOf(ben));

                // Deleted, or saved with no rows: the group's page goes, and the seeded tabs apply again.
                using (var scope = _services.CreateScope())
                {
                    // Both the delete and the empty save answer with a redirect.
                    Assert.IsType<RedirectToActionResult>(delete ? await Controller(scope).DeleteDynamicDetail(Tabs()) : await Controller(scope).SaveDynamicDetail(Tabs()));
                }
                // The seeded tabs apply to ben again, in both passes.
                Assert.Equal(seeded, ElementTabsOf(ben));
            }
        }

        /// <summary>
        /// The tabs of an element's detail page for the user, as the detail reads them (InfoportManager over the program's cache).
        /// </summary>
        private List<string> ElementTabsOf(ApplicationUser user)
        {
            // The cache is the provider's IMemoryCache, the same one the controllers' services
            // get, so the tabs read here go through the cache that saving and deleting use.
            using var context = _db.NewContext();
            var cache = _services.GetRequiredService<IMemoryCache>();
            return new InfoportManager(new DbmsInfoport(context, NullLogger<DbmsInfoport>.Instance, cache, null, new ConfigurationBuilder().Build(), null, null, null), null, null, null, cache)
                .GetPageDetailHeaders(user, DetailKind._DetailPageElement);
        }

        /// <summary>
        /// The controller as the program makes it; the repository manager is only asked for layouts of a repository.
        /// </summary>
        private static DynamicDetailController Controller(IServiceScope scope) => new DynamicDetailController(
            scope.ServiceProvider.GetRequiredService<DynamicDetailManager>(),
            scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>(),
            scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>(),
            null);

        /// <summary>
        /// The provider and its scoped contexts are disposed before the database they use.
        /// </summary>
        public void Dispose()
        {
            _services.Dispose();
            _db.Dispose();
        }
    }

    /// <summary>
    /// The dynamic detail screens as the administrator walks them in the started program, from
    /// whom the layout is for to the layout itself.
    /// </summary>
    [Collection("Start")]
    public class DynamicDetailStepsTests(FullModeHost fullMode) : IClassFixture<FullModeHost>
    {
        /// <summary>
        /// Goes step by step: sign in, make the group, pick whom the layout is for, the artefact,
        /// the element and its type, then save one row and delete it again.
        /// </summary>
        [Fact]
        public async Task AGroupsLayoutForClassElementsIsSetAndDeletedStepByStep()
        {
            // The browser keeps the sign-in cookie between requests.
            var browser = fullMode.Host.Browser();
            var login = Form.Fields(await browser.GetStringAsync("/Account/Login"));
            // Signs in as the seeded administrator through the login form, whose own fields are
            // posted back with the name and password.
            await browser.PostAsync("/Account/Login", login.With("UserName", "admin").With("Password", "admin123"));
            // Creates the group Architects, which the layout is then made for.
            await browser.PostAsync("/ManageGroup/GroupCreate", Form.Fields(await browser.GetStringAsync("/ManageGroup/GroupCreate")).With("Name", "Architects"));

            // Whom for (a group, picked in its list), what (an artefact), which (an element), its type.
            var page = await browser.GetStringAsync(Link(await browser.GetStringAsync("/DynamicDetail"), "Group"));
            // The group is picked by setting EntityId to the first data-id in the page's list.
            var picked = Form.Fields(FormOf(page, "DynamicDetailForm")).With("EntityId", Regex.Match(page, "<tr data-id=\"([^\"]+)\"").Groups[1].Value);
            // Each step is a GET whose query carries the fields chosen so far.
            page = await browser.GetStringAsync(QueryHelpers.AddQueryString("/DynamicDetail/SelectType", picked));
            page = await browser.GetStringAsync(Link(page, "Artefact"));
            page = await browser.GetStringAsync(Link(page, "Artefact_Element"));
            page = await browser.GetStringAsync(QueryHelpers.AddQueryString("/DynamicDetail/SetDynamicDetail", Form.Fields(page).With("DetailType", "Class")));

            // One row of Name and Notes, as the page's script posts the rows it is given.
            var save = Form.Fields(FormOf(page, "SaveDynamicDetailForm"));
            // Each item's id is read from the data-id just before its label on the page, and it is
            // placed in row 0 at its position with size 6.
            foreach (var (name, position) in new[] { ("Element_Name", 0), ("Element_Notes", 1) })
            {
                save.Add(new($"DetailBundleItems[0][{position}][ID]", Regex.Match(page, $"data-id=\"(\\d+)\"[^>]*>\\s*{name}\\s*<").Groups[1].Value));
                save.Add(new($"DetailBundleItems[0][{position}][Size]", "6"));
            }
            // The save answers with a redirect, which is followed to the layout page.
            page = await browser.GetStringAsync((await browser.PostAsync("/DynamicDetail/SaveDynamicDetail", save)).Headers.Location.OriginalString);
            Assert.Contains("Architects", page);
            // The layout page keeps the group, the type Class in a hidden field, and a link to
            // pick a stereotype.
            Assert.Contains("name=\"DetailType\" type=\"hidden\" value=\"Class\"", page);
            Assert.Contains("href=\"/DynamicDetail/SelectTypeStereotype?", page);
            // The saved row shows both items at size 6, in the order they were saved.
            Assert.Equal(new[] { "Element_Name 6", "Element_Notes 6" }, Selected(page));

            // The delete form is posted as the page gave it, and its redirect is followed.
            page = await browser.GetStringAsync((await browser.PostAsync("/DynamicDetail/DeleteDynamicDetail", Form.Fields(FormOf(page, "DeleteDynamicDetailForm")))).Headers.Location.OriginalString);
            // After the delete no item is in a row.
            Assert.Empty(Selected(page));
        }

        /// <summary>
        /// Takes the href of the first link whose text is exactly text, and decodes HTML entities
        /// such as &amp;amp; so the URL can be requested.
        /// </summary>
        private static string Link(string page, string text) => WebUtility.HtmlDecode(Regex.Match(page, $"href=\"([^\"]*)\"[^>]*>{text}</a>").Groups[1].Value);

        /// <summary>
        /// Singleline lets .*? run across lines, and the lazy match stops at the first closing form
        /// tag after the form with that id.
        /// </summary>
        private static string FormOf(string page, string id) => Regex.Match(page, $"<form[^>]*id=\"{id}\".*?</form>", RegexOptions.Singleline).Value;

        /// <summary>
        /// The items of the layout's rows with their sizes; the items left out follow "UnSelected".
        /// </summary>
        private static IEnumerable<string> Selected(string page) => Regex.Matches(page[..page.IndexOf("UnSelected")], "data-size=\"(\\d+)\"[^>]*>\\s*(\\w+)\\s*<").Select(m => m.Groups[2].Value + " " + m.Groups[1].Value);
    }
}
