/*
 * Entity for the ActiveDirectories table, holding a directory's name, path and the user name and
 * password stored with it. The store reads and writes it through the context's set of this type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EaInfoportT3.AD.Models;

namespace Calvovia.AspNetCore.AD
{
    [Serializable]
    [Table("ActiveDirectories")]
    public class ActiveDirectory : IActiveDirectory
    {
        [Key]
        public int Id { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Path")]
        public string Path { get; set; }

        [Display(Name = "UserName")]
        public string UserName { get; set; }

        [Display(Name = "Password")]
        public string Password { get; set; }
    }
}
