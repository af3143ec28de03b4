/*
 * Link row pairing an ActiveDirectoryGroup Id with an application group Id plus a Recursive flag;
 * the store finds it by those two Ids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Calvovia.AspNetCore.AD
{
    [Serializable]
    [Table("IdentityDirectoryGroups")]
    public class IdentityDirectoryGroup
    {
        public int ActiveDirectoryGroupId { get; set; }
        public string ApplicationGroupId { get; set; }

        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }

        public bool Recursive { get; set; }
    }
}
