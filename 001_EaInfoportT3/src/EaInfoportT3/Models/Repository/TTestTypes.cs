using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_testtypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_testtypes")]
    public class TTestTypes : CloneableObject
    {
        [Key, Column("Test_Type"), MaxLength(50)]
        public string TestType { get; set; }

        [MaxLength(255)]
        public string Description { get; set; }
    }
}
