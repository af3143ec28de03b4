/*
 * View model for role management. It holds the selected role, the current repository, paged roles,
 * groups and users, table state and a message.
 */
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    public class ManageRoleMV
    {
        public ApplicationRole ApplicationRole { get; set; }
        public Repository ActualRepository { get; set; }
        public PagedResult<ApplicationRole> DataApplicationRoles { get; set; }
        public PagedResult<ApplicationGroup> DataApplicationGroups { get; set; }
        public PagedResult<ApplicationUser> DataApplicationUsers { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();
        public CshtmlMessages Message { get; set; }
    }
}
