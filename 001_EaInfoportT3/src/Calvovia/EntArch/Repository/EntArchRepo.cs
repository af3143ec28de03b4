/*
 * Defines the lookup contract for one repository and implements it with Entity Framework Core over
 * a RepositoryDbContext. Each lookup runs one untracked query and wraps the row it finds in the
 * matching EntArch wrapper. The wrapper gets the same context, so its own reads and writes use it
 * too. Two members go beyond single-row lookups: one lists baseline versions from the document
 * table, the other replaces an item's stored document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity.Attribute;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.Operation;
using Calvovia.EntArch.Repository.Entity.Package;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Interfaces.EntArchRepo
{
    /// <summary>Finds the model items of one EA repository; null when none has the key.</summary>
    public interface IEntArchRepo
    {
        Task<EntArchElement> GetElementAsync(string guid);
        Task<EntArchElement> GetElementAsync(int id);
        Task<EntArchPackage> GetPackageAsync(string guid);
        /// <summary>The root packages (models).</summary>
        Task<IList<EntArchPackage>> GetModelsAsync();
        Task<EntArchDiagram> GetDiagramAsync(string guid);
        Task<EntArchAttribute> GetAttributeAsync(string guid);
        Task<EntArchOperation> GetOperationAsync(string guid);
        Task<EntArchConnector> GetConnectorAsync(int id);
        /// <summary>The versions of the baselines kept for the package.</summary>
        Task<IList<string>> GetBaselineVersionsAsync(string packageGuid);
        /// <summary>Keeps the file as the item's document (t_document, under the item's GUID), replacing the one it had.</summary>
        Task SaveDocumentAsync(string guid, string fileName, byte[] content, string docType);
    }
}

namespace Calvovia.EntArch.Repository.Repository.EF
{
    /// <summary>The EntArch view of a repository database.</summary>
    public class EntArchRepoEF : IEntArchRepo
    {
        /// <summary>
        /// Shared with every wrapper this class returns; SaveDocumentAsync clears its change
        /// tracker.
        /// </summary>
        private readonly RepositoryDbContext _context;

        public EntArchRepoEF(RepositoryDbContext context)
        {
            _context = context;
        }

        public async Task<EntArchElement> GetElementAsync(string guid)
        {
            // FirstOrDefaultAsync gives null when no row has the GUID, and a single row when
            // several do; the other lookups behave the same way.
            var row = await _context.TObject.AsNoTracking().FirstOrDefaultAsync(r => r.ObjectGUID == guid);
            return row == null ? null : new EntArchElement(_context, row);
        }

        public async Task<EntArchElement> GetElementAsync(int id)
        {
            var row = await _context.TObject.AsNoTracking().FirstOrDefaultAsync(r => r.ObjectID == id);
            return row == null ? null : new EntArchElement(_context, row);
        }

        public async Task<EntArchPackage> GetPackageAsync(string guid)
        {
            var row = await _context.TPackage.AsNoTracking().FirstOrDefaultAsync(r => r.PackageGUID == guid);
            return row == null ? null : new EntArchPackage(_context, row);
        }

        public async Task<IList<EntArchPackage>> GetModelsAsync() =>
            (await _context.TPackage.AsNoTracking().Where(r => r.ParentID == 0).ToListAsync()).Select(r => new EntArchPackage(_context, r)).ToList();

        public async Task<EntArchDiagram> GetDiagramAsync(string guid)
        {
            var row = await _context.TDiagram.AsNoTracking().FirstOrDefaultAsync(r => r.DiagramGUID == guid);
            return row == null ? null : new EntArchDiagram(_context, row);
        }

        public async Task<EntArchAttribute> GetAttributeAsync(string guid)
        {
            var row = await _context.TAttribute.AsNoTracking().FirstOrDefaultAsync(r => r.AttributeGUID == guid);
            return row == null ? null : new EntArchAttribute(_context, row);
        }

        public async Task<IList<string>> GetBaselineVersionsAsync(string packageGuid) =>
            await _context.TDocument.AsNoTracking().Where(d => d.ElementId == packageGuid && d.DocType == "Baseline").Select(d => d.Version).ToListAsync();

        public async Task SaveDocumentAsync(string guid, string fileName, byte[] content, string docType)
        {
            // Removes every document whose DocId is the GUID at once in the database, apart from
            // the save below, so if that save fails the old document is already gone.
            await _context.TDocument.Where(d => d.DocId == guid).ExecuteDeleteAsync();
            // DocId and ElementId both take the item's GUID, so the next call for the same GUID
            // finds and replaces this row; DocDate is local time.
            _context.TDocument.Add(new TDocument
            {
                DocId = guid, ElementId = guid, DocName = fileName, BinContent = content, DocType = docType, DocDate = DateTime.Now
            });
            await _context.SaveChangesAsync(CancellationToken.None);
            // Detaches every entity the context tracks, not only the new document, so any unsaved
            // changes tracked on the shared context are dropped.
            _context.ChangeTracker.Clear();
        }

        public async Task<EntArchConnector> GetConnectorAsync(int id)
        {
            var row = await _context.TConnectors.AsNoTracking().FirstOrDefaultAsync(r => r.ConnectorId == id);
            return row == null ? null : new EntArchConnector(_context, row);
        }

        public async Task<EntArchOperation> GetOperationAsync(string guid)
        {
            var row = await _context.TOperation.AsNoTracking().FirstOrDefaultAsync(r => r.OperationGUID == guid);
            return row == null ? null : new EntArchOperation(_context, row);
        }
    }
}
