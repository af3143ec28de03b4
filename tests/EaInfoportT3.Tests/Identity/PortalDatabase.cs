/*
 * Gives the identity tests a migrated portal database and identity stores and managers wired by
 * hand, without starting the program. The constructor migrates the database through a short-lived
 * context and seeds four roles. It then opens a second context that the user store, group store
 * and group manager share for the fixture's lifetime, together with one memory cache. Dispose
 * closes that context and drops the database.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;

namespace EaInfoportT3.Tests.Identity
{
    using Repository = Calvovia.AspNetCore.Identity.Repository;

    /// <summary>
    /// A portal database of its own on the test PostgreSQL server (127.0.0.1:5432), built by the
    /// program's migrations, with the identity stores and managers joined as the program joins them.
    /// </summary>
    public sealed class PortalDatabase : IDisposable
    {
        private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
        /// <summary>
        /// The full Guid makes the database name unique to each fixture instance.
        /// </summary>
        private readonly string _name = "identity_" + Guid.NewGuid().ToString("N");

        public PortalDatabase()
        {
            // A process-wide switch, set before the first context is made, that turns on Npgsql's
            // legacy timestamp handling.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            using (var context = NewContext())
            {
                // Migrate creates the database when it is missing, then applies every migration.
                context.Database.Migrate();
                var roles = new RoleStore<ApplicationRole, InfoportDbContext, string, ApplicationUserRole, IdentityRoleClaim<string>>(context);
                foreach (var name in new[] { "AdminPortal", "Repository", "AdminRepository", "Tree" })
                {
                    // The normalized name is set by hand in upper invariant case, the form the
                    // upper-invariant normalizer used by the manager looks names up in. Wait
                    // blocks because a constructor cannot await.
                    roles.CreateAsync(new ApplicationRole(name) { NormalizedName = name.ToUpperInvariant() }).Wait();
                }
            }
            Context = NewContext();
            // One cache shared by the user store, the group store and the group manager.
            var cache = new MemoryCache(new MemoryCacheOptions());
            UserStore = new ApplicationUserStore<ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string, ApplicationUserRole>(
                Context, new RoleStore<ApplicationRole, InfoportDbContext, string, ApplicationUserRole, IdentityRoleClaim<string>>(Context),
                cache, NullLogger<ApplicationUserStore<ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string, ApplicationUserRole>>.Instance);
            var groupStore = new ApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string,
                IdentityGroupUser<string>, IdentityGroupRole<string>>(Context, cache);
            // The group manager's only validator is the GroupValidator listed here, and its errors
            // are described by IdentityGroupErrorDescriber.
            GroupManager = new ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>(groupStore, UserStore,
                new[] { new GroupValidator<ApplicationGroup, ApplicationUser, Repository>() }, new UpperInvariantLookupNormalizer(),
                new IdentityGroupErrorDescriber(), NullLogger<GroupManager<ApplicationGroup, ApplicationUser>>.Instance, cache);
        }

        public InfoportDbContext Context { get; }

        public ApplicationUserStore<ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string, ApplicationUserRole> UserStore { get; }

        public ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> GroupManager { get; }

        /// <summary>
        /// The model repository that migration 7_2 creates (id 2).
        /// </summary>
        public Repository ModelRepository => Context.Repositories.Single(r => r.Name == "SingleRepositoryMigration");

        /// <summary>
        /// Each call returns a new context on this fixture's database, which the caller must
        /// dispose.
        /// </summary>
        public InfoportDbContext NewContext()
        {
            return new InfoportDbContext(new DbContextOptionsBuilder<InfoportDbContext>()
                .UseNpgsql(Server + ";Database=" + _name).Options);
        }

        public ApplicationUser AddUser(string userName, bool deleted = false)
        {
            // The store is called directly, not through a user manager, so NormalizedUserName is
            // set here. RepositoryId looks up the model repository again on each call.
            var user = new ApplicationUser
            {
                UserName = userName, NormalizedUserName = userName.ToUpperInvariant(), RepositoryId = ModelRepository.Id, IsDeleted = deleted
            };
            // The saved object is returned so tests can pass it straight to the group manager.
            UserStore.CreateAsync(user).Wait();
            return user;
        }

        public void Dispose()
        {
            // The shared context is closed and the pools cleared before the database is dropped.
            Context.Dispose();
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_name}\" WITH (FORCE)", connection);
            command.ExecuteNonQuery();
        }
    }
}
