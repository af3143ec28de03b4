/*
 * Flag sets for publication claims, envelope and section permissions and section claims, with each
 * named right a single bit so values combine with |. The claim name set repeats
 * RepositoryClaimName value for value, and the claim type set adds SectionDefault (4) to the two
 * bits of RepositoryClaimType.
 */
using System;

namespace Calvovia.AspNetCore.Publication
{
    [Flags]
    public enum PublicationClaimName
    {
        None = 0,
        Owner = 1 << 0,
        ALLOW = 1 << 1,
        FORBID = 1 << 2,
        All = 4095
    }

    [Flags]
    public enum PublicationClaimType
    {
        None = 0,
        UserRole = 1 << 0,
        GroupRole = 1 << 1,
        SectionDefault = 1 << 2,
        All = 4095
    }

    [Flags]
    public enum PublicationEnvelopePermissionFlag
    {
        None = 0,
        Read = 1 << 0,
        Edit = 1 << 1,
        Delete = 1 << 2,
        EnvelopeLog = 1 << 3,
        Approved = 1 << 4,
        Denied = 1 << 5,
        Historized = 1 << 6,
        PublishedFrom = 1 << 7,
        PublishedTo = 1 << 8,
        DecissionReason = 1 << 9,
        Republicate = 1 << 10,
        Move = 1 << 11,
        ActualEnvelope = 1 << 12,
        SaveApproved = 1 << 13,
        Overview = 1 << 14,
        AddDialog = 1 << 15,
        All = 8191
    }

    [Flags]
    public enum PublicationSectionPermissionFlag
    {
        None = 0,
        Read = 1 << 0,
        Edit = 1 << 1,
        Create = 1 << 2,
        Delete = 1 << 3,
        SectionLog = 1 << 4,
        HistorizedPublication = 1 << 5,
        ActualPublication = 1 << 6,
        Permission = 1 << 7,
        Approve = 1 << 8,
        AddPublication = 1 << 9,
        Structure = 1 << 10,
        PermissionUsers = 1 << 11,
        PermissionGroups = 1 << 12,
        AddSection = 1 << 13,
        All = 2047
    }

    [Flags]
    public enum SectionClaimFlag
    {
        None = 0,
        Read = 1 << 0,
        /// <summary>
        /// Bit 1 is left unused, so Read, Owner, Approver, Confirmed and Structured carry the same
        /// values as the like-named ModelClaimFlag members (1, 4, 8, 16, 32).
        /// </summary>
        Owner = 1 << 2,
        Approver = 1 << 3,
        Confirmed = 1 << 4,
        Structured = 1 << 5,

        /// <summary>
        /// Read | Owner | Approver | Structured is 1 + 4 + 8 + 32 = 45; adding Confirmed (16) gives
        /// All = 61.
        /// </summary>
        User = Read | Owner | Approver | Structured,

        Section = Confirmed,

        All = User | Confirmed
    }
}
