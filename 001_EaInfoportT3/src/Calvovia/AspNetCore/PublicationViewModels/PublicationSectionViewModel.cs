using System.Collections.Generic;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// A section with the signed-in user's rights on it, its visible children, its envelopes by
    /// status and the breadcrumb path; SectionPath starts as an empty list because the controllers
    /// add to it without creating it.
    /// </summary>
    public class PublicationSectionViewModel
    {
        public bool Order { get; set; }
        public Section Section { get; set; } = new Section();
        public PublicationSectionPermissionFlag Permission { get; set; }
        public List<PublicationSectionViewModel> Sections { get; set; } = new List<PublicationSectionViewModel>();
        public Dictionary<EnvelopeStatusType, List<PublicationEnvelopeViewModel>> Envelopes { get; set; } = new Dictionary<EnvelopeStatusType, List<PublicationEnvelopeViewModel>>();
        public List<PublicationSectionViewModel> SectionPath { get; set; } = new List<PublicationSectionViewModel>();
    }
}
