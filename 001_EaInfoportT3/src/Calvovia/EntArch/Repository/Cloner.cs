/*
 * Copies repository rows in place. Each source row is read untracked, cloned, given a new GUID and
 * new parent ids, and inserted through EntArchRow.Insert, which writes the new id back into the
 * copy. Dictionaries from old to new object and diagram ids fill up as the recursion runs. The
 * package overload then uses them to copy connectors whose two ends were both copied, and the
 * objects and links of the copied diagrams. Those point at the copies where they exist and at the
 * originals otherwise. The element overload keeps its id map to itself and copies no connectors or
 * diagrams.
 */
using System.Linq;
using Calvovia.EntArch.Repository;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.Package;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository
{
    /// <summary>Which children a copy takes along.</summary>
    public enum EntityKind
    {
        All
    }
}

namespace Calvovia.EntArch.Reconciliation.Clonners
{
    /// <summary>
    /// Copies an element or a package beside the original (or into target), with new ids and
    /// GUIDs: an element with its tagged values, attributes, operations (with their parameters) and
    /// child elements, a package with its element, its elements, its diagrams and its packages, down
    /// to depth levels, and the connectors between the copied elements; a copied diagram shows the
    /// copies where its original shows the originals.
    /// </summary>
    public static class Cloner
    {
        /// <summary>
        /// Places the copy in target's package, or in the source's own package when target is null.
        /// It keeps the source's parent element id, or 0 when there is none.
        /// </summary>
        public static EntArchElement CloneBranchChildren(EntArchElement element, EntityKind kind, int depth, EntArchPackage target)
        {
            var context = element.Context;
            var source = context.TObject.AsNoTracking().Single(o => o.ObjectID == element.Id);
            return new EntArchElement(context, CloneElement(context, source, target?.Id ?? source.PackageID, source.ParentID ?? 0, depth, new Dictionary<int, int>()));
        }

        /// <summary>
        /// depth counts levels below the package. Depth 0 copies only the package and its package
        /// element. Depth 1 adds the top-level elements without their child elements, the package's
        /// own diagrams, and child packages reduced to their package row and package element.
        /// </summary>
        public static EntArchPackage CloneBranchChildren(EntArchPackage package, EntityKind kind, int depth, EntArchPackage target)
        {
            var context = package.Context;
            var source = context.TPackage.AsNoTracking().Single(p => p.PackageID == package.Id);
            var objects = new Dictionary<int, int>();
            var diagrams = new Dictionary<int, int>();
            // The rows are copied first, so both id maps are complete before any connector or
            // diagram content is remapped.
            var copy = ClonePackage(context, source, target?.Id ?? source.ParentID, depth, objects, diagrams);
            var connectors = new Dictionary<int, int>();
            // Only connectors with both ends among the copied elements are copied. With objects
            // mapping 10 to 50 and 11 to 51, a connector from 10 to 11 becomes one from 50 to 51,
            // while a connector from 10 to 99 is left out.
            foreach (var connector in context.TConnectors.AsNoTracking().Where(c => objects.Keys.Contains(c.Start_ObjectID) && objects.Keys.Contains(c.End_ObjectID)).ToList())
            {
                var connectorCopy = (TConnector)connector.Clone();
                connectorCopy.Start_ObjectID = objects[connector.Start_ObjectID];
                connectorCopy.End_ObjectID = objects[connector.End_ObjectID];
                connectorCopy.Ea_Guid = EntArchRow.NewGuid();
                EntArchRow.Insert(context, connectorCopy, r => r.ConnectorId, (r, id) => r.ConnectorId = id);
                // Recorded so the links of copied diagrams can point at the copied connector.
                connectors[connector.ConnectorId] = connectorCopy.ConnectorId;
            }

            foreach (var diagramObject in context.TDiagramObjects.AsNoTracking().Where(o => diagrams.Keys.Contains(o.DiagramID)).ToList())
            {
                var objectCopy = (TDiagramObjects)diagramObject.Clone();
                objectCopy.DiagramID = diagrams[diagramObject.DiagramID];
                // An element shown on the diagram but not copied keeps its original id, so the
                // copied diagram still shows the original.
                objectCopy.ObjectID = objects.GetValueOrDefault(diagramObject.ObjectID, diagramObject.ObjectID);
                EntArchRow.Insert(context, objectCopy, r => r.InstanceID, (r, id) => r.InstanceID = id);
            }

            foreach (var link in context.TDiagramLinks.AsNoTracking().Where(l => diagrams.Keys.Contains(l.DiagramId)).ToList())
            {
                var linkCopy = (TDiagramLinks)link.Clone();
                linkCopy.DiagramId = diagrams[link.DiagramId];
                // Links of connectors that were not copied keep the original connector id.
                linkCopy.ConnectorId = connectors.GetValueOrDefault(link.ConnectorId, link.ConnectorId);
                EntArchRow.Insert(context, linkCopy, r => r.InstanceId, (r, id) => r.InstanceId = id);
            }

            return new EntArchPackage(context, copy);
        }

