/*
 * Entity class holding one postcondition of an operation, mapped by data annotations onto the
 * t_operationposts table and its columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    [Serializable,Table("t_operationposts")]
    public class TOperationPosts : CloneableObject
    {
        /// <summary>
        /// The property name differs from its column name only in the casing of Id.
        /// </summary>
        [Column("OperationId")]
        public int OperationID { get; set; }

        [MaxLength(255)]
        public string PostCondition { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }

        public string Notes { get; set; }
    }

}
