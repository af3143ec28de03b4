/*
 * Entity class holding one precondition of an operation, mapped by data annotations onto the
 * t_operationpres table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    [Serializable,Table("t_operationpres")]
    public class TOperationPres : CloneableObject
    {
        [Column("OperationId")]
        public int OperationID { get; set; }

        [MaxLength(255)]
        public string PreCondition { get; set; }

        /// <summary>
        /// Limited to 50 characters here, while the matching Type in TOperationPosts allows 255.
        /// </summary>
        [MaxLength(50)]
        public string Type { get; set; }

        public string Notes { get; set; }
    }
}
