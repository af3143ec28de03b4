using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.ModelViewModels
{
    /// <summary>
    /// The access keys of a repository (of its users, or of its deleted users) for the key list.
    /// </summary>
    public class RepositoryAuthorizeKeyViewModel
    {
        public PagedResult<DetailAuthorizeKey> DetailAuthorizeKeyList { get; set; }
        public ApplicationUser ApplicationUser { get; set; }
        public bool IsDeleted { get; set; }
    }
}
