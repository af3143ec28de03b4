using System;
using System.ComponentModel.DataAnnotations;
using Calvovia.EA.Models.RepositoryNode;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Access flag used to grant Read, Edit, Create or Delete on a package in a repository to a user og group
    /// </summary>
    [Flags]
    public enum ModelAccessFlag
    {
        /// <summary>
        /// Each member is a separate bit, so rights combine with bitwise OR and are tested with
        /// HasFlag or a mask.
        /// </summary>
        None = 0,
        Read = 1 << 0,
        Edit = 1 << 1,
        Create = 1 << 2,
        Delete = 1 << 3,
        Permission = 1 << 4,
        PermissionUsers = 1 << 5,
        PermissionGroups = 1 << 6,
        Review = 1 << 7,
        Baseline = 1 << 8,
        /// <summary>
        /// Opening the package (the package path links to it): the read right.
        /// </summary>
        Access = Read,
        /// <summary>
        /// All is the OR of bits 0 to 8, which is 511. A new right added as a further bit stays
        /// outside All until it is listed here.
        /// </summary>
        All = Read | Edit | Create | Delete | Permission | PermissionUsers | PermissionGroups | Review | Baseline
    }

    /// <summary>
    /// It is a combination of permission rights for the role and an additional claim for a package that the active user has
    /// </summary>
    public struct ModelClaimFlagPackage
    {
        /// <summary>
        /// This is the package the three claim sets below were resolved for.
        /// </summary>
        public RepoTreeBranchPackage package;

        /// <summary>
        /// This holds the result of combining the default claims with the personal claims for this
        /// package.
        /// </summary>
        public ModelClaimFlag solvedClaims;
        // Claims from access roles (detailed rights defined by access roles)
        public ModelClaimFlag defaultClaims;
        // Claims specifically for the package (various for each package)
        public ModelClaimFlag personalClaims;
    }

    /// <summary>
    /// The flag is written into the claim "package.Acccess" and overrides the permissions by default (if there is 
    /// no personalized claim for the package user or group concerned; it is a common claim for all concerned).
    /// </summary>
    [Flags]
    public enum ModelClaimFlag
    {
        /// <summary>
        /// None is zero, so a value with no bits set reads as no claims at all.
        /// </summary>
        None = 0,
        Read = 1 << 0,
        Accept = 1 << 1,
        Owner = 1 << 2,
        Approver = 1 << 3,
        Confirmed = 1 << 4,
        Structured = 1 << 5,
        Public = 1 << 6,
        Review = 1 << 7,
        Edit = 1 << 8,
        Delete = 1 << 9,
        Baseline = 1 << 10,

        /// <summary>
        /// User leaves out Confirmed, Structured and Baseline. Those bits cannot be reached through
        /// the User mask.
        /// </summary>
        User = Read | Accept | Owner | Approver | Public | Review | Edit | Delete,

        /// <summary>
        /// The only package-level claim is Confirmed. It is kept apart from the per-user bits.
        /// </summary>
        Package = Confirmed,

        /// <summary>
        /// All covers User plus Confirmed only, which is 735. Structured (32) and Baseline (1024)
        /// stay outside it.
        /// </summary>
        All = User | Confirmed
    }

    /// <summary>
    /// The relation types of package accesses by their ids, in the order the migrations insert
    /// them (Owner, Approver, ReadAllowed, ReadDenied, then Read, Edit, Public, Review, Moderator,
    /// then Delete).
    /// </summary>
    public enum AccessFlags
    {
        Owner = 1,
        Approver = 2,
        Read = 5,
        Edit = 6,
        Public = 7,
        Review = 8,
        Delete = 10
    }

    public static class ModelClaimFlagExtensions
    {
        /// <summary>
        /// The names of the single claims set in the flags, which are the names of their relation
        /// types: Read | Edit gives ["Read", "Edit"].
        /// </summary>
        public static string[] ToStringArray(this ModelClaimFlag flags) =>
            Enumerable.Range(0, 31).Select(bit => (ModelClaimFlag)(1 << bit))
                .Where(flag => flags.HasFlag(flag) && Enum.IsDefined(flag))
                .Select(flag => flag.ToString())
                .ToArray();
    }
}
