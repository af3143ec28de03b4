using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.Handlers.Authorization
{
    /// <summary>
    /// The signed-in user administers the portal (Portal), the current repository (Normal), or
    /// either (None).
    /// </summary>
    public class RequireAdministratorRequirement : IAuthorizationRequirement
    {
        public RequireAdministratorRequirement(RepositoryKind kind)
        {
            Kind = kind;
        }

        public RepositoryKind Kind { get; }
    }
}
