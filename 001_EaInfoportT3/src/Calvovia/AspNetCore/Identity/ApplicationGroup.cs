/*
 * Group entity keyed by a fresh GUID string. It has a name and a normalized name for lookup,
 * belongs to one repository through RepositoryId and is soft-deleted through IsDeleted. Its
 * concurrency stamp is renewed by the group store on each update.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Group of users in one repository (AspNetGroups); its roles pass to its members.
    /// </summary>
    public class ApplicationGroup : EaInfoportT3.Identity.IApplicationEntity<string>
    {
        public ApplicationGroup()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The constructors chain, so every overload gets a new Id first and then sets the name and
        /// repository.
        /// </summary>
        public ApplicationGroup(string groupName) : this()
        {
            Name = groupName;
        }

        public ApplicationGroup(string groupName, int repositoryId) : this(groupName)
        {
            RepositoryId = repositoryId;
        }

        public string Id { get; set; }
        [Required, MaxLength(255)] public string Name { get; set; }
        [MaxLength(255)] public string NormalizedName { get; set; }
        [MaxLength(255)] public string Description { get; set; }
        [MaxLength(255)] public string OpenIdGroupName { get; set; }
        public bool IsDeleted { get; set; }
        public int RepositoryId { get; set; }
        public Repository Repository { get; set; }
        /// <summary>
        /// Starts as a new GUID; GroupStore.UpdateAsync replaces it before each save.
        /// </summary>
        [MaxLength(40)] public string ConcurrencyStamp { get; set; } = Guid.NewGuid().ToString();
    }
}
