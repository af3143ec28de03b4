using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Identity;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// This interface contains functions for publications from EA and their diagram from store (database) and from EnterpriceArchitect context
    /// direct on disk are prepared compressed images
    /// </summary>
    public interface IPublishStore : IDisposable
    {
        /// <summary>
        /// Clone a diagram from context (without mapping to entity in database)
        /// </summary>
        /// <param name="repoId">Package from matte model</param>
        /// <param name="eaDiagram">The diagram from which to clone</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>Cloned diagram not attached to the context</returns>
        Task<TDiagram> CloneDiagramAsync(int repoId, TDiagram eaDiagram, CancellationToken cancellationToken);

        /// <summary>
        /// Create Artifact of version for diagram
        /// </summary>
        /// <param name="artifact">Artifact to create</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>Artifact created not attached to the context</returns>
        Task<Artifact> CreateArtifactAsync(Artifact artifact, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the diagram from EA context
        /// </summary>
        /// <param name="repo">listed model id</param>
        /// <param name="diagramGuid">Unique diagram guid</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>Gets instance of diagram EA context</returns>
        Task<TDiagram> GetDiagramFromEaContextByGuidAsync(int repo, string diagramGuid, CancellationToken cancellationToken);

        /// <summary>
        /// Create Publication to database
        /// </summary>
        /// <param name="publish">Created diagram to create</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>Publication <see cref="Envelope"/> created not attached to the context</returns>
        Task<Envelope> CreatePublicationAsync(Envelope publish, CancellationToken cancellationToken);

        /// <summary>
        /// Create a log of a publication and save to database
        /// </summary>
        /// <param name="log"><see cref="PublicationChangeLog"/> to create</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        /// <returns>PublicationChangeLog <see cref="PublicationChangeLog"/> created not attached to the context</returns>
        Task<PublicationChangeLog> CreatePublicationChangeLogAsync(PublicationChangeLog log, CancellationToken cancellationToken);

        /// <summary>
        /// Create a rendered image of diagram on physical disk
        /// </summary>
        /// <param name="artifactImage"><see cref="ArtifactImage"/> to create</param>
        /// <param name="cancellationToken">The token to monitor for cancellation requests</param>
        void CreateImage(ArtifactImage artifactImage, CancellationToken cancellationToken);
    }
}
