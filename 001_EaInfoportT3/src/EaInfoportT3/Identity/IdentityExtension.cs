/*
 * Sets up ASP.NET Core Identity for users and registers groups beside it. Users get the custom
 * user store, role store, user manager, error describer and sign-in manager. Groups get their
 * store, validator, describer, manager and audited manager factory. Both use InfoportDbContext
 * with string keys.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Identity.Audited;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.StartupExtensions
{
    /// <summary>
    /// Registers the portal's users, groups and repositories with their stores and managers over
    /// InfoportDbContext. The authentication cookies come from AddCalvoviaAuthenticationCollection.
    /// </summary>
    public static partial class IdentityExtension
    {
        public static IServiceCollection AddInfoportUserIdentity(this IServiceCollection services)
        {
            // The host sign-in (AccountHost) uses the password "empty": lower-case letters only.
            services.AddIdentityCore<ApplicationUser>(options =>
                {
                    // Lower-case letters stay required by Identity's default. A valid password
                    // therefore needs at least five characters with a lower-case letter, and
                    // digits, capitals and symbols are optional.
                    options.Password.RequireDigit = false;
                    options.Password.RequireUppercase = false;
                    options.Password.RequireNonAlphanumeric = false;
                    options.Password.RequiredLength = 5;
                })
                .AddRoles<ApplicationRole>()
                .AddUserStore<ApplicationUserStore<ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string, ApplicationUserRole>>()
                .AddRoleStore<RoleStore<ApplicationRole, InfoportDbContext, string, ApplicationUserRole, IdentityRoleClaim<string>>>()
                .AddUserManager<ApplicationUserManager>()
                .AddErrorDescriber<ApplicationUserErrorDescriber>()
                .AddSignInManager();

            // The factory hands out the ApplicationUserManager that AddUserManager registered.
            // Code that asks for the generic manager type gets the same scoped instance, not a
            // second manager with its own state.
            services.AddScoped<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>(sp => sp.GetRequiredService<ApplicationUserManager>());
            services.AddScoped<ApplicationUserErrorDescriber>();
            services.AddScoped<IApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository>, ApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository>>();
            services.AddScoped<AuditedFactoryApplicationUserManager>();
            return services;
        }

        public static IServiceCollection AddInfoportGroupIdentity(this IServiceCollection services)
        {
            // The group store is typed with the same ApplicationRole and InfoportDbContext as the
            // user and role stores. Group membership and group roles use the IdentityGroupUser and
            // IdentityGroupRole join entities with string keys.
            services.AddScoped<IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository>, ApplicationGroupStore<ApplicationGroup,
                ApplicationUser, Repository, ApplicationRole, InfoportDbContext, string, IdentityGroupUser<string>, IdentityGroupRole<string>>>();
            services.AddScoped<IGroupValidator<ApplicationGroup, ApplicationUser>, GroupValidator<ApplicationGroup, ApplicationUser, Repository>>();
            services.AddScoped<IdentityGroupErrorDescriber>();
            services.AddScoped<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();
            services.AddScoped<AuditedFactoryApplicationGroupManager>();
            return services;
        }
    }
}
