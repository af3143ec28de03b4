/*
 * Serializable row of table NotificationHash tying a repository, held by navigation and required
 * RepositoryId, to a GUID, a hash, a notification interval, a name and a path.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.NotificationModels;

namespace EaInfoportT3.Models.NotificationModels
{
	[Serializable]
	[Table("NotificationHash")]
	public class NotificationHash {
		public Calvovia.AspNetCore.Identity.Repository Repository { get; set; }
		[Required]
		public int RepositoryId { get; set; }

		/// <summary>
		/// The MaxLength limits here (40, 63, 255, 1023) set column sizes and validation limits for
		/// each string.
		/// </summary>
		[Required]
		[MaxLength(40)]
		public string GUID { get; set; }

		[Required]
		[MaxLength(63)]
		public string Hash { get; set; }

		[Required]
		public NotificationInterval NotificationInterval { get; set; }

		[Required]
		[MaxLength(255)]
		public string Name { get; set; }

		[Required]
		[MaxLength(1023)]
		public string Path { get; set; }
	}
}
