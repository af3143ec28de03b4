using System;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Role (AspNetRoles); users hold it per repository through ApplicationUserRole, groups through
    /// IdentityGroupRole.
    /// </summary>
    public class ApplicationRole<TKey> : IdentityRole<TKey> where TKey : IEquatable<TKey>
    {
        public ApplicationRole() { }

        public ApplicationRole(string roleName) : this()
        {
            Name = roleName;
        }
    }

    public class ApplicationRole : ApplicationRole<string>
    {
        public ApplicationRole()
        {
            Id = Guid.NewGuid().ToString();
        }

        public ApplicationRole(string roleName) : this()
        {
            Name = roleName;
        }
    }
}
