using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.Handlers.Authorization
{
    /// <summary>
    /// Portal asks for the AdminPortal role; Normal and None for AdminRepository in the user's
    /// current repository, which a portal administrator holds as well.
    /// </summary>
    public class RequireAdministratorHandler : AuthorizationHandler<RequireAdministratorRequirement>
    {
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        public RequireAdministratorHandler(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager)
        {
            _userManager = userManager;
        }

        protected override async Task HandleRequirementAsync(AuthorizationHandlerContext context, RequireAdministratorRequirement requirement)
        {
            var user = await _userManager.GetUserAsync(context.User);
            if (user == null)
            {
                return;
            }

            var role = requirement.Kind == RepositoryKind.Portal ? RepositoryRoles.AdminPortal : RepositoryRoles.AdminRepository;
            if (await _userManager.IsInRoleAsync(user, role))
            {
                context.Succeed(requirement);
            }
        }
    }
}
