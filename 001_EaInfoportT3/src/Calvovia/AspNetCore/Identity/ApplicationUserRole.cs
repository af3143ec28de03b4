using System;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// A user's role in one repository (AspNetUserRoles, keyed by user, role and repository).
    /// </summary>
    public class ApplicationUserRole<TKey> : IdentityUserRole<TKey> where TKey : IEquatable<TKey>
    {
        public int RepoId { get; set; }
    }

    public class ApplicationUserRole : ApplicationUserRole<string>
    {
    }
}
