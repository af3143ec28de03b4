/*
 * View model for group management. It holds the selected application group and paged lists of
 * groups, users and roles, along with table state and a back-button value.
 */
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    public class ManageGroupMV
    {
        public ApplicationGroup ApplicationGroup { get; set; }
        public PagedResult<ApplicationGroup> DataApplicationGroups { get; set; }
        public PagedResult<ApplicationUser> DataApplicationUsers { get; set; }
        public PagedResult<ApplicationRole> DataApplicationRoles { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();
        public CshtmlMessages Message { get; set; }
        /// <summary>
        /// A second message slot next to Message, so both can be set at once.
        /// </summary>
        public CshtmlMessages InfoMessage { get; set; }
        public int BackButton { get; set; }
    }
}
