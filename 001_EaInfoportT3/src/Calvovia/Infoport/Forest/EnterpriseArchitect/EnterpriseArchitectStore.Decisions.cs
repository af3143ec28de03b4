/*
 * Gathers, as one list of dictionaries, the objects and diagrams that have "Post" documents dated
 * within the last age days. Two parallel queries join documents to objects or diagrams by GUID and
 * then to their package. Each query filters by date and type and groups by GUID, so an item
 * appears once per query, built by Create from its group's first row. Objects take a type derived
 * from their Type field, while diagrams all share one fixed type.
 */
using Microsoft.EntityFrameworkCore;
using static Calvovia.AspNetCore.Search.SearchItem;
using EaInfoportT3.Models.Repository;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    public async Task<IList<IDictionary<string, object>>> GetDecisionsAfterDateAsync(
        int age, CancellationToken cancellationToken)
    {
        // Checks cancellation and disposal before any query touches the context.
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfDisposed();

        // Every diagram row is passed this single type, unlike objects whose type comes from
        // GetInfoportType.
        var td = typeof(Calvovia.EA.Models.RepositoryNode.RepoTreeBranchDiagram);
        // The cutoff is the current time minus age days, so age 7 keeps posts dated seven days ago
        // or later, while age 0 keeps only posts dated now or later.
        List<IDictionary<string, object>> results = await Documents.Join(
                Objects,
                docs => docs.ElementId,
                obj => obj.ObjectGUID,
                (docs, obj) => new { docs, obj })
            .Join(
                Packages,
                obj => obj.obj.PackageID,
                p => p.PackageID,
                (obj, p) => new { obj, p })
            .Where(x => x.obj.docs.DocDate >= DateTime.Now.AddDays(-age)
                        && x.obj.docs.ElementType == "Post"
                        && x.obj.obj.ObjectGUID == x.obj.docs.ElementId)
            .GroupBy(g => g.obj.obj.ObjectGUID)
            .Select(n => Create(GetInfoportType(n.First().obj.obj.Type),
                n.First().obj.obj.Name,
                n.First().obj.obj.Type,
                n.First().obj.obj.Stereotype,
                n.First().obj.obj.Note,
                n.First().obj.obj.ObjectGUID,
                n.First().obj.docs.Author,
                n.First().obj.obj.CreatedDate,
                n.First().obj.obj.ModifiedDate,
                n.First().obj.obj.Version,
                n.First().p.Name,
                null,
                n.First().obj.obj.PackageID))
            .ToListAsync(cancellationToken);

        // Mirrors the object query but uses diagram GUIDs and the diagram's Notes field.
        List<IDictionary<string, object>> resultsda = await Documents.Join(
                Diagrams,
                docs => docs.ElementId,
                obj => obj.DiagramGUID,
                (docs, obj) => new { docs, obj })
            .Join(
                Packages,
                obj => obj.obj.PackageID,
                p => p.PackageID,
                (obj, p) => new { obj, p })
            .Where(x => x.obj.docs.DocDate >= DateTime.Now.AddDays(-age)
                        && x.obj.docs.ElementType == "Post"
                        && x.obj.obj.DiagramGUID == x.obj.docs.ElementId)
            .GroupBy(g => g.obj.obj.DiagramGUID)
            .Select(n => Create(td,
                n.First().obj.obj.Name,
                n.First().obj.obj.Type,
                n.First().obj.obj.Stereotype,
                n.First().obj.obj.Notes,
                n.First().obj.obj.DiagramGUID,
                n.First().obj.docs.Author,
                n.First().obj.obj.CreatedDate,
                n.First().obj.obj.ModifiedDate,
                n.First().obj.obj.Version,
                n.First().p.Name,
                null,
                n.First().obj.obj.PackageID
            ))
            .ToListAsync(cancellationToken);

        // Object results come first, followed by diagram results.
        return results.Concat(resultsda).ToList();
    }
}
