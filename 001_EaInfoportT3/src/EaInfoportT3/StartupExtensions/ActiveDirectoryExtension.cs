using Calvovia.AspNetCore.AD;
using EaInfoportT3.Managers.ActiveDirectoryApplicationGroupRelation;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.NullObjectPattern.ActiveDirectory;
using EaInfoportT3.Proxies;

namespace EaInfoportT3.StartupExtensions
{
    public static class ActiveDirectoryExtension
    {
        /// <summary>
        /// With LDAP:active the directories are kept in the portal database and users sign in against
        /// them; otherwise the null objects serve: a store holding only the "[STUB]" directory, and a
        /// user manager that finds no one (or, with ActiveDirectory:StubGroups set, the stub manager
        /// that takes group membership from those settings).
        /// </summary>
        public static IServiceCollection AddActiveDirectory(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddScoped<ActiveDirectoryErrorDescriber>();
            services.AddScoped<IActiveDirectoryValidator, ActiveDirectoryValidator>();
            services.AddScoped<ActiveDirectoryManager>();
            services.AddScoped<ActiveDirectoryService>();
            services.AddScoped<PrincipalContextProxy>();
            services.AddScoped<IActiveDirectoryApplicationGroupRel, ActiveDirectoryApplicationGroupRel>();

            if (configuration.GetSection("LDAP").GetValue("active", false))
            {
                services.AddScoped<IActiveDirectoryStore, ActiveDirectoryStore>();
                services.AddScoped<IUserActiveDirectoryManager, UserActiveDirectoryManager>();
            }
            else
            {
                services.AddScoped<IActiveDirectoryStore, StubActiveDirectoryStore>();
                if (configuration.GetSection("ActiveDirectory:StubGroups").Exists())
                    services.AddScoped<IUserActiveDirectoryManager, StubUserActiveDirectoryManager>();
                else
                    services.AddScoped<IUserActiveDirectoryManager, NullUserActiveDirectoryManager>();
            }

            return services;
        }
    }
}
