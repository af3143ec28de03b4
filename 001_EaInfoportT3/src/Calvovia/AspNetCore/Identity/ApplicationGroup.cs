using System;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Group of users in one repository (AspNetGroups); its roles pass to its members.
    /// </summary>
    public class ApplicationGroup
    {
        public ApplicationGroup()
        {
            Id = Guid.NewGuid().ToString();
        }

        public ApplicationGroup(string groupName) : this()
        {
            Name = groupName;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string NormalizedName { get; set; }
        public string Description { get; set; }
        public string OpenIdGroupName { get; set; }
        public bool IsDeleted { get; set; }
        public int RepositoryId { get; set; }
        public Repository Repository { get; set; }
        public string ConcurrencyStamp { get; set; } = Guid.NewGuid().ToString();
    }
}
