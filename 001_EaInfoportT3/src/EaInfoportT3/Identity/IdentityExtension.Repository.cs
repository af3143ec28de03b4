/*
 * Registers the repository side of the identity model as scoped services: the Entity Framework
 * store over InfoportDbContext, validator, error describer, manager, audited manager factory and
 * repository-id manager.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Managers.RepositoryId;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.StartupExtensions
{
    public static partial class IdentityExtension
    {
        public static IServiceCollection AddInfoportRepositoryIdentity(this IServiceCollection services)
        {
            // Each registration is scoped, so one request resolves a single instance of each. The
            // method returns the collection so that calls can be chained with the user and group
            // registrations.
            services.AddScoped<IRepositoryStore<Repository, ApplicationUser, ApplicationGroup>, RepositoryStore<Repository, ApplicationUser, ApplicationGroup, InfoportDbContext>>();
            services.AddScoped<IRepositoryValidator<Repository, ApplicationUser, ApplicationGroup>, RepositoryValidator<Repository, ApplicationUser, ApplicationGroup>>();
            services.AddScoped<RepositoryErrorDescriber>();
            services.AddScoped<RepositoryManager<Repository, ApplicationUser, ApplicationGroup>>();
            services.AddScoped<AuditedFactoryRepositoryManager>();
            services.AddScoped<IRepositoryIdManager, RepositoryIdManager>();
            return services;
        }
    }
}
