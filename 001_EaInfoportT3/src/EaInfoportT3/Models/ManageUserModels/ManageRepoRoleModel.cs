/*
 * Pairs one repository from Calvovia.AspNetCore.Identity with a single page of application roles.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageRepoRoleModel
    {
        public Calvovia.AspNetCore.Identity.Repository Repo { get; set; }
        public PagedResult<ApplicationRole> Roles { get; set; }
    }
}
