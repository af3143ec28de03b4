/*
 * Entity Framework Core maps each t_operationparams row onto this class. A parameter is identified
 * by its operation and name together, so one operation cannot hold two parameters with the same
 * name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_operationparams of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(OperationID), nameof(Name)), Table("t_operationparams")]
    public class TOperationParams : CloneableObject
    {
        /// <summary>
        /// OperationID and Name form the key. EF Core does not let a tracked row change them, so
        /// renaming a parameter requires removing it and adding a new one.
        /// </summary>
        [Column("OperationId")]
        public int OperationID { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        [MaxLength(50)]
        public string Classifier { get; set; }

        public int? Const { get; set; }

        [MaxLength(255)]
        public string Default { get; set; }

        [MaxLength(12)]
        public string Kind { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Pos is a non-nullable int, so a parameter saved without one gets position 0.
        /// </summary>
        public int Pos { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }

        public string StyleEx { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }
    }
}
