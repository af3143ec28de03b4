/*
 * Builds tree views of the filtered part of an EA repository, either whole, as the sub-trees under
 * chosen packages, or as single rebuilt nodes for a package, element, diagram, attribute or
 * operation. Every public method first limits its rows to the packages returned by
 * GetFilteredPackages, so nothing outside that set reaches a tree. The tree-building methods call
 * GetTreePackage, which loads each related table once, joins the rows in memory and turns them
 * into one flat list of SearchItem values for GetTreePackages. They then run the four fill steps
 * in a fixed order: elements, diagrams, attributes, operations. The single-node updates instead
 * query one row, joined through the filtered packages, and pass it to an overload of the matching
 * fill method. Except for GetTreeEaRepositoryPackages, every public method rethrows failures as
 * ApplicationException, prefixed with ERRMSG and the method name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Calvovia.EA.Services.Repository;

public partial class DbmsRepository : DbmsDetail
{
    /// <summary>
    /// Prefix for every wrapped exception message so the failing class and method show up in the
    /// log text.
    /// </summary>
    private const string ERRMSG = "Calvovia.Services.DatenbankService.DbmsRepository:: ";

    #region Trees
    /// <summary>
    /// Get the tree structure of the EA Repository
    /// Not sorted
    /// </summary>
    /// <param name="filter"> Guid filters to limit the query </param>
    /// <param name="strict">strict Guid filtering or not</param>
    /// <returns> Tree structure of EA repository </returns>
    public RepoTreeBranchPackage? GetTreeEaRepository(IEnumerable<string>? filter = null, bool continueIfMissing = false, bool strict = true)
    {
        // Exceptions are rethrown as ApplicationException with the method name added and the
        // original kept as the inner exception.
        try
        {
            // Only the filter list is passed on. The continueIfMissing and strict parameters are
            // never read in this method.
            var filteredPackages = this.GetFilteredPackages(filter, true).ToList();

            // The package skeleton must exist before the four fill steps below, because each of
            // them attaches its nodes to this tree.
            var treePackage = GetTreePackage(filteredPackages);

            // Elements are filled before diagrams, attributes and operations, which are attached
            // to the elements and packages already in the tree.
            GetTreeElements(treePackage);
            // Diagrams come second, after elements. Like every fill step here, the call only
            // receives the tree object, and any value it returns is discarded, so its work lands
            // in treePackage itself.
            GetTreeDiagrams(treePackage);
            // Attributes are filled after elements and diagrams. The two steps before it have
            // already run on the same treePackage instance.
            GetTreeAttributes(treePackage);
            // Operations are the last fill step. Moving it earlier would break the fixed order
            // that every tree-building method in this class keeps.
            GetTreeOperations(treePackage);

            // The root built from the filtered packages is returned as it is, with no extra
            // sorting. Any ordering comes from the comparer that GetTreePackage passes to
            // GetTreePackages.
            return treePackage;
        }
        catch(Exception ex)
        {
            // ex.Message is copied into the new message, so the outer message alone shows the
            // cause. A failure in any fill step discards the whole tree, not just that step's
            // nodes.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepository: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Builds the subtree of each requested package by building the tree from their parent
    /// packages. Unlike the other tree methods, exceptions here are not wrapped.
    /// </summary>
    public IList<RepoTreeBranchPackage>? GetTreeEaRepositoryPackages(IEnumerable<string>? packageGuids)
    {
        // The GUIDs are materialised once. The count check and the Contains in the query below
        // then see the same snapshot, and a lazy packageGuids sequence is enumerated only once.
        List<string>? guidList = packageGuids?.ToList();
        // A null or empty GUID list returns null, not an empty list, so callers must handle null.
        if(guidList is null || guidList.Count == 0)
            return null;

        // ReSharper disable BadIndentation
        // ReSharper disable LINQPairVariableNaming
        // ReSharper disable AccessToModifiedClosure
        var fltPack_orig_pkg_pckRtr = from pkg /*orig*/ in GetFilteredPackages()
                                    join pck_oth in DB.t_package on pkg.Parent equals pck_oth.Package_ID into pck_pckRtr
                                    from pck in pck_pckRtr.DefaultIfEmpty()
                                       where guidList.Contains(pkg.ea_guid)
                                    select new {Package = pkg, Parent = pck};
