using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Description:
    /// Info about IEnvelopeStore
    /// </summary>
    public interface IEnvelopeStore : IDisposable
    {
        /// <summary>
        /// Get all envelopes from a specific section
        /// </summary>
        /// <param name="section">Update attributes on this section</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <param name="IsDeleted">Option for define get all envelopes for all deleted sections</param>
        /// <returns>A <see cref="List<Envelope>"/> of the operation</returns>
        Task<IList<Envelope>> GetEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get all actual envelopes from a specific section
        /// </summary>
        /// <param name="section">Find the active publications on this section</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <param name="IsDeleted">Option for define get all envelopes for all deleted sections</param>
        /// <returns>A <see cref="List<Envelope>"/> of the operation</returns>
        Task<IList<Envelope>> GetActiveEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get all historized envelopes for a specific section
        /// </summary>
        /// <param name="section">Find the inactive publications for this section</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <param name="IsDeleted">Option for define get all envelopes for all deleted sections</param>
        /// <returns>A <see cref="List<Envelope>"/> of the operation</returns>
        Task<IList<Envelope>> GetInactiveEnvelopesAsync(Section section, bool IsDeleted = false, CancellationToken cancellationToken = default(CancellationToken));


        /// <summary>
        /// Find a envelope based on it's id
        /// </summary>
        /// <param name="envelopeId">Id of the envelope to find</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Envelope"/> of the operation</returns>
        Task<Envelope> FindByIdAsync(int envelopeId, CancellationToken cancellationToken);


        /// <summary>
        /// Update information in a envelope
        /// </summary>
        /// <param name="envelope">Update attributes on this envelope</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> UpdateAsync(Envelope envelope, CancellationToken cancellationToken);


        /// <summary>
        /// Create a new envelope and save it in the database
        /// </summary>
        /// <param name="envelope">Envelope to create</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> CreateAsync(Envelope envelope, CancellationToken cancellationToken);


        /// <summary>
        /// Delete the envelope from the database
        /// </summary>
        /// <param name="envelope">The envelope to delete</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> DeleteAsync(Envelope envelope, CancellationToken cancellationToken);

        /// <summary>
        /// Restore the envelope from the database
        /// </summary>
        /// <param name="envelope">The envelope to restore</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> RestoreAsync(Envelope envelope, CancellationToken cancellationToken);

        /// <summary>
        /// Find the activ publication for a envelope
        /// </summary>
        /// <param name="envelope">Also contains the Artifact that the method should find the version</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Envelope"/> of the operation</returns>
        Task<Artifact> FindArtifactByEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken);

        /// <summary>
        /// Find a another versions from specific artifact
        /// </summary>
        /// <param name="artifact">Artifact that the method should find other versions</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="List<Artifact>"/> of the operation</returns>
        Task<List<Artifact>> GetAnotherVersionsByArtifactAsync(Artifact artifact, CancellationToken cancellationToken);

        /// <summary>
        /// Find a envelope by artifact
        /// </summary>
        /// <param name="artifact">Artifact that the method should find other versions</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="Envelope"/> of the operation</returns>
        Task<Envelope> FindEnvelopeByArtifactAsync(Artifact artifact, CancellationToken cancellationToken);

        /// <summary>
        /// Find a a versions of artifact by guid
        /// </summary>
        /// <param name="artifact">Artifact that the method should find other versions</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="List<Artifact>"/> of the operation</returns>
        Task<List<Artifact>> GetAllVersionsByDiagramGuidAsync(string guid, CancellationToken cancellationToken);
    }
}
