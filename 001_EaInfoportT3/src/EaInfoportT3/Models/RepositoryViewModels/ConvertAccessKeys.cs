using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Infoport;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// Access keys checked for a user: those whose artefact the user may edit can be converted to
    /// that user, the others cannot.
    /// </summary>
    public class ConvertAccessKeys
    {
        public ApplicationUser ApplicationUser { get; set; }
        public List<DetailAuthorizeKey> ConvertableAccessKeys { get; set; }
        public List<DetailAuthorizeKey> NonConvertableAccessKeys { get; set; }
        public bool IsDeleted { get; set; }
    }
}
