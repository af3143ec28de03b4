/*
 * Registers two authorization handlers and seven named policies, each holding a single
 * requirement. The three administrator policies differ only in the RepositoryKind they pass:
 * Portal, Normal or None. The four repository policies differ only in the ApplicationRoles value
 * they pass: Tree, Publication, Views or None. Whether a request passes is decided by the handler
 * that receives the requirement.
 */
using EaInfoportT3.Handlers.Authorization;
using EaInfoportT3.Identity;
using Calvovia.AspNetCore.Enumeration;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.StartupExtensions
{
    public static class AuthorizationExtension
    {
        public static IServiceCollection AddInfoportAuthorization(this IServiceCollection services)
        {
            // Registering as IAuthorizationHandler puts this handler in the set the authorization
            // service asks to evaluate the requirements of every policy it checks. Transient means
            // a new instance for each resolution.
            services.AddTransient<IAuthorizationHandler, RequireAdministratorHandler>();
            // Each AddAuthorization call adds another configure action on the same
            // AuthorizationOptions, so the policies build up across these calls.
            services.AddAuthorization(options =>
                options.AddPolicy("RequireAdministratorPortalRole", policy =>
                {
                    policy.Requirements.Add(new RequireAdministratorRequirement(RepositoryKind.Portal));
                }));
            services.AddAuthorization(options =>
                options.AddPolicy("RequireAdministratorRepositoryRole", policy =>
                {
                    policy.Requirements.Add(new RequireAdministratorRequirement(RepositoryKind.Normal));
                }));
            services.AddAuthorization(options =>
                options.AddPolicy("RequireAdministratorRole", policy =>
                {
                    policy.Requirements.Add(new RequireAdministratorRequirement(RepositoryKind.None));
                }));

            // The repository requirements below depend on this handler being registered, just as
            // the administrator requirements depend on the one above.
            services.AddTransient<IAuthorizationHandler, RequireRepositoryHandler>();
            services.AddAuthorization(options =>
                options.AddPolicy("RequireRepositoryTreeRole", policy =>
                {
                    policy.Requirements.Add(new RequireRepositoryRequirement(ApplicationRoles.Tree));
                }));
            services.AddAuthorization(options =>
                options.AddPolicy("RequireRepositoryPublicationRole", policy =>
                {
                    policy.Requirements.Add(new RequireRepositoryRequirement(ApplicationRoles.Publication));
                }));
            services.AddAuthorization(options =>
                options.AddPolicy("RequireRepositoryViewRole", policy =>
                {
                    policy.Requirements.Add(new RequireRepositoryRequirement(ApplicationRoles.Views));
                }));
            services.AddAuthorization(options =>
                options.AddPolicy("RequireRepositoryRole", policy => // Needed to be defined for Area pages
                {
                    // This policy passes ApplicationRoles.None, as RequireAdministratorRole passes
                    // RepositoryKind.None. The handler decides what None means.
                    policy.Requirements.Add(new RequireRepositoryRequirement(ApplicationRoles.None));
                }));
            return services;
        }
    }
}
