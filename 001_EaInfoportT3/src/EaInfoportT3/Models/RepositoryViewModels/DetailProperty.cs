/*
 * Flags choosing which sections of a detail to include; each member is its own bit, so Basic |
 * Attributes is 0x03.
 */
using System;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// All is 0xFFFF, spanning Basic through Discussions; PublicationDetail and the later bits lie
    /// above it.
    /// </summary>
    [Flags]
    public enum DetailProperty
    {
        None = 0,
        Basic = 0x01,
        Attributes = 0x02,
        Constraints = 0x04,
        Requirements = 0x08,
        Connectors = 0x10,
        Operations = 0x20,
        Scenarios = 0x40,
        Files = 0x80,
        TaggedValues = 0x100,
        Issues = 0x200,
        Tests = 0x400,
        Metrics = 0x800,
        Risks = 0x1000,
        Resources = 0x2000,
        Efforts = 0x4000,
        Discussions = 0x8000,
        PublicationDetail = 0x10000,
        PublicationApprove = 0x20000,
        PublicationDiscussion = 0x40000,
        //Ovaj enum koristimo u pregledu u stablu
        ConnectorsDiagram = 0x80000,
        Relations = 0x100000,
        Notes = 0x200000,
        All = 0xFFFF
    }
}
