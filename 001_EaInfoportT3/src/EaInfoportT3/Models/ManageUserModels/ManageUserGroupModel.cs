/*
 * Pairs one application user with a single page of application groups.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageUserGroupModel
    {
        public ApplicationUser User { get; set; }
        public PagedResult<ApplicationGroup> Groups { get; set; }
    }
}
