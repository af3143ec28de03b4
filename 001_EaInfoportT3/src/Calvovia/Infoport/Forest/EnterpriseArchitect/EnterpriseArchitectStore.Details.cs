/*
 * Turns rows of EA's detail tables into tree leaves and handles a set of small reads and writes on
 * the repository. An element, attribute, operation or diagram key arrives either as its numeric id
 * or as its GUID. The matching *IdOfAsync helper resolves it to the id, and each
 * Load…PropListAsync method filters its table by that id and hands the rows to
 * PropertyLeavesRepoTreeLeaf, which puts every public property of a row into one leaf. Tag lists
 * then pass through TagLeaves, which adds the keys tag readers look for. Writes change tracked
 * rows and then call SaveChanges, which stores them under the request's user only while
 * AutoSaveChanges is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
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
            // An int key is used as the id without a query. Any other key is turned into a string
            // and matched against ObjectGUID. For example, a long 42 is not an int, so it becomes
            // "42" and is looked up as a GUID. FirstOrDefaultAsync over an int column gives 0 when
            // no element has that GUID, and callers then filter their tables by 0.
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Objects.Where(o => o.ObjectGUID == guid).Select(o => o.ObjectID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// The object id of a connector's source (start) element, 0 when there is no such connector.
        /// </summary>
        public virtual async Task<int> LoadConnectorStartObjectIdAsync(int connectorId, CancellationToken cancellationToken = default)
        {
            // The 0 comes from FirstOrDefaultAsync on the int Start_ObjectID column when no
            // connector has that id. No tracking, because nothing is written back.
            ThrowIfDisposed();
            return await Connectors.AsNoTracking().Where(c => c.ConnectorId == connectorId)
                .Select(c => c.Start_ObjectID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Resolves an attribute key the same way as ObjectIdOfAsync, matching against
        /// AttributeGUID. The result is 0 when no attribute has the GUID.
        /// </summary>
        private async Task<int> AttributeIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Attributes.Where(a => a.AttributeGUID == guid).Select(a => a.AttributeID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Resolves an operation key the same way, against OperationGUID. The result is 0 when
        /// nothing matches.
        /// </summary>
        private async Task<int> OperationIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Operations.Where(o => o.OperationGUID == guid).Select(o => o.OperationID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Resolves a diagram key the same way, against DiagramGUID. The result is 0 when nothing
        /// matches.
        /// </summary>
        private async Task<int> DiagramIdOfAsync<Key>(Key key, CancellationToken cancellationToken)
        {
            if (key is int id) return id;
            var guid = Convert.ToString(key);
            return await Diagrams.Where(d => d.DiagramGUID == guid).Select(d => d.DiagramID).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Tagged values as their readers take them: the tag's name (its Property), its Value
        /// (TagValue on attribute and operation tags) and a Type that the tag's notes may set.
        /// </summary>
        private static IList<RepoTreeLeaf> TagLeaves(IList<RepoTreeLeaf> leaves)
        {
            // Changes each leaf in place and returns the same list, so the caller's list and the
            // result are one object.
            foreach (var tag in leaves)
            {
                // Every tag row carries its name as Property and is copied to Name. Object and
                // connector tag rows already have a Value column. Attribute and operation tag rows
                // hold it as TagValue, which is copied to Value, so readers find it under Value in
                // all four cases.
                tag.Properties["Name"] = tag.Properties["Property"];
                if (tag.Properties.TryGetValue("TagValue", out var value)) tag.Properties["Value"] = value;
                // TryAdd keeps a Type the row already has and adds a null one otherwise, so every
                // tag leaf has the key.
                tag.Properties.TryAdd("Type", null);
            }
            return leaves;
        }

        /// <summary>
        /// The tree node type that shows an object of the given EA type.
        /// </summary>
        private static Type GetInfoportType(string objectType)
        {
            // Only the exact, case-sensitive string "Package" gives the package branch. Any other
            // type, null included, gives the element branch.
            return objectType == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement);
        }

        /// <summary>
        /// Read-only list, so it is loaded without change tracking.
        /// </summary>
        public virtual async Task<IList<TSecUser>> LoadSecUserListAsync(CancellationToken cancellationToken = default)
        {
            return await SecUsers.AsNoTracking().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Read-only list, loaded without change tracking like the user list.
        /// </summary>
        public virtual async Task<IList<TSecUserGroup>> LoadSecUserGroupListAsync(CancellationToken cancellationToken = default)
        {
            return await SecUserGroups.AsNoTracking().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// The attribute key resolves to an id that is matched against the constraint's Id column.
        /// </summary>
        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributeConstraintPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await AttributeIdOfAsync(key, cancellationToken);
            // Under the names the constraint tab reads; EA keeps no status or weight for them.
            var constraints = await AttributeConstraints.Where(c => c.Id == id).ToListAsync(cancellationToken);
            // The member names of this anonymous type become the leaf's keys. Constraint is given
            // twice, as Constraint and Name, and the type is given twice, as ConstraintType and
            // Type, so readers under either name find the value. Status and Weight are always
            // null.
            return Context.PropertyLeavesRepoTreeLeaf(constraints.Select(c => new { Object_ID = c.ObjectID, c.Constraint, ConstraintType = c.Type, Name = c.Constraint, c.Type, Status = (string)null, Weight = (double?)null, c.Notes }), parent);
        }

        /// <summary>
        /// Requirements, scenarios, tests, metrics and resources below follow one pattern. The
        /// element's rows are loaded whole and tracked, and each of the entity's public properties
        /// becomes a leaf key under its column property's name.
        /// </summary>
        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectRequirementPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            // The rows are listed before the leaves are built, so the query has ended when
            // PropertyLeavesRepoTreeLeaf reads them.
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
            // Metric rows keep the entity's own property names as leaf keys, with no renaming.
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectMetrics.Where(m => m.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectRiskPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            // Under the names the risk tab and its edit links read (ModelEntityRisk, the Risk bundle).
            var risks = await ObjectRisks.Where(r => r.ObjectID == id).ToListAsync(cancellationToken);
            // Risk is also copied into Name, RiskType is renamed Type, and Evalue is renamed
            // Weight. Only these six keys reach the leaf; any other column of the risk row is left
            // off.
            return Context.PropertyLeavesRepoTreeLeaf(risks.Select(r => new { Object_ID = r.ObjectID, r.Risk, Name = r.Risk, Type = r.RiskType, Weight = r.Evalue, r.Notes }), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectResourcePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            return Context.PropertyLeavesRepoTreeLeaf(await ObjectResources.Where(r => r.ObjectID == id).ToListAsync(cancellationToken), parent);
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadObjectTaggedValuesPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await ObjectIdOfAsync(key, cancellationToken);
            // Element tags come from the ObjectProperties table, filtered by ObjectID, and then
            // pass through TagLeaves.
            return TagLeaves(Context.PropertyLeavesRepoTreeLeaf(await ObjectProperties.Where(p => p.ObjectID == id).ToListAsync(cancellationToken), parent));
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributeTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await AttributeIdOfAsync(key, cancellationToken);
            // Attribute tags are matched on ElementID, which holds the attribute's id here, not an
            // element's object id.
            return TagLeaves(Context.PropertyLeavesRepoTreeLeaf(await AttributeTags.Where(t => t.ElementID == id).ToListAsync(cancellationToken), parent));
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadOperationTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var id = await OperationIdOfAsync(key, cancellationToken);
            // Operation tags are also matched on ElementID, which holds the operation's id.
            return TagLeaves(Context.PropertyLeavesRepoTreeLeaf(await OperationTags.Where(t => t.ElementID == id).ToListAsync(cancellationToken), parent));
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadConnectorTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // A connector key is only ever numeric, so no GUID lookup is done. Convert.ToInt32
            // turns a null key into 0 and throws FormatException for a non-numeric string.
            var id = Convert.ToInt32(key);
            return TagLeaves(Context.PropertyLeavesRepoTreeLeaf(await ConnectorTags.Where(t => t.ConnectorID == id).ToListAsync(cancellationToken), parent));
        }

        public async Task<(byte[] Content, string FileName)> DownloadDocument(string guid)
        {
            // SingleOrDefaultAsync throws if two documents share the id. When none matches, both
            // parts of the tuple are null.
            var document = await Documents.AsNoTracking().SingleOrDefaultAsync(d => d.DocId == guid);
            return (document?.BinContent, document?.DocName);
        }

        public async Task<IList<string>> LoadStatusTypeListAsync(CancellationToken cancellationToken = default)
        {
            // Only the Status strings are projected, so no entities become tracked.
            return await StatusTypes.Select(s => s.Status).ToListAsync(cancellationToken);
        }

        public async Task<IList<TPropertyTypes>> LoadAllPropertyTypesListAsync(CancellationToken cancellationToken = default)
        {
            return await PropertyTypes.AsNoTracking().ToListAsync(cancellationToken);
        }

        public async Task<string> GetElementStatusAsync(string guid)
        {
            // Null when no element has the GUID. SingleOrDefaultAsync throws if more than one
            // does.
            return await Objects.Where(o => o.ObjectGUID == guid).Select(o => o.Status).SingleOrDefaultAsync();
        }

        public async Task<string> UpdateElementStatusAsync(string guid, string status, ControllerContext controllerContext)
        {
            // SingleAsync throws InvalidOperationException when no element has the GUID, so
            // nothing is changed in that case.
            var element = await Objects.SingleAsync(o => o.ObjectGUID == guid);
            element.Status = status;
            // The ?. chain gives a null user when controllerContext is null. With AutoSaveChanges
            // off, the new status stays only on the tracked entity. The GUID returned is the one
            // passed in.
            await SaveChanges(controllerContext?.HttpContext.User, default);
            return guid;
        }

        /// <summary>
        /// Shows or hides the connector's link on the diagram (the link is known by its own id; the
        /// diagram's connector list sends no connector id).
        /// </summary>
        public async Task<bool> UpdateConnectorHiddenStatusAsync(string diagramGuid, int diagLinkId, int connectorId, bool hidden, ControllerContext controllerContext)
        {
            // An unknown diagram GUID resolves to 0, which then matches no link.
            var diagramId = await DiagramIdOfAsync(diagramGuid, default);
            // A link id from another diagram does not match here, and the method returns false
            // without saving.
            var link = await DiagramLinks.SingleOrDefaultAsync(l => l.InstanceId == diagLinkId && l.DiagramId == diagramId);
            if (link == null) return false;
            // The Hidden column stores the flag as 1 or 0.
            link.Hidden = hidden ? 1 : 0;
            await SaveChanges(controllerContext.HttpContext.User, default);
            return true;
        }

        /// <summary>
        /// The diagrams that show the given diagram as a frame (an object of type UMLDiagram whose
        /// PDATA1 holds the diagram's id).
        /// </summary>
        public IEnumerable<string> GetDiagramFrameGuidsWhereIsMyDiagramGuid(string diagramGuid)
        {
            // The id is made a string because Pdata1 holds text. For example, diagram id 17
            // becomes "17", which selects the UMLDiagram objects whose Pdata1 is "17". An unknown
            // GUID gives "0".
            var diagramId = Convert.ToString(Diagrams.Where(d => d.DiagramGUID == diagramGuid).Select(d => d.DiagramID).FirstOrDefault());
            // Each frame object is joined to its placements and then to the diagrams that hold
            // them. Distinct keeps one GUID for a diagram that places the frame more than once.
            // ToList runs the query synchronously.
            return (from frame in Objects.Where(o => o.Type == "UMLDiagram" && o.Pdata1 == diagramId)
                    join placed in DiagramObjects on frame.ObjectID equals placed.ObjectID
                    join diagram in Diagrams on placed.DiagramID equals diagram.DiagramID
                    select diagram.DiagramGUID).Distinct().ToList();
        }

        /// <summary>
        /// Stores the exported package file as a baseline document of the package.
        /// </summary>
        public async Task<bool> CreateBaselineAsync(string filePath, string name, string guid, string version, ControllerContext controllerContext)
        {
            // The whole file is read into memory before the row is added, so a failed read adds
            // nothing. The id is a new upper-case GUID in braces, the same form EntArchRow.NewGuid
            // builds. DocDate is local time.
            Documents.Add(new TDocument
            {
                DocId = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}",
                DocName = name,
                ElementId = guid,
                ElementType = "Package",
                DocType = "Baseline",
                Version = version,
                BinContent = await System.IO.File.ReadAllBytesAsync(filePath),
                DocDate = DateTime.Now
            });
            // True once the save call returns; failures surface only as exceptions.
            await SaveChanges(controllerContext.HttpContext.User, default);
            return true;
        }

        /// <summary>
        /// The diagram set as the model's default (usys_system DefaultDiagram holds its GUID).
        /// </summary>
        public async Task<RepoTreeBranchDiagram> GetDefaultDiagram()
        {
            // When the DefaultDiagram property is missing or empty, null is returned without
            // loading a diagram.
            var guid = await UsysSystem.Where(p => p.Property == "DefaultDiagram").Select(p => p.Value).FirstOrDefaultAsync();
            return string.IsNullOrEmpty(guid) ? null : await LoadDiagramItemAsync(guid);
        }

        /// <summary>
        /// Puts the name of the package, element or diagram each key opens into the key.
        /// </summary>
        public void SearchAllKeyTables(IList<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> keys)
        {
            // Each key costs up to three queries. Because ?? short-circuits, the diagram and
            // package tables are read only when no earlier name is found. A GUID matching none
            // leaves ArtefactName null.
            foreach (var key in keys)
            {
                key.ArtefactName = Objects.Where(o => o.ObjectGUID == key.Guid).Select(o => o.Name).FirstOrDefault()
                           ?? Diagrams.Where(d => d.DiagramGUID == key.Guid).Select(d => d.Name).FirstOrDefault()
                           ?? Packages.Where(p => p.PackageGUID == key.Guid).Select(p => p.Name).FirstOrDefault();
            }
        }

        /// <summary>
        /// The connectors that start or end at the element, each with the names and GUIDs of its
        /// client (start) and supplier (end).
        /// </summary>
        private async Task<IList<RepoTreeLeaf>> LoadConnectorLeavesAsync(int objectId, RepoTreeBranch parent, CancellationToken cancellationToken)
        {
            // The inner joins leave out a connector whose start or end object row is missing.
            // Because the filter is an OR, a connector from the element to itself appears once,
            // with the element as both client and supplier.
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
            // Each row dictionary is mapped through CreateOthersLeaf<int>(parent), and the result
            // is made into a list.
            return rows.Select(CreateOthersLeaf<int>(parent)).ToList();
        }
    }

    /// <summary>
    /// Lets detail code build leaves from any row type through its context. The context is only the
    /// receiver; the leaves come from the rows alone.
    /// </summary>
    public static class DetailDbContextLeafExtension
    {
        /// <summary>
        /// One leaf per row, holding each public property of the row under its name.
        /// </summary>
        public static IList<RepoTreeLeaf> PropertyLeavesRepoTreeLeaf<T>(this IDetailDbContext context, IEnumerable<T> rows, RepoTreeBranch parent)
        {
            // The properties are read from the static type T, so for an anonymous projection the
            // keys are its member names. For example, the risk projection yields exactly
            // Object_ID, Risk, Name, Type, Weight and Notes. An empty rows sequence gives an empty
            // list.
            var properties = typeof(T).GetProperties();
            return rows.Select(row => (RepoTreeLeaf)new RepoTreeLeafOthers(parent,
                properties.ToDictionary(p => p.Name, p => p.GetValue(row)))).ToList();
        }
    }
}
