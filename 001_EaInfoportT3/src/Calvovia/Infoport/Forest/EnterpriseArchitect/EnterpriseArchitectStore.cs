/*
 * Reads and reorders the diagrams, elements and attributes of one repository as branches of a
 * navigation tree. The load methods turn a parent branch into a package ID and a parent ID, select
 * the children of that parent without change tracking, and sort them by stored position, then by
 * name and ID. The reorder methods write positions 1..n in the order of a list of GUIDs and then
 * save for the requesting user. Each synchronous list wrapper takes the shared LockLoadList and
 * blocks on its async version.
 */
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        private readonly IDetailDbContext Context;       
        private readonly Microsoft.Extensions.Logging.ILogger Logger;
        private readonly DbContext DbContext;
        private readonly FilterEnumerableStore FilterStore;
        /// <summary>
        /// Together with the filter settings, selects which element filter applies when element
        /// lists are loaded.
        /// </summary>
        private readonly int RepositoryId;
        private bool _disposed;


        #region TreeAttribute

        public virtual async Task ReorderAttributeListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            // Persist the new order as Pos for each attribute in the list
            var pos = 1;
            // Positions follow list order, so ["a","b","c"] gives 1, 2 and 3; a GUID listed twice
            // keeps its later position.
            foreach (var item in ordered)
            {
                // Single throws if a GUID matches no attribute or more than one, and then nothing
                // is saved.
                var X = Attributes.Single(X => X.AttributeGUID == item);
                X.Pos = pos;
                pos++;
            }

            // None of the new positions reach the database until this save runs.
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        #endregion


        #region TreeDiagram

        public virtual async Task<IList<Tuple<string, DateTime?>>> LoadAllDiagramsGuidAndModifiedDateAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "LoadAllDiagramsGuidAndModifiedDate");
            // Returns one unordered GUID and modified-date pair per diagram, with no parent
            // filtering.
            var dgs = await Diagrams
                   .Select(d => Tuple.Create(d.DiagramGUID, d.ModifiedDate))
                   .ToListAsync(cancellationToken);
            return dgs;
        }

        public virtual async Task<int> CountAllDiagramsAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "CountAllDiagramsAsync");
            var dgs = await Diagrams
                 .CountAsync(cancellationToken);
            return dgs;
        }
        public virtual async Task<IList<RepoTreeBranchDiagram>> LoadDiagramListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace("        {method} for parent {parent}", "LoadDiagramList", parent?.Name);
            // An element parent gives its PackageID, a package parent its own ID, and any other
            // parent or null gives 0.
            var packageID = (parent as RepoTreeBranchElement)?.PackageID ?? ((parent as RepoTreeBranchPackage)?.ID ?? 0);
            // An element or diagram parent gives its own ID as the parent ID. A package parent or
            // null gives 0, which then matches a ParentID of 0 or null.
            var parentID = (parent as RepoTreeBranchElement)?.ID ?? ((parent as RepoTreeBranchDiagram)?.ID ?? 0);
            // Parent package 7 selects package 7's top-level diagrams, and element 12 in package 5
            // selects package 5's diagrams under 12. With a null parent both IDs are 0, so the
            // second Where removes every row the first kept and the list is empty.
            var query = Diagrams
                .AsNoTracking()
                .Where(x => x.PackageID == packageID && (parentID == 0 ? x.ParentID == 0 || x.ParentID == null : x.ParentID == parentID))
                .Where(x => !(x.PackageID == 0 && (x.ParentID == 0 || x.ParentID == null)))
                .OrderBy(x => x.Tpos)
                .ThenBy(x => x.Name)
                .ThenBy(x => x.DiagramID)
                .Select(dgr => new RepoTreeBranchDiagram(parent,
                    dgr.DiagramGUID, dgr.DiagramID, dgr.ParentID != null ? (int)dgr.ParentID : 0, dgr.Name, dgr.Type, dgr.Stereotype, dgr.PackageID, dgr.ModifiedDate, dgr.Notes));

            var Dgrs = await query.ToListAsync(cancellationToken);

            return Dgrs;
        }
        
        public virtual IList<RepoTreeBranchDiagram> LoadDiagramList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            // The lock lets only one synchronous list load at a time run through LockLoadList. The
            // calling thread waits on Result until the query finishes.
            lock (LockLoadList)
            {
                return LoadDiagramListAsync(parKey, pckKey, parent, cancellationToken).Result;
            }
        }

        public virtual async Task ReorderDiagramListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default)
        {
            // Persist the new order as Tpos for each diagram in the list
            var pos = 1;
            foreach (var item in ordered)
            {
                // Diagram order is stored in Tpos, the same column the list queries sort on first.
                var X = Diagrams.Single(X => X.DiagramGUID == item);
                X.Tpos = pos; 
                pos++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        #endregion

        #region TreeElement

        public virtual async Task<int> CountAllElementsAsync(CancellationToken cancellationToken = default)
        {
            Logger.LogTrace("        {method}", "CountAllObjectsAsync");
            var count = await Objects
                  .CountAsync(cancellationToken);
            return count;
        }

        public virtual async Task<IList<RepoTreeBranchElement>> LoadElementListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace("        {method} for parent {parent}", "LoadElementList", parent?.Name);
            var packageID = (parent as RepoTreeBranchElement)?.PackageID ?? ((parent as RepoTreeBranchPackage)?.ID ?? 0);
            var parentID = (parent as RepoTreeBranchElement)?.ID ?? ((parent as RepoTreeBranchDiagram)?.ID ?? 0);
            // The repository's object filter settings are read first and turned into the predicate
            // applied in the query.
            var filter = await FilterStore.GetFilterSettingsAsync(RepositoryId, ElementType.Object);
            var query = Objects
                .AsNoTracking()
                .Where(x => x.Type != "Package")
                .Where(x => x.PackageID == packageID && (parentID == 0 ? x.ParentID == 0 || x.ParentID == null : x.ParentID == parentID))
                .Where(x => !(x.PackageID == 0 && (x.ParentID == 0 || x.ParentID == null)))
                .Where(FilterStore.GetFilterPredicateByFlags<TObject>(RepositoryId, filter))
                .OrderBy(x => x.Tpos)
                .ThenBy(x => x.Name)
                .ThenBy(x => x.Stereotype)
                .ThenBy(x => x.ObjectID)
                .Select(elm => new RepoTreeBranchElement(parent,
                    elm.ObjectGUID, elm.ObjectID, elm.ParentID, elm.Classifier_guid == null ? elm.Name: elm.Name + (LoadElementItemAsync(elm.Classifier_guid).Result != null ? " :"+LoadElementItemAsync(elm.Classifier_guid).Result?.Name : ""), elm.Type, elm.Stereotype, elm.PackageID, elm.DiagramID, elm.Tpos, elm.Ntype));

            // The query runs synchronously here, so the cancellation token is only checked at
            // method entry.
            var ents = query.ToList();

            return ents;
        }

        public virtual IList<RepoTreeBranchElement> LoadElementList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            lock (LockLoadList)
            {
                return LoadElementListAsync(parKey, pckKey, parent, cancellationToken).Result;
            }
        }

        public virtual async Task ReorderElementListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
        {
            // Persist the new order as Tpos for each element (object) in the list
            var pos = 1;
            foreach (var item in ordered)
            {
                // Elements are matched by ObjectGUID, and a GUID not found makes Single throw
                // before any save.
                var X = Objects.Single(X => X.ObjectGUID == item);
                X.Tpos = pos;
                pos++;
            }

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        #endregion
    }
}
