/*
 * Serializable row of table EaModelStatus keyed by Id, tying a required repository id and a
 * required model GUID string to an EaModelStatusFlag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Models.EaModel
{
	[Serializable]
	[Table("EaModelStatus")]
	public class EaModelStatus {

		[Key]
		public int Id { get; set; }

		[Required]
		public int RepositoryId { get; set; }

		[Required]
		public string ModelGuid { get; set; }

		public EaModelStatusFlag ModelStatusFlag { get; set; }
	}
}
