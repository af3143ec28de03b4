/*
 * Reads and writes the attributes, diagrams and elements of the repository through the data
 * context. Every method first turns its generic key into an integer ID with an `...IdOfAsync`
 * helper, then queries `TAttribute`, `TDiagram` or `TObject`. Item loaders build tree nodes hung
 * under the given parent and return null when no row matches. Property loaders flatten one row
 * into a name-keyed dictionary and return an empty dictionary when no row matches. Save and move
 * methods fetch the row with `Single`, overwrite chosen fields, and persist them only through the
 * closing `SaveChanges` call with the request's user.
 */
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MimeKit;
using MimeKit.Utils;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        /// <inheritdoc />
        public virtual async Task<IList<RepoTreeBranchAttribute>> LoadAttributeListAsync<ParKey>(ParKey parKey, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // The key is resolved to the owning element's ID, so attributes are matched on
            // `ObjectID`. Sorting by `Pos` makes the list follow the element's own attribute
            // order.
            var objectId = await ObjectIdOfAsync(parKey, cancellationToken);

            var query = Context.TAttribute // Entity is TAttribute
            .Where(x => x.ObjectID == objectId)
            .OrderBy(x => x.Pos);

            var list = await query.ToListAsync(cancellationToken);

            // The projection runs in memory after `ToListAsync`, so the node constructor never has
            // to be translated to SQL. Null `Name`, `Type` and `Stereotype` become "" so nodes
            // carry no null text. An element without attributes gives an empty list.
            var result = list
                .Select(att =>
                {
                    return new RepoTreeBranchAttribute(parent, att.AttributeGUID, att.AttributeID, att.ObjectID, att.Name ?? "", att.Type ?? "", att.Stereotype ?? "");
                }
                )
                .ToList();

            return result;
        }


        /// <summary>
        /// Loads a single attribute node by its resolved `AttributeID`, read without tracking. The
        /// result is null when no attribute has that ID, so callers must check for null.
        /// </summary>
        public virtual async Task<RepoTreeBranchAttribute> LoadAttributeItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int attributeId = await AttributeIdOfAsync(key, cancellationToken);

            var att = await Context.TAttribute
                .AsNoTracking()
                .Where(x => x.AttributeID == attributeId)
                .FirstOrDefaultAsync(cancellationToken);

            if (att == null)
                return null;

            var result = new RepoTreeBranchAttribute(parent, att.AttributeGUID, att.AttributeID, att.ObjectID, att.Name ?? "", att.Type ?? "", att.Stereotype ?? "");

            return result;
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // The element's attributes in their order, one leaf each (the element's Attributes tab),
            // under the names the tab, its Attribute bundle and its edit links read.
            var objectId = await ObjectIdOfAsync(key, cancellationToken);
            // This reads through `Attributes` rather than `Context.TAttribute`, but keeps the same
            // `ObjectID` match and `Pos` order as `LoadAttributeListAsync`.
            var attributes = await Attributes.Where(a => a.ObjectID == objectId).OrderBy(a => a.Pos).ToListAsync(cancellationToken);
            // The anonymous shape fixes the property names each leaf gets. `Alias` is always null
            // here, and the attribute's `Default` column is handed over as `InitialValue`.
            return Context.PropertyLeavesRepoTreeLeaf(attributes.Select(a => new { ID = a.AttributeID, GUID = a.AttributeGUID, a.Name, Alias = (string)null, a.Type, a.Scope, InitialValue = a.Default, a.Stereotype, a.Containment, a.Notes }), parent);
        }

        /// <inheritdoc />
        public virtual async Task<IDictionary<string, object>> LoadAttributePropAsync<Key>(Key key, CancellationToken cancellationToken = default)
        {
            var attributeId = await AttributeIdOfAsync(key, cancellationToken);

            // Fetch the attribute, ensuring null handling
            var attribute = await Context.TAttribute
                .AsNoTracking()
                .Where(x => x.AttributeID == attributeId)
                .Select(att => new
                {
                    att.AttributeID,
                    att.ObjectID,
                    att.Name,
                    att.Type,
                    att.Notes,
                    att.Containment,
                    att.Container,
                    att.Stereotype,
                    att.Default,
                    att.Scope,
                    att.AttributeGUID,
                    att.IsStatic,
                    att.IsCollection,
                    att.LowerBound,
                    att.UpperBound
                })
                .FirstOrDefaultAsync(cancellationToken);

            // An unknown ID yields an empty dictionary, not null.
            if (attribute == null)
                return new Dictionary<string, object>();

            // `Multiplicity` is null only when both bounds are null; otherwise the bounds are
            // joined with "..", so bounds 0 and 1 give "0..1", and a missing bound leaves its side
            // empty, as in "1..". `Containment` is published under both "Incontainment" and
            // "Containment", and `Default` under both "Default" and "InitialValue". "IsDerived" is
            // always false, and "IsCollection" and "Static" are true only when the stored flag
            // equals 1.
            var properties = new Dictionary<string, object>
                {
                    {"ID", attribute.AttributeID},
                    {"GUID", attribute.AttributeGUID},
                    {"Name", attribute.Name},
                    {"Notes", attribute.Notes},
                    {"Type", attribute.Type},
                    {"Multiplicity", attribute.LowerBound == null && attribute.UpperBound == null ? null : attribute.LowerBound + ".." + attribute.UpperBound},
                    {"Incontainment", attribute.Containment},
                    {"Scope", attribute.Scope},
                    {"Stereotype", attribute.Stereotype},
                    {"Default", attribute.Default},
                    {"InitialValue", attribute.Default},
                    {"Containment", attribute.Containment},
                    {"ContainerType", attribute.Container},
                    {"IsDerived", false},
                    {"IsCollection", attribute.IsCollection == 1},
                    {"Static", attribute.IsStatic == 1}
                };
            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveAttributePropAsync<Key>(Key key, IDictionary<string, object> properties,
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // Despite its name, `stringKey` holds the integer attribute ID. `Single` throws when
            // no attribute, or more than one, has that ID, so nothing is saved in that case.
            var stringKey = await AttributeIdOfAsync(key, cancellationToken);
            var attribute = Attributes
                .Where(x => x.AttributeID == stringKey)
                .Single();

            // Each key read here must appear exactly once in `properties`, or `Single` throws.
            // Each value must be a string or null, or the cast throws.
            attribute.Name = (string)properties.Where(x => x.Key == "Name").Single().Value;
            attribute.Notes = (string)properties.Where(x => x.Key == "Notes").Single().Value;
            attribute.Type = (string)properties.Where(x => x.Key == "Type").Single().Value;
            attribute.Stereotype = (string)properties.Where(x => x.Key == "Stereotype").Single().Value;
            // `Default` goes through `Convert.ToString`, so non-string values such as numbers are
            // accepted for this field only.
            attribute.Default = Convert.ToString(properties.Where(x => x.Key == "Default").Single().Value);
            // Containment is taken from the "Incontainment" key, the name the loader also
            // publishes it under. The "Containment" key is ignored on save.
            attribute.Containment = (string)properties.Where(x => x.Key == "Incontainment").Single().Value;
            attribute.Scope = (string)properties.Where(x => x.Key == "Scope").Single().Value;

            // None of the assignments above reach the database until this call, which records the
            // request's user.
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task MoveAttributeAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // `pckKey` is not read; only the attribute and its new owning element are resolved.
            var keyInt = await AttributeIdOfAsync(key, cancellationToken);
            var parKeyInt = await ObjectIdOfAsync(parKey, cancellationToken);

            var attribute = Attributes
                .Where(x => x.AttributeID == keyInt)
                .Single();
            // The target element is loaded with `Single`, so a move to a missing element throws
            // before any change is saved.
            var object_tobject = Context.TObject
                .Where(x => x.ObjectID == parKeyInt)
                .Single();
            // Reassigning `ObjectID` moves the attribute. `Pos` keeps its old value, so the
            // attribute's place in the new element's order follows that number.
            attribute.ObjectID = object_tobject.ObjectID;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }


        





        /// <summary>
        /// The node is projected inside the query. A null `ParentID` becomes 0, and the result is
        /// null when no diagram has the ID.
        /// </summary>
        public virtual async Task<RepoTreeBranchDiagram> LoadDiagramItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int diagramId = await DiagramIdOfAsync(key, cancellationToken);

            var dgr = await Context.TDiagram
                .AsNoTracking()
                .Where(x => x.DiagramID == diagramId)
                .Select(e => new RepoTreeBranchDiagram
                (
                    parent: parent,
                    guid: e.DiagramGUID,
                    id: e.DiagramID,
                    parentId: e.ParentID != null ? (int)e.ParentID : 0,
                    name: e.Name,
                    type: e.Type,
                    stereotype: e.Stereotype,
                    packageId: e.PackageID,
                    modifiedDate: e.ModifiedDate,
                    notes: e.Notes
                ))
                .FirstOrDefaultAsync(cancellationToken);

            return dgr;
        }

        public virtual async Task<IDictionary<string, object>> LoadDiagramPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // The diagram is read without tracking. Its category name is looked up in the same
            // query by matching the diagram's `Type` against `DiagramTypes.Diagram_Type`, taking
            // the first match.
            var diagramId = await DiagramIdOfAsync(key, cancellationToken);

            // Fetch the diagram along with its category, ensuring null handling
            var diagram = await Context.TDiagram
                .AsNoTracking()
                .Where(x => x.DiagramID == diagramId)
                .Select(dgr => new
                {
                    dgr.DiagramGUID,
                    dgr.DiagramID,
                    dgr.Name,
                    dgr.Type,
                    dgr.Stereotype,
                    dgr.PackageID,
                    dgr.ModifiedDate,
                    dgr.CreatedDate,
                    dgr.Notes,
                    dgr.Version,
                    Category = DiagramTypes.Where(t => t.Diagram_Type == dgr.Type).Select(t => t.Name).FirstOrDefault(),
                    dgr.Orientation,
                    dgr.Cx,
                    dgr.Cy,
                    dgr.Author,
                    dgr.ShowDetails,
                    dgr.ShowForeign,
                    dgr.ShowBorder,
                    dgr.ShowPackageContents,
                    dgr.StyleEx
                })
                .FirstOrDefaultAsync(cancellationToken);

            // An unknown diagram ID gives an empty dictionary.
            if (diagram == null)
                return new Dictionary<string, object>();

            // An entry of the diagram's StyleEx ("MDGDgm=BPMN2.0::Business Process;Theme=:119;...").
            string StyleEx(string name) => diagram.StyleEx?.Split(';').FirstOrDefault(e => e.StartsWith(name + "="))?.Substring(name.Length + 1);
            // The `StyleEx` helper splits the string on ';', takes the first entry starting with
            // the name plus "=", and returns the rest, so "Theme=:119" yields ":119". It returns
            // null when `StyleEx` is null or the entry is absent. A missing category becomes
            // "Unknown". Orientation "L" or "P" maps to a word, and anything else to "Unknown".
            // `Dimensions` is "auto" when `Cx` is null or 0, otherwise for example "800 x 600".
            // The stereotype is HTML-encoded in both the link target and the link text, and "N/A"
            // is used when it is empty.
            var properties = new Dictionary<string, object>
                {
                    {"ID", diagram.DiagramID },
                    {"GUID", diagram.DiagramGUID },
                    {"Name", diagram.Name },
                    {"Type", diagram.Type },
                    {"Stereotype", diagram.Stereotype },
                    {"Category", diagram.Category ?? "Unknown" }, // Ensures null safety
                    {"Notes", diagram.Notes },
                    {"Modified", diagram.ModifiedDate },
                    {"Created", diagram.CreatedDate },
                    {"Version", diagram.Version },
                    {"Author", diagram.Author },
                    {
                        "Orientation",
                        diagram.Orientation switch
                        {
                            "L" => "Landscape",
                            "P" => "Portrait",
                            _ => "Unknown"
                        }
                    },
                    {"Dimensions", ((diagram.Cx ?? 0) == 0 ? "auto" : $"{diagram.Cx} x {diagram.Cy}") },
                    // Format stereotype as a hyperlink
                    {"HyperLink", !string.IsNullOrEmpty(diagram.Stereotype) ? $"<a href=\"{HtmlEncoder.Default.Encode(diagram.Stereotype)}\">{HtmlEncoder.Default.Encode(diagram.Stereotype)}</a>" : "N/A" },
                    
                    {"ShowPackageContents", diagram.ShowPackageContents == 1 },
                    {"ShowBorder", diagram.ShowBorder == 1 },
                    {"ShowDetails", diagram.ShowDetails == 1 },
                    {"ShowForeign", diagram.ShowForeign == 1 },
                    {"StyleEx", diagram.StyleEx },
                    {"MDGTechnology", StyleEx("MDGDgm") },
                    {"Theme", StyleEx("Theme") }
                };

            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveDiagramPropAsync<Key>(Key key, IDictionary<string, object> properties, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // Only `Stereotype` and `Notes` are written back. Both keys must be present exactly
            // once with string or null values; other entries in `properties` are ignored.
            var stringKey = await DiagramIdOfAsync(key, cancellationToken);
            var diagram = Diagrams
                .Where(x => x.DiagramID == stringKey)
                .Single();

            diagram.Stereotype = (string)properties.Where(x => x.Key == "Stereotype").Single().Value;
            diagram.Notes = (string)properties.Where(x => x.Key == "Notes").Single().Value;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task MoveDiagramAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // Only the diagram's own key goes through `DiagramIdOfAsync`.
            var keyInt = await DiagramIdOfAsync(key, cancellationToken);

            var diagram = Diagrams
                .Where(x => x.DiagramID == keyInt)
                .Single();
            // The diagram goes under the element parKey (0 for none) in the package pckKey.
            diagram.ParentID = Convert.ToInt32(parKey);
            // Unlike the diagram key, `parKey` and `pckKey` are passed to `Convert.ToInt32` as
            // they are. They must therefore already be numeric IDs or numeric strings, or the
            // conversion throws before anything is saved.
            diagram.PackageID = Convert.ToInt32(pckKey);

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }





        /// <inheritdoc />
        public virtual async Task<RepoTreeBranchElement> LoadElementItemAsync<Key>(Key key, RepoTreeBranch parent = null, 
            CancellationToken cancellationToken = default)
        {
            // Builds the element node inside the query from the resolved `ObjectID`. The result is
            // null when no element matches.
            var objectId = await ObjectIdOfAsync(key, cancellationToken);
            var elm = await Context.TObject
                .AsNoTracking()
                .Where(x => x.ObjectID == objectId)
                .Select(elm =>
                     new RepoTreeBranchElement(parent, elm.ObjectGUID, elm.ObjectID, elm.ParentID, elm.Name, elm.Type,
                         elm.Stereotype, elm.PackageID, elm.DiagramID, elm.Tpos, elm.Ntype)
                )
                .FirstOrDefaultAsync(cancellationToken);

            return elm;
        }

        public virtual async Task<IDictionary<string, object>> LoadElementPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // The classifier's name is resolved in the same query by finding the object whose
            // `ObjectGUID` equals this element's `Classifier_guid`. It stays null when there is no
            // classifier or no match.
            var elementId = await ObjectIdOfAsync(key, cancellationToken);

            // Fetch the element, ensuring null handling
            var elm = await Context.TObject
                .AsNoTracking()
                .Where(x => x.ObjectID == elementId)
                .Select(e => new
                {
                    e.ObjectGUID,
                    e.ObjectID,
                    e.Name,
                    e.Type,
                    e.Stereotype,
                    e.Note,
                    e.PackageID,
                    e.ModifiedDate,
                    e.CreatedDate,
                    e.Version,
                    e.Phase,
                    e.Author,
                    e.Complexity,
                    e.GenFile,
                    e.GenLinks,
                    e.GenOption,
                    e.Multiplicity,
                    e.Persistence,
                    e.Scope,
                    e.Visibility,
                    e.Abstract,
                    e.Alias,
                    e.IsActive,
                    e.IsLeaf,
                    e.IsRoot,
                    e.IsSpec,
                    e.Classifier_guid,
                    e.Status,
                    e.GenType,
                    Classifier = Objects.Where(c => c.ObjectGUID == e.Classifier_guid).Select(c => c.Name).FirstOrDefault()
                })
                .FirstOrDefaultAsync(cancellationToken);

            // An unknown element ID gives an empty dictionary.
            if (elm == null)
                return new Dictionary<string, object>();

            // Null text fields become "", except `Complexity`, which defaults to "1", and null
            // dates fall back to their type's default value. `Abstract` is stored as the string
            // "1", while the `Is...` flags are compared with the number 1. `PackageID` is
            // published as "_Package" and `GenType` as "Language".
            var properties = new Dictionary<string, object>
                {
					{"ID", elm.ObjectID },
					{"Name", elm.Name ?? "" },
					{"Type", elm.Type ?? "" },
					{"Stereotype", elm.Stereotype ?? "" },
					{"Notes", elm.Note ?? "" },
					{"_Package", elm.PackageID },
					{"Modified", elm.ModifiedDate ?? default },
					{"Created", elm.CreatedDate ?? default},
					{"Version", elm.Version ?? "" },
					{"Phase", elm.Phase ?? "" },
					{"Author", elm.Author ?? "" },
					{"Complexity", elm.Complexity ?? "1" },
					{"GenFile", elm.GenFile ?? ""},
					{"GenLinks", elm.GenLinks ?? "" },
					{"GenOption", elm.GenOption ?? "" },
					{"Multiplicity", elm.Multiplicity ?? "" },
					{"Persistence", elm.Persistence ?? "" },
					{"Scope", elm.Scope ?? "" },
					{"Visibility", elm.Visibility ?? "" },
					{"Abstract", elm.Abstract == "1" },
					{"Alias", elm.Alias ?? "" },
					{"IsActive", elm.IsActive == 1 },
					{"IsLeaf", elm.IsLeaf == 1 },
					{"IsRoot", elm.IsRoot == 1 },
					{"IsSpec", elm.IsSpec == 1 },
					{"ClassifierGuid", elm.Classifier_guid },
					{"GUID", elm.ObjectGUID },
					{"Status", elm.Status ?? "" },
					{"Classifier", elm.Classifier ?? "" },
					{"Language", elm.GenType ?? "" }
				};

            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveElementPropAsync<Key>(Key key, IDictionary<string, object> properties, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            // `stringKey` holds the integer element ID. `Single` throws unless exactly one element
            // has it.
            var stringKey = await ObjectIdOfAsync(key, cancellationToken);
            var element = Objects
                .Where(x => x.ObjectID == stringKey)
                .Single();

            element.Name = (string)properties.Where(x => x.Key == "Name").Single().Value;
            element.Stereotype = (string)properties.Where(x => x.Key == "Stereotype").Single().Value;
            element.Note = (string)properties.Where(x => x.Key == "Notes").Single().Value;
            // `Abstract` must arrive as a string or null. "true" in any letter case stores "1",
            // and anything else, including null or text that does not parse, stores "0".
            element.Abstract = bool.TryParse((string)properties.Where(x => x.Key == "Abstract").Single().Value, out var isAbstract) && isAbstract ? "1" : "0";
            element.Author = (string)properties.Where(x => x.Key == "Author").Single().Value;
            element.Complexity = (string)properties.Where(x => x.Key == "Complexity").Single().Value;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task SaveElementStyleAsync<Key>(Key key, string style, ControllerContext controllerContext, 
            CancellationToken cancellationToken = default)
        {
            var stringKey = await ObjectIdOfAsync(key, cancellationToken);
            var element = Objects
                .Where(x => x.ObjectID == stringKey)
                .Single();

            // A null style is stored as "". The same value is written to both `Style` and
            // `StyleEx`, so any earlier `StyleEx` content is replaced.
            element.Style = style == default ? "" : style;
            element.StyleEx = style == default ? "" : style;

            // The style change is saved with the request's user, like the other save methods.
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
    }
}
