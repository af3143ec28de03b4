/*
 * Pairs one application role with a single page of application groups.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageRoleGroupModel
    {
        public ApplicationRole Role { get; set; }
        public PagedResult<ApplicationGroup> Groups { get; set; }
    }
}
