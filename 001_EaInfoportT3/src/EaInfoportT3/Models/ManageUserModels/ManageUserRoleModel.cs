/*
 * Pairs one user with a page of roles and an unpaged list of UserGroupRole entries built over
 * users and groups.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;
using System.Collections.Generic;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageUserRoleModel
    {
        public ApplicationUser User { get; set; }
        public PagedResult<ApplicationRole> Roles { get; set; }
        public IList<UserGroupRole<ApplicationUser, ApplicationGroup>> Groups { get; set; }
    }
}
