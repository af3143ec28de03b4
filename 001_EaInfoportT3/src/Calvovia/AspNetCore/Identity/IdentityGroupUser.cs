using System;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Membership of a user in a group (AspNetGroupUsers).
    /// </summary>
    public class IdentityGroupUser<TKey> where TKey : IEquatable<TKey>
    {
        public TKey GroupId { get; set; }
        public TKey UserId { get; set; }
    }

    /// <summary>
    /// A role given to a group (AspNetGroupRoles).
    /// </summary>
    public class IdentityGroupRole<TKey> where TKey : IEquatable<TKey>
    {
        public TKey GroupId { get; set; }
        public TKey RoleId { get; set; }
    }
}
