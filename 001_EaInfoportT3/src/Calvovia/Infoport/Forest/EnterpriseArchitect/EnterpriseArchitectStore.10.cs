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
        private readonly IDetailDbContext Context;
        private readonly ILogger Logger;

        /// <summary>
        /// This is the same instance as Context, cast so that EF Core APIs outside the interface
        /// can be reached.
        /// </summary>
        private readonly DbContext DbContext;
        private readonly EaInfoportT3.Filters.FilterEnumerableStore FilterStore;

        private readonly int RepositoryId;
        private bool _disposed;

        /// <inheritdoc />
        public virtual async Task<IList<RepoTreeBranchAttribute>> LoadAttributeListAsync<ParKey>(ParKey parKey, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // Convert.ToInt32 throws for keys that are not numeric, so string GUID keys are
            // rejected here.
            var objectId = Convert.ToInt32(parKey);

            var query = Context.TAttribute // Entity is TAttribute
            .Where(x => x.ObjectID == objectId)
            .OrderBy(x => x.Pos);

            var list = await query.ToListAsync(cancellationToken);

            var result = list
                .Select(att =>
                {
                    return new RepoTreeBranchAttribute(
                        parent: parent,
                        attributeID: att.AttributeID,
                        objectID: att.ObjectID,                      // Parent
                        name: att.Name ?? "",
                        type: att.Type ?? "",
                        notes: att.Notes??"",
                        containment: att.Containment ?? "",
                        scope: att.Scope ?? "",
                        stereotype: att.Stereotype ?? "",
                        defaultvalue: att.Default ?? ""
                    );
                }
                )
                .ToList();

            return result;
        }

        /// <inheritdoc />
        public virtual async Task ReorderAttributeListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // used position to get the order

            var position = 1;
            // Only attributes named in the list are renumbered. Others under the same parent keep
            // their old Pos and can tie with the new numbers.
            foreach (var item in ordered)
            {
                // Single throws when the GUID matches no attribute or more than one, so one
                // unknown GUID aborts the loop before SaveChanges and no new position is stored.
                var element = Attributes.Single(X => X.AttributeGUID == item);
                element.Pos = position;
                position++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);

        }

        public virtual async Task<RepoTreeBranchAttribute> LoadAttributeItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int attributeId = Convert.ToInt32(key);

            var att = await Context.TAttribute
                .AsNoTracking()
                .Where(x => x.AttributeID == attributeId)
                .FirstOrDefaultAsync(cancellationToken);

            if (att == null)
                return null;

            var result = new RepoTreeBranchAttribute(
                parent: parent,
                attributeID: att.AttributeID,
                objectID: att.ObjectID,
                name: att.Name ?? "",
                type: att.Type ?? "",
                notes: att.Notes??"",
                containment: att.Containment ?? "",
                scope: att.Scope ?? "",
                stereotype: att.Stereotype ?? "",
                defaultvalue: att.Default ?? ""
            );

            return result;
        }

        public virtual async Task<IList<RepoTreeLeaf>> LoadAttributePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var properties = new List<RepoTreeLeaf>();

            // The order and the keys set here define the property sheet. The keys must match the
            // dictionary keys returned by LoadAttributePropAsync.
            properties.Add(new RepoTreeLeafAttributeRef(parent, "ID", key, "id", "prop:id", "class=\"id\""));

            properties.Add(new RepoTreeLeafAttributeProp(parent, "Name", "string", string.Empty, RepoTreeLeafType.Property));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Notes", "string", string.Empty, RepoTreeLeafType.Property));

            // The descriptor strings list sources separated by "|". A "loc:" prefix ends in "."
            // and looks like a localisation key prefix that takes the stored value as its suffix.
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Type", string.Empty, "Type", "prop:type|prop:type.description", "class=\"multiline\""));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Multiplicity", string.Empty, "Multiplicity", "prop:multiplicity"));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Incontainment", string.Empty, "Containment", "prop:containment|loc:attribute.containment."));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Scope", string.Empty, "Scope", "prop:scope|loc:scope."));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Stereotype", string.Empty, "Stereotype", "prop:stereotype"));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Default", string.Empty, "Default", "prop:default"));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "Containment", string.Empty, "Containment", "prop:containment|loc:attribute.containment."));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "IsDerived", string.Empty, "Derived", "prop:isDerived|cond:isDerived=true"));
            properties.Add(new RepoTreeLeafAttributeProp(parent, "IsCollection", string.Empty, "Collection", "prop:isCollection|cond:isCollection=true"));


            return properties;
        }

        /// <inheritdoc />
        public virtual async Task<IDictionary<string, object>> LoadAttributePropAsync<Key>(Key key, CancellationToken cancellationToken = default)
        {
            var attributeId = Convert.ToInt32(key);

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
                    att.Stereotype,
                    att.Default,
                    att.Scope,
                    att.Visibility
                })
                .FirstOrDefaultAsync(cancellationToken);

            if (attribute == null)
                return new Dictionary<string, object>();

            var properties = new Dictionary<string, object>
                {
                    {"ID", attribute.AttributeID},
                    {"Name", attribute.Name},
                    {"Notes", attribute.Notes},
                    {"Type", attribute.Type},
                    {"Multiplicity", attribute.Stereotype},
                    {"Incontainment", attribute.Containment},
                    {"Scope", attribute.Scope},
                    {"Stereotype", attribute.Stereotype},
                    {"Default", attribute.Default},
                    {"Containment", attribute.Containment},
                    {"IsDerived", false},
                    {"IsCollection", false}
                };
            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveAttributePropAsync<Key>(Key key, IDictionary<string, object> properties,
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            var stringKey = Convert.ToInt32(key);
            var attribute = Attributes
                .Where(x => x.AttributeID == stringKey)
                .Single();

            // Every key read here must be present exactly once, or Single throws. A value of
            // another type than string makes the cast throw before anything is saved.
            attribute.Name = (string)properties.Where(x => x.Key == "Name").Single().Value;
            attribute.Notes = (string)properties.Where(x => x.Key == "Notes").Single().Value;
            attribute.Type = (string)properties.Where(x => x.Key == "Type").Single().Value;
            attribute.Stereotype = (string)properties.Where(x => x.Key == "Multiplicity").Single().Value;
            // Default goes through Convert.ToString, so non-string values such as numbers are
            // accepted here, unlike the plain casts on the other keys.
            attribute.Default = Convert.ToString(properties.Where(x => x.Key == "Default").Single().Value);
            attribute.Containment = (string)properties.Where(x => x.Key == "Incontainment").Single().Value;
            attribute.Scope = (string)properties.Where(x => x.Key == "Scope").Single().Value;
            // Visibility is required on save even though LoadAttributePropAsync never returns a
            // "Visibility" key, so a dictionary that is only round-tripped fails here.
            attribute.Visibility = (string)properties.Where(x => x.Key == "Visibility").Single().Value;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task MoveAttributeAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            var keyInt = Convert.ToInt32(key);
            var parKeyInt = Convert.ToInt32(parKey);

            var attribute = Attributes
                .Where(x => x.AttributeID == keyInt)
                .Single();
            // The lookup throws when the target object does not exist, which rejects a move to an
            // unknown parent before the save.
            var object_tobject = Context.TObject
                .Where(x => x.ObjectID == parKeyInt)
                .Single();

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        public virtual async Task<IList<Tuple<string, DateTime?>>> LoadAllDiagramsGuidAndModifiedDateAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "LoadAllDiagramsGuidAndModifiedDate");
            
            var res = await Diagrams.Select(d => Tuple.Create(d.DiagramGUID, d.ModifiedDate)).ToListAsync(cancellationToken);
            return res;
        }

        
        public virtual async Task<int> CountAllDiagramsAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "CountAllDiagramsAsync");
            var res = await Diagrams.CountAsync(cancellationToken: cancellationToken);
            return res;
        }

        /// <inheritdoc />
        public virtual async Task<IList<RepoTreeBranchDiagram>> LoadDiagramListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, 
            RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // parent.Name is read before any null check, so a null parent throws here even though
            // the parameter defaults to null.
            Logger.LogTrace("        {method} for parent {parent}", "LoadDiagramList", parent.Name);

            // This is ModelUp Factory...
            var packageID = parent is RepoTreeBranchElement element ? element.PackageID :
                parent is RepoTreeBranchPackage package ? package.ID : 0;
            var parentID = parent is RepoTreeBranchElement treeBranchElement ? treeBranchElement.ID :
                parent is RepoTreeBranchDiagram treeBranchDiagram ? treeBranchDiagram.ID : 0;

                var list = Context.TDiagram
                    .AsNoTracking()

                    // Text
                    .Where(x => x.PackageID == packageID && (parentID == 0 ? (x.ParentID == 0 || x.ParentID == null) : x.ParentID == parentID))

                    // ModelUp Factory
                    .Where(x => !(x.PackageID == 0 && (x.ParentID == 0 || x.ParentID == null)))

                    // ORDER BY
                    .OrderBy(x => x.Tpos).ThenBy(x => x.Name).ThenBy(x => x.DiagramID)

                    // We project the diagram into the new class
                    .Select(dgr => new RepoTreeBranchDiagram
                    (
                        parent: parent,
                        diagramGUID: dgr.DiagramGUID,
                        id: dgr.DiagramID,
                        parentID: dgr.ParentID ?? 0,
                        name: dgr.Name,
                        type: dgr.Type,
                        stereotype: dgr.Stereotype,
                        packageID: dgr.PackageID,
                        modifiedDate: dgr.ModifiedDate,
                        notes: dgr.Notes
                    ));

                return await list.ToListAsync(cancellationToken);
        }

        /// <summary>
        /// This method is for getting the diagrams in synchronized Mode.
        /// </summary>
        public virtual IList<RepoTreeBranchDiagram> LoadDiagramList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // This blocks on the async method under a shared lock, so only one synchronous list
            // load runs at a time on this store.
            lock (LockLoadList)
            {
                return LoadDiagramListAsync(parKey, pckKey, parent, cancellationToken).Result;
            }
        }

        /// <inheritdoc />
        public virtual async Task ReorderDiagramListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // used tpos to get the order

            var tpos = 1;
            foreach (var item in ordered)
            {
                // Single throws for a GUID that matches no diagram or several, so the reorder is
                // dropped as a whole before anything is saved.
                var element = Diagrams.Single(X => X.DiagramGUID == item);
                element.Tpos = tpos;
                tpos++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);

        }


        public virtual async Task<RepoTreeBranchDiagram> LoadDiagramItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            int diagramId = Convert.ToInt32(key);

            var dgr = await Context.TDiagram
                .AsNoTracking()
                .Where(x => x.DiagramID == diagramId)
                .Select(e => new RepoTreeBranchDiagram
                (
                    parent: parent,
                    diagramGUID: e.DiagramGUID,
                    id: e.DiagramID,
                    parentID: e.ParentID != null ? (int)e.ParentID : 0,
                    name: e.Name,
                    type: e.Type,
                    stereotype: e.Stereotype,
                    packageID: e.PackageID,
                    modifiedDate: e.ModifiedDate,
                    notes: e.Notes
                ))
                .FirstOrDefaultAsync(cancellationToken);

            return dgr;
        }

        public virtual async Task<IDictionary<string, object>> LoadDiagramPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var diagramId = Convert.ToInt32(key);

            // Fetch the diagram along with its category, ensuring null handling
            var diagram = await Context.TDiagram
                .AsNoTracking()
                .Where(x => x.DiagramID == diagramId)
                .Include(d => d.TDiagramCategory)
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
                    dgr.TDiagramCategory,
                    dgr.Orientation,
                    dgr.Cx,
                    dgr.Cy,
                    dgr.Author,
                    dgr.ShowDetails,
                    dgr.ShowForeign,
                    dgr.ShowBorder,
                    dgr.ShowPackageContents,
                    dgr.StyleEx,
                    dgr.ActiveCase
                })
                .FirstOrDefaultAsync(cancellationToken);

            if (diagram == null)
                return new Dictionary<string, object>();

            var properties = new Dictionary<string, object>
                {
                    {"ID", diagram.DiagramID },
                    {"Name", diagram.Name },
                    {"Type", diagram.Type },
                    {"Stereotype", diagram.Stereotype },
                    {"Category", diagram.TDiagramCategory?.Name ?? "Unknown" }, // Ensures null safety
                    {"Notes", diagram.Notes },
                    {"ModifiedDate", diagram.ModifiedDate },
                    {"CreatedDate", diagram.CreatedDate },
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
                    
                    {"ShowPackageContents", diagram.ShowPackageContents ?? false },
                    {"ActiveCase", diagram.ActiveCase ?? false },
                    {"ShowBorder", diagram.ShowBorder ?? false },
                    {"ShowDetails", diagram.ShowDetails ?? false },
                    {"ShowForeign", diagram.ShowForeign ?? false },
                    {"StyleEx", diagram.StyleEx }
                };

            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveDiagramPropAsync<Key>(Key key, IDictionary<string, object> properties, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            var stringKey = Convert.ToInt32(key);
            var diagram = Diagrams
                .Where(x => x.DiagramID == stringKey)
                .Single();

            // Only Stereotype and Notes are written. Both keys must be present exactly once, or
            // Single throws.
            diagram.Stereotype = (string)properties.Where(x => x.Key == "Stereotype").Single().Value;
            diagram.Notes = (string)properties.Where(x => x.Key == "Notes").Single().Value;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task MoveDiagramAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            var keyInt = Convert.ToInt32(key);

            var diagram = Diagrams
                .Where(x => x.DiagramID == keyInt)
                .Single();

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        public virtual async Task<int> CountAllElementsAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "CountAllObjectsAsync");
            var res = await Objects.CountAsync(cancellationToken: cancellationToken);
            return res;
        }

        /// <inheritdoc />
        public virtual async Task<IList<RepoTreeBranchElement>> LoadElementListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, 
            RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // parent.Name is read before any null check, so a null parent throws here even though
            // the parameter defaults to null.
            Logger.LogTrace("        {method} for parent {parent}", "LoadElementList", parent.Name);

            var packageID = parent is RepoTreeBranchElement element ? element.PackageID :
                parent is RepoTreeBranchPackage package ? package.ID : 0;
            // A nonzero parentID selects children of that element or diagram. A zero value selects
            // the top level of the package, where ParentID may be stored as 0 or as null.
            var parentID = parent is RepoTreeBranchElement treeBranchElement ? treeBranchElement.ID :
                parent is RepoTreeBranchDiagram treeBranchDiagram ? treeBranchDiagram.ID : 0;

            var filterSettings = await FilterStore.GetFilterSettingsAsync(RepositoryId, ElementType.Object);
            
            // This is DB scheme...
            var list = Context.TObject
                .AsNoTracking()
                .Where(x => x.Type != "Package")
                // Text
                .Where(x => x.PackageID == packageID && (parentID == 0 ? (x.ParentID == 0 || x.ParentID == null) : x.ParentID == parentID))
                
                // ModelUp Factory
                .Where(x => !(x.PackageID == 0 && (x.ParentID == 0 || x.ParentID == null)))

                .Where(FilterStore.GetFilterPredicateByFlags<TObject>(RepositoryId, filterSettings))

                // ORDER BY
                .OrderBy(x => x.Tpos).ThenBy(x => x.Name).ThenBy(x => x.Stereotype).ThenBy(x => x.ObjectID)

                // We project the object into the new class
                .Select((elm) => new RepoTreeBranchElement(
                    parent: parent,
                    elementGUID: elm.ObjectGUID,
                    id: elm.ObjectID,
                    parentID: elm.ParentID,
                    name: elm.Name + (elm.Classifier_guid != null && LoadElementItemAsync(elm.Classifier_guid).Result != null ? " :" + LoadElementItemAsync(elm.Classifier_guid).Result?.Name : ""),
                    type: elm.Type,
                    stereotype: elm.Stereotype,
                    packageID: elm.PackageID,
                    diagramID: elm.DiagramID,
                    tpos: elm.Tpos,
                    ntype: elm.Ntype
                    ));

            // The query runs synchronously through ToList even though the method is async.
            return list.ToList();
        }

        /// <summary>
        /// This method is for getting the elements in synchronized Mode.
        /// </summary>
        public virtual IList<RepoTreeBranchElement> LoadElementList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // This blocks on the async method under a shared lock, so only one synchronous list
            // load runs at a time on this store.
            lock (LockLoadList)
            {
                return LoadElementListAsync(parKey, pckKey, parent, cancellationToken).Result;
            }
        }

        /// <inheritdoc />
        public virtual async Task ReorderElementListAsync(List<string> ordered, ControllerContext controllerContext, 
            RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // used tpos to get the order

            var tpos = 1;
            foreach (var item in ordered)
            {
                // Single throws for a GUID that matches no element or several, which stops the
                // loop before SaveChanges, so a partial reorder is never written.
                var element = Objects.Single(X => X.ObjectGUID == item);
                element.Tpos = tpos;
                tpos++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);

        }

        /// <inheritdoc />
        public virtual async Task<RepoTreeBranchElement> LoadElementItemAsync<Key>(Key key, RepoTreeBranch parent = null, 
            CancellationToken cancellationToken = default)
        {
            var objectId = Convert.ToInt32(key);
            var elm = await Context.TObject
                .AsNoTracking()
                .Where(x => x.ObjectID == objectId)
                .Select(elm =>
                     new RepoTreeBranchElement(
                     isOwned: elm.IsOwned,
                     elementGUID: elm.ObjectGUID,
                     id: elm.ObjectID,
                     parentID: elm.ParentID,
                     name: elm.Name,
                     type: elm.Type,
                     stereotype: elm.Stereotype,
                     packageID: elm.PackageID,
                     diagramID: elm.DiagramID,
                     tpos: elm.Tpos,
                     ntype: elm.Ntype,
                     parent: parent
                     )
                )
                .FirstOrDefaultAsync(cancellationToken);

            return elm;
        }

        public virtual async Task<IDictionary<string, object>> LoadElementPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            var elementId = Convert.ToInt32(key);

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
                    e.Notes,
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
                    e.Classifier_guid

                })
                .FirstOrDefaultAsync(cancellationToken);

            if (elm == null)
                return new Dictionary<string, object>();

            var properties = new Dictionary<string, object>
                {
					{"ID", elm.ObjectID },
					{"Name", elm.Name ?? "" },
					{"Type", elm.Type ?? "" },
					{"Stereotype", elm.Stereotype ?? "" },
					{"Notes", elm.Notes ?? "" },
					{"ModifiedDate", elm.ModifiedDate ?? default },
					{"CreatedDate", elm.CreatedDate ?? default},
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
					{"Abstract", elm.Abstract ?? false },
					{"Alias", elm.Alias ?? "" },
					{"IsActive", elm.IsActive ?? false },
					{"IsLeaf", elm.IsLeaf ?? false },
					{"IsRoot", elm.IsRoot ?? false },
					{"IsSpec", elm.IsSpec ?? false },
					{"Classifier_guid", elm.Classifier_guid ?? ""}
				};

            return properties;
        }

        /// <inheritdoc />
        public virtual async Task SaveElementPropAsync<Key>(Key key, IDictionary<string, object> properties, 
            IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            var stringKey = Convert.ToInt32(key);
            var element = Objects
                .Where(x => x.ObjectID == stringKey)
                .Single();

            element.Name = (string)properties.Where(x => x.Key == "Name").Single().Value;
            element.Stereotype = (string)properties.Where(x => x.Key == "Stereotype").Single().Value;
            element.Notes = (string)properties.Where(x => x.Key == "Notes").Single().Value;
            // Abstract is cast to string, while LoadElementPropAsync returns it as a bool. A bool
            // value passed back unchanged makes this cast throw.
            element.Abstract = (string)properties.Where(x => x.Key == "Abstract").Single().Value;
            element.Author = (string)properties.Where(x => x.Key == "Author").Single().Value;
            element.Complexity = (string)properties.Where(x => x.Key == "Complexity").Single().Value;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        /// <inheritdoc />
        public virtual async Task SaveElementStyleAsync<Key>(Key key, string style, ControllerContext controllerContext, 
            CancellationToken cancellationToken = default)
        {
            var stringKey = Convert.ToInt32(key);
            var element = Objects
                .Where(x => x.ObjectID == stringKey)
                .Single();

            // A null style is stored as an empty string in both Style and StyleEx, so neither
            // column gets null from this method.
            element.Style = style == default ? "" : style;
            element.StyleEx = style == default ? "" : style;

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
    }
}
