/*
 * Each test builds envelopes with the Envelope helper and compares the error codes of the
 * IdentityResult as an ordered array. So these tests also pin down the order in which the
 * validator reports its errors, not only which errors it reports.
 */
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using Xunit;

namespace EaInfoportT3.Tests.Publication
{
    /// <summary>
    /// The status rules: approve and deny only from status 1 (in approval), historize and
    /// revalidate only from 2 (approved), a decision reason always, and the start date rules.
    /// </summary>
    public class EnvelopeStatusValidatorTests
    {
        private readonly EnvelopeStatusValidator _validator = new();

        /// <summary>
        /// fromDays and toDays are offsets from today; a null toDays gives DateTime.MaxValue, an
        /// open end. The reason defaults to 'ok', so only a test that passes a reason runs into the
        /// reason rule.
        /// </summary>
        private static Envelope Envelope(int status, string reason = "ok", int fromDays = 0, int? toDays = null) =>
            new() { StatusID = status, DecissionReason = reason, PublishedFrom = DateTime.Today.AddDays(fromDays), PublishedTo = toDays == null ? DateTime.MaxValue : DateTime.Today.AddDays(toDays.Value) };

        private static string[] Codes(Microsoft.AspNetCore.Identity.IdentityResult result) => result.Errors.Select(e => e.Code).ToArray();

        [Fact]
        public void ApproveNeedsInApprovalReasonAndNoPastStart()
        {
            Assert.True(_validator.ValidateEnvelopeForApprove(Envelope(1)).Succeeded);

            // Status 2, an empty reason and a start yesterday break all three approve rules,
            // reported as reason, then date, then state.
            var result = _validator.ValidateEnvelopeForApprove(Envelope(2, "", -1));
            Assert.Equal(new[] { "ValueCannotBeNullOrEmpty", "DateSinceCannotBeLowerThanTodayDate", "WrongState" }, Codes(result));
            Assert.Equal("The current version environment is not valid.", result.Errors.Last().Description);
        }

        [Fact]
        public void DenyAcceptsPastStartButNotAnotherState()
        {
            // Deny accepts a start five days back, which approve would refuse.
            Assert.True(_validator.ValidateEnvelopeForDenied(Envelope(1, "no", -5)).Succeeded);
            Assert.Equal(new[] { "WrongState" }, Codes(_validator.ValidateEnvelopeForDenied(Envelope(4))));
        }

        [Fact]
        public void HistorizeOnlyFromApproved()
        {
            Assert.True(_validator.ValidateEnvelopeForHistorized(Envelope(2)).Succeeded);
            // A null reason is reported as well as the wrong state, reason first.
            Assert.Equal(new[] { "ValueCannotBeNullOrEmpty", "WrongState" }, Codes(_validator.ValidateEnvelopeForHistorized(Envelope(1, null))));
        }

        [Fact]
        public void RevalidationGuardsTheStartDate()
        {
            // The first envelope is checked against the second: against a start 2 days ahead,
            // moving it to 3 or to 1 days ahead passes.
            Assert.True(_validator.ValidateEnvelopeForRevalidation(Envelope(2, fromDays: 3), Envelope(2, fromDays: 2)).Succeeded);
            Assert.True(_validator.ValidateEnvelopeForRevalidation(Envelope(2, fromDays: 1), Envelope(2, fromDays: 2)).Succeeded);
            // An end at day 2 before a start at day 3 gives only DateToMustBeHigher.
            Assert.Equal(new[] { "DateToMustBeHigher" }, Codes(_validator.ValidateEnvelopeForRevalidation(Envelope(2, fromDays: 3, toDays: 2), Envelope(2, fromDays: 3))));
            // Against a start of today, neither a start 3 days ahead nor one a day back is
            // accepted.
            Assert.Equal(new[] { "DateSinceCannotBeChange" }, Codes(_validator.ValidateEnvelopeForRevalidation(Envelope(2, fromDays: 3), Envelope(2))));
            Assert.Equal(new[] { "DateSinceCannotBeChange" }, Codes(_validator.ValidateEnvelopeForRevalidation(Envelope(2, fromDays: -1), Envelope(2))));
        }
    }
}
