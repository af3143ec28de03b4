using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// In this interface the cancellation token is required and comes before IsDeleted. This order
    /// is the reverse of the envelope and section stores, so positional callers must follow it.
    /// With IsDeleted set to true, logs of deleted envelopes are included as well.
    /// </summary>
    public interface IPublicationChangeLogStore : IDisposable
    {
        /// <summary>
        /// Get all publication logs
        /// </summary>
        /// <param name="envelope">All logs for this envelope</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <param name="IsDeleted">Option for define get all publication logs for all deleted envelopes</param>
        /// <returns>A <see cref="List<PublicationChangeLog>"/> of the operation</returns>
        Task<IList<PublicationChangeLog>> GetPublicationChangeLogsForEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken, bool IsDeleted = false);

        /// <summary>
        /// Create a new log and save it to the database
        /// </summary>
        /// <param name="publicationChangeLog">PublicationChangeLog to create</param>
        /// <param name="cancellationToken">Used to cancel the operation</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> CreateAsync(PublicationChangeLog publicationChangeLog, CancellationToken cancellationToken);
    }
}
