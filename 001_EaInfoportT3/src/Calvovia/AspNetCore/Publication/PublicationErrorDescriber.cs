/*
 * Creates the IdentityError values that the publication stores and manager put into failed
 * results. Each method builds a new error whose Code is the method's own name and whose
 * Description comes from the identity or publication resource strings. This lets callers match on
 * Code while the text follows the resources.
 */
using Calvovia.Extensions.Publication.Core;
using Microsoft.AspNetCore.Identity;
using IdentityResources = Calvovia.Extensions.Identity.Core.Resources;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Builds the error results of the publication stores and validators; virtual so the code and
    /// text can be replaced by a subclass.
    /// </summary>
    public class PublicationErrorDescriber
    {
        /// <summary>
        /// Its text comes from the identity resources; EnvelopeStore returns this error when a save
        /// hits a concurrency conflict.
        /// </summary>
        public virtual IdentityError ConcurrencyFailure() => new IdentityError { Code = nameof(ConcurrencyFailure), Description = IdentityResources.ConcurrencyFailure };
        /// <summary>
        /// The code names a null or empty value, while the text is the decision reason resource.
        /// </summary>
        public virtual IdentityError ValueCannotBeNullOrEmpty() => new IdentityError { Code = nameof(ValueCannotBeNullOrEmpty), Description = PublicationResources.IsNullOrWhiteSpaceDecisionReason };
        public virtual IdentityError IsNullOrWhiteSpaceName() => new IdentityError { Code = nameof(IsNullOrWhiteSpaceName), Description = PublicationResources.IsNullOrWhiteSpaceName };
        public virtual IdentityError IsNullOrWhiteSpaceVersion() => new IdentityError { Code = nameof(IsNullOrWhiteSpaceVersion), Description = PublicationResources.IsNullOrWhiteSpaceVersion };
        public virtual IdentityError DateSinceCannotBeLowerThanTodayDate() => new IdentityError { Code = nameof(DateSinceCannotBeLowerThanTodayDate), Description = PublicationResources.DateSinceCannotBeLowerThanTodayDate };
        public virtual IdentityError DateSinceCannotBeChange() => new IdentityError { Code = nameof(DateSinceCannotBeChange), Description = PublicationResources.DateSinceCannotBeChange };
        public virtual IdentityError DateToMustBeHigher() => new IdentityError { Code = nameof(DateToMustBeHigher), Description = PublicationResources.DateToMustBeHigher };
        public virtual IdentityError WrongState() => new IdentityError { Code = nameof(WrongState), Description = PublicationResources.WrongState };
        public virtual IdentityError VersionExist() => new IdentityError { Code = nameof(VersionExist), Description = PublicationResources.VersionExist };
    }
}
