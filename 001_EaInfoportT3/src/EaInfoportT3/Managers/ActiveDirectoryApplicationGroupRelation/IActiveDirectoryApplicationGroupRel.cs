using System.Collections.Generic;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Managers.ActiveDirectoryApplicationGroupRelation
{
    /// <summary>
    /// Manager for relation between IDM groups and Portal groups
    /// </summary>
    public interface IActiveDirectoryApplicationGroupRel
    {
        /// <summary>
        /// Get and look through Active Directory groups, which has connection to the Portal groups
        /// </summary>
        /// <returns>IDictionary of Active Directory groups and list of Portal groups</returns>
        public IDictionary<ActiveDirectoryGroup, IList<ApplicationGroup>>
            GetActiveDirectoryGroupsWithRelationToApplicationGroupsAsync();
    }
}
