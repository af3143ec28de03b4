/*
 * Pairs one repository from Calvovia.AspNetCore.Identity with a single page of application users.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageRepoUserModel
    {
        public Calvovia.AspNetCore.Identity.Repository Repo { get; set; }
        public PagedResult<ApplicationUser> Users { get; set; }
    }
}
