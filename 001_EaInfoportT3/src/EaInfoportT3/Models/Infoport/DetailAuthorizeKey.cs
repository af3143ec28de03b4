/*
 * Entity class for the detail_authorize_key table, holding a user name, Guid and Key for one
 * repository, plus an authorize timestamp and a link to the owning ApplicationUser.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

namespace EaInfoportT3.Models.Infoport
{
    [Table("detail_authorize_key")]
    public class DetailAuthorizeKey 
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Guid { get; set; }
        public string Key { get; set; }
        public int RepositoryId { get; set; }
        public DateTime AuthorizeTimestamp { get; set; }
        public string UserId { get; set; }
        public Calvovia.AspNetCore.Identity.ApplicationUser User { get; set; }

        /// <summary>
        /// NotMapped keeps ArtefactName out of the table, so code must fill it after loading, and
        /// it is never saved.
        /// </summary>
        [NotMapped]
        public string ArtefactName { get; set; }
    }
}
