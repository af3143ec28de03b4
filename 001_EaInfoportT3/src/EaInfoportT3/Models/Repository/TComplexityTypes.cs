using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_complexitytypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_complexitytypes")]
    public class TComplexityTypes : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Complexity { get; set; }
    }
}