        private static TPackage ClonePackage(RepositoryDbContext context, TPackage source, int parentId, int depth, Dictionary<int, int> objects, Dictionary<int, int> diagrams)
        {
            var copy = (TPackage)source.Clone();
            copy.ParentID = parentId;
            copy.PackageGUID = EntArchRow.NewGuid();
            // Inserted first so that copy.PackageID holds the new id referenced by the elements,
            // diagrams and child packages copied below.
            EntArchRow.Insert(context, copy, r => r.PackageID, (r, id) => r.PackageID = id);

            // The element standing for the package shares its GUID. Its copy takes the new package
            // GUID, records the new package id in Pdata1 and sits in the parent package.
            var packageElement = context.TObject.AsNoTracking().FirstOrDefault(o => o.ObjectGUID == source.PackageGUID);
            if (packageElement != null)
            {
                var elementCopy = (TObject)packageElement.Clone();
                elementCopy.ObjectGUID = copy.PackageGUID;
                elementCopy.Pdata1 = copy.PackageID.ToString();
                elementCopy.PackageID = parentId;
                EntArchRow.Insert(context, elementCopy, r => r.ObjectID, (r, id) => r.ObjectID = id);
                // Mapped so that connectors ending at the package element are copied along with
                // it.
                objects[packageElement.ObjectID] = elementCopy.ObjectID;
            }

            if (depth <= 0)
            {
                return copy;
            }

            // Only top-level elements are taken, and Package-type objects are left out because
            // ClonePackage copies those with their packages. Each element gets depth - 1, so its
            // nested elements go one level less deep.
            foreach (var element in context.TObject.AsNoTracking().Where(o => o.PackageID == source.PackageID && (o.ParentID ?? 0) == 0 && o.Type != "Package").ToList())
            {
                CloneElement(context, element, copy.PackageID, 0, depth - 1, objects);
            }

            // Only diagrams directly in the package, with ParentID null or 0, are copied here.
            foreach (var diagram in context.TDiagram.AsNoTracking().Where(d => d.PackageID == source.PackageID && (d.ParentID ?? 0) == 0).ToList())
            {
                var diagramCopy = (TDiagram)diagram.Clone();
                diagramCopy.PackageID = copy.PackageID;
                diagramCopy.DiagramGUID = EntArchRow.NewGuid();
                EntArchRow.Insert(context, diagramCopy, r => r.DiagramID, (r, id) => r.DiagramID = id);
                diagrams[diagram.DiagramID] = diagramCopy.DiagramID;
            }

            foreach (var child in context.TPackage.AsNoTracking().Where(p => p.ParentID == source.PackageID).ToList())
            {
                // Each child package recurses with one level less depth and shares the same id
                // maps.
                ClonePackage(context, child, copy.PackageID, depth - 1, objects, diagrams);
            }

            return copy;
        }

        private static TObject CloneElement(RepositoryDbContext context, TObject source, int packageId, int parentId, int depth, Dictionary<int, int> objects)
        {
            var copy = (TObject)source.Clone();
            copy.PackageID = packageId;
            copy.ParentID = parentId;
            copy.ObjectGUID = EntArchRow.NewGuid();
            EntArchRow.Insert(context, copy, r => r.ObjectID, (r, id) => r.ObjectID = id);
            // Recorded before the recursion, so connectors and diagram objects can later find the
            // copy.
            objects[source.ObjectID] = copy.ObjectID;

            foreach (var tag in context.TObjectProperties.AsNoTracking().Where(t => t.ObjectID == source.ObjectID).ToList())
            {
                var tagCopy = (TObjectProperties)tag.Clone();
                tagCopy.ObjectID = copy.ObjectID;
                tagCopy.PropertyGUID = EntArchRow.NewGuid();
                EntArchRow.Insert(context, tagCopy, r => r.PropertyID, (r, id) => r.PropertyID = id);
            }

            foreach (var attribute in context.TAttribute.AsNoTracking().Where(a => a.ObjectID == source.ObjectID).ToList())
            {
                var attributeCopy = (TAttribute)attribute.Clone();
                attributeCopy.ObjectID = copy.ObjectID;
                attributeCopy.AttributeGUID = EntArchRow.NewGuid();
                EntArchRow.Insert(context, attributeCopy, r => r.AttributeID, (r, id) => r.AttributeID = id);
            }

            foreach (var operation in context.TOperation.AsNoTracking().Where(o => o.ObjectID == source.ObjectID).ToList())
            {
                var operationCopy = (TOperation)operation.Clone();
                operationCopy.ObjectID = copy.ObjectID;
                operationCopy.OperationGUID = EntArchRow.NewGuid();
                EntArchRow.Insert(context, operationCopy, r => r.OperationID, (r, id) => r.OperationID = id);
                // Parameters are read by the original operation id and written with the copy's id;
                // they get no new GUID, and Insert is called without an id callback.
                foreach (var parameter in context.TOperationParams.AsNoTracking().Where(p => p.OperationID == operation.OperationID).ToList())
                {
                    var parameterCopy = (TOperationParams)parameter.Clone();
                    parameterCopy.OperationID = operationCopy.OperationID;
                    EntArchRow.Insert(context, parameterCopy);
                }
            }

            // Nested elements go into the same package one level less deep. Depth 2 copies
            // children and grandchildren, and the grandchildren's own children are not copied.
            if (depth > 0)
            {
                foreach (var child in context.TObject.AsNoTracking().Where(o => o.ParentID == source.ObjectID).ToList())
                {
                    CloneElement(context, child, packageId, copy.ObjectID, depth - 1, objects);
                }
            }

            return copy;
        }
    }
}
