/*
 * Contract for Active Directory entities: a Key-marked integer Id and a displayed Name.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.AD.Models
{
    public interface IActiveDirectory
    {
        [Key]
        public int Id { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }
    }
}
