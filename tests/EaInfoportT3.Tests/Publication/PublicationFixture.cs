/*
 * Builds a dependency-injection container with the portal's identity, repository-store and
 * publication services over a new PostgreSQL database. It migrates that database, points the
 * migrated repository row at the seeded EA repository fixture, and seeds roles, a root section,
 * four users and one group. A test class shares one instance: `Controller` and `Manager` each open
 * a new scope, so every call gets fresh services while the database keeps its state across calls.
 * The constructor's order matters: migration comes before the repository row is read, roles before
 * users are given them, and the group before the approver joins it. `Dispose` releases the
 * provider, clears the connection pools, drops the database, then removes the EA fixture and the
 * temporary content root.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.Discussions;
using EaInfoportT3.Services;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.StartupExtensions;
using EaInfoportT3.Tests.EaRepository;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;

namespace EaInfoportT3.Tests.Publication
{
    using Repository = Calvovia.AspNetCore.Identity.Repository;

    /// <summary>
    /// A migrated portal database whose model repository points at the seeded EA repository, with
    /// the identity and publication services the program registers; the root section is created as
    /// RepositoryManager creates it. Users: an administrator of the repository, a reader, an
    /// approver (through a group) and a user without rights, all publication users.
    /// </summary>
    public sealed class PublicationFixture : IDisposable
    {
        /// <summary>
        /// Server part only; the portal database name, or "postgres" for the drop in Dispose, is
        /// appended where it is used.
        /// </summary>
        private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
        /// <summary>
        /// GUID of the seeded diagram that Publish turns into an envelope's artifact.
        /// </summary>
        public const string DiagramGuid = "{00000000-0000-0000-0000-000000000701}";
        /// <summary>
        /// A fresh name per fixture instance keeps runs from colliding; the "N" format writes the
        /// GUID as 32 hex digits without dashes.
        /// </summary>
        private readonly string _portalDb = "publication_" + Guid.NewGuid().ToString("N");
        private readonly EaRepositoryFixture _ea;
        /// <summary>
        /// An empty configuration, so any setting the services read from it comes back null or
        /// default.
        /// </summary>
        private readonly IConfiguration _configuration = new ConfigurationBuilder().Build();
        /// <summary>
        /// Temporary folder used as the web environment's content root; Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory("publication-").FullName;

        public ServiceProvider Services { get; }
        /// <summary>
        /// Set once in the constructor; tests compare users by Id and pass these instances to
        /// Controller.
        /// </summary>
        public ApplicationUser Admin, Reader, Approver, Stranger;
        public ApplicationGroup Approvers;
        public Repository Repository;

        public PublicationFixture()
        {
            // Npgsql reads this switch before its first use, so it has to be set before any
            // connection to either database is opened.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            // Created first, because its connection string is written into the repository row
            // below.
            _ea = new EaRepositoryFixture();
            var services = new ServiceCollection();
            services.AddSingleton(_configuration);
            services.AddLogging();
            services.AddMemoryCache();
            services.AddMvc().AddViewLocalization();
            services.AddLicenseAndCheck(false);
            // The context lifetime is Transient and the options lifetime Scoped, so every resolve
            // yields a new InfoportDbContext, even within one scope.
            services.AddDbContext<InfoportDbContext>(o => o.UseNpgsql($"{Server};Database={_portalDb}"), ServiceLifetime.Transient, ServiceLifetime.Scoped);
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            services.AddScoped<IRepositoryStore<Repository, ApplicationUser, ApplicationGroup>, RepositoryStore<Repository, ApplicationUser, ApplicationGroup, InfoportDbContext>>();
            // Built by hand from the scope's context, licence and cache, with the empty
            // configuration and a null for the last argument.
            services.AddScoped(sp => new RepositoryDbContextList(sp.GetRequiredService<InfoportDbContext>(), _configuration, sp.GetRequiredService<Licence>(),
                NullLogger<RepositoryDbContextList>.Instance, sp.GetRequiredService<IMemoryCache>(), null));
            services.AddPublication();
            services.AddSingleton<Dcom>();
            // Registered as a singleton of the environment's type, rooted at the temporary folder,
            // so services that read content paths stay inside it.
            services.AddSingleton(WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = _root }).Environment);
            Services = services.BuildServiceProvider();

            // This scope is only for seeding and ends with the constructor.
            using var scope = Services.CreateScope();
            var sp = scope.ServiceProvider;
            var context = sp.GetRequiredService<InfoportDbContext>();
            // Migrate creates the database and applies every migration; Single then throws unless
            // exactly one row named "SingleRepositoryMigration" exists.
            context.Database.Migrate();
            Repository = context.Repositories.Single(r => r.Name == "SingleRepositoryMigration");
            // The row is rewritten to use Npgsql, with the EA connection string in both Connection
            // and EapFile, and is marked not deleted.
            Repository.Kind = 2;
            Repository.Dbms = Repository.DbmsEnum.Npgsql;
            Repository.Connection = _ea.ConnectionString;
            Repository.EapFile = _ea.ConnectionString;
            Repository.IsDeleted = false;
            // Saved here so contexts in later scopes read the updated row.
            context.SaveChanges();
            var roles = sp.GetRequiredService<RoleManager<ApplicationRole>>();
            // Results are not checked; the roles must exist before NewUser assigns them per
            // repository.
            foreach (var role in new[] { "Repository", "AdminRepository", "Publication" }) roles.CreateAsync(new ApplicationRole(role)).Wait();
            // The root section is readable by default and needs no approval; NewSection finds it
            // through FindSectionRootAsync and creates children under it.
            sp.GetRequiredService<ISectionStore>().CreateAsync(new Section { Name = "Root" + Repository.Name, RepositoryId = Repository.Id, DefaultReadAllowed = true, ApproveRequired = false }, default).Wait();

            var userManager = sp.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
            // Only Admin gets AdminRepository; the approver's approval right comes from the
            // Approvers group once a test grants that group on a section.
            Admin = NewUser(sp, userManager, "admin", "AdminRepository");
            Reader = NewUser(sp, userManager, "reader", "Publication");
            Approver = NewUser(sp, userManager, "approver", "Publication");
            Stranger = NewUser(sp, userManager, "stranger", "Publication");
            var groupManager = sp.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
            Approvers = new ApplicationGroup("Approvers") { RepositoryId = Repository.Id };
            groupManager.CreateAsync(Approvers).Wait();
            groupManager.AddToRoleAsync(Approvers, "Publication").Wait();
            // The approver joins only after the group is created and holds the Publication role.
            userManager.AddToGroupAsync(Approver, Approvers).Wait();
        }

        /// <summary>
        /// Creates the user through IUserStore and skips UserManager, so no password or validation
        /// is involved and the normalized name has to be set by hand; the role assignment is
        /// asserted to succeed.
        /// </summary>
        private ApplicationUser NewUser(IServiceProvider sp, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, string name, string role)
        {
            var user = new ApplicationUser { UserName = name, NormalizedUserName = name.ToUpperInvariant(), Email = name + "@infoport.example", RepositoryId = Repository.Id };
            sp.GetRequiredService<IUserStore<ApplicationUser>>().CreateAsync(user, default).Wait();
            Assert.True(userManager.AddToRoleRepoAsync(user, Repository, role).Result.Succeeded);
            return user;
        }

        /// <summary>
        /// The controller as a request of the user gets it, in a scope of its own; the dynamic
        /// detail and tree services only the envelope page and the artifact lookup use are left out.
        /// </summary>
        public PublicationController Controller(ApplicationUser user)
        {
            // Each controller gets its own scope, so its DbContexts and tracked entities are not
            // shared with other controllers or Manager calls.
            var sp = Services.CreateScope().ServiceProvider;
            var userManager = sp.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
            // RepositoryManager is assembled by hand from the scope's stores, section store and
            // user manager, with null for the dependencies this container does not provide.
            var repoManager = new RepositoryManager<Repository, ApplicationUser, ApplicationGroup>(sp.GetRequiredService<IRepositoryStore<Repository, ApplicationUser, ApplicationGroup>>(),
                sp.GetRequiredService<IUserStore<ApplicationUser>>(), sp.GetRequiredService<IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository>>(), null, null,
                new RepositoryErrorDescriber(), NullLogger<RepositoryManager<Repository, ApplicationUser, ApplicationGroup>>.Instance, null, sp.GetRequiredService<ISectionStore>(),
                userManager, null, null, _configuration, null);
            var controller = new PublicationController(sp.GetRequiredService<PublicationManager>(), sp.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>(),
                userManager, repoManager, null, null, sp.GetRequiredService<DiscussionManager>(), sp.GetRequiredService<IHtmlLocalizer<SharedResource>>(), _configuration);
            // RequestServices points at the same scope; an identity with a non-empty
            // authentication type counts as authenticated, and NameIdentifier carries the user's
            // Id.
            var http = new DefaultHttpContext
            {
                RequestServices = sp,
                User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id), new Claim(ClaimTypes.Name, user.UserName) }, "test"))
            };
            // Empty route data and a bare descriptor are enough to attach the HttpContext, and
            // with it User and RequestServices, to the controller.
            controller.ControllerContext = new ControllerContext(new ActionContext(http, new Microsoft.AspNetCore.Routing.RouteData(), new Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor()));
            // TempData backed by the registered provider, so actions that write TempData have
            // somewhere to put it.
            controller.TempData = new TempDataDictionary(http, sp.GetRequiredService<ITempDataProvider>());
            return controller;
        }

        /// <summary>
        /// A new scope per call, so reads see what was saved, not entities a controller still
        /// tracks.
        /// </summary>
        public PublicationManager Manager() => Services.CreateScope().ServiceProvider.GetRequiredService<PublicationManager>();

        public void Dispose()
        {
            Services.Dispose();
            // Closes pooled connections to the portal database before the drop; WITH (FORCE) ends
            // any that remain.
            NpgsqlConnection.ClearAllPools();
            using (var connection = new NpgsqlConnection($"{Server};Database=postgres"))
            {
                connection.Open();
                using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_portalDb}\" WITH (FORCE)", connection);
                command.ExecuteNonQuery();
            }
            // The EA fixture and the temporary folder are removed only after the portal database
            // is gone.
            _ea.Dispose();
            Directory.Delete(_root, true);
        }
    }
}
