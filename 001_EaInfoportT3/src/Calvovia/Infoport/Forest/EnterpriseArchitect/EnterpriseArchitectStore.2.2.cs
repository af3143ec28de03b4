/*
 * Loads and edits diagrams, operations, operation parameters and packages of an Enterprise
 * Architect repository held in Entity Framework Core sets, each reached through a private property
 * on the shared context. Rows are looked up by GUID text or by integer ID taken from generic keys
 * through ToString and int.Parse. They are turned into tree branch or leaf models, or into
 * string-keyed property dictionaries for edit forms. Save, move and reorder methods change tracked
 * entities in memory and write them only when SaveChanges is called with the HTTP context user.
 * RepositoryId, set once in the constructor, is the fallback owner for operation lists and the
 * root package for package lists.
 */
using Calvovia.EA.Models.ProjectStore;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect.Helper;
using EaInfoportT3.Configuration;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using EaInfoportT3.Models;
using EaInfoportT3.Models.EaNotifications;
using EaInfoportT3.Models.History;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.User;
using EaInfoportT3.Repository;
using Interop.EA;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        #region Diagrams
        /// <summary>
        /// Moves a diagram under a new parent object in the package given by pckKey; its old owner
        /// stays where it is. Throws when no diagram or more than one diagram has the GUID.
        /// </summary>
        public virtual async Task MoveElementAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // The key is compared as its ToString() text with no normalising, so it must match the
            // stored GUID exactly, braces and letter case included.
            TDiagram RepoItem = await Diagrams.Where(D => D.DiagramGUID == key.ToString()).SingleAsync();
            // int.Parse throws FormatException when the parent key's text is not an integer, such
            // as a GUID. Both IDs are set only on the tracked entity until SaveChanges below.
            RepoItem.ParentID = int.Parse(parKey.ToString());
            RepoItem.PackageID = int.Parse(pckKey.ToString());
            // Writes the tracked changes; the HTTP context user is passed on to SaveChanges.
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
        #endregion

        #region Operation
        /// <summary>
        /// Lists one object's operations as tree branches ordered by Pos. With parKey set, it
        /// returns the operations of the object whose ObjectID is parKey as an int, and takes their
        /// parent GUID from that object row, which must have ObjectType "Object". With parKey null,
        /// both the operations and the parent GUID come through RepositoryId, the GUID from the
        /// diagram whose DiagramID equals it.
        /// </summary>
        public virtual async Task<IList<RepoTreeBranchOperation>> LoadOperationListAsync<ParKey>(ParKey parKey, Calvovia.EA.Models.RepositoryNode.RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // Cancellation and disposal are checked before any query runs.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace(LoggingEvents.MethodCall, "        {method}", nameof(LoadOperationListAsync));

            // SingleAsync throws when no row or several rows match, so a parKey naming a row whose
            // ObjectType is not "Object" fails here before any operation is read. new Guid parses
            // the stored text and throws FormatException for text that is not a GUID.
            Guid ParentID = parKey != null ?
                await Objects.Where(O => O.ObjectID == int.Parse(parKey.ToString()) && O.ObjectType == "Object")
                    .Select(O => new Guid(O.ObjectGUID)).SingleAsync() :
                await Diagrams.Where(D => D.DiagramID == RepositoryId)
                    .Select(D => new Guid(D.DiagramGUID)).SingleAsync();

            // This filter is replaced, not combined, when a parent key is given. The query is only
            // built here and runs at ToListAsync.
            IQueryable<TOperation> RepoItems = Operations.Where(o => o.ObjectID == RepositoryId);
            if (parKey != null)
            {
                RepoItems = Operations.Where(o => o.ObjectID == int.Parse(parKey.ToString()));
            }

            // ParentID.ToString() uses the default "D" format: lowercase hex in hyphenated groups,
            // with no braces.
            IQueryable<RepoTreeBranchOperation> TreeItems = RepoItems.OrderBy(o => o.Pos).Select(o => new RepoTreeBranchOperation(parent,
                    o.OperationGUID, ParentID.ToString(), o.OperationID, o.ObjectID, o.ReturnType, o.Name,
                    o.Scope, o.OperationStereotype, o.Stereotype, o.BehaviorExpr, o.Stereotypeex, o.Concurrency, o.IsConst, o.IsStatic,
                    o.IsPure, o.IsSynchronized, o.IsQuery, o.IsAbstract, o.IsNative, o.InheritanceState, o.VirtualInheritance,
                    o.InheritedFrom, o.DefaultArgs, o.Abstract, o.CallSignatureScope));

            return await TreeItems.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Writes Pos 1, 2, 3 and so on in list order, so ["B","A"] gives B Pos 1 and A Pos 2.
        /// Operations not in the list keep their old Pos. Each GUID is fetched by a separate
        /// synchronous Single query, which throws when the GUID matches no row or several;
        /// positions set before a throw are not saved, because SaveChanges runs only after the
        /// loop.
        /// </summary>
        public virtual async Task ReorderOperationListAsync(List<string> ordered, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int Position = 1;
            foreach (string item in ordered)
            {
                TOperation Element = Operations.Single(X => X.OperationGUID == item);
                Element.Pos = Position++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <summary>
        /// Builds one operation branch from the row with this GUID. The parent-ID argument is
        /// RepositoryId as text when no parent branch is given, and otherwise a newly generated
        /// GUID string, so it differs on every call that has a parent.
        /// </summary>
        public virtual async Task<RepoTreeBranchOperation> LoadOperationItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace(LoggingEvents.MethodCall, "        {method}", nameof(LoadOperationItemAsync));

            TOperation RepoItem = await Operations.Where(o => o.OperationGUID == key.ToString()).SingleAsync();

            return new RepoTreeBranchOperation(parent,
                RepoItem.OperationGUID, parent == null ? RepositoryId.ToString() : Guid.NewGuid().ToString(),
                RepoItem.OperationID, RepoItem.ObjectID, RepoItem.ReturnType, RepoItem.Name,
                RepoItem.Scope, RepoItem.OperationStereotype, RepoItem.Stereotype, RepoItem.BehaviorExpr,
                RepoItem.Stereotypeex, RepoItem.Concurrency, RepoItem.IsConst, RepoItem.IsStatic,
                RepoItem.IsPure, RepoItem.IsSynchronized, RepoItem.IsQuery, RepoItem.IsAbstract,
                RepoItem.IsNative, RepoItem.InheritanceState, RepoItem.VirtualInheritance,
                RepoItem.InheritedFrom, RepoItem.DefaultArgs, RepoItem.Abstract, RepoItem.CallSignatureScope);
        }

        /// <summary>
        /// Returns the parameters of the operation with this GUID as leaves ordered by ParameterID.
        /// SingleAsync throws when the GUID matches no operation or several.
        /// </summary>
        public virtual async Task<IList<RepoTreeLeaf>> LoadOperationPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace(LoggingEvents.MethodCall, "        {method}", nameof(LoadOperationPropListAsync));

            TOperation RepoItem = await Operations.Where(o => o.OperationGUID == key.ToString()).SingleAsync();
#pragma warning disable S2583 // Conditionally executed code should be reachable
            if (RepoItem == null) return new List<RepoTreeLeaf>();
#pragma warning restore S2583 // Conditionally executed code should be reachable

            // Parameter rows are matched on the operation's integer ID, not its GUID. Ordering by
            // ParameterID keeps the order SaveOperationPropAsync writes, which numbers parameters
            // 0, 1, 2 in input order.
            IQueryable<RepoTreeLeafOperationProperty> param = OperationParams.Where(O => O.OperationID == RepoItem.OperationID)
                .OrderBy(O => O.ParameterID).Select(O => new RepoTreeLeafOperationProperty(parent, O.OperationID, O.Name, O.Type, O.Default, O.Kind));
            return await param.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Flattens one operation into a property dictionary for an edit form. Its scalar keys are
        /// the same names SaveOperationPropAsync switches on. Parameters go under "Properties" as
        /// dictionaries keyed Parameter, Type, Default and Kind, in database order with no sorting.
        /// </summary>
        public virtual async Task<IDictionary<string, object>> LoadOperationPropAsync<Key>(Key key, CancellationToken cancellationToken = default)
        {
            TOperation RepoItem = await Operations.Where(o => o.OperationGUID == key.ToString()).SingleAsync(cancellationToken);
#pragma warning disable S2583 // Conditionally executed code should be reachable
            if (RepoItem == null) return new Dictionary<string, object>();
#pragma warning restore S2583 // Conditionally executed code should be reachable

            // Parameters are loaded into an array first, so the "Properties" query below runs in
            // memory, not against the database. That LINQ expression is lazy, so each enumeration
            // builds new inner dictionaries.
            TOperationParams[] parameters = await OperationParams.Where(p => p.OperationID == RepoItem.OperationID).ToArrayAsync(cancellationToken);

#pragma warning disable IDE0028 // Simplify collection initialization
            IDictionary<string, object> Value = new Dictionary<string, object>
            {
                { "Name", RepoItem.Name },
                { "ReturnType", RepoItem.ReturnType },
                { "Scope", RepoItem.Scope },
                { "OperationStereotype", RepoItem.OperationStereotype },
                { "Stereotype", RepoItem.Stereotype },
                { "BehaviorExpr", RepoItem.BehaviorExpr },
                { "Stereotypeex", RepoItem.Stereotypeex },
                { "Concurrency", RepoItem.Concurrency },
                { "IsConst", RepoItem.IsConst },
                { "IsStatic", RepoItem.IsStatic },
                { "IsPure", RepoItem.IsPure },
                { "IsSynchronized", RepoItem.IsSynchronized },
                { "IsQuery", RepoItem.IsQuery },
                { "IsAbstract", RepoItem.IsAbstract },
                { "IsNative", RepoItem.IsNative },
                { "InheritanceState", RepoItem.InheritanceState },
                { "VirtualInheritance", RepoItem.VirtualInheritance },
                { "InheritedFrom", RepoItem.InheritedFrom },
                { "DefaultArgs", RepoItem.DefaultArgs },
                { "Abstract", RepoItem.Abstract },
                { "CallSignatureScope", RepoItem.CallSignatureScope },
                { "Properties",
                    from param in parameters where param != null
                    select new Dictionary<string, object>
                    {
                        { "Parameter", param.Name },
                        { "Type", param.Type },
                        { "Default", param.Default },
                        { "Kind", param.Kind },
                    }
                },
            };
#pragma warning restore IDE0028 // Simplify collection initialization

            return Value;
        }

        /// <summary>
        /// Copies known keys from properties onto the tracked operation and ignores every key not
        /// listed in the switch. Then, only when "Params" is present, it swaps the parameter rows.
        /// One SaveChanges at the end writes all of it. The GUID must match exactly one operation,
        /// or SingleAsync throws.
        /// </summary>
        public virtual async Task SaveOperationPropAsync<Key>(Key key, IDictionary<string, object> properties, IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            TOperation RepoItem = await Operations.Where(o => o.OperationGUID == key.ToString()).SingleAsync(cancellationToken);
#pragma warning disable S2583 // Conditionally executed code should be reachable
            if (RepoItem == null) return;
#pragma warning restore S2583 // Conditionally executed code should be reachable

            foreach (KeyValuePair<string, object> item in properties)
            {
                switch (item.Key)
                {
                    // "NotBound" is matched and skipped, which has the same effect as any key not
                    // listed here.
                    case "NotBound":
                        break;
                    case "Name":
                        // Every string field follows this pattern: a null value stores null, and
                        // anything else stores its ToString() text, so the integer 5 stores "5".
                        RepoItem.Name = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "ReturnType":
                        RepoItem.ReturnType = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Scope":
                        RepoItem.Scope = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "OperationStereotype":
                        RepoItem.OperationStereotype = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Stereotype":
                        RepoItem.Stereotype = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "BehaviorExpr":
                        RepoItem.BehaviorExpr = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Stereotypeex":
                        RepoItem.Stereotypeex = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Concurrency":
                        RepoItem.Concurrency = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "IsConst":
                        // Every boolean field follows this pattern: bool.TryParse accepts "true"
                        // or "false" in any case. Null, "1", "yes" or other text set the field to
                        // null, not false.
                        RepoItem.IsConst = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsConst) ? item_IsConst : null;
                        break;
                    case "IsStatic":
                        RepoItem.IsStatic = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsStatic) ? item_IsStatic : null;
                        break;
                    case "IsPure":
                        RepoItem.IsPure = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsPure) ? item_IsPure : null;
                        break;
                    case "IsSynchronized":
                        RepoItem.IsSynchronized = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsSynchronized) ? item_IsSynchronized : null;
                        break;
                    case "IsQuery":
                        RepoItem.IsQuery = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsQuery) ? item_IsQuery : null;
                        break;
                    case "IsAbstract":
                        RepoItem.IsAbstract = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsAbstract) ? item_IsAbstract : null;
                        break;
                    case "IsNative":
                        RepoItem.IsNative = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsNative) ? item_IsNative : null;
                        break;
                    case "InheritanceState":
                        RepoItem.InheritanceState = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "VirtualInheritance":
                        RepoItem.VirtualInheritance = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "InheritedFrom":
                        RepoItem.InheritedFrom = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "DefaultArgs":
                        RepoItem.DefaultArgs = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Abstract":
                        // Abstract is parsed by elementAbstract.TryParse; text it rejects, and a
                        // null value, store null, as with the booleans.
                        RepoItem.Abstract = elementAbstract.TryParse(item.Value == null ? null : item.Value.ToString(), out elementAbstract item_Abstract) ? item_Abstract : null;
                        break;
                    case "CallSignatureScope":
                        RepoItem.CallSignatureScope = item.Value == null ? null : item.Value.ToString();
                        break;
                }
            }

            // Existing parameters are deleted only when "Params" is sent, and are then replaced
            // by it.
            TOperationParams[] param = await OperationParams.Where(o => o.OperationID == RepoItem.OperationID).ToArrayAsync(cancellationToken);
            // Removal is only staged in the change tracker; the old rows are deleted together with
            // the new inserts when SaveChanges runs.
            if (properties.Any(p => p.Key == "Params")) foreach (TOperationParams item in param) OperationParams.Remove(item);

            if (properties.Any(p => p.Key == "Params"))
            {
                // The value must be an IDictionary<string, object>[]. With the as-cast, any other
                // type, such as a List, gives null, and the foreach then throws
                // NullReferenceException after the old parameters have been marked for removal.
                IDictionary<string, object>[] parameters = properties["Params"] as IDictionary<string, object>[];
                // i numbers the new parameters in array order, so three entries get ParameterID 0,
                // 1 and 2, the order LoadOperationPropListAsync sorts by. A missing or null Name,
                // Type, Default or Kind entry stores null.
                int i = 0;

                foreach (IDictionary<string, object> item in parameters)
                    await OperationParams.AddAsync(new TOperationParams()
                    {
                        OperationID = RepoItem.OperationID,
                        ActualType = null,
                        Default = item.ContainsKey("Default") ? item["Default"] == null ? null : item["Default"].ToString() : null,
                        IsConst = 0,
                        IsOutLabel = 0,
                        Kind = item.ContainsKey("Kind") ? item["Kind"] == null ? null : item["Kind"].ToString() : null,
                        Name = item.ContainsKey("Name") ? item["Name"] == null ? null : item["Name"].ToString() : null,
                        Notes = null,
                        ParameterID = i++,
                        Type = item.ContainsKey("Type") ? item["Type"] == null ? null : item["Type"].ToString() : null,
                    }, cancellationToken);
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <summary>
        /// Moves the operation to the object whose ID is parKey as an int. Only ObjectID changes,
        /// so the operation keeps its old Pos and sorts among the new owner's operations by that
        /// number.
        /// </summary>
        public virtual async Task MoveOperationAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            TOperation Temp = await Operations.Where(O => O.OperationGUID == key.ToString()).SingleAsync();
            Temp.ObjectID = int.Parse(parKey.ToString());

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
        #endregion

        #region OperationProperty
        /// <summary>
        /// Returns a query, not results. The join from parameters to operations on the integer
        /// OperationID runs only when the caller enumerates it, which must happen while the context
        /// is alive. Each row becomes a dictionary with the same four keys LoadOperationPropAsync
        /// puts under "Properties". No order is applied, and guid is compared verbatim.
        /// </summary>
        public virtual IQueryable<IDictionary<string, object>> LoadOperationParametersProp(String guid)
        {
            return
                from op in OperationParams
                join o in Operations on op.OperationID equals o.OperationID
                where o.OperationGUID == guid
                select new Dictionary<string, object>
                {
                  { "Parameter", op.Name },
                  { "Type", op.Type },
                  { "Default", op.Default },
                  { "Kind", op.Kind }
                };
        }
        #endregion

        #region Package
        public bool AutoSaveChanges { get; set; } = true;

        /// <summary>
        /// Throws ArgumentNullException for a null context, logger or filter store; for the
        /// context, the message also carries the repository ID. repositoryId is stored unchecked.
        /// </summary>
        public EnterpriseArchitectStore(IDetailDbContext detailDbContext,
            ILogger<EnterpriseArchitectStore> logger, FilterEnumerableStore filterEnumerableStore, int repositoryId)
        {
            Context = detailDbContext ?? throw new ArgumentNullException($"{nameof(detailDbContext)} RepositoryId: {repositoryId}");
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // Objects reads Context, so Context must be assigned before this line. The DbSet is
            // cast to IInfrastructure<IServiceProvider> to reach EF Core's services and get the
            // DbContext behind IDetailDbContext. If ICurrentDbContext cannot be resolved, the
            // as-cast yields null and reading .Context throws.
            DbContext = (((IInfrastructure<IServiceProvider>)Objects).Instance.GetService(typeof(ICurrentDbContext)) as ICurrentDbContext).Context;
            FilterStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));
            RepositoryId = repositoryId;
        }

        /// <summary>
        /// Rewrites a GUID string in uppercase inside braces, so
        /// "3f2504e0-4f89-11d3-9a0c-0305e82c3301" becomes "{3F2504E0-4F89-11D3-9A0C-0305E82C3301}".
        /// Guid.TryParse also accepts forms with braces, parentheses or no hyphens. Null, blank
        /// text and text it rejects are returned unchanged.
        /// </summary>
        private static string NormalizeEaGuid(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            if (!Guid.TryParse(value, out Guid guid))
            {
                return value;
            }

            return "{" + guid.ToString("D").ToUpperInvariant() + "}";
        }

        /// <summary>
        /// Each of these set properties reads Context on every access instead of caching the set,
        /// so all of them need Context assigned first.
        /// </summary>
        private DbSet<TDiagram> Diagrams { get { return Context.TDiagram; } }

        private DbSet<TObject> Objects { get { return Context.TObject; } }

        private DbSet<TPackage> Packages { get { return Context.TPackage; } }

        private DbSet<TDiagramObjects> DiagramObjects { get { return Context.TDiagramObjects; } }

        private DbSet<TDiagramLinks> DiagramLinks { get { return Context.TDiagramLinks; } }

        private DbSet<TAttribute> Attributes { get { return Context.TAttribute; } }

        private DbSet<TAttributeTag> AttributeTags { get { return Context.TAttributeTags; } }

        private DbSet<TAttributeConstraints> AttributeConstraints { get { return Context.TAttributeConstraints; } }

        private DbSet<TOperation> Operations { get { return Context.TOperation; } }

        private DbSet<TOperationTag> OperationTags { get { return Context.TOperationTags; } }

        private DbSet<TOperationParams> OperationParams { get { return Context.TOperationParams; } }

        private DbSet<TConnector> Connectors { get { return Context.TConnectors; } }

        private DbSet<TConnectorTag> ConnectorTags { get { return Context.TConnectorTags; } }

        private DbSet<TObjectConstraint> ObjectConstraints { get { return Context.TObjectConstraint; } }

        private DbSet<TObjectEffort> ObjectEfforts { get { return Context.TObjectEffort; } }

        private DbSet<TObjectFiles> ObjectFiles { get { return Context.TObjectFiles; } }

        private DbSet<TObjectProblems> ObjectProblems { get { return Context.TObjectProblems; } }

        private DbSet<TObjectMetrics> ObjectMetrics { get { return Context.TObjectMetrics; } }

        private DbSet<TObjectRequires> ObjectRequires { get { return Context.TObjectRequires; } }

        private DbSet<TObjectResource> ObjectResources { get { return Context.TObjectResource; } }

        private DbSet<TObjectRisks> ObjectRisks { get { return Context.TObjectRisks; } }

        private DbSet<TObjectScenarios> ObjectScenarios { get { return Context.TObjectScenarios; } }

        private DbSet<TObjectProperties> ObjectProperties { get { return Context.TObjectProperties; } }

        private DbSet<TObjectTests> ObjectTests { get { return Context.TObjectTests; } }

        private DbSet<TAuthors> Authors { get { return Context.TAuthors; } }

        /// <summary>
        /// Counts every package row in the context, with no filter on RepositoryId.
        /// </summary>
        public virtual async Task<int> CountAllPackagesAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", nameof(CountAllPackagesAsync));
            int count = await Packages.CountAsync(cancellationToken);
            return count;
        }

        /// <summary>
        /// Walks objects depth-first. Each object whose ParentID is parentId gets packageId and is
        /// then searched for children of its own; after that, diagrams whose ParentID is parentId
        /// get packageId. For root 10 with child 11 and grandchild 12, call(10) sets 11 and calls
        /// call(11), which sets 12 and calls call(12), which finds nothing. Each call saves once,
        /// three saves here. The object passed as parentId is not changed itself, and a cycle in
        /// ParentID would recurse without end.
        /// </summary>
        private async Task MoveChildsRecursiveAsync(int parentId, int packageId, ClaimsPrincipal user, CancellationToken cancellationToken = default)
        {
            // ToList reads all child rows before the loop, so the recursive queries inside do not
            // run while this result is still being read.
            List<TObject> result = Objects.Where(o => o.ParentID == parentId).ToList();
            foreach (TObject item in result)
            {
                item.PackageID = packageId;
                await MoveChildsRecursiveAsync(item.ObjectID, packageId, user, cancellationToken);
            }

            List<TDiagram> Dresult = Diagrams.Where(d => d.ParentID == parentId).ToList();
            foreach (TDiagram item in Dresult)
            {
                item.PackageID = packageId;
            }

            await SaveChanges(user, cancellationToken);
        }
        #endregion

        #region PackageNode
        /// <summary>
        /// When parKey equals RepositoryId, the list holds only the package with that ID, the root
        /// node itself. For any other key it holds the packages whose ParentID is the key; with
        /// RepositoryId 1, parKey 1 returns package 1 and parKey 5 returns the children of package
        /// 5. Results sort by Tpos. parKey must be non-null integer text, or ToString or int.Parse
        /// throws.
        /// </summary>
        public virtual async Task<IList<RepoTreeBranchPackage>> LoadPackageListAsync<ParKey>(ParKey parKey, Calvovia.EA.Models.RepositoryNode.RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace(LoggingEvents.MethodCall, "        {method}", nameof(LoadPackageListAsync));

            IQueryable<TPackage> RepoItems = Packages.Where(p => p.PackageID == int.Parse(parKey.ToString()));
            if (RepositoryId != int.Parse(parKey.ToString()))
            {
                RepoItems = Packages.Where(p => p.ParentID == int.Parse(parKey.ToString()));
            }

            // IsControlled is stored as an int, and only 1 counts as controlled; the type passed
            // is the literal "Package".
            IQueryable<RepoTreeBranchPackage> result = RepoItems.OrderBy(p => p.Tpos).Select(pck => new RepoTreeBranchPackage(parent,
                pck.PackageGUID, pck.PackageID, pck.ParentID,
                pck.Name, "Package", null, pck.PackageFlags,
                pck.IsControlled == 1
            ));

            return await result.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Same scheme as ReorderOperationListAsync, writing Tpos 1, 2, 3 in list order. Packages
        /// missing from the list keep their old Tpos, and a GUID with no match or several matches
        /// throws before anything is saved.
        /// </summary>
        public virtual async Task ReorderPackageListAsync(List<string> ordered, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int Position = 1;
            foreach (string item in ordered)
            {
                TPackage Element = Packages.Single(X => X.PackageGUID == item);
                Element.Tpos = Position++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <summary>
        /// Looks up one package by GUID and builds the same branch that LoadPackageListAsync builds
        /// for each row; SingleAsync throws for a missing or duplicate GUID.
        /// </summary>
        public virtual async Task<RepoTreeBranchPackage> LoadPackageItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace(LoggingEvents.MethodCall, "        {method}", nameof(LoadPackageItemAsync));

            TPackage RepoItem = await Packages.Where(p => p.PackageGUID == key.ToString()).SingleAsync();
            return new RepoTreeBranchPackage(parent,
                RepoItem.PackageGUID, RepoItem.PackageID, RepoItem.ParentID,
                RepoItem.Name, "Package", null, RepoItem.PackageFlags,
                RepoItem.IsControlled == 1
            );
        }

        /// <summary>
        /// Builds the package edit dictionary with keys that match SavePackagePropAsync, plus two
        /// computed flags. KeepOpen is true when at least one diagram has the package's ID as
        /// ParentID, and inStereotype is true when a TPrimitives row named "Dparameter" exists.
        /// When either flag is sent back as true, SavePackagePropAsync creates that row if it is
        /// missing.
        /// </summary>
        public virtual async Task<IDictionary<string, object>> LoadPackagePropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            TPackage RepoItem = await Packages.Where(p => p.PackageGUID == key.ToString()).SingleAsync(cancellationToken);
#pragma warning disable S2583 // Conditionally executed code should be reachable
            if (RepoItem == null) return new Dictionary<string, object>();
#pragma warning restore S2583 // Conditionally executed code should be reachable

            // SingleOrDefaultAsync yields null when no row matches but throws when several
            // TPrimitives rows share the name.
            TPrimitives dParameter = await Context.TPrimitives.Where(X => X.Name == "Dparameter").SingleOrDefaultAsync(cancellationToken);

#pragma warning disable IDE0028 // Simplify collection initialization
            // Iscontrolled turns the stored int into three states: 1 gives true, null stays null,
            // and any other value gives false.
            IDictionary<string, object> Value = new Dictionary<string, object>
            {
                { "Name", RepoItem.Name },
                { "Version", RepoItem.Version },
                { "Notes", RepoItem.Notes },
                { "Alias", RepoItem.Alias },
                { "Flags", RepoItem.PackageFlags },
                { "Isprotected", RepoItem.IsProtected },
                { "Usedtd", RepoItem.UseDTD },
                { "Logxml", RepoItem.LogXml },
                { "Codepath", RepoItem.CodePath },
                { "Namespace", RepoItem.NameSpace },
                { "Iscontrolled", RepoItem.IsControlled == 1 ? true : RepoItem.IsControlled == null ? null : false },
                { "Lastloaddate", RepoItem.LastLoadDate },
                { "Lastsavedate", RepoItem.LastSaveDate },
                { "Ntype", RepoItem.NType },
                { "Stereotypeex", RepoItem.Stereotypeex },
                { "Resultval", RepoItem.ResultVal }
            };
#pragma warning restore IDE0028 // Simplify collection initialization

            // FirstOrDefaultAsync takes the first match, so a package with several diagrams or
            // objects still loads here.
            TDiagram Diagram = await Diagrams.Where(D => D.ParentID == RepoItem.PackageID).FirstOrDefaultAsync(cancellationToken);

            TObject child = await Objects.Where(o => o.PackageID == RepoItem.PackageID).FirstOrDefaultAsync(cancellationToken);
            Value.Add("KeepOpen", Diagram != null);
            Value.Add("inStereotype", dParameter != null);

            return Value;
        }

        /// <summary>
        /// Copies known keys onto the tracked package as SaveOperationPropAsync does: null clears a
        /// field, other values store their ToString() text, and unknown keys are ignored. Three
        /// optional flags can then stage new rows or set PropertiesOnly values, and one SaveChanges
        /// at the end writes everything.
        /// </summary>
        public virtual async Task SavePackagePropAsync<Key>(Key key, IDictionary<string, object> properties, IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            TPackage RepoItem = await Packages.Where(p => p.PackageGUID == key.ToString()).SingleAsync(cancellationToken);
#pragma warning disable S2583 // Conditionally executed code should be reachable
            if (RepoItem == null) return;
#pragma warning restore S2583 // Conditionally executed code should be reachable

            foreach (KeyValuePair<string, object> item in properties)
            {
                switch (item.Key)
                {
                    case "Name":
                        RepoItem.Name = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Version":
                        RepoItem.Version = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Notes":
                        RepoItem.Notes = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Alias":
                        RepoItem.Alias = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Flags":
                        RepoItem.PackageFlags = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Isprotected":
                        RepoItem.IsProtected = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Usedtd":
                        RepoItem.UseDTD = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Logxml":
                        RepoItem.LogXml = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Codepath":
                        RepoItem.CodePath = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Namespace":
                        RepoItem.NameSpace = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Iscontrolled":
                        // Stores 1 only for text bool.TryParse reads as true; null, "false" and
                        // unreadable text all store 0. A null that LoadPackagePropAsync returned
                        // for this key is therefore saved back as 0.
                        RepoItem.IsControlled = bool.TryParse(item.Value == null ? null : item.Value.ToString(), out bool item_IsControlled) && item_IsControlled ? 1 : 0;
                        break;
                    case "Lastloaddate":
                        RepoItem.LastLoadDate = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Lastsavedate":
                        RepoItem.LastSaveDate = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Ntype":
                        RepoItem.NType = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Resultval":
                        RepoItem.ResultVal = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "Stereotypeex":
                        RepoItem.Stereotypeex = item.Value == null ? null : item.Value.ToString();
                        break;
                }
            }

            // bool.Parse is strict here. A non-null value whose text is not "true" or "false" (any
            // case) throws FormatException after the field changes above are made but before they
            // are saved. When the flag is true, a Rule row named "Dparameter" is staged only if
            // none exists, so repeated saves add no duplicates.
            if (properties.ContainsKey("inStereotype") && properties["inStereotype"] != null && bool.Parse(properties["inStereotype"].ToString()))
            {
                IList<TPrimitives> DparamList = await Context.TPrimitives.Where(X => X.Name == "Dparameter").ToListAsync(cancellationToken);
                if (DparamList.Count == 0)
                {
                    TPrimitives dParameter = new TPrimitives
                    {
                        ObjectType = "Rule",
                        Name = "Dparameter",
                        TaskName = "Datarequierment"
                    };
                    Context.TPrimitives.Add(dParameter);
                }
            }

            // When true and no diagram has this package as parent, stages one Custom diagram at
            // version 1.0. It gets the first author name found (null if there are none) and the
            // local time formatted yyyy-MM-dd HH:mm:ss. Its GUID and name suffix are read from
            // PropertiesOnly, which must hold them already. bool.Parse throws on text other than
            // true or false.
            if (properties.ContainsKey("KeepOpen") && properties["KeepOpen"] != null && bool.Parse(properties["KeepOpen"].ToString()))
            {
                IList<TDiagram> diagramList = await Diagrams.Where(X => X.ParentID == RepoItem.PackageID).ToListAsync(cancellationToken);
                if (diagramList.Count == 0)
                {

                    TDiagram NewDiagram = new TDiagram
                    {
                        PackageID = RepoItem.PackageID,
                        DiagramGUID = PropertiesOnly.DiagramGuid,
                        Diagram_Type = "Custom",
                        Name = $"diagram_{PropertiesOnly.Package}",
                        Description = null,
                        Author = Authors.Select(a => a.Name).FirstOrDefault(),
                        Version = "1.0",
                        ParentID = RepoItem.PackageID,
                        IsControlled = 0,
                        LastUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        Stereotype = null
                    };
                    Context.TDiagram.Add(NewDiagram);
                    // Set only when a diagram was staged; an existing diagram leaves
                    // PropertiesOnly.Obj unchanged.
                    PropertiesOnly.Obj = Guid.NewGuid();
                }
            }

            // These keys are camelCase (alsoCreateDiagram, keepOpen, diagramName) and are separate
            // from the KeepOpen key above unless the caller's dictionary ignores case. Both flags
            // must read true. Then PropertiesOnly.ObjectDiagram gets the package ID, and EADiagram
            // gets diagramName only when that is non-blank; otherwise it keeps its earlier value.
            if (properties.ContainsKey("alsoCreateDiagram") && properties["alsoCreateDiagram"] != null && bool.Parse(properties["alsoCreateDiagram"].ToString()) &&
                    properties.ContainsKey("keepOpen") && properties["keepOpen"] != null && bool.Parse(properties["keepOpen"].ToString()))
            {
                if (properties.ContainsKey("diagramName") && properties["diagramName"] != null && !string.IsNullOrWhiteSpace(properties["diagramName"].ToString()))
                {
                    PropertiesOnly.EADiagram = properties["diagramName"].ToString();
                }
                PropertiesOnly.ObjectDiagram = RepoItem.PackageID;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <summary>
        /// Re-parents the package, then points its nested objects and diagrams at it. The new
        /// ParentID is saved by the SaveChanges at the end.
        /// </summary>
        public virtual async Task MovePackageAsync<Key, PckKey>(Key key, PckKey pckKey, IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // Only ParentID changes on the package row. The walk below sets the package's own,
            // unchanged PackageID on every object and diagram nested under its top-level objects.
            // pckKey must be integer text, or int.Parse throws before anything is tracked as
            // changed.
            TPackage Package = await Packages.Where(O => O.PackageGUID == key.ToString()).SingleAsync();
            Package.ParentID = int.Parse(pckKey.ToString());

            // Each top-level object of the package is passed as the parent ID, so the objects
            // and diagrams nested below it are found.
            foreach (TObject root in await Objects.Where(o => o.PackageID == Package.PackageID && o.ParentID == 0).ToListAsync(cancellationToken))
                await MoveChildsRecursiveAsync(root.ObjectID, Package.PackageID, controllerContext.HttpContext.User, cancellationToken);
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
        #endregion

        #region Security
        /// <summary>
        /// Returns every package with ParentID 0 as a top-level branch that has no parent node. It
        /// applies no ordering and does not depend on RepositoryId.
        /// </summary>
        public virtual async Task<IList<RepoTreeBranchPackage>> LoadPackageRootsAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace("        {method}", "LoadPackageRoots");

            IQueryable<RepoTreeBranchPackage> result = Packages.Where(p => p.ParentID == 0).Select(pck_obj => new RepoTreeBranchPackage(null,
                pck_obj.PackageGUID, pck_obj.PackageID, pck_obj.ParentID,
                pck_obj.Name, "Package", null, pck_obj.PackageFlags,
                pck_obj.IsControlled == 1
            ));

            return await result.ToListAsync(cancellationToken);
        }
        #endregion
    }
}
