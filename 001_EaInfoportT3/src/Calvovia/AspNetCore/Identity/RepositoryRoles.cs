namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Names of the roles the identity managers check themselves.
    /// </summary>
    public static class RepositoryRoles
    {
        public const string Repository = "Repository";
        public const string AdminPortal = "AdminPortal";
        public const string AdminRepository = "AdminRepository";
    }
}
