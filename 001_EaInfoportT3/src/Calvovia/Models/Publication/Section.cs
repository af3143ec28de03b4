/*
 * EF Core entities for publishing repository content. Sections form a tree per repository through
 * ParentId. Each Envelope places one Artifact, a GUID-identified element or diagram in a given
 * version, into a section together with its status, request, approval and publishing period.
 * PublicationChangeLog records each change of an envelope, three small type tables name statuses,
 * change types and relation types, and SectionUserRelation gives a user or group a relation to a
 * section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.Models.Publication
{
    /// <summary>
    /// A section of a repository's publication tree; holds child sections and envelopes.
    /// </summary>
    [Table("Sections")]
    public class Section
    {
        public int ID { get; set; }
        [Required] public string Name { get; set; }
        public string Notes { get; set; }
        public string Color { get; set; }
        public int Position { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime CreationDate { get; set; }
        public bool? ApproveRequired { get; set; }
        public bool? DefaultReadAllowed { get; set; }
        /// <summary>
        /// Null for a top-level section; Parent and Sections are the two ends of this
        /// self-reference.
        /// </summary>
        [Column("ParentID")] public int? ParentId { get; set; }
        public Section Parent { get; set; }
        public ICollection<Section> Sections { get; set; }
        /// <summary>
        /// Despite its name, this collection holds Envelope rows: the publications placed in the
        /// section.
        /// </summary>
        public ICollection<Envelope> Artifacts { get; set; }
        public int RepositoryId { get; set; }
        public Repository Repository { get; set; }
        [Column("CreatorUserId")] public string CreatorUserId { get; set; }
        public ApplicationUser CreatorUser { get; set; }
    }

    /// <summary>
    /// A publication (Publications): one artifact placed in a section, with its request, decision
    /// and publishing period.
    /// </summary>
    [Table("Publications")]
    public class Envelope
    {
        public int ID { get; set; }
        [Required] public string Name { get; set; }
        public string Notes { get; set; }
        public int Position { get; set; }
        public bool IsDeleted { get; set; }
        public int SectionID { get; set; }
        public Section Section { get; set; }
        /// <summary>
        /// Nullable, so an envelope can exist with no artifact attached.
        /// </summary>
        public int? ArtifactID { get; set; }
        public Artifact Artifact { get; set; }
        /// <summary>
        /// Foreign key to EnvelopeStatusType (table PublicationsStatusType), reached through the
        /// Status navigation.
        /// </summary>
        public int StatusID { get; set; }
        public EnvelopeStatusType Status { get; set; }
        public string RequestorUserId { get; set; }
        public ApplicationUser RequestorUser { get; set; }
        public DateTime RequestTimestamp { get; set; }
        public string ApproverUserId { get; set; }
        public ApplicationUser ApproverUser { get; set; }
        public DateTime DecissionTimestamp { get; set; }
        public string DecissionReason { get; set; }
        public DateTime PublishedFrom { get; set; }
        public DateTime PublishedTo { get; set; }
    }

    /// <summary>
    /// A published model element or diagram (by GUID) in one version, with its exported file.
    /// </summary>
    [Table("Artifacts")]
    public class Artifact
    {
        public int ID { get; set; }
        public string Guid { get; set; }
        public int ExtID { get; set; }
        public int Type { get; set; }
        [Required] public string Version { get; set; }
        public string Filename { get; set; }
        public int EaScale { get; set; }
        /// <summary>
        /// The inverse of Envelope.Artifact: every publication that places this artifact.
        /// </summary>
        public ICollection<Envelope> Publications { get; set; }
    }

    [Table("ArtifactImage")]
    public class ArtifactImage
    {
        /// <summary>
        /// The file name is the primary key, so each name stores exactly one image. The length
        /// annotation caps the byte array at 1000000.
        /// </summary>
        [Key] public string FileName { get; set; }
        [MaxLength(1000000)] public byte[] File { get; set; }
    }

    [Table("PublicationsStatusType")]
    public class EnvelopeStatusType
    {
        public int ID { get; set; }
        public string Type { get; set; }
    }

    [Table("PublicationChangeType")]
    public class PublicationChangeType
    {
        public int ID { get; set; }
        public string Type { get; set; }
    }

    [Table("RelationType")]
    public class RelationType
    {
        public int ID { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// One change of a publication: its type, old and new value, who and when.
    /// </summary>
    [Table("PublicationChangeLog")]
    public class PublicationChangeLog
    {
        public int ID { get; set; }
        /// <summary>
        /// Property names differ from their columns: EnvelopeId is stored in PublicationID and
        /// ChangeTypeId in StatusID. StatusID here refers to PublicationChangeType, not to the
        /// envelope status table.
        /// </summary>
        [Column("PublicationID")] public int EnvelopeId { get; set; }
        public Envelope Envelope { get; set; }
        [Column("StatusID")] public int ChangeTypeId { get; set; }
        public PublicationChangeType ChangeType { get; set; }
        /// <summary>
        /// OldValue and NewValue are free text, so what they hold depends on ChangeType.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string ChangeUserId { get; set; }
        public ApplicationUser ChangeUser { get; set; }
        public DateTime ChangeTimestamp { get; set; }
    }

    /// <summary>
    /// A relation (RelationType) of a user or a group to a section.
    /// </summary>
    [Table("SectionUserRelation")]
    public class SectionUserRelation
    {
        public int ID { get; set; }
        public int SectionId { get; set; }
        public Section Section { get; set; }
        /// <summary>
        /// UserId and GroupId are both nullable strings, so one row can point at a user, a group or
        /// both. SectionId and RelationTypeId are required.
        /// </summary>
        public string UserId { get; set; }
        public ApplicationUser User { get; set; }
        public string GroupId { get; set; }
        public ApplicationGroup Group { get; set; }
        public int RelationTypeId { get; set; }
        public RelationType RelationType { get; set; }
    }
}
