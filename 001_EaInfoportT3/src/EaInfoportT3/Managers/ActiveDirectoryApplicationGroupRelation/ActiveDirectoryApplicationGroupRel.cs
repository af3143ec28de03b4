/*
 * Builds a map from each Active Directory group to the application groups linked to it, from the
 * relation rows, AD groups and application groups exposed by the two injected stores. On every
 * access the protected properties cast a store to its queryable interface and throw
 * NotSupportedException when it does not implement that interface. Subclasses may override these
 * properties to supply other sources.
 */
using Calvovia.AspNetCore.AD;
using Calvovia.Extensions.ActiveDirectory.Core;
using Calvovia.Extensions.Identity.Core;
using Calvovia.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EaInfoportT3.Managers.ActiveDirectoryApplicationGroupRelation
{
    /// <summary>
    /// Provides the APIs for managing the relation between the ActiveDirectoryGroup and ApplicationGroup.
    /// </summary>
    public class ActiveDirectoryApplicationGroupRel : IActiveDirectoryApplicationGroupRel
    {

        protected readonly IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> GroupStore;
        protected readonly IActiveDirectoryStore ActiveDirectoryStore;



        public ActiveDirectoryApplicationGroupRel(IActiveDirectoryStore activeDirectoryStore, IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> groupStore)
        {
            ActiveDirectoryStore = activeDirectoryStore;
            GroupStore = groupStore;
        }


        protected virtual IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups
        {
            get
            {
                if (!(ActiveDirectoryStore is IQueryableActiveDirectoryStore store))
                {
                    throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);
                }

                return store.ActiveDirectoryGroups;
            }
        }


        protected virtual IQueryable<IdentityDirectoryGroup> ActiveDirectoryGroupsApplicationGroupsRel
        {
            get
            {
                if (!(ActiveDirectoryStore is IQueryableActiveDirectoryStore store))
                {
                    throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);
                }

                return store.ActiveDirectoryGroupsApplicationGroupsRel;
            }
        }



        protected virtual IQueryable<ApplicationGroup> Groups
        {
            get
            {
                if (!(GroupStore is IQueryableGroupStore<ApplicationGroup> store))
                {
                    throw new NotSupportedException(Calvovia.Extensions.Identity.Core.Resources.StoreNotIQueryableGroupStore);
                }

                return store.Groups;
            }
        }


        public IDictionary<ActiveDirectoryGroup, IList<ApplicationGroup>> GetActiveDirectoryGroupsWithRelationToApplicationGroupsAsync()
        {
            // ToList loads every relation row into memory, so both joins run in memory over the
            // enumerated group queryables rather than as one database query.
            var query = from rel in ActiveDirectoryGroupsApplicationGroupsRel.ToList()
                        join activeGroup in ActiveDirectoryGroups on rel.ActiveDirectoryGroupId equals activeGroup.Id
                        join appGroup in Groups on rel.ApplicationGroupId equals appGroup.Id
                        select new { ActiveGroup = activeGroup, AppGroup = appGroup };

            // Relation rows whose AD or application group is missing drop out of the join, and AD
            // groups with no relations get no entry, so no list is empty. Keys use
            // ActiveDirectoryGroup equality: relations (A,1), (A,2), (B,1) give A → [1,2] and B →
            // [1].
            var joinedList = query.GroupBy(pair => pair.ActiveGroup, pair => pair.AppGroup, (activeGroup, appGroups) => new { ActiveGroup = activeGroup, AppGroups = appGroups.ToList() })
                                  .ToDictionary(ag => ag.ActiveGroup, ag => (IList<ApplicationGroup>)ag.AppGroups);

            // The work is synchronous; the whole map is built before the method returns.
            return joinedList;
        }
    }
}
