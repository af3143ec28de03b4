using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.StartupExtensions;
using EaInfoportT3.Tests.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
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
        private readonly PortalDatabase _db = new PortalDatabase();
        private readonly ServiceProvider _services;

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
            var anna = _db.AddUser("anna");
            int Item(string name) => _db.Context.DetailItems.Single(i => i.DetailKind == DetailKind.Element && i.Name == name).ID;
            var layout = new DynamicDetailMV
            {
                Enum_For = EnumDynamicDetailFor.User, EntityId = anna.Id, Enum_Type = EnumDynamicDetailType.Artefact,
                Enum_Artefact = EnumDynamicDetailType_Artefact.Element, DetailType = "Class",
                DetailBundleItems = { [0] = new Dictionary<int, DynamicDetailItem> { [0] = new DynamicDetailItem { ID = Item("Name"), Size = 6 }, [1] = new DynamicDetailItem { ID = Item("Notes"), Size = 6 } } }
            };

            using (var scope = _services.CreateScope())
            {
                Assert.IsType<RedirectToActionResult>(await Controller(scope).SaveDynamicDetail(layout));
                var shown = (DynamicDetailMV)Assert.IsType<ViewResult>(await Controller(scope).SetDynamicDetail(new DynamicDetailMV
                {
                    Enum_For = EnumDynamicDetailFor.User, EntityId = anna.Id, Enum_Artefact = EnumDynamicDetailType_Artefact.Element, DetailType = "Class"
                })).Model;
                Assert.Equal(new[] { "Name", "Notes" }, shown.SignedList.Single().Select(i => i.DetailItem.Name));
                Assert.DoesNotContain(shown.UnsignedList, i => i.Name == "Notes");
            }

            // The element's detail page reads its layout through InfoportManager (its other services are not used here).
            using var context = _db.NewContext();
            var cache = new MemoryCache(new MemoryCacheOptions());
            var infoport = new InfoportManager(new DbmsInfoport(context, NullLogger<DbmsInfoport>.Instance, cache, null, new ConfigurationBuilder().Build(), null, null, null), null, null, null, cache);
            var classDetail = infoport.GetDetailBundlesWithItemsByUserWithoutHeader(anna, DetailKind.Element, "Class", null);
            Assert.Equal(new[] { ("Name", 6), ("Notes", 6) }, classDetail.Single().Select(i => (i.Name, i.Size)));
            var componentDetail = infoport.GetDetailBundlesWithItemsByUserWithoutHeader(anna, DetailKind.Element, "Component", null);
            Assert.Equal(("Notes", 12), (componentDetail[0].Single().Name, componentDetail[0].Single().Size));
        }

        /// <summary>
        /// The controller as the program makes it; the repository manager is only asked for layouts of a repository.
        /// </summary>
        private static DynamicDetailController Controller(IServiceScope scope) => new DynamicDetailController(
            scope.ServiceProvider.GetRequiredService<DynamicDetailManager>(),
            scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>(),
            scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>(),
            null);

        public void Dispose()
        {
            _services.Dispose();
            _db.Dispose();
        }
    }
}
