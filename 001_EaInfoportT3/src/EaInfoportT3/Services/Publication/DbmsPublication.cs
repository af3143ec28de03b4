/*
 * Copies a diagram and the objects placed on it from one repository database into the Infoport
 * database, and creates artifact, publication and change-log rows from wrapper objects. It also
 * maps a repository diagram ID or an object GUID to the Infoport publication that shows it. Each
 * mapping follows one chain: GUID, then the Infoport diagram copy with the highest DiagramID, then
 * the artifact whose ExtID equals that ID, then the first publication of that artifact.
 * SaveChanges runs after each insert whose generated key a later step needs, and failed lookups
 * return 0 rather than throwing.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.PublTreeNode;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EaInfoportT3.Services.Publication
{
    public class DbmsPublication : IDbmsPublication
    {
        private readonly RepositoryDbContextList _repositoryDbContextList;
        private readonly InfoportDbContext _infoportDbContext;

        public DbmsPublication(RepositoryDbContextList repositoryDbContextList, InfoportDbContext infoportDbContext)
        {
            _repositoryDbContextList = repositoryDbContextList;
            _infoportDbContext = infoportDbContext;
        }

        /// <summary>
        /// Returns the new Infoport DiagramID, or 0 if the repository chosen by index has no
        /// diagram with this GUID. SingleOrDefault throws if two diagrams share the GUID.
        /// </summary>
        public int CloneDiagramFromRepositoryDbToInfoportDb(int repo, string guid)
        {
            TDiagram repoDiagram = _repositoryDbContextList[repo].TDiagram.Where(d => d.DiagramGUID == guid).SingleOrDefault();
            if (repoDiagram == null)
            {
                return 0;
            }

            List<TDiagramObjects> repoDiagramObjects = _repositoryDbContextList[repo].TDiagramObjects.Where(o => o.DiagramID == repoDiagram.DiagramID).ToList();

            // Loads only the objects whose IDs appear in this diagram's diagram-object rows.
            List<TObject> repoObjects = _repositoryDbContextList[repo].TObject.Where(o => repoDiagramObjects.Select(d => d.ObjectID).Contains(o.ObjectID)).ToList();


            TDiagram ipDiagram = (TDiagram)repoDiagram.Clone();
            // Zeroing the key lets the database assign a new one, and the SaveChanges below fills
            // ipDiagram.DiagramID so the children can point to it.
            ipDiagram.DiagramID = 0;
            _infoportDbContext.TDiagram.Add(ipDiagram);
            _infoportDbContext.SaveChanges();

            foreach (TObject repoObject in repoObjects)
            {
                TObject ipObject = (TObject)repoObject.Clone();
                // Keeps the repository ObjectID before it is zeroed, because it is the only link
                // to this object's diagram-object row. Single throws unless exactly one such row
                // exists.
                int ipObjectID = ipObject.ObjectID;
                ipObject.DiagramID = ipDiagram.DiagramID;
                ipObject.ObjectID = 0;
                _infoportDbContext.Add(ipObject);
                // The object is saved on its own so that its generated ObjectID is known before
                // the diagram-object row refers to it.
                _infoportDbContext.SaveChanges();
                TDiagramObjects ipDiagramObject = (TDiagramObjects)repoDiagramObjects.Where(d => d.ObjectID == ipObjectID).Single().Clone();
                ipDiagramObject.ObjectID = ipObject.ObjectID;
                ipDiagramObject.DiagramID = ipDiagram.DiagramID;
                // A zeroed InstanceID gets a new key, and the repository row keeps its own.
                ipDiagramObject.InstanceID = 0;
                _infoportDbContext.TDiagramObjects.Add(ipDiagramObject);
            }
            // Saves all diagram-object rows of the loop in one batch.
            _infoportDbContext.SaveChanges();
            return ipDiagram.DiagramID;

        }

        /// <summary>
        /// Picks the entity by the runtime type of the argument and returns its new generated ID.
        /// For any other type it writes nothing and returns 0. Each Single lookup of a related row
        /// throws if that row is missing.
        /// </summary>
        public int AddObjectToInfoportDbAndReturnHisId<ObjectType>(ObjectType @object)
        {
            if (@object is PublTreeArtifact artifact)
            {
                // ExtID stores the Infoport diagram ID, and the Convert methods below match
                // artifacts on that value.
                var artifactEntity = new Artifact
                {
                    Guid = artifact.Guid,
                    ExtID = artifact.DiagramId,
                    Version = artifact.Version,
                    Filename = artifact.Filename
                };
                _infoportDbContext.Add(artifactEntity);
                _infoportDbContext.SaveChanges();
                return artifactEntity.ID;
            }

            // The enum Status is cast to int to find the status row with that ID.
            if (@object is PublicationWrap publication)
            {
                // create new publication
                var publicationEntity = new Envelope
                {
                    Name = publication.Name,
                    Notes = publication.Notes,
                    Section = _infoportDbContext.Sections.Single(s => s.ID == publication.Section.ID),
                    Artifact = _infoportDbContext.Artifacts.Single(a => a.ID == publication.Artifact.ID),
                    Status = _infoportDbContext.PublicationStatusType.Single(st => st.ID == (int)publication.Status),
                    RequestorUser = _infoportDbContext.Users.Single(u => u == publication.RequestorUser),

                    RequestTimestamp = publication.RequestTimestamp,
                    DecissionReason = publication.DecissionReason,
                    PublishedFrom = publication.PublishedFrom,
                    PublishedTo = publication.PublishedTo,
                    DecissionTimestamp = publication.DecissionTimestamp,
                    ApproverUser = publication.ApproverUser
                };
                _infoportDbContext.Add(publicationEntity);
                _infoportDbContext.SaveChanges();
                return publicationEntity.ID;
            }

            // The change type row is found by the int value of the log's Status.
            if (@object is PublicationWrapChangeLog publicationChangeLog)
            {
                // create new publicationLog
                var publicationChangeLogEntity = new PublicationChangeLog
                {
                    Envelope = _infoportDbContext.Publications.Single(p => p.ID == publicationChangeLog.Publication.ID),
                    ChangeType = _infoportDbContext.PublicationChangeType.Single(cht => cht.ID == (int)publicationChangeLog.Status),
                    OldValue = publicationChangeLog.OldPublicationValue,
                    NewValue = publicationChangeLog.NewPublicationValue,
                    ChangeUser = _infoportDbContext.Users.Single(u => u == publicationChangeLog.ChangeUser),
                    ChangeTimestamp = publicationChangeLog.ChangeTimestamp
                };
                _infoportDbContext.Add(publicationChangeLogEntity);
                _infoportDbContext.SaveChanges();
                return publicationChangeLogEntity.ID;
            }

            return 0;
        }
        /// <summary>
        /// Example: repository diagram 12 has GUID G, and Infoport holds copies of G with IDs 5 and
        /// 9. Copy 9 is taken, then the artifact with ExtID 9, then the ID of that artifact's first
        /// publication. The result is 0 when no copy or no publication exists.
        /// </summary>
        public int ConvertDiagramID(int repo, int eaDiagramID)
        {

            string eaDiagramGUID = _repositoryDbContextList[repo].TDiagram.Where(d => d.DiagramID == eaDiagramID).Select(d => d.DiagramGUID).SingleOrDefault();
            int ipDiagramID = _infoportDbContext.TDiagram.Where(d => d.DiagramGUID == eaDiagramGUID).OrderByDescending(d => d.DiagramID).Select(d => d.DiagramID).FirstOrDefault();
            if (ipDiagramID == 0)
            {
                return 0;
            }

            Artifact artifact = _infoportDbContext.Artifacts.Where(a => a.ExtID == ipDiagramID).SingleOrDefault();

            int ipPublicationID = _infoportDbContext.Publications.Where(p => p.Artifact == artifact).Select(p => p.ID).FirstOrDefault();
            return ipPublicationID;
        }

        /// <summary>
        /// Follows the same chain as ConvertDiagramID but also returns the publication name. It
        /// returns (0, "") when there is no diagram copy or no publication.
        /// </summary>
        public (int id, string name) ConvertDiagramIDAndGetName(int repo, int eaDiagramID)
        {

            string eaDiagramGUID = _repositoryDbContextList[repo].TDiagram.Where(d => d.DiagramID == eaDiagramID).Select(d => d.DiagramGUID).SingleOrDefault();
            int ipDiagramID = _infoportDbContext.TDiagram.Where(d => d.DiagramGUID == eaDiagramGUID).OrderByDescending(d => d.DiagramID).Select(d => d.DiagramID).FirstOrDefault();
            if (ipDiagramID == 0)
            {
                return (0, "");
            }

            Artifact artifact = _infoportDbContext.Artifacts.Where(a => a.ExtID == ipDiagramID).SingleOrDefault();

            var ipPublicationID = _infoportDbContext.Publications.Where(p => p.Artifact == artifact).Select(p => new { p.ID, p.Name }).FirstOrDefault();
            if (ipPublicationID == null)
            {
                return (0, "");
            }
            return (ipPublicationID.ID, ipPublicationID.Name);
        }

        /// <summary>
        /// Returns the object ID, its name and the publication ID. When several copies share the
        /// GUID, the one on the highest DiagramID wins. The publication ID can be 0 even when the
        /// object is found.
        /// </summary>
        public (int  /* ipObjectID */, string /* ipObjectName */, int  /* ipPublicationID */) ConvertObjectGUID(string objectGuid)
        {
            var ipObjectID = _infoportDbContext.TObject.Where(d => d.ObjectGUID == objectGuid).OrderByDescending(d => d.DiagramID).Select(d => new {d.ObjectID, d.Name, d.DiagramID }).FirstOrDefault();
                        if (ipObjectID == null || ipObjectID.ObjectID == 0)
                        {
                            return (0, "", 0);
                        }
            
                        // The object's DiagramID is matched against artifact ExtID, the same link
                        // that AddObjectToInfoportDbAndReturnHisId writes.
                        Artifact artifact = _infoportDbContext.Artifacts.Where(a => a.ExtID == ipObjectID.DiagramID).SingleOrDefault();
            
                        int ipPublicationID = _infoportDbContext.Publications.Where(p => p.Artifact == artifact).Select(p => p.ID).FirstOrDefault();
                        return (ipObjectID.ObjectID, ipObjectID.Name, ipPublicationID);
        }
    }
}
