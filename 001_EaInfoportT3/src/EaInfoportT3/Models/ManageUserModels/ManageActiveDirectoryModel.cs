/*
 * Pairs one Active Directory with a single page of its Active Directory groups.
 */
using Calvovia.AspNetCore.AD;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageActiveDirectoryModel
    {
        public ActiveDirectory ActiveDirectory { get; set; }
        public PagedResult<ActiveDirectoryGroup> ActiveDirectoryGroups { get; set; }
    }
}
