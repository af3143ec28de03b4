namespace Calvovia.AspNetCore.EaInfoportT3Models
{
    /// <summary>
    /// Enumeration of permissions relevant for permissions management.
    /// </summary>
    public enum CshtmlPermissions
    {
        /// <summary>
        /// Role for accessing all repositories and models
        /// </summary>
        RequireRepositoryTreeRole,
    }
}
