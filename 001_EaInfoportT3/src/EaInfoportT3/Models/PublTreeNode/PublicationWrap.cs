using System;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Publication;

namespace EaInfoportT3.Models.PublTreeNode
{
    /// <summary>
    /// A diagram version to be stored as an artifact (DbmsPublication.AddObjectToInfoportDbAndReturnHisId).
    /// </summary>
    public class PublTreeArtifact
    {
        public string Guid { get; set; }
        public int DiagramId { get; set; }
        public string Version { get; set; }
        public string Filename { get; set; }
    }

    /// <summary>
    /// A publication to be stored as an envelope; section and artifact are found by their IDs.
    /// </summary>
    public class PublicationWrap
    {
        public string Name { get; set; }
        public string Notes { get; set; }
        public Section Section { get; set; }
        public Artifact Artifact { get; set; }
        public EnvelopeStatusEnum Status { get; set; }
        public ApplicationUser RequestorUser { get; set; }
        public DateTime RequestTimestamp { get; set; }
        public string DecissionReason { get; set; }
        public DateTime PublishedFrom { get; set; }
        public DateTime PublishedTo { get; set; }
        public DateTime DecissionTimestamp { get; set; }
        public ApplicationUser ApproverUser { get; set; }
    }

    /// <summary>
    /// A change of a publication to be stored in its change log.
    /// </summary>
    public class PublicationWrapChangeLog
    {
        public Envelope Publication { get; set; }
        public PublicationChangeEnum Status { get; set; }
        public string OldPublicationValue { get; set; }
        public string NewPublicationValue { get; set; }
        public ApplicationUser ChangeUser { get; set; }
        public DateTime ChangeTimestamp { get; set; }
    }
}
