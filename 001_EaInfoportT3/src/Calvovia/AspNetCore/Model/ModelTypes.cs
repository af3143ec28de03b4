/*
 * Enums and a struct for the model layer: navigation order, display styles, claim names and types,
 * the view kind, search permission modes, and a trace of the claim flags gathered for one package.
 * The [Flags] enums combine their bits with |; the others hold one value at a time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Calvovia.EA.Models.RepositoryNode;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Values run 0 to 3 with no [Flags], so an unset ModelOrder reads as First.
    /// </summary>
    public enum ModelOrder
    {
        First = 0,
        Previous = 1,
        Next = 2,
        Last = 3
    }

    public enum ModelStyle
    {
        None = 1 << 0,
        Tree = 1 << 1,
        Detail = 1 << 2,
        Property = 1 << 3,
        Frame = 1 << 4,
        MainMenu = 1 << 5,
        PopupMenu = 1 << 6,
        All = Tree | Detail | Property | Frame | MainMenu | PopupMenu
    }

    /// <summary>
    /// Trace of the claims collected while resolving the permissions of a package
    /// </summary>
    public struct PackageClaimsTrace
    {
        /// <summary>
        /// Being a struct, assigning or passing a trace copies all ten fields; a default trace has
        /// a null package and every flag None.
        /// </summary>
        public RepoTreeBranchPackage package;

        public ModelClaimFlag solvedClaims;
        public ModelClaimFlag finishedClaims;
        public ModelClaimFlag packageApplyClaims;
        public ModelClaimFlag packageDefaultClaims;
        public ModelClaimFlag complementPersonalClaims;
        public ModelClaimFlag fixApplyClaims;
        public ModelClaimFlag fixPersonalClaims;
        public ModelClaimFlag pathClaims;
        public ModelClaimFlag negationClaims;
    }

    [Flags]
    public enum RepositoryClaimName
    {
        None = 0,
        Owner = 1 << 0,
        ALLOW = 1 << 1,
        FORBID = 1 << 2,
        /// <summary>
        /// 4095 sets the twelve low bits: Owner, ALLOW and FORBID (together 7) plus nine unnamed
        /// bits.
        /// </summary>
        All = 4095
    }

    [Flags]
    public enum RepositoryClaimType
    {
        None = 0,
        UserRole = 1 << 0,
        GroupRole = 1 << 1,
        All = 4095
    }

    public enum RepositoryMVType
    {
        Portal = 0,
        Repository = 1
    }

    /// <summary>
    /// Not [Flags]: one mode at a time, 0 to 3, with each Display name as its readable label.
    /// </summary>
    public enum SearchWithPermission
    {
        [Display(Name = "Unfiltered results, notes hidden for all records")]
        NoFilterRowsForbidNotes = 0,

        [Display(Name = "Results filtered by permissions, notes visible")]
        DoFilterRowsAllowNotes = 1,

        [Display(Name = "Unfiltered results, notes visible for all records")]
        NoFilterRowsAllowAllNotes = 2,

        [Display(Name = "Unfiltered results, notes hidden only for inaccessible records")]
        NoFilterRowsAllowFilterNotes = 3
    }
}
