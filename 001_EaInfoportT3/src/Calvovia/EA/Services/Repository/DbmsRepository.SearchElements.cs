/*
 * Runs a free-text search over a modelling repository's tables and returns one flat list of hits.
 * Each query joins a matching row up to its owning object, operation or attribute and then to that
 * owner's package. It filters with Contains on the term and maps each row through
 * SearchItem.Create. The resulting entry records which tree-node type it represents, its
 * descriptive fields, the package name as Location, and the PackageId. The joins and filters run
 * in the query provider, while AsEnumerable moves each Select into memory so SearchItem.Create
 * runs on materialized rows. Results are appended in a fixed order of queries with no
 * de-duplication.
 */
using Calvovia.AspNetCore.Search;
using EaInfoportT3.Models.Repository;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Services;
using System.Collections.Generic;
using System.Linq;

namespace Calvovia.EA.Services.Repository
{
    public partial class DbmsRepository : DbmsDetail
    {
        /// <summary>
        /// Hits come back in query order: object names first (ordered by name), then files,
        /// resources, diagrams, object constraints, operation tags, operations, operation
        /// parameters, attributes, attribute tags, attribute constraints, scenarios, tests and
        /// object properties. An element appears once per matching row, so an object named "Order"
        /// with a file "Order.pdf" and two properties whose value contains "Order" yields four
        /// entries. All joins are inner joins, so a row whose owner or package is absent is never
        /// returned. If the first query alone fills limit, the final Take drops every later entry,
        /// though each later query still runs.
        /// </summary>
        public IEnumerable<IDictionary<string, object>> SearchElements(string term, int limit = 20)
        {
            // Only this first query is sorted and capped by limit; every later query is unbounded,
            // so the combined list is cut to limit before it is returned. With limit 20 and 50
            // matching attributes, 20 entries come back.
            var searchResultList = (from o in context.TObjects
                                    join pk in context.TPackages on o.PackageID equals pk.PackageID
                                    where o.Name.Contains(term)
                                    orderby o.Name
                                    select new { o, pk })
                                    .Take(limit).AsEnumerable()
                                    .Select(os_o_p => SearchItem.Create(os_o_p.o.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), os_o_p.o.Name, os_o_p.o.Type, os_o_p.o.Stereotype, os_o_p.o.Note, os_o_p.o.ObjectGUID, os_o_p.o.Author, os_o_p.o.CreatedDate, os_o_p.o.ModifiedDate, os_o_p.o.Version, os_o_p.pk.Name, Status: os_o_p.o.Status, PackageId: os_o_p.o.PackageID))
                                    .ToList();

