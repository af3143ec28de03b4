using System.Collections.Generic;
using Calvovia.AspNetCore.Publication;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Naplněná obálka publikace
    /// </summary>
    public class PublicationEnvelopeViewModel
    {
        // Oblast dané obálky, momentálně nutné kvůli ukazateli umožňující možnost vykreslovat objekty v daném místě.
        public Models.Publication.Envelope Envelope { get; set; } = new Models.Publication.Envelope();
        // Detail je nutný pro zobrazení SVG včetně elementů a detailu
        public PublicationEnvelopeDetailViewModel EnvelopeDetail { get; set; } = new PublicationEnvelopeDetailViewModel();
        // Repozitorní objekt, kvůli tomu, aby uživatel mohl poznat co je to za obálku.
        public ObjectViewModels.ObjectDetailViewModels RepositoryObject { get; set; } = new ();

        /// <summary>
        /// Permission the current user has on this envelope, held as a flag value.
        /// </summary>
        public PublicationEnvelopePermissionFlag Permission { get; set; }
        // Navigace v rámci
        public List<PublicationSectionViewModel> EnvelopePath { get; set; } = new List<PublicationSectionViewModel>();
    }
}
