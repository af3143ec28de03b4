/*
 * Pairs one user with a single page of repositories, the paged form of a user's repository list.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageUserRepoOldModel
    {
        public ApplicationUser User { get; set; }
        public PagedResult<Calvovia.AspNetCore.Identity.Repository> Repos { get; set; }
    }
}
