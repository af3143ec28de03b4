using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Portal user (AspNetUsers): belongs to one repository and is soft-deleted through IsDeleted.
    /// </summary>
    public class ApplicationUser<TKey> : IdentityUser<TKey>, EaInfoportT3.Identity.IApplicationEntity<TKey> where TKey : IEquatable<TKey>
    {
        [PersonalData] public string FirstName { get; set; }
        [PersonalData] public string SurName { get; set; }
        [PersonalData] public string Department { get; set; }
        public bool IsDeleted { get; set; }
        public int RepositoryId { get; set; }
        public Repository Repository { get; set; }
        public bool Preferences_ElementFilter { get; set; }
        public string Preferences_Language { get; set; }
        public bool Preferences_ShowStereotype { get; set; }
        public bool Preferences_ShowElementDiscussions { get; set; }
    }

    public class ApplicationUser : ApplicationUser<string>
    {
        public ApplicationUser()
        {
            Id = Guid.NewGuid().ToString();
            SecurityStamp = Guid.NewGuid().ToString();
        }

        public ICollection<User_DetailPage> User_DetailBundles { get; set; }

        /// <summary>
        /// Per repository, the roles the user holds and whether each comes from the user
        /// ("ApplicationUser") or a group ("ApplicationGroup"); filled for the user list.
        /// </summary>
        [NotMapped]
        public IDictionary<Repository, IDictionary<ApplicationRole, IList<string>>> RepositoryPermissions { get; set; }
            = new Dictionary<Repository, IDictionary<ApplicationRole, IList<string>>>();

        [NotMapped]
        public bool IsRepositoryAdministrator { get; set; }

        /// <summary>
        /// The password typed in the user forms; never stored.
        /// </summary>
        [NotMapped]
        public string Password { get; set; }

        public string GetUserName()
        {
            return UserName;
        }

        public string GetFullName()
        {
            return $"{FirstName} {SurName}".Trim();
        }
    }
}
