/*
 * Pairs one Active Directory group with a single page of the application groups listed for it.
 */
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageActiveDirectoryGroupsModel
    {
        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }
        public PagedResult<ApplicationGroup> ActiveDirectoryGroupGroups { get; set; }
    }
}
