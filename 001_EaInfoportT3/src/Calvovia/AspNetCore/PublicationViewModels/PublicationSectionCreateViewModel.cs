namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Naplněná obálka publikace
    /// </summary>
    public class PublicationSectionCreateViewModel
    {
        // Jmeno a identifikátor sekce
        public PublicationSectionViewModel Section { get; set; } = new PublicationSectionViewModel();
        /// <summary>
        /// Parent section starts as an empty instance rather than null, so a view can read its
        /// members even when no parent was chosen.
        /// </summary>
        public PublicationSectionViewModel ParentSection { get; set; } = new PublicationSectionViewModel();
    }
}
