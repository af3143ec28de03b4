using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Stranka se všemi informacemi, které jsou důležité pro rok nad daným objektem.
    /// </summary>
    public class PublicationPermissionDetail
    {
        /// <summary>
        /// V jake sekci je hledáme.
        /// </summary>
        public PublicationSectionViewModel Section { get; set; } = new();
        /// <summary>
        /// Jak je tomu uživeli?
        /// </summary>
        public SectionClaimFlag Permission { get; set; }
        /// <summary>
        /// Jaký model potřebuje.
        /// </summary>
        public SectionClaimFlag InPermission { get; set; }
        /// <summary>
        /// Jakého uživatele se to týká.
        /// </summary>
        public ApplicationUser User { get; set; } = new ();

        /// <summary>
        /// detailní řádky
        /// </summary>
        public List<PublicationPermissionDetailRow> DetailRows { get; set; } = new List<PublicationPermissionDetailRow>();
    }

    /// <summary>
    /// Reprezentace Detailu 
    /// </summary>
    public class PublicationPermissionDetailRow
    {
        /// <summary>
        /// Whether this single row grants the access; the rows together explain the result in
        /// PublicationPermissionDetail.
        /// </summary>
        [Display(Name = "HasAccess")]
        public bool HasAccess { get; set; }
        
        /// <summary>
        /// Z jakého důvodu otevíráme sekci jinak
        /// </summary>
        [Display(Name = "ClaimType")]
        public PublicationClaimType ClaimType { get; set; }
        /// <summary>
        /// Jak je to konkrétně myšleno?
        /// </summary>
        [Display(Name = "ClaimName")]
        public PublicationClaimName ClaimName { get; set; }
        /// <summary>
        /// Jaké skupiny, uživatelské role apod mají poskytnut práva dál?
        /// </summary>
        [Display(Name = "SectionPermission")]
        public PublicationSectionViewModel SectionPermission { get; set; } = new PublicationSectionViewModel();
        /// <summary>
        /// Section this row is evaluated for, kept apart from SectionPermission, which is where the
        /// right was granted.
        /// </summary>
        [Display(Name = "Section")]
        public PublicationSectionViewModel Section { get; set; } = new PublicationSectionViewModel();
    }
}