// ReSharper restore AccessToModifiedClosure
// ReSharper restore LINQPairVariableNaming
// ReSharper restore BadIndentation

        var fltPack_orig_pkg_pckList = fltPack_orig_pkg_pckRtr.ToList();
        // This full filtered list is used to turn parent IDs back into package rows.
        var dbmsPackages = this.GetFilteredPackages().ToList();

        // Collects each requested package's parent, once per parent. Top-level packages (no
        // parent) and parents outside the filtered set are dropped. Example: requested A and B
        // under parent 5 and C under parent 7 give the parents [5, 7].
        var pckParentIDs = fltPack_orig_pkg_pckList.Select(o_p => o_p.Package.Parent).Where(parID => parID.HasValue)
                                                       .Distinct().Select(parID => dbmsPackages.FirstOrDefault(pc => pc.Package_ID == parID)).Where(p => p != null).ToList();
        
        // The tree is rooted on the parents, so the requested packages appear together with their
        // sibling packages.
        var treePackages = GetTreePackage(pckParentIDs);

        // The child package list is taken from the built root. The fill calls below add their
        // nodes to the tree that this list belongs to.
        IList<RepoTreeBranchPackage>? ret = treePackages.Packages;

        // The fill steps run in the same order as in the full tree: elements first, then diagrams,
        // attributes and operations.
        GetTreeElements(treePackages);
        // The diagram fill works on the same root as the element fill above. It sees the element
        // nodes that step already added.
        GetTreeDiagrams(treePackages);
        // Attributes are filled on the same root built from the parent packages.
        GetTreeAttributes(treePackages);
        // Operations are filled last on the same root, so ret now holds the completed child
        // packages.
        GetTreeOperations(treePackages);

        // The synthetic parent root is not returned, only its child list. When every requested
        // package is top-level, pckParentIDs is an empty, non-null list, so GetTreePackage does
        // not fall back to all packages. It then loads no rows, because every ID filter is empty.
        return ret;
    }

    /// <summary>
    /// Rebuilds one package subtree after a change. Returns null when the GUID is not among the
    /// filtered packages.
    /// </summary>
    public RepoTreeBranchPackage? GetTreeEaRepositoryPackageUpdate(RepoTreeBranchPackage repoTreeBranchPackage)
    {
        // Unlike GetTreeEaRepositoryPackages, this method wraps any failure in an
        // ApplicationException.
        try
        {
            // GetFilteredPackages is called here with no arguments. The full tree and the diagram
            // update pass (null, true) instead, so the package set checked here can differ from
            // theirs.
            var dbmsPackages = this.GetFilteredPackages().ToList();
            // Matches on Package_GUID, while the element, attribute and operation updates match on
            // ea_guid or OperationGUID.
            var pack = dbmsPackages.FirstOrDefault(p => p.Package_GUID == repoTreeBranchPackage.Guid);

            // A GUID outside the filtered packages returns null before any tree is built, so no
            // further tables are queried.
            if(pack is null)
                return null;

            // A one-item filter makes GetTreePackage build the tree for this package only.
            var fltPack = new[] {pack};
            // With a one-item filter, packageIds holds just this package's ID. Every table
            // GetTreePackage loads is then limited to rows whose package column equals that ID.
            var treePackages = GetTreePackage(fltPack);

            // Elements are filled first on the single-package root, as in the full tree.
            GetTreeElements(treePackages);
            // Diagrams follow the elements on the same single-package root.
            GetTreeDiagrams(treePackages);
            // Attributes are filled third.
            GetTreeAttributes(treePackages);
            // Operations are filled last, which completes the rebuilt package.
            GetTreeOperations(treePackages);

            // The whole rebuilt root is returned, not its child list as in
            // GetTreeEaRepositoryPackages.
            return treePackages;
        }
        catch(Exception ex)
        {
            // The method name in the message separates a package update failure from the other
            // update paths, which all share the ERRMSG prefix.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepositoryPackageUpdate: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Rebuilds one element node. Returns null when the element is not in a filtered package or is
    /// excluded by the type rule below.
    /// </summary>
    public RepoTreeBranchElement? GetTreeEaRepositoryElementUpdate(RepoTreeBranchElement repoTreeBranchElement)
    {
        // The query below is built lazily. It runs at FirstOrDefault inside this try, so database
        // errors there are wrapped too.
        try
        {
            // ReSharper disable BadIndentation
            // ReSharper disable ExplicitCallerInfoArgument
            // ReSharper disable LINQPairVariableNaming
            var fltObje = from obj /*orig*/ in DB.t_object
                          join pkg_sub_plus_orig in this.GetFilteredPackages() on obj.Package_ID equals pkg_sub_plus_orig.Package_ID
                          join p_orig in DB.t_package on pkg_sub_plus_orig.Package_ID equals p_orig.Package_ID
                          where obj.ea_guid == repoTreeBranchElement.Guid
                          orderby p_orig.Name, obj.Name
                          select new {obj, p_orig};
            // ReSharper restore LINQPairVariableNaming
            // ReSharper restore ExplicitCallerInfoArgument
            // ReSharper restore BadIndentation
            var fltPack = fltObje.Where(oop => !string.IsNullOrWhiteSpace(oop.obj.Name) && oop.obj.Object_Type != "Text" && oop.obj.Object_Type != "Note"
                                               && oop.obj.Object_Type != "Boundary" && oop.obj.Object_Type != "Box");
            // Unnamed objects and the Text, Note, Boundary and Box types never become tree
            // elements. The orderby makes the pick deterministic when several rows match.
            var first = fltPack.FirstOrDefault();

            // Null covers three cases: no object has this GUID, its package is outside the
            // filtered set, or the type and name rule excludes it.
            if(first is null)
                return null;

            // Reuses the bulk element builder with a single object and package pair and takes the
            // first node it returns.
            var dictElementRep = GetTreeElements(new[] {new KeyValuePair<TObject, TPackage>(first.obj, first.p_orig)});

            // The element builder returns a dictionary whose keys are the element nodes. With one
            // input pair, the first key is taken. When the builder returns no entries, the method
            // returns null and throws nothing.
            return dictElementRep.Count > 0 ? dictElementRep.ElementAt(0).Key : null;
        }
        catch(Exception ex)
        {
            // Wraps failures from both the lookup query and the element builder.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepositoryElementUpdate: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Diagrams are looked up against the package list built with the second argument set to true,
    /// the same call the full tree uses.
    /// </summary>
    public RepoTreeBranchDiagram? GetTreeEaRepositoryDiagramUpdate(RepoTreeBranchDiagram repoTreeBranchDiagram)
    {
        // The whole diagram update, including loading the package list, runs inside this try.
        try
        {
            // The package list is materialised before the lookup, so GetTreeDiagramPackage works
            // on rows already in memory.
            var dbmsPackagesFull = this.GetFilteredPackages(null, true).ToList();
            // The lookup is done by GetTreeDiagramPackage. Its nullable return type means a caller
            // can get null when no matching diagram node is built.
            return GetTreeDiagramPackage(dbmsPackagesFull, repoTreeBranchDiagram.Guid);
        }
        catch(Exception ex)
        {
            // Wraps failures from the package query and from the diagram lookup alike.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepositoryDiagramUpdate: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Rebuilds one attribute node. Returns null when the attribute's owner is not in a filtered
    /// package.
    /// </summary>
    public RepoTreeBranchAttribute? GetTreeEaRepositoryAttributeUpdate(RepoTreeBranchAttribute repoTreeBranchAttribute)
    {
        // The three FirstOrDefault calls below are what run the queries, so they fall inside this
        // try.
        try
        {
            // ReSharper disable LINQPairVariableNaming
            var a_o_p = from att in DB.t_attribute
                        where att.ea_guid == repoTreeBranchAttribute.Guid
                        join obj in DB.t_object on att.Object_ID equals obj.Object_ID
                        join pkg_filter_a in this.GetFilteredPackages() on obj.Package_ID equals pkg_filter_a.Package_ID
                        join pkg in DB.t_package on pkg_filter_a.Package_ID equals pkg.Package_ID
                        select new {att, obj, pkg};

            // Each of these three lines runs its own query. Only the attribute is checked for null
            // below; the owning object and package are passed on as non-null.
            var tAt = a_o_p.Select(a => a.att).Distinct().FirstOrDefault();
            // The owning object comes from its own query over the same join. On the same data it
            // matches the attribute above only if that join yields a single combination.
            var tOb = a_o_p.Select(a => a.obj).Distinct().FirstOrDefault();
            // The package is fetched by a third query, also over the same join. All three queries
            // run even when no attribute matches.
            var tPa = a_o_p.Select(a => a.pkg).Distinct().FirstOrDefault();

            // tOb and tPa come from the same join as tAt. When it has rows, the object and the
            // package are found too.
            if(tAt is null)
                return null;

            // The builder gets the attribute together with its owning object and package so the
            // node can be placed under its parent.
            var dictElementRep = GetTreeAttributes(tAt, tOb!, tPa!);

            // The attribute builder returns a list, and only its first node is used. An empty list
            // gives null rather than an exception.
            return dictElementRep.Count > 0 ? dictElementRep.ElementAt(0) : null;
        }
        catch(Exception ex)
        {
            // Wraps failures from all three lookup queries and from the attribute builder.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepositoryAttributeUpdate: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Rebuilds one operation node. Returns null when the operation is missing or its package is
    /// outside the filter.
    /// </summary>
    public RepoTreeBranchOperation? GetTreeEaRepositoryOperationUpdate(RepoTreeBranchOperation repoTreeBranchOperation)
    {
        // The three FirstOrDefault calls below run the queries, so they fall inside this try.
        try
        {
            // ReSharper disable LINQPairVariableNaming
            var op_o_p = from meth in DB.t_operation
                         where meth.OperationGUID == repoTreeBranchOperation.Guid
                         join obj in DB.t_object on meth.Object_ID equals obj.Object_ID
                         join pkg_filter_m in this.GetFilteredPackages() on obj.Package_ID equals pkg_filter_m.Package_ID
                         join pkg in DB.t_package on pkg_filter_m.Package_ID equals pkg.Package_ID
                         select new {op = meth, obj, pkg};
            // ReSharper restore LINQPairVariableNaming

            var tMeth = op_o_p.Select(m => m.op).Distinct().FirstOrDefault();
            // Each of these lines runs its own query over the same join.
            var tObj = op_o_p.Select(m => m.obj).Distinct().FirstOrDefault();
            // The package is fetched by a separate query over the same join. It is later checked
            // for null, unlike the object.
            var tPack = op_o_p.Select(m => m.pkg).Distinct().FirstOrDefault();

            // The package is checked here as well as the operation; the object is passed on as
            // non-null without a check.
            if(tMeth is null || tPack is null)
                return null;

            // The operation builder gets the operation together with its owning object and
            // package, so the node can be placed under its owner.
            List<RepoTreeBranchOperation> dictElementRep = GetTreeOperations(tMeth, tObj!, tPack);

            // Only the first built operation node is returned. With an empty list the method
            // returns null.
            return dictElementRep.Count > 0 ? dictElementRep.ElementAt(0) : null;
        }
        catch(Exception ex)
        {
            // Wraps failures from the lookup queries and from the operation builder.
            throw new ApplicationException(ERRMSG + "GetTreeEaRepositoryOperationUpdate: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Builds the package tree together with one search item for each element, diagram, attribute,
    /// operation and their detail rows. A null filter means every filtered package.
    /// </summary>
    private RepoTreeBranchPackage GetTreePackage(IList<TPackage>? filter = null)
    {
        // This list is always loaded, even when a filter is given.
        var fltPackOri = this.GetFilteredPackages().ToList();
        // Only a null filter falls back to all filtered packages. An empty, non-null list is used
        // as it is, so every table query below then matches no rows.
        var fltPackFlt = filter ?? fltPackOri;
        // Every table query below is limited to these IDs through Contains. Each query is loaded
        // with ToList, and the joins then run in memory on the loaded rows.
        var packageIds = fltPackFlt.Select(pkg => pkg.Package_ID).ToList();

        // ReSharper disable BadIndentation
        // ReSharper disable LINQPairVariableNaming
        var fltPackage = DB.t_package.Where(pkg => packageIds.Contains(pkg.Package_ID)).ToList();

        // Boundary objects are left out here, so none of the detail rows below are loaded for
        // them.
        var fltElement = (from o in DB.t_object.Where(obj => packageIds.Contains(obj.Package_ID)).ToList()
                          join p in fltPackage on o.Package_ID equals p.Package_ID
                          where o.Object_Type != EaTypes.OBJECT_TYPE.BOUNDARY
                          select new {o, p}).ToList();

        // Most detail tables key on Object_ID, but object resources and object files key on
        // ea_guid, so both ID lists are kept.
        var objectIds = fltElement.Select(o_p => o_p.o.Object_ID).ToList();
        // Each table is loaded with its own ToList at the statement that names it. So every
        // database read happens right there, while the in-memory joins that are not materialised
        // run only at the final ToList.
        var objectGuids = fltElement.Select(o_p => o_p.o.ea_guid).ToList();

        // This is an inner join, so an element with no properties adds no rows here, and each
        // property adds one. It is materialised because it is read twice, once for the first item
        // list and again for fltProperties.
        var fltObjectProperties = (from oop in DB.t_objectproperties.Where(prop => objectIds.Contains(prop.Object_ID)).ToList()
                                   join o_p in fltElement on oop.Object_ID equals o_p.o.Object_ID
                                   select new {op_o = new {op = oop, o_p.o}, o_p.p}).ToList();

        // The diagram rows are loaded now, but the in-memory join stays deferred until the final
        // ToList. Diagrams are joined only to packages, so the Boundary rule on objects does not
        // apply to them.
        var fltDiagram = from d in DB.t_diagram.Where(dia => packageIds.Contains(dia.Package_ID)).ToList()
                         join p in fltPackage on d.Package_ID equals p.Package_ID
                         select new {d, p};

        // This is a left join, so every element gives at least one row even without any resources,
        // and one row for each resource it has.
        var fltElementObjectResources = from o_p in fltElement
                                        join res in DB.t_objectresource.Where(r => objectGuids.Contains(r.ea_guid)).ToList() on o_p.o.ea_guid equals res.ea_guid into or_o
                                        from res1 in or_o.DefaultIfEmpty()
                                        select new {or_o = new {or = res1, o_p.o}, o_p.p};

        // This is also a left join: at least one row per element, plus one row for each additional
        // constraint.
        var fltElementObjectConstraints = from o_p in fltElement
                                          join con in DB.t_objectconstraint.Where(c => objectIds.Contains(c.Object_ID)).ToList() on o_p.o.Object_ID equals con.Object_ID into or_o
                                          from con1 in or_o.DefaultIfEmpty()
                                          select new {or_o = new {or = con1, o_p.o}, o_p.p};

        // Example of how items add up: an element with two resources and no constraints already
        // yields four element items. That is one from fltElement, two from the resource join and
        // one from the constraint join's empty match. Operations are materialised because they
        // feed operationIds, both detail joins and the item list.
        var fltOperation = (from op in DB.t_operation.Where(m => objectIds.Contains(m.Object_ID)).ToList()
                            join o_p in fltElement on op.Object_ID equals o_p.o.Object_ID
                            select new {op_o = new {op, o_p.o}, o_p.p}).ToList();

        // Operation params and operation tags are both filtered by these IDs. Tags link through
        // ElementID, which holds the OperationID.
        var operationIds = fltOperation.Select(op_o_p => op_o_p.op_o.op.OperationID).ToList();

        // Each parameter row yields another item built only from its operation's fields. For
        // example, an operation with three parameters and no tags yields four operation items, one
        // from fltOperation and three from this join.
        var fltOperationParams = from opp in DB.t_operationparams.Where(prm => operationIds.Contains(prm.OperationID)).ToList()
                                 join op_o_p in fltOperation on opp.OperationID equals op_o_p.op_o.op.OperationID
                                 select new {opp_op_o = new {opp_op = new {opp, op_o_p.op_o.op}, op_o_p.op_o.o}, op_o_p.p};

        // Each tag row likewise repeats its operation as an item. The filter uses operationIds, so
        // only tags of the loaded operations are read.
        var fltOperationTags = from opt in DB.t_operationtag.Where(tag => operationIds.Contains(tag.ElementID)).ToList()
                               join op_o_p in fltOperation on opt.ElementID equals op_o_p.op_o.op.OperationID
                               select new {opt_op_o = new {opt_op = new {opt, op_o_p.op_o.op}, op_o_p.op_o.o}, op_o_p.p};

        // Attributes are materialised because attributeIds, both attribute detail joins and the
        // item list all read them.
        var fltAttribute = (from a in DB.t_attribute.Where(att => objectIds.Contains(att.Object_ID)).ToList()
                            join o_p in fltElement on a.Object_ID equals o_p.o.Object_ID
                            select new {a_o = new {a, o_p.o}, o_p.p}).ToList();

        // Attribute tags link through ElementID and attribute constraints through ParentID; both
        // hold the attribute's ID.
        var attributeIds = fltAttribute.Select(a_o_p => a_o_p.a_o.a.ID).ToList();

        // Each attribute tag yields another item with its attribute's fields. For example, an
        // attribute with two tags gives three attribute items in total.
        var fltAttributeTags = from at in DB.t_attributetag.Where(tag => attributeIds.Contains(tag.ElementID)).ToList()
                               join a_o_p in fltAttribute on at.ElementID equals a_o_p.a_o.a.ID
                               select new {at_a_o = new {at_a = new {at, a_o_p.a_o.a}, a_o_p.a_o.o}, a_o_p.p};

        // Constraints are matched on ParentID against attributeIds. Each constraint adds one more
        // item for its attribute.
        var fltAttributeConstraints = from ac in DB.t_attributeconstraints.Where(atc => attributeIds.Contains(atc.ParentID)).ToList()
                                      join a_o_p in fltAttribute on ac.ParentID equals a_o_p.a_o.a.ID
                                      select new {ac_a_o = new {ac_a = new {ac, a_o_p.a_o.a}, a_o_p.a_o.o}, a_o_p.p};

        // Scenarios key on ObjectID, not Object_ID as most other detail tables do. Each scenario
        // row gives one projected row for its object.
        var fltScenarios = from scen in DB.t_objectscenarios.Where(s => objectIds.Contains(s.ObjectID)).ToList()
                           join o_p in fltElement on scen.ObjectID equals o_p.o.Object_ID
                           select new
                           {
                               // Scenarios, tests, files and properties are reduced to the owning
                               // object's fields. Each item therefore produces another search item
                               // for the object itself.
                               o_p.o.Name, o_p.o.Type, o_p.o.Stereotype, o_p.o.Note, o_p.o.ObjectGUID, o_p.o.Author,
                               o_p.o.CreatedDate, o_p.o.ModifiedDate, o_p.o.Version, item = scen, package = o_p.p, o_p.o.PackageID
                           };

        // Tests use the same ObjectID key as scenarios. This is an inner join, so elements without
        // tests add nothing here.
        var fltTests = from test in DB.t_objecttests.Where(t => objectIds.Contains(t.ObjectID)).ToList()
                       join o_p in fltElement on test.ObjectID equals o_p.o.Object_ID
                       select new
                       {
                           // These member names must match those in the scenario, file and
                           // property projections. Their Concat lambdas read o.Name,
                           // o.package.Name, o.PackageID and the other fields in the same way.
                           o_p.o.Name, o_p.o.Type, o_p.o.Stereotype, o_p.o.Note, o_p.o.ObjectGUID, o_p.o.Author,
                           o_p.o.CreatedDate, o_p.o.ModifiedDate, o_p.o.Version, item = test, package = o_p.p, o_p.o.PackageID
                       };

        // Each file row gives one row for its element, and elements with no files add none. The
        // resource and constraint joins work differently: as left joins, they always give each
        // element at least one row.
        var fltFiles = from file in DB.t_objectfiles.Where(f => objectGuids.Contains(f.ea_guid)).ToList()
                       join o_p in fltElement on file.ea_guid equals o_p.o.ea_guid
                       select new
                       {
                           // Files are joined by ea_guid, not by Object_ID.
                           o_p.o.Name, o_p.o.Type, o_p.o.Stereotype, o_p.o.Note, o_p.o.ObjectGUID, o_p.o.Author,
                           o_p.o.CreatedDate, o_p.o.ModifiedDate, o_p.o.Version, item = file, package = o_p.p, o_p.o.PackageID
                       };

        // No further query runs here, because the rows come from the already materialised
        // fltObjectProperties. Both this projection and the first Select in the item list read
        // those same rows. So each property produces two items with the same arguments.
        var fltProperties = from op_o_p in fltObjectProperties
                            select new
                            {
                                // Status is not carried into this shape, so the items built from
                                // it pass null. The items built straight from fltElement pass the
                                // real Status instead.
                                op_o_p.op_o.o.Name, op_o_p.op_o.o.Type, op_o_p.op_o.o.Stereotype, op_o_p.op_o.o.Note, op_o_p.op_o.o.ObjectGUID,
                                op_o_p.op_o.o.Author, op_o_p.op_o.o.CreatedDate, op_o_p.op_o.o.ModifiedDate, op_o_p.op_o.o.Version,
                                item = op_o_p.op_o.op, package = op_o_p.p, op_o_p.op_o.o.PackageID
                            };

        // ReSharper restore BadIndentation
        // ReSharper restore LINQPairVariableNaming
        var packages = fltObjectProperties.Select(op_o_p => SearchItem.Create(op_o_p.op_o.o.Type == "Package"
                                                                                  ? typeof(RepoTreeBranchPackage)
                                                                                  : typeof(RepoTreeBranchElement),
                                                                              op_o_p.op_o.o.Name,
                                                                              op_o_p.op_o.o.Type,
                                                                              op_o_p.op_o.o.Stereotype,
                                                                              op_o_p.op_o.o.Note,
                                                                              op_o_p.op_o.o.ObjectGUID,
                                                                              op_o_p.op_o.o.Author,
                                                                              op_o_p.op_o.o.CreatedDate,
                                                                              op_o_p.op_o.o.ModifiedDate,
                                                                              op_o_p.op_o.o.Version,
                                                                              op_o_p.p.Name,
                                                                              null,
                                                                              op_o_p.op_o.o.PackageID))
                                          .Concat(fltDiagram.Select(d_p => SearchItem.Create(typeof(RepoTreeBranchDiagram),
                                                                                             d_p.d.Name,
                                                                                             d_p.d.Type,
                                                                                             d_p.d.Stereotype,
                                                                                             d_p.d.Notes,
                                                                                             d_p.d.DiagramGUID,
                                                                                             d_p.d.Author,
                                                                                             d_p.d.CreatedDate,
                                                                                             d_p.d.ModifiedDate,
                                                                                             d_p.d.Version,
                                                                                             d_p.p.Name,
                                                                                             null,
                                                                                             d_p.d.PackageID)))
                                          .Concat(fltElement.Select(o_p => SearchItem.Create(o_p.o.Type == "Package"
                                                                                                 ? typeof(RepoTreeBranchPackage)
                                                                                                 : typeof(RepoTreeBranchElement),
                                                                                             o_p.o.Name,
                                                                                             o_p.o.Type,
                                                                                             o_p.o.Stereotype,
                                                                                             o_p.o.Note,
                                                                                             o_p.o.ObjectGUID,
                                                                                             o_p.o.Author,
                                                                                             o_p.o.CreatedDate,
                                                                                             o_p.o.ModifiedDate,
                                                                                             o_p.o.Version,
                                                                                             o_p.p.Name,
                                                                                             o_p.o.Status,
                                                                                             o_p.o.PackageID)))
                                          .Concat(fltElementObjectResources.Select(or_o_p => SearchItem.Create(or_o_p.or_o.o.Type == "Package"
                                                                                                                   ? typeof(RepoTreeBranchPackage)
                                                                                                                   : typeof(RepoTreeBranchElement),
                                                                                                               or_o_p.or_o.o.Name,
                                                                                                               or_o_p.or_o.o.Type,
                                                                                                               or_o_p.or_o.o.Stereotype,
                                                                                                               or_o_p.or_o.o.Note,
                                                                                                               or_o_p.or_o.o.ObjectGUID,
                                                                                                               or_o_p.or_o.o.Author,
                                                                                                               or_o_p.or_o.o.CreatedDate,
                                                                                                               or_o_p.or_o.o.ModifiedDate,
                                                                                                               or_o_p.or_o.o.Version,
                                                                                                               or_o_p.p.Name,
                                                                                                               null,
                                                                                                               or_o_p.or_o.o.PackageID)))
                                          .Concat(fltElementObjectConstraints.Select(or_o_p => SearchItem.Create(or_o_p.or_o.o.Type == "Package"
                                                                                                                     ? typeof(RepoTreeBranchPackage)
                                                                                                                     : typeof(RepoTreeBranchElement),
                                                                                                                 or_o_p.or_o.o.Name,
                                                                                                                 or_o_p.or_o.o.Type,
                                                                                                                 or_o_p.or_o.o.Stereotype,
                                                                                                                 or_o_p.or_o.o.Note,
                                                                                                                 or_o_p.or_o.o.ObjectGUID,
                                                                                                                 or_o_p.or_o.o.Author,
                                                                                                                 or_o_p.or_o.o.CreatedDate,
                                                                                                                 or_o_p.or_o.o.ModifiedDate,
                                                                                                                 or_o_p.or_o.o.Version,
                                                                                                                 or_o_p.p.Name,
                                                                                                                 null,
                                                                                                                 or_o_p.or_o.o.PackageID)))
                                          .Concat(fltOperation.Select(op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation),
                                                                                                  op_o_p.op_o.op.Name,
                                                                                                  op_o_p.op_o.op.Type,
                                                                                                  op_o_p.op_o.op.Stereotype,
                                                                                                  op_o_p.op_o.op.Notes,
                                                                                                  op_o_p.op_o.op.OperationGUID,
                                                                                                  string.Empty,
                                                                                                  null,
                                                                                                  null,
                                                                                                  string.Empty,
                                                                                                  op_o_p.p.Name,
                                                                                                  null,
                                                                                                  op_o_p.op_o.o.PackageID)))
                                          .Concat(fltOperationParams.Select(opp_op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation),
                                                                                                            opp_op_o_p.opp_op_o.opp_op.op.Name,
                                                                                                            opp_op_o_p.opp_op_o.opp_op.op.Type,
                                                                                                            opp_op_o_p.opp_op_o.opp_op.op.Stereotype,
                                                                                                            opp_op_o_p.opp_op_o.opp_op.op.Notes,
                                                                                                            opp_op_o_p.opp_op_o.opp_op.op.OperationGUID,
                                                                                                            string.Empty,
                                                                                                            null,
                                                                                                            null,
                                                                                                            string.Empty,
                                                                                                            opp_op_o_p.p.Name,
                                                                                                            null,
                                                                                                            opp_op_o_p.opp_op_o.o.PackageID)))
                                          .Concat(fltOperationTags.Select(opt_op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation),
                                                                                                          opt_op_o_p.opt_op_o.opt_op.op.Name,
                                                                                                          opt_op_o_p.opt_op_o.opt_op.op.Type,
                                                                                                          opt_op_o_p.opt_op_o.opt_op.op.Stereotype,
                                                                                                          opt_op_o_p.opt_op_o.opt_op.op.Notes,
                                                                                                          opt_op_o_p.opt_op_o.opt_op.op.OperationGUID,
                                                                                                          string.Empty,
                                                                                                          null,
                                                                                                          null,
                                                                                                          string.Empty,
                                                                                                          opt_op_o_p.p.Name,
                                                                                                          null,
                                                                                                          opt_op_o_p.opt_op_o.o.PackageID)))
                                          .Concat(fltAttribute.Select(a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute),
                                                                                                 a_o_p.a_o.a.Name,
                                                                                                 a_o_p.a_o.a.Type,
                                                                                                 a_o_p.a_o.a.Stereotype,
                                                                                                 a_o_p.a_o.a.Notes,
                                                                                                 a_o_p.a_o.a.AttributeGUID,
                                                                                                 string.Empty,
                                                                                                 null,
                                                                                                 null,
                                                                                                 string.Empty,
                                                                                                 a_o_p.p.Name,
                                                                                                 null,
                                                                                                 a_o_p.a_o.o.PackageID)))
                                          .Concat(fltAttributeTags.Select(at_a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute),
                                                                                                        at_a_o_p.at_a_o.at_a.a.Name,
                                                                                                        at_a_o_p.at_a_o.at_a.a.Type,
                                                                                                        at_a_o_p.at_a_o.at_a.a.Stereotype,
                                                                                                        at_a_o_p.at_a_o.at_a.a.Notes,
                                                                                                        at_a_o_p.at_a_o.at_a.a.AttributeGUID,
                                                                                                        string.Empty,
                                                                                                        null,
                                                                                                        null,
                                                                                                        string.Empty,
                                                                                                        at_a_o_p.p.Name,
                                                                                                        null,
                                                                                                        at_a_o_p.at_a_o.o.PackageID)))
                                          .Concat(fltAttributeConstraints.Select(ac_a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute),
                                                                                                               ac_a_o_p.ac_a_o.ac_a.a.Name,
                                                                                                               ac_a_o_p.ac_a_o.ac_a.a.Type,
                                                                                                               ac_a_o_p.ac_a_o.ac_a.a.Stereotype,
                                                                                                               ac_a_o_p.ac_a_o.ac_a.a.Notes,
                                                                                                               ac_a_o_p.ac_a_o.ac_a.a.AttributeGUID,
                                                                                                               string.Empty,
                                                                                                               null,
                                                                                                               null,
                                                                                                               string.Empty,
                                                                                                               ac_a_o_p.p.Name,
                                                                                                               null,
                                                                                                               ac_a_o_p.ac_a_o.o.PackageID)))
                                          .Concat(fltScenarios.Select(o => SearchItem.Create(o.Type == "Package"
                                                                                                 ? typeof(RepoTreeBranchPackage)
                                                                                                 : typeof(RepoTreeBranchElement),
                                                                                             o.Name,
                                                                                             o.Type,
                                                                                             o.Stereotype,
                                                                                             o.Note,
                                                                                             o.ObjectGUID,
                                                                                             o.Author,
                                                                                             o.CreatedDate,
                                                                                             o.ModifiedDate,
                                                                                             o.Version,
                                                                                             o.package.Name,
                                                                                             null,
                                                                                             o.PackageID)))
                                          .Concat(fltTests.Select(o => SearchItem.Create(o.Type == "Package"
                                                                                             ? typeof(RepoTreeBranchPackage)
                                                                                             : typeof(RepoTreeBranchElement),
                                                                                         o.Name,
                                                                                         o.Type,
                                                                                         o.Stereotype,
                                                                                         o.Note,
                                                                                         o.ObjectGUID,
                                                                                         o.Author,
                                                                                         o.CreatedDate,
                                                                                         o.ModifiedDate,
                                                                                         o.Version,
                                                                                         o.package.Name,
                                                                                         null,
                                                                                         o.PackageID)))
                                          .Concat(fltFiles.Select(o => SearchItem.Create(o.Type == "Package"
                                                                                             ? typeof(RepoTreeBranchPackage)
                                                                                             : typeof(RepoTreeBranchElement),
                                                                                         o.Name,
                                                                                         o.Type,
                                                                                         o.Stereotype,
                                                                                         o.Note,
                                                                                         o.ObjectGUID,
                                                                                         o.Author,
                                                                                         o.CreatedDate,
                                                                                         o.ModifiedDate,
                                                                                         o.Version,
                                                                                         o.package.Name,
                                                                                         null,
                                                                                         o.PackageID)))
                                          .Concat(fltProperties.Select(o => SearchItem.Create(o.Type == "Package"
                                                                                                  ? typeof(RepoTreeBranchPackage)
                                                                                                  : typeof(RepoTreeBranchElement),
                                                                                              o.Name,
                                                                                              o.Type,
                                                                                              o.Stereotype,
                                                                                              o.Note,
                                                                                              o.ObjectGUID,
                                                                                              o.Author,
                                                                                              o.CreatedDate,
                                                                                              o.ModifiedDate,
                                                                                              o.Version,
                                                                                              o.package.Name,
                                                                                              null,
                                                                                              o.PackageID)))
                                          .ToList();

        // Items are ordered by class name first, then by name with an alphanumeric comparer.
        // Example: "Item2" sorts before "Item10".
        return this.GetTreePackages(packages,
                                    p => p.OrderBy(ItemClassNameOrderBy)
                                          .ThenBy(ItemNameOrderBy, new AlphanumComparator<string>()));
    }
    #endregion
}
