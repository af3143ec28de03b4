using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// The detail tabs of an element, attribute or operation: each row of the tab's table becomes
    /// one leaf whose properties are the row's columns.
    /// </summary>
    public partial class EnterpriseArchitectStore
    {
        /// <summary>
        /// The object id of an element key, given as its id or its GUID.
        /// </summary>
        private async Task<int> ObjectIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Objects.Where(o => o.ObjectGUID == guid).Select(o => o.ObjectID).FirstOrDefaultAsync(cancellationToken);
        }

        private async Task<int> AttributeIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Attributes.Where(a => a.AttributeGUID == guid).Select(a => a.AttributeID).FirstOrDefaultAsync(cancellationToken);
        }

        private async Task<int> OperationIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Operations.Where(o => o.OperationGUID == guid).Select(o => o.OperationID).FirstOrDefaultAsync(cancellationToken);
        }

        private async Task<int> DiagramIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Diagrams.Where(d => d.DiagramGUID == guid).Select(d => d.DiagramID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// The tree node type that shows an object of the given EA type.
        /// </summary>
        private static Type GetInfoportType(string objectType)
        {
            return objectType == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement);
        }

        public virtual async Task<IList<TSecUser>> LoadSecUserListAsync(CancellationToken cancellationToken = default)
        {
            return await SecUsers.AsNoTracking().ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<TSecUserGroup>> LoadSecUserGroupListAsync(CancellationToken cancellationToken = default)
        {
            return await SecUserGroups.AsNoTracking().ToListAsync(cancellationToken);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributeConstraintPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await AttributeIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await AttributeConstraints.Where(c => c.Id == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectRequirementPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectRequires.Where(r => r.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectScenarioPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectScenarios.Where(s => s.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectTestPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectTests.Where(t => t.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectMetricPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectMetrics.Where(m => m.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectRiskPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectRisks.Where(r => r.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectResourcePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectResources.Where(r => r.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectTaggedValuesPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectProperties.Where(p => p.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributeTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await AttributeIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await AttributeTags.Where(t => t.ElementID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadOperationTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await OperationIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await OperationTags.Where(t => t.ElementID == id).ToListAsync(cancellationToken), parent);
        }

        /// <summary>
        /// The connectors that start or end at the element, each with the names and GUIDs of its
        /// client (start) and supplier (end).
        /// </summary>
        private async Task<IList<RepoTreeLeaf>> LoadConnectorLeavesAsync(int objectId, RepoTreeBranch parent, CancellationToken cancellationToken)
        {
            var rows = await (from c in Connectors
                              join client in Objects on c.Start_ObjectID equals client.ObjectID
                              join supplier in Objects on c.End_ObjectID equals supplier.ObjectID
                              where c.Start_ObjectID == objectId || c.End_ObjectID == objectId
                              select new Dictionary<string, dynamic>
                              {
                                  { "ID", c.ConnectorId },
                                  { "Name", c.Name },
                                  { "Notes", c.Notes },
                                  { "Type", c.Connector_Type },
                                  { "Stereotype", c.Stereotype },
                                  { "SupplierID", supplier.ObjectID },
                                  { "ClientID", client.ObjectID },
                                  { "SupplierGuid", supplier.ObjectGUID },
                                  { "ClientGuid", client.ObjectGUID },
                                  { "SupplierName", supplier.Name },
                                  { "ClientName", client.Name }
                              }).ToListAsync(cancellationToken);
            return rows.Select(CreateOthersLeaf<int>(parent)).ToList();
        }
    }

    public static class DetailDbContextLeafExtension
    {
        /// <summary>
        /// One leaf per row, holding each public property of the row under its name.
        /// </summary>
        public static IList<RepoTreeLeaf> PropertyLeavesRepoTreeLeaf<T>(this IDetailDbContext context, IEnumerable<T> rows, RepoTreeBranch parent)
        {
            var properties = typeof(T).GetProperties();
            return rows.Select(row => (RepoTreeLeaf)new RepoTreeLeafOthers(parent,
                properties.ToDictionary(p => p.Name, p => p.GetValue(row)))).ToList();
        }
    }
}
