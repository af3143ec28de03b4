using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Identity;
using Calvovia.Models.Publication;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Provides the APIs for moderating operations. Validation methods
    /// for Envelopes.
    /// </summary>
    public class EnvelopeStatusValidator : IEnvelopeStatusValidator
    {

        /// <summary>
        /// Constructs a new instance of <see cref="EnvelopeStatusValidator"/>.
        /// </summary>
        /// <param name="errors">The <see cref="PublicationErrorDescriber"/> used to provider error messages.</param>
        public EnvelopeStatusValidator(PublicationErrorDescriber errors = null)
        {
            // A default describer is created when none is given, so the rule checks never have to
            // handle a null describer.
            Describer = errors ?? new PublicationErrorDescriber();
        }

        /// <summary>
        /// Gets the <see cref="PublicationErrorDescriber"/> used to provider error messages.
        /// </summary>
        private PublicationErrorDescriber Describer { get; set; }


        /// <summary>
        /// Validate all values represent envelopes for approve
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual IdentityResult ValidateEnvelopeForApprove(Envelope envelope)
        {
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));

            var errors = new List<IdentityError>();

            // Every rule runs and adds its own error instead of stopping at the first failure, so
            // a single result can report a missing reason, a past date and a wrong state together.
            ValidateEnvelopeDecissionReason(envelope, errors);
            ValidateEnvelopePublishedFrom(envelope, errors);
            ValidateEnvelopeStatusForApproveOrDenied(envelope, errors);

            if (errors.Count > 0)
            {
                return IdentityResult.Failed(errors.ToArray());
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// Validate all values represent envelopes for revalidation
        /// </summary>
        public virtual IdentityResult ValidateEnvelopeForRevalidation(Envelope envelope, Envelope envelopeForUpdate)
        {
            // envelopeForUpdate holds the values stored in the database and is dereferenced by the
            // date rules without a null check.
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));

            var errors = new List<IdentityError>();

            ValidateEnvelopeDecissionReason(envelope, errors);
            ValidateEnvelopePublishedFromWithEnvelopeForUpdate(envelope, envelopeForUpdate, errors);
            ValidateEnvelopePublishedToWithEnvelopeForUpdate(envelope, envelopeForUpdate, errors);
            ValidateEnvelopeStatusForRevalidationOrHistorized(envelope, errors);

            if (errors.Count > 0)
            {
                return IdentityResult.Failed(errors.ToArray());
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// Validate all values represent envelopes for denied
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual IdentityResult ValidateEnvelopeForDenied(Envelope envelope)
        {
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));

            var errors = new List<IdentityError>();

            ValidateEnvelopeDecissionReason(envelope, errors);
            ValidateEnvelopeStatusForApproveOrDenied(envelope, errors);

            if (errors.Count > 0)
            {
                return IdentityResult.Failed(errors.ToArray());
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// Validate all values represent envelopes for historized
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual IdentityResult ValidateEnvelopeForHistorized(Envelope envelope)
        {
            if (envelope == null) throw new ArgumentNullException(nameof(envelope));

            var errors = new List<IdentityError>();

            ValidateEnvelopeDecissionReason(envelope, errors);
            ValidateEnvelopeStatusForRevalidationOrHistorized(envelope, errors);

            if (errors.Count > 0)
            {
                return IdentityResult.Failed(errors.ToArray());
            }

            return IdentityResult.Success;
        }



        private void ValidateEnvelopeStatusForApproveOrDenied(Envelope envelope, ICollection<IdentityError> errors)
        {
            // Approve and deny are allowed only from status 1, and revalidate and historize only
            // from status 2. Both checks use the same WrongState error.
            if (envelope.StatusID != 1)
            {
                errors.Add(Describer.WrongState());
            }
        }

        private void ValidateEnvelopeStatusForRevalidationOrHistorized(Envelope envelope, ICollection<IdentityError> errors)
        {
            if (envelope.StatusID != 2)
            {
                errors.Add(Describer.WrongState());
            }
        }

        private void ValidateEnvelopeDecissionReason(Envelope envelope, ICollection<IdentityError> errors)
        {
            // Whitespace-only text counts as a reason, because only null and empty strings are
            // rejected.
            if (string.IsNullOrEmpty(envelope.DecissionReason))
            {
                errors.Add(Describer.ValueCannotBeNullOrEmpty());
            }
        }

        private void ValidateEnvelopePublishedFrom(Envelope envelope, ICollection<IdentityError> errors)
        {
            // Only the date part is compared, so any time earlier today still passes. The
            // comparison uses local server time.
            if (envelope.PublishedFrom.Date < DateTime.Now.Date)
            {
                errors.Add(Describer.DateSinceCannotBeLowerThanTodayDate());
            }

        }

        private void ValidateEnvelopePublishedFromWithEnvelopeForUpdate(Envelope envelopeFromFrontEnd, Envelope envelopeInDatabase, ICollection<IdentityError> errors)
        {
            // Validate CANNOT CHANGE value if dates are different  and   if PublishedFrom is Lower than today or if Value in database is Lower than or equal today's date  
            if (envelopeFromFrontEnd.PublishedFrom.Date != envelopeInDatabase.PublishedFrom.Date )
            {
                // A change of the start date passes only if the new date is today or later and the
                // stored date is still after today. For example, with today being the 10th,
                // changing the 12th to the 11th passes, but a stored 10th cannot be changed at
                // all.
                if (envelopeFromFrontEnd.PublishedFrom.Date < DateTime.Today.Date  ||
                     envelopeInDatabase.PublishedFrom.Date <= DateTime.Today.Date)
                {
                    errors.Add(Describer.DateSinceCannotBeChange());
                }
            }
        }

        private void ValidateEnvelopePublishedToWithEnvelopeForUpdate(Envelope envelope, Envelope envelopeForUpdate, ICollection<IdentityError> errors)
        {
            // This compares the end date with the start date of the envelope and adds the
            // DateToMustBeHigher error when the end is earlier than the start.
            if (envelope.PublishedTo.Date < envelope.PublishedFrom.Date)
            {
                errors.Add(Describer.DateToMustBeHigher());
            }
        }

    }
}
