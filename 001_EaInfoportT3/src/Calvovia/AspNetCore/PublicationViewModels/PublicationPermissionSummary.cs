using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Stranka se seznamem práv a k nim přidrženým uživatelům
    /// </summary>
    public class PublicationPermissionSummary
    {
        /// <summary>
        /// Display names are resource keys, not shown text, so renaming them has to match the
        /// resources.
        /// </summary>
        [Display(Name = "Permission")]
        public SectionClaimFlag Permission { get; set; }

        /// <summary>
        /// Whether the user or group in this row reaches the section with the Permission flag.
        /// </summary>
        [Display(Name = "HasAccess")]
        public bool HasAccess { get; set; }
        /// <summary>
        /// jakého uživatele se to týká
        /// </summary>
        public ApplicationUser User { get; set; } = new();
        /// <summary>
        /// jaké skupiny má daný uživatel
        /// </summary>
        public ApplicationGroup Group { get; set; } = new();
    }
}
