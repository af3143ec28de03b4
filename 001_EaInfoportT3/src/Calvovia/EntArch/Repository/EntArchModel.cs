/*
 * Wraps packages, diagrams with their element placements, attributes, operations and connectors in
 * the same row-wrapper style, each tied to the shared RepositoryDbContext. A package pairs with
 * the t_object row that has the same GUID. It looks that row up lazily and keeps it, copies its
 * own name and version onto it when written, and deletes it along with itself. Diagrams list and
 * delete their placement rows, and each placement exposes its bounds and a parsed view of its
 * style string. Attribute and operation tags reuse the element tagged-value type by overriding its
 * properties onto their own tables, and a connector's delete reports a database failure as a
 * message instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity.Element;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Entity.Package
{
    /// <summary>A package (t_package) and the element that stands for it in t_object.</summary>
    public class EntArchPackage : EntArchRow
    {
        public EntArchPackage(RepositoryDbContext context, TPackage row) : base(context, row)
        {
        }

        private TPackage Row => (TPackage)RowObject;

        public int Id => Row.PackageID;
        public string Guid => Row.PackageGUID;
        public string Name { get => Row.Name; set => Row.Name = value; }
        public string Version { get => Row.Version; set => Row.Version = value; }

        /// <summary>
        /// Holds the found element so that UpdateAsync and DeleteAsync act on the same instance a
        /// caller may already have read and changed.
        /// </summary>
        private EntArchElement _associatedElement;

        /// <summary>The package's element (same GUID); null when the repository holds none.</summary>
        public EntArchElement AssociatedElement
        {
            get
            {
                // A null field means either not yet looked up or not found, so a package without
                // an element queries again on every access.
                if (_associatedElement == null)
                {
                    // Matched by GUID rather than by an id column, since the package and its
                    // element share the GUID; if several rows share it, FirstOrDefault takes one
                    // of them.
                    var row = Context.TObject.AsNoTracking().FirstOrDefault(o => o.ObjectGUID == Row.PackageGUID);
                    _associatedElement = row == null ? null : new EntArchElement(Context, row);
                }

                return _associatedElement;
            }
        }

        /// <summary>Writes the package and its element, which takes the package's name and version.</summary>
        public override async Task UpdateAsync()
        {
            // The package row is written first; the cached element then takes the package's
            // current Name and Version, overwriting any value set on it directly, and is written
            // in turn.
            await base.UpdateAsync();
            if (AssociatedElement != null)
            {
                AssociatedElement.Name = Name;
                AssociatedElement.Version = Version;
                await AssociatedElement.UpdateAsync();
            }
        }

        public override async Task DeleteAsync()
        {
            // Deleting the element afterwards also runs EntArchElement.DeleteAsync's cleanup of
            // its tagged values, diagram places and connectors; the GUID lookup still works once
            // the package row is gone, because it reads t_object.
            await base.DeleteAsync();
            if (AssociatedElement != null)
            {
                await AssociatedElement.DeleteAsync();
            }
        }
    }
}

namespace Calvovia.EntArch.Repository.Entity.Diagram
{
    public class EntArchDiagram : EntArchRow
    {
        public EntArchDiagram(RepositoryDbContext context, TDiagram row) : base(context, row)
        {
        }

        private TDiagram Row => (TDiagram)RowObject;

        public int Id => Row.DiagramID;
        public string Guid => Row.DiagramGUID;
        public string Name { get => Row.Name; set => Row.Name = value; }
        public string Version { get => Row.Version; set => Row.Version = value; }
        public string Author { get => Row.Author; set => Row.Author = value; }
        /// <summary>
        /// A diagram with no stored size reads as 0 by 0.
        /// </summary>
        public int Cx => Row.Cx ?? 0;
        public int Cy => Row.Cy ?? 0;

        /// <summary>
        /// One untracked query by DiagramID; a diagram that places nothing gives an empty list.
        /// </summary>
        public async Task<IList<EntArchDiagramObject>> GetDiagramObjectsAsync() =>
            (await Context.TDiagramObjects.AsNoTracking().Where(r => r.DiagramID == Id).ToListAsync()).Select(r => new EntArchDiagramObject(Context, r)).ToList();

        /// <summary>Removes the diagram with the places of its elements and connectors.</summary>
        public override async Task DeleteAsync()
        {
            await base.DeleteAsync();
            // Placements and connector links of the diagram are removed directly in the database,
            // in two statements after the diagram's own row.
            await Context.TDiagramObjects.Where(r => r.DiagramID == Id).ExecuteDeleteAsync();
            await Context.TDiagramLinks.Where(r => r.DiagramId == Id).ExecuteDeleteAsync();
        }
    }

    /// <summary>The place of an element on a diagram (t_diagramobjects).</summary>
    public class EntArchDiagramObject : EntArchRow
    {
        public EntArchDiagramObject(RepositoryDbContext context, TDiagramObjects row) : base(context, row)
        {
        }

        private TDiagramObjects Row => (TDiagramObjects)RowObject;

        public int ObjectID => Row.ObjectID;
        /// <summary>The place on the diagram, in diagram coordinates (the y axis grows downwards as negative numbers).</summary>
        public System.Drawing.Rectangle Rectangle => System.Drawing.Rectangle.FromLTRB(Row.RectLeft ?? 0, Row.RectTop ?? 0, Row.RectRight ?? 0, Row.RectBottom ?? 0);
        /// <summary>The style string of the element on the diagram ("Key=value;" pairs).</summary>
        public string Style { get => Row.ObjectStyle; set => Row.ObjectStyle = value; }
        /// <summary>
        /// Parses Style anew on each read, so a change to Style shows in the next result.
        /// </summary>
        public DiagramObjectStyle DiagramObjectStyle => new(Style);
    }

    /// <summary>The values of a diagram object's style string ("Key=value;" pairs; a later pair wins).</summary>
    public class DiagramObjectStyle
    {
        /// <summary>
        /// Uses the default comparer, so keys are case-sensitive and "vpartition=1" does not set
        /// VPartition.
        /// </summary>
        private readonly Dictionary<string, string> _values = new();

        public DiagramObjectStyle(string style)
        {
            // A null style gives no values; each piece splits at its first '=' only, so
            // "a=1;b=x=y;c;a=2" yields a as "2" and b as "x=y", while c, having no '=', is
            // dropped.
            foreach (var pair in (style ?? "").Split(';', System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)).Where(p => p.Length == 2))
            {
                // Trimming lets " VPartition = 1 " match the exact key and value that
                // IsVerticalPartition compares.
                _values[pair[0].Trim()] = pair[1].Trim();
            }
        }

        /// <summary>A partition (pool, lane) drawn upright, its name across its top: VPartition=1.</summary>
        public bool IsVerticalPartition => _values.GetValueOrDefault("VPartition") == "1";
    }
}

namespace Calvovia.EntArch.Repository.Entity.Attribute
{
    public class EntArchAttribute : EntArchRow
    {
        public EntArchAttribute(RepositoryDbContext context, TAttribute row) : base(context, row)
        {
        }

        private TAttribute Row => (TAttribute)RowObject;

        public int Id => Row.AttributeID;
        public string Guid => Row.AttributeGUID;

        /// <summary>
        /// Attribute tags point at their attribute through ElementID, compared here with the
        /// attribute's AttributeID; an attribute without tags gives an empty list.
        /// </summary>
        public async Task<IList<EntArchAttributeTaggedValue>> GetTaggedValuesAsync(bool tracked = true) =>
            (await Context.TAttributeTags.AsNoTracking().Where(r => r.ElementID == Id).ToListAsync()).Select(r => new EntArchAttributeTaggedValue(Context, r)).ToList();
    }

    public class EntArchAttributeTaggedValue : EntArchElementTaggedValue
    {
        /// <summary>
        /// The cast makes the call resolve to the protected base constructor, which accepts any
        /// CloneableObject row.
        /// </summary>
        public EntArchAttributeTaggedValue(RepositoryDbContext context, TAttributeTag row) : base(context, (EaInfoportT3.Models.CloneableObject)row)
        {
        }

        private TAttributeTag Row => (TAttributeTag)RowObject;

        public override int Id { get => Row.PropertyID; set => Row.PropertyID = value; }
        public override string Name { get => Row.Property; set => Row.Property = value; }
        /// <summary>
        /// Maps to TagValue, whereas the element tag uses Value, so code holding the base type
        /// still reads the right column.
        /// </summary>
        public override string Value { get => Row.TagValue; set => Row.TagValue = value; }
        public override string Notes { get => Row.Notes; set => Row.Notes = value; }
    }
}

namespace Calvovia.EntArch.Repository.Entity.Operation
{
    public class EntArchOperation : EntArchRow
    {
        public EntArchOperation(RepositoryDbContext context, TOperation row) : base(context, row)
        {
        }

        private TOperation Row => (TOperation)RowObject;

        public int Id => Row.OperationID;
        public string Guid => Row.OperationGUID;

        /// <summary>
        /// Operation tags likewise point at their operation through ElementID.
        /// </summary>
        public async Task<IList<EntArchOperationTaggedValue>> GetTaggedValuesAsync(bool tracked = true) =>
            (await Context.TOperationTags.AsNoTracking().Where(r => r.ElementID == Id).ToListAsync()).Select(r => new EntArchOperationTaggedValue(Context, r)).ToList();
    }

    public class EntArchOperationTaggedValue : EntArchElementTaggedValue
    {
        /// <summary>
        /// The cast selects the protected base constructor, as for attribute tags.
        /// </summary>
        public EntArchOperationTaggedValue(RepositoryDbContext context, TOperationTag row) : base(context, (EaInfoportT3.Models.CloneableObject)row)
        {
        }

        private TOperationTag Row => (TOperationTag)RowObject;

        public override int Id { get => Row.PropertyID; set => Row.PropertyID = value; }
        public override string Name { get => Row.Property; set => Row.Property = value; }
        public override string Value { get => Row.TagValue; set => Row.TagValue = value; }
        public override string Notes { get => Row.Notes; set => Row.Notes = value; }
    }
}

namespace Calvovia.EntArch.Repository.Entity.Connector
{
    /// <summary>A connector (t_connector) between two elements.</summary>
    public class EntArchConnector : EntArchRow
    {
        public EntArchConnector(RepositoryDbContext context, TConnector row) : base(context, row)
        {
        }

        private TConnector Row => (TConnector)RowObject;

        public int Id => Row.ConnectorId;
        public string Name { get => Row.Name; set => Row.Name = value; }
        public string Type { get => Row.Connector_Type; set => Row.Connector_Type = value; }
        public string Alias { get => Row.Alias; set => Row.Alias = value; }
        public string Stereotype { get => Row.Stereotype; set => Row.Stereotype = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }

        /// <summary>
        /// Removes the connector with its places on diagrams; null when it is gone, else why not.
        /// </summary>
        public new async Task<string> DeleteAsync()
        {
            try
            {
                await base.DeleteAsync();
                // Runs only if the base delete did not throw; the connector's diagram links are
                // matched by ConnectorId.
                await Context.TDiagramLinks.Where(l => l.ConnectorId == Id).ExecuteDeleteAsync();
                return null;
            }
            catch (DbUpdateException e)
            {
                // Only a DbUpdateException becomes a message, and any other exception still
                // propagates; the inner exception's message is preferred, with the outer one as
                // fallback.
                return e.InnerException?.Message ?? e.Message;
            }
        }
    }
}
