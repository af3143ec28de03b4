/*
 * Pairs one application group with a single page of application roles.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageGroupRoleModel
    {
        public ApplicationGroup Group { get; set; }
        public PagedResult<ApplicationRole> Roles { get; set; }
    }
}
