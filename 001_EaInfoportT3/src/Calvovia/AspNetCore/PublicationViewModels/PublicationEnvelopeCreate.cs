using Calvovia.Models.Publication;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Naplněná obálka publikace
    /// </summary>
    public class PublicationEnvelopeCreate
    {
        /// <summary>
        /// Defaults to an empty string, not null; the lowercase name stays as it is because binding
        /// and views may refer to it by that name.
        /// </summary>
        public string guid { get; set; } = "";
        // Oblast dané obálky, momentálně nutné kvůli ukazateli umožňující možnost vykreslovat objekty v daném místě.
        public Models.Publication.Envelope Envelope { get; set; } = new Models.Publication.Envelope();
        /// <summary>
        /// Section the new envelope is being created under.
        /// </summary>
        public PublicationSectionViewModel SectionViewModel { get; set; } = new PublicationSectionViewModel();
    }
}
