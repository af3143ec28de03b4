namespace Calvovia.AspNetCore.EaInfoportT3Models
{
    /// <summary>
    /// Enumeration of permissions relevant for permissions management: the names of the
    /// authorization policies.
    /// </summary>
    public enum AuthorizePolicies
    {
        /// <summary>
        /// Role for accessing all repositories and models
        /// </summary>
        RequireRepositoryTreeRole,

        RequireRepositoryViewRole,
    }
}
