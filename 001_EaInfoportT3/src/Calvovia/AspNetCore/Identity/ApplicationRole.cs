using System;
using System.ComponentModel.DataAnnotations.Schema;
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

        /// <summary>
        /// The role's name as the ApplicationRoles enumeration (and its localizer) names it.
        /// </summary>
        [NotMapped]
        public string EnumName => Name;

        public ApplicationRole(string roleName) : this()
        {
            Name = roleName;
        }
    }
}
