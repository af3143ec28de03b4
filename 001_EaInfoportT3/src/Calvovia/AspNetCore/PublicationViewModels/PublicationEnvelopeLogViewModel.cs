using System.Collections.Generic;
using Calvovia.Models.Publication;
using System.ComponentModel.DataAnnotations;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Naplněná obálka publikace se všemi detaily.
    /// </summary>
    public class PublicationEnvelopeLogViewModel
    {
        /// <summary>
        /// Envelope the listed logs belong to; it starts as an empty instance rather than null.
        /// </summary>
        public PublicationEnvelopeViewModel EnvelopeViewModel { get; set; } = new PublicationEnvelopeViewModel();
        // V pripade, ze chce kdo logy vratit rekurzivne
        public bool? IsResursive { get; set; } = false;
        // Jake se to tyka
        public PublicationSectionViewModel SectionViewModel { get; set; } = new PublicationSectionViewModel();
        // Nutný je přejmenovat aliasy objektů.
        public Dictionary<int, PublicationSectionViewModel> SectionInChangeLog { get; set; } = new Dictionary<int, PublicationSectionViewModel>();
        /// <summary>
        /// Lookup from an identifier to the envelope it names, for showing change-log entries under
        /// an alias, like SectionInChangeLog.
        /// </summary>
        public Dictionary<int, PublicationEnvelopeViewModel> EnvelopeInChangeLog { get; set; } = new Dictionary<int, PublicationEnvelopeViewModel>();
        /// <summary>
        /// Has no initializer, so it stays null until the logs are loaded.
        /// </summary>
        public PagedResult<PublicationChangeLog> Logs { get; set; }
    }
}
