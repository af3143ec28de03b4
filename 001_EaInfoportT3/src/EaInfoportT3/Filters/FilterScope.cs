/*
 * Visibility scopes as bit flags for filtering; each member is a distinct power of two.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Filters
{
    /// <summary>
    /// With Flags, values combine: Private | Public is 3, shown as "Private, Public".
    /// </summary>
    [Flags]
    public enum FilterScope
    {
        [Display(Name = "None")]
        None = 0,
        [Display(Name = "Private")]
        Private = 1,
        [Display(Name = "Public")]
        Public = 2,
        [Display(Name = "Protected")]
        Protected = 4,
        [Display(Name = "Package")]
        Package = 8,
        [Display(Name = "Internal")]
        Internal = 16,
        [Display(Name = "Protected Internal")]
        ProtectedInternal = 32
    }
}
