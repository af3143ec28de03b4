using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Publication
{
    using Models.Audit;

    /// <summary>
    /// Only revalidation receives both the incoming envelope and the stored one. The other checks
    /// see only the envelope sent from the front end.
    /// </summary>
    public interface IEnvelopeStatusValidator
    {
        /// <summary>
        /// Validate envelope before approving
        /// </summary>
        /// <param name="envelopeFromFrontEnd">The envelope to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidateEnvelopeForApprove(Envelope envelopeFromFrontEnd);

        /// <summary>
        /// Validate envelope before revalidating
        /// </summary>
        /// <param name="envelopeFromFrontEnd">The envelope to revalidate</param>
        /// <param name="envelopeInDatabase">Old status of the envelope</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidateEnvelopeForRevalidation(Envelope envelopeFromFrontEnd, Envelope envelopeInDatabase);

        /// <summary>
        /// Validate envelope before deny
        /// </summary>
        /// <param name="envelopeFromFrontEnd">The envelope to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidateEnvelopeForDenied(Envelope envelopeFromFrontEnd);

        /// <summary>
        /// Validate envelope before historize
        /// </summary>
        /// <param name="envelopeFromFrontEnd">The envelope to be validate</param>
        /// <returns>A <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidateEnvelopeForHistorized(Envelope envelopeFromFrontEnd);
    }


}
