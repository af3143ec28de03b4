using Calvovia.AspNetCore.AD;
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Model
{
    public class ManageADMV
    {
        public ActiveDirectory ActiveDirectory { get; set; }
        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }
        public ApplicationGroup ApplicationGroup { get; set; }
        /// <summary>
        /// Despite its name, this pages ActiveDirectory entries.
        /// </summary>
        public PagedResult<ActiveDirectory> DataActiveRepositories { get; set; }
        public PagedResult<ActiveDirectoryGroup> DataActiveDirectoryGroups { get; set; }
        public PagedResult<ApplicationGroup> DataApplicationGroups { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();
        public CshtmlMessages Message { get; set; }
        public int BackButton { get; set; }
    }

    public static class ActiveDirectoryMVHelper
    {
        public static string PathPrefix { get; } = "LDAP://";
    }
}
