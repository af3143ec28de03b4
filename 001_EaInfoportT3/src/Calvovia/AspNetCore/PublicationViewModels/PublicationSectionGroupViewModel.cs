using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Umožňuje vyhledávat všechny skupiny, nebo jeden konkrétní
    /// </summary>
    public class PublicationSectionGroupViewModel
    {
        // Pokud je uživatel v rámči sekce
        public SectionClaimFlag InPermission { get; set; }
        // Strankovani obsahuje všechny skupiny nad sekci včetně full informací nad uživateli v rámci práv.
        public PagedResult<ApplicationGroup> Groups { get; set; }
        // Jmeno a identifikátor sekce
        public PublicationSectionViewModel SectionViewModel { get; set; } = new();
        // Back link by se měl většinou náčíst z URL, pro případ vygenerování možnosti se na něj můžeme odkázat.
        public string ReturnBackLink { get; set; } = "";
    }
}
