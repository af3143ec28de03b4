/*
 * The per-user counterpart of PackageAccess_Group: a row of package_access_user whose Access flag
 * applies to one user, held by User and UserId, for a package in a repository under a
 * RelationType.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Models.Infoport
{
	[Serializable]
    [Table("package_access_user")]
    public class PackageAccess_User
	{
		public int ID { get; set; }
		public PackageAccess PackageAccess { get; set; }
		public ApplicationUser User { get; set; }
		public string UserId { get; set; }
		public bool Access { get; set; }
		public int RepositoryId { get; set; }
		public string Package { get; set; }
		public RelationType RelationType { get; set; }
		public virtual int RelationTypeId { get; set; }
	}
}
