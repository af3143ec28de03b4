using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.StartupExtensions
{
    public static class SeedDatabaseExtension
    {
        /// <summary>
        /// Migrates and seeds the portal database through DbInitializer, in a scope of its own,
        /// before the startup jobs run and the server takes requests.
        /// </summary>
        public static WebApplication SeedDatabase(this WebApplication app)
        {
            using var scope = app.Services.CreateScope();
            var services = scope.ServiceProvider;
            DbInitializer.Initialize(
                services.GetRequiredService<InfoportDbContext>(),
                services.GetRequiredService<RepositoryDbContextList>(),
                services.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>(),
                services.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>(),
                services.GetRequiredService<RoleManager<ApplicationRole>>(),
                services.GetRequiredService<RepositoryManager<Repository, ApplicationUser, ApplicationGroup>>(),
                app.Configuration,
                services.GetRequiredService<ILoggerFactory>().CreateLogger(typeof(DbInitializer)));
            return app;
        }
    }
}
