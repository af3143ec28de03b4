/*
 * Pairs one application group with a single page of application users.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageGroupUserModel
    {
        public ApplicationGroup Group { get; set; }
        public PagedResult<ApplicationUser> Users { get; set; }
    }
}
