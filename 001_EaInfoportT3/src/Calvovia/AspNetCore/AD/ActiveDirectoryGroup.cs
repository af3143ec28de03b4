/*
 * Entity for the ActiveDirectoryGroups table: a named group with a navigation to the
 * ActiveDirectory it belongs to, which the store joins on and includes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Calvovia.AspNetCore.AD
{
    [Serializable]
    [Table("ActiveDirectoryGroups")]
    public class ActiveDirectoryGroup
    {
        [Key]
        public int Id { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        public ActiveDirectory ActiveDirectory { get; set; }
    }
}
