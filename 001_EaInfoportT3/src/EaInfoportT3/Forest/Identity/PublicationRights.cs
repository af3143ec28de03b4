/*
 * Combinable rights flags; Read | Edit is 3, and All sets eight bits.
 */
using System;

namespace EaInfoportT3.Forest.Identity
{
    [Flags]
    public enum PublicationRights
    {
        None = 0,
        Read    = 0x01,
        Edit = 0x02,
        Approve = 0x04,
        All = 0xFF
    }
}
