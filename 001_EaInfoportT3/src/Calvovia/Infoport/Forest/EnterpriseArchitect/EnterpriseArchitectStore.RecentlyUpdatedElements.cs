/*
 * Builds a list of recently updated model elements and diagrams. Document records of type "Post"
 * dated within the last age days are matched by GUID to objects or diagrams, then to packages to
 * get the package name. Each query groups by GUID, so an item with several matching documents
 * appears once, with its fields taken from the first row of its group. Object items come before
 * diagram items in the returned list.
 */
#pragma warning disable IDE0270

using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models;
using Calvovia.EA.Models.RepositoryNode;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;
#nullable enable
public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    public async Task<IList<IDictionary<string, object>>> GetRecentlyUpdatedElements(CancellationToken cancellationToken = default, int age = 7)
    {
        // Cancellation is checked before disposal, so a cancelled token throws even on a disposed
        // store.
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfDisposed();

        // Every diagram result uses this one type, while object results derive their type from the
        // object's Type through GetInfoportType.
        var td = typeof(RepoTreeBranchDiagram);

        // With the default age of 7 and a local time of noon on the 10th, documents dated at or
        // after noon on the 3rd qualify.
        var result = await Documents.Join(Objects, docs => docs.ElementId, obj => obj.ObjectGUID,
                (docs, obj) => new { docs, obj })
            .Join(Packages, obj => obj.obj.PackageID, p => p.PackageID, (obj, p) => new { obj, p })
            .Where(g => g.obj.docs.DocDate >= DateTime.Now.AddDays(-age) && g.obj.docs.ElementType == "Post" &&
                        g.obj.obj.ObjectGUID == g.obj.docs.ElementId)
            .GroupBy(g => g.obj.obj.ObjectGUID)
            .Select(n => SearchItem.Create(
                GetInfoportType(n.First().obj.obj.Type),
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

        // Same shape as the object query, but it joins on DiagramGUID and reads Notes instead of
        // Note.
        var resultDiagram = await Documents.Join(Diagrams, docs => docs.ElementId, obj => obj.DiagramGUID,
                (docs, obj) => new { docs, obj })
            .Join(Packages, obj => obj.obj.PackageID, p => p.PackageID, (obj, p) => new { obj, p })
            .Where(g => g.obj.docs.DocDate >= DateTime.Now.AddDays(-age) && g.obj.docs.ElementType == "Post" &&
                        g.obj.obj.DiagramGUID == g.obj.docs.ElementId)
            .GroupBy(g => g.obj.obj.DiagramGUID)
            .Select(n => SearchItem.Create(
                td,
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
                n.First().obj.obj.PackageID))
            .ToListAsync(cancellationToken);
        // If either query returns nothing, the list holds only the other query's items.
        return Enumerable.ToList(result.Concat(resultDiagram));
    }
}
