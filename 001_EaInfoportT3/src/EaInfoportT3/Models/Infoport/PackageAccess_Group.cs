/*
 * Serializable row of package_access_group whose Access flag applies to one group for a package in
 * a repository under a RelationType. Group with GroupId, and RelationType with RelationTypeId,
 * pair each navigation with its key.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Models.Infoport
{
	[Serializable]
    [Table("package_access_group")]
    public class PackageAccess_Group
    {
		public int ID { get; set; }
		public PackageAccess PackageAccess { get; set; }
        public ApplicationGroup Group { get; set; }

        public string GroupId { get; set; }
        public bool Access { get; set; }
		public int RepositoryId { get; set; }
		public string Package { get; set; }
		public RelationType RelationType { get; set; }
		public virtual int RelationTypeId { get; set; }
    }
}
