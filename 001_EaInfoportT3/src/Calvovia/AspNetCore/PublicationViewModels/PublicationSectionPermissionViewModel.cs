using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Umožňuje buď se odkázat na všechny předefinováná práva, které se mají načíst nebo odkázat na jedno konkrétní.
    /// </summary>
    public class PublicationSectionPermissionViewModel
    {
        // Pokud je uživatel v rámci sekce
        public SectionClaimFlag InPermission { get; set; }
        // Strankovani obsahuje všechny permission nad sekci včetně full informací nad uživateli v rámci práv.
        public PagedResult<PublicationPermissionSummary> PermissionSummary { get; set; }
        // Jmeno a identifikátor sekce
        public PublicationSectionViewModel SectionViewModel { get; set; } = new ();
        // Back link by se měl většinou náčíst z URL, pro případ vygenerování možnosti se na něj můžeme odkázat.
        public string ReturnBackLink { get; set; } = "";
    }
}
