using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Extensions.ServiceStartup;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.Handlers.Authorization
{
    /// <summary>
    /// Checks the role in the user's current repository, through the user's groups as well. A
    /// request that the URLKEY scheme passed on its key (a shared link, no signed-in user) goes on
    /// to the action, which checks the key itself.
    /// </summary>
    public class RequireRepositoryHandler : AuthorizationHandler<RequireRepositoryRequirement>
    {
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;

        public RequireRepositoryHandler(ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager)
        {
            _userManager = userManager;
            _repositoryManager = repositoryManager;
        }

        protected override async Task HandleRequirementAsync(AuthorizationHandlerContext context, RequireRepositoryRequirement requirement)
        {
            var user = await _userManager.GetUserAsync(context.User);
            if (user == null)
            {
                if (context.User.Identity?.AuthenticationType == AuthenticationExtensionService.DP_AUTHENTICATION) context.Succeed(requirement);
                return;
            }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null || repository.IsDeleted)
            {
                return;
            }

            if (requirement.Role == ApplicationRoles.none
                || await _userManager.IsInRoleRepoWithGroupsAsync(user, repository, requirement.Role.ToString()))
            {
                context.Succeed(requirement);
            }
        }
    }
}