            // Matches on the file's own name but reports the owning object, with that object's
            // name, note and metadata. Objects of type "Package" are excluded here and in every
            // later object-based query, so packages are found only by name in the first query.
            // These entries pass no Status, unlike the first query.
            searchResultList.AddRange(context.TObjectFiles.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => p.m.x.Name.Contains(term) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(of_o_p => SearchItem.Create(of_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), of_o_p.m.y.Name, Type: of_o_p.m.y.Type, Stereotype: of_o_p.m.y.Stereotype, Description: of_o_p.m.y.Note, Guid: of_o_p.m.y.ObjectGUID, Author: of_o_p.m.y.Author, CreatedDate: of_o_p.m.y.CreatedDate, ModifiedDate: of_o_p.m.y.ModifiedDate, Version: of_o_p.m.y.Version, Location: of_o_p.z.Name, PackageId: of_o_p.m.y.PackageID)));
            // Same shape as the file query, matching on the resource's name and reporting the
            // owning non-package object.
            searchResultList.AddRange(context.TObjectResources.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => p.m.x.Name.Contains(term) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(or_o_p => SearchItem.Create(or_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), or_o_p.m.y.Name, Type: or_o_p.m.y.Type, Stereotype: or_o_p.m.y.Stereotype, Description: or_o_p.m.y.Note, Guid: or_o_p.m.y.ObjectGUID, Author: or_o_p.m.y.Author, CreatedDate: or_o_p.m.y.CreatedDate, ModifiedDate: or_o_p.m.y.ModifiedDate, Version: or_o_p.m.y.Version, Location: or_o_p.z.Name, PackageId: or_o_p.m.y.PackageID)));
            // Diagrams join straight to their package rather than through an object, and every hit
            // is typed as a diagram node carrying the diagram's own notes, GUID and metadata.
            searchResultList.AddRange(context.TDiagrams
                .Join(context.TPackages, d => d.PackageID, p => p.PackageID, (d, p) => new { d, p })
                .Where(d_p => d_p.d.Name.Contains(term))
                .AsEnumerable()
                .Select(d_p => SearchItem.Create(typeof(RepoTreeBranchDiagram), d_p.d.Name, Type: d_p.d.Type, Stereotype: d_p.d.Stereotype, Description: d_p.d.Notes, Guid: d_p.d.DiagramGUID, Author: d_p.d.Author, CreatedDate: d_p.d.CreatedDate, ModifiedDate: d_p.d.ModifiedDate, Version: d_p.d.Version, Location: d_p.p.Name, PackageId: d_p.d.PackageID)));

            // Matches on the constraint's name and reports the owning non-package object, like the
            // file and resource queries.
            searchResultList.AddRange(context.TObjectConstraints.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => p.m.x.Name.Contains(term) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(or_o_p => SearchItem.Create(or_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), or_o_p.m.y.Name, Type: or_o_p.m.y.Type, Stereotype: or_o_p.m.y.Stereotype, Description: or_o_p.m.y.Note, Guid: or_o_p.m.y.ObjectGUID, Author: or_o_p.m.y.Author, CreatedDate: or_o_p.m.y.CreatedDate, ModifiedDate: or_o_p.m.y.ModifiedDate, Version: or_o_p.m.y.Version, Location: or_o_p.z.Name, PackageId: or_o_p.m.y.PackageID)));

            // Tagged values on operations are linked by ElementID to OperationID, and a hit on
            // either the tag's Property or its Value yields an operation entry. Operations carry
            // no author, dates or version here, so those are set to empty strings and null.
            // Location and PackageId come from the object that owns the operation, two joins away.
            var foResult2 = context.TOperationTags.Join(context.TOperations, t => t.ElementID, o => o.OperationID, (t, o) => new { t, o })
                .Join(context.TObjects, to => to.o.ObjectID, o => o.ObjectID, (to, o) => new { to, o })
                .Join(context.TPackages, too => too.o.PackageID, p => p.PackageID, (too, p) => new { too, p })
                .Where(opt_op_o_p => opt_op_o_p.too.to.t.Property.Contains(term) || opt_op_o_p.too.to.t.Value.Contains(term))
                .AsEnumerable()
                .Select(opt_op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation), opt_op_o_p.too.to.o.Name, Type: opt_op_o_p.too.to.o.Type, Stereotype: opt_op_o_p.too.to.o.Stereotype, Description: opt_op_o_p.too.to.o.Notes, Guid: opt_op_o_p.too.to.o.OperationGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: opt_op_o_p.p.Name, PackageId: opt_op_o_p.too.o.PackageID));
            searchResultList.AddRange(foResult2);

            // Matches an operation by its own name, stereotype or type. An operation that matches
            // on several of these still gives one entry, since the three tests are ORed in a
            // single Where.
            var foResult = context.TOperations
                .Join(context.TObjects, o => o.ObjectID, ob => ob.ObjectID, (o, ob) => new { o, ob })
                .Join(context.TPackages, oo => oo.ob.PackageID, p => p.PackageID, (oo, p) => new { oo, p })
                .Where(op_o_p => op_o_p.oo.o.Name.Contains(term) || op_o_p.oo.o.Stereotype.Contains(term) || op_o_p.oo.o.Type.Contains(term))
                .AsEnumerable()
                .Select(op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation), op_o_p.oo.o.Name, Type: op_o_p.oo.o.Type, Stereotype: op_o_p.oo.o.Stereotype, Description: op_o_p.oo.o.Notes, Guid: op_o_p.oo.o.OperationGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: op_o_p.p.Name, PackageId: op_o_p.oo.ob.PackageID));
            searchResultList.AddRange(foResult);

            // Parameters point to their operation by OperationID. A hit on a parameter's name,
            // type or default reports the operation, not the parameter, so an operation with three
            // matching parameters appears three times.
            var foResult3 = context.TOperationParams.Join(context.TOperations, t => t.OperationID, o => o.OperationID, (t, o) => new { t, o })
                .Join(context.TObjects, to => to.o.ObjectID, o => o.ObjectID, (to, o) => new { to, o })
                .Join(context.TPackages, too => too.o.PackageID, p => p.PackageID, (too, p) => new { too, p })
                .Where(t => t.too.to.t.Name.Contains(term) || t.too.to.t.Type.Contains(term) || t.too.to.t.Default.Contains(term))
                .AsEnumerable()
                .Select(opp_op_o_p => SearchItem.Create(typeof(RepoTreeBranchOperation), opp_op_o_p.too.to.o.Name, Type: opp_op_o_p.too.to.o.Type, Stereotype: opp_op_o_p.too.to.o.Stereotype, Description: opp_op_o_p.too.to.o.Notes, Guid: opp_op_o_p.too.to.o.OperationGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: opp_op_o_p.p.Name, PackageId: opp_op_o_p.too.o.PackageID));
            searchResultList.AddRange(foResult3);
            // Attributes are matched by name, stereotype or type and reported as attribute nodes
            // with the attribute's own GUID and notes. As with operations, author, dates and
            // version are left empty.
            var aoResult = context.TAttributes
                .Join(context.TObjects, a => a.ObjectID, o => o.ObjectID, (a, o) => new { a, o })
                .Join(context.TPackages, ao => ao.o.PackageID, p => p.PackageID, (ao, p) => new { ao, p })
                .Where(a_o_p => a_o_p.ao.a.Name.Contains(term) || a_o_p.ao.a.Stereotype.Contains(term) || a_o_p.ao.a.Type.Contains(term))
                .AsEnumerable()
                .Select(a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute), a_o_p.ao.a.Name, Type: a_o_p.ao.a.Type, Stereotype: a_o_p.ao.a.Stereotype, Description: a_o_p.ao.a.Notes, Guid: a_o_p.ao.a.AttributeGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: a_o_p.p.Name, PackageId: a_o_p.ao.o.PackageID));
            searchResultList.AddRange(aoResult);
            // Attribute tags reach the attribute through ElementID matched to the attribute's ID,
            // then the owning object and its package. Either Property or Value may match.
            var aoResult2 = context.TAttributeTags.Join(context.TAttributes, t => t.ElementID, o => o.ID, (t, o) => new { t, o })
                .Join(context.TObjects, to => to.o.ObjectID, o => o.ObjectID, (to, o) => new { to, o })
                .Join(context.TPackages, too => too.o.PackageID, p => p.PackageID, (too, p) => new { too, p })
                .Where(at_a_o_p => at_a_o_p.too.to.t.Property.Contains(term) || at_a_o_p.too.to.t.Value.Contains(term))
                .AsEnumerable()
                .Select(at_a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute), at_a_o_p.too.to.o.Name, Type: at_a_o_p.too.to.o.Type, Stereotype: at_a_o_p.too.to.o.Stereotype, Description: at_a_o_p.too.to.o.Notes, Guid: at_a_o_p.too.to.o.AttributeGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: at_a_o_p.p.Name, PackageId: at_a_o_p.too.o.PackageID));
            searchResultList.AddRange(aoResult2);
            // The constraint row is joined to the attribute on ID against ID. A hit on the
            // constraint text or its notes reports the attribute, not the constraint.
            var aoResult3 = context.TAttributeConstraints.Join(context.TAttributes, t => t.ID, o => o.ID, (t, o) => new { t, o })
                .Join(context.TObjects, to => to.o.ObjectID, o => o.ObjectID, (to, o) => new { to, o })
                .Join(context.TPackages, too => too.o.PackageID, p => p.PackageID, (too, p) => new { too, p })
                .Where(ac_a_o_p => ac_a_o_p.too.to.t.Constraint.Contains(term) || ac_a_o_p.too.to.t.Notes.Contains(term))
                .AsEnumerable()
                .Select(ac_a_o_p => SearchItem.Create(typeof(RepoTreeBranchAttribute), ac_a_o_p.too.to.o.Name, Type: ac_a_o_p.too.to.o.Type, Stereotype: ac_a_o_p.too.to.o.Stereotype, Description: ac_a_o_p.too.to.o.Notes, Guid: ac_a_o_p.too.to.o.AttributeGUID, Author: "", CreatedDate: null, ModifiedDate: null, Version: "", Location: ac_a_o_p.p.Name, PackageId: ac_a_o_p.too.o.PackageID));
            searchResultList.AddRange(aoResult3);

            // Scenarios match on their notes only, not on a name, and report the owning
            // non-package object.
            searchResultList.AddRange(context.TObjectScenarios.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => p.m.x.Notes.Contains(term) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(os_o_p => SearchItem.Create(os_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), os_o_p.m.y.Name, Type: os_o_p.m.y.Type, Stereotype: os_o_p.m.y.Stereotype, Description: os_o_p.m.y.Note, Guid: os_o_p.m.y.ObjectGUID, Author: os_o_p.m.y.Author, CreatedDate: os_o_p.m.y.CreatedDate, ModifiedDate: os_o_p.m.y.ModifiedDate, Version: os_o_p.m.y.Version, Location: os_o_p.z.Name, PackageId: os_o_p.m.y.PackageID)));

            // Tests likewise match on their notes only and report the owning non-package object.
            searchResultList.AddRange(context.TObjectTests.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => p.m.x.Notes.Contains(term) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(ot_o_p => SearchItem.Create(ot_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), ot_o_p.m.y.Name, Type: ot_o_p.m.y.Type, Stereotype: ot_o_p.m.y.Stereotype, Description: ot_o_p.m.y.Note, Guid: ot_o_p.m.y.ObjectGUID, Author: ot_o_p.m.y.Author, CreatedDate: ot_o_p.m.y.CreatedDate, ModifiedDate: ot_o_p.m.y.ModifiedDate, Version: ot_o_p.m.y.Version, Location: ot_o_p.z.Name, PackageId: ot_o_p.m.y.PackageID)));

            // Object properties match on either Property or Value. The parentheses keep the
            // package-type exclusion applied to both branches of the OR.
            searchResultList.AddRange(context.TObjectProperties.Join(context.TObjects, x => x.ObjectID, y => y.ObjectID, (x, y) => new { x, y })
                .Join(context.TPackages, m => m.y.PackageID, z => z.PackageID, (m, z) => new { m, z })
                .Where(p => (p.m.x.Property.Contains(term) || p.m.x.Value.Contains(term)) && p.m.y.Type != "Package")
                .AsEnumerable()
                .Select(op_o_p => SearchItem.Create(op_o_p.m.y.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement), op_o_p.m.y.Name, Type: op_o_p.m.y.Type, Stereotype: op_o_p.m.y.Stereotype, Description: op_o_p.m.y.Note, Guid: op_o_p.m.y.ObjectGUID, Author: op_o_p.m.y.Author, CreatedDate: op_o_p.m.y.CreatedDate, ModifiedDate: op_o_p.m.y.ModifiedDate, Version: op_o_p.m.y.Version, Location: op_o_p.z.Name, PackageId: op_o_p.m.y.PackageID)));
            // Keeps the earliest entries up to limit and returns them as a new list. With limit 0
            // both the first query and this Take yield nothing, so the result is empty.
            return searchResultList.Take(limit).ToList();
        }
    }
}
