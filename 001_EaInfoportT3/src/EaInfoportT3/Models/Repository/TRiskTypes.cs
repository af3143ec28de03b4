using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_risktypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_risktypes")]
    public class TRiskTypes : CloneableObject
    {
        [Key, MaxLength(255)]
        public string Risk { get; set; }

        public string Notes { get; set; }
    }
}
