using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;
using System.Linq;
using System.Threading.Tasks;

namespace Calvovia.AspNetCore.Publication
{
    using System.Linq;
    using System.Threading.Tasks;
    using Calvovia.Models.Audit;
    using Calvovia.Models.Publication;
    using Microsoft.AspNetCore.Identity;


    /// <summary>
    /// Every check is asynchronous and takes the PublicationManager, which carries the token, user
    /// and section of the attempt. The status check also gets the previous status id, so a
    /// transition can be judged from old to new.
    /// </summary>
    public interface IPublishValidator
    {
        /// <summary>
        /// Validate envelope before publishing
        /// </summary>
        /// <param name="manager">The manager with in information about token, user and section id from witch from witch the attempt is published</param>
        /// <param name="envelope">The envelope to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> ValidateEnvelopeForPublish(PublicationManager manager, Envelope envelope);

        /// <summary>
        /// Validate envelope before updating
        /// </summary>
        /// <param name="manager">The manager with in information about token, user and section id from witch from witch the attempt is published</param>
        /// <param name="envelope">The envelope to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> ValidateEnvelopeForUpdate(PublicationManager manager, Envelope envelope);

        /// <summary>
        /// Validate envelope before publishing
        /// </summary>
        /// <param name="manager">The manager with in information about token, user and section id from witch from witch the attempt is published</param>
        /// <param name="envelope">The envelope to be validate</param>
        /// <param name="oldStatusId">The status to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        Task<IdentityResult> ValidateEnvelopeForStatus(PublicationManager manager, Envelope envelope, int oldStatusId);
    }
}
