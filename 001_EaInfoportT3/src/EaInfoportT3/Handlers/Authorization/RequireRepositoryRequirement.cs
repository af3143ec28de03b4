using Calvovia.AspNetCore.Enumeration;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.Handlers.Authorization
{
    /// <summary>
    /// The signed-in user's current repository exists and the user holds Role there (None: no
    /// role beyond access to the repository).
    /// </summary>
    public class RequireRepositoryRequirement : IAuthorizationRequirement
    {
        public RequireRepositoryRequirement(ApplicationRoles role)
        {
            Role = role;
        }

        public ApplicationRoles Role { get; }
    }
}
