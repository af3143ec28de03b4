using System.Security.Claims;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.Discussions;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Tests.EaRepository;
using Npgsql;

namespace EaInfoportT3.Tests.Publication
{
    /// <summary>
    /// A portal database and an EA repository database on the local PostgreSQL, seeded the way the
    /// program seeds them, with the services the program registers; the tree services that the
    /// licence keeps out are added here. Users: the portal administrator, a reader, an approver
    /// (in a group) and a user without rights.
    /// </summary>
    public sealed class PublicationFixture : IDisposable
    {
        private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
        private readonly string _portalDb = "publication_" + Guid.NewGuid().ToString("N");
        private readonly EaRepositoryFixture _ea = new();

        public const string DiagramGuid = "{00000000-0000-0000-0000-000000000701}";
        public ServiceProvider Services { get; }
        public ApplicationUser Admin, Reader, Approver, Stranger;
        public ApplicationGroup Approvers;
        public Repository Repository;

        public PublicationFixture()
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:InfoportConnection_Npgsql"] = $"{Server};Database={_portalDb}",
                ["ConnectionStrings:RepositoryConnection_Npgsql"] = _ea.ConnectionString,
            }).Build();
            var services = new ServiceCollection();
            services.AddSingleton<IConfiguration>(configuration);
            services.AddLogging();
            services.AddMemoryCache();
            services.AddHttpContextAccessor();
            services.AddLocalization();
            services.AddMvc().AddViewLocalization();
            services.AddLicenseAndCheck(false);
            services.AddCalvoviaEntArch(configuration);
            services.AddDbContextByConfig(configuration);
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            services.AddInfoportRepositoryIdentity();
            services.AddPublication();
            services.AddDynamicDetail();
            services.AddTreeDependencies(configuration);
            services.AddAudit(configuration);
            services.AddScoped<TreeManager>();
            Services = services.BuildServiceProvider();

            using var scope = Services.CreateScope();
            var sp = scope.ServiceProvider;
            var userManager = sp.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
            var groupManager = sp.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
            DbInitializer.Initialize(sp.GetRequiredService<InfoportDbContext>(), sp.GetRequiredService<RepositoryDbContextList>(), userManager, groupManager,
                sp.GetRequiredService<RoleManager<ApplicationRole>>(), sp.GetRequiredService<RepositoryManager<Repository, ApplicationUser, ApplicationGroup>>(),
                configuration, sp.GetRequiredService<ILoggerFactory>().CreateLogger(typeof(DbInitializer)));

            var context = sp.GetRequiredService<InfoportDbContext>();
            Repository = context.Repositories.Single(r => r.Kind == 2);
            Admin = userManager.FindByNameAsync("admin").Result;
            Admin.RepositoryId = Repository.Id;
            userManager.UpdateAsync(Admin).Wait();
            Reader = NewUser(userManager, "reader");
            Approver = NewUser(userManager, "approver");
            Stranger = NewUser(userManager, "stranger");
            Approvers = new ApplicationGroup("Approvers") { RepositoryId = Repository.Id };
            groupManager.CreateAsync(Approvers).Wait();
            groupManager.AddToRoleAsync(Approvers, "Publication").Wait();
            userManager.AddToGroupAsync(Approver, Approvers).Wait();
        }

        private ApplicationUser NewUser(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, string name)
        {
            var user = new ApplicationUser { UserName = name, Email = name + "@infoport.example", RepositoryId = Repository.Id };
            userManager.CreateAsync(user, "secret1").Wait();
            userManager.AddToRoleRepoAsync(user, Repository, "Publication").Wait();
            return user;
        }

        /// <summary>
        /// The controller as a request of the user gets it, in its own scope.
        /// </summary>
        public PublicationController Controller(ApplicationUser user)
        {
            var sp = Services.CreateScope().ServiceProvider;
            var http = new DefaultHttpContext { RequestServices = sp, User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id), new Claim(ClaimTypes.Name, user.UserName) }, "test")) };
            var controller = ActivatorUtilities.CreateInstance<PublicationController>(sp);
            controller.ControllerContext = new ControllerContext { HttpContext = http };
            controller.TempData = new TempDataDictionary(http, sp.GetRequiredService<ITempDataProvider>());
            return controller;
        }

        public PublicationManager Manager() => Services.CreateScope().ServiceProvider.GetRequiredService<PublicationManager>();

        public void Dispose()
        {
            Services.Dispose();
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection($"{Server};Database=postgres");
            connection.Open();
            using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS {_portalDb} WITH (FORCE)", connection);
            command.ExecuteNonQuery();
            _ea.Dispose();
        }
    }
}
