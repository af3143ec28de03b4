/*
 * Transitions between publication states, with None first as the default; each member carries a
 * Display name equal to its identifier for UI labels.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.Publication
{
    /// <summary>
    /// Enumeracija sa vrijednostima tipova prelaza stanja
    /// </summary>
    public enum PublicationTransitionEnum
    {
        // Transitions
        [Display(Name = "None")]
        None,
        [Display(Name = "Approve")]
        Approve,
        [Display(Name = "Deny")]
        Deny,
        [Display(Name = "Revoke")]
        Revoke,
        [Display(Name = "Historize")]
        Historize
    }
}
