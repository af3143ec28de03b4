/*
 * Lists the repository objects drawn on one diagram. It joins the diagram table to its placement
 * rows, joins those rows to the object table, keeps rows whose diagram GUID matches, and maps each
 * object into a tree-branch element.
 */
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    /// <summary>
    /// Loads the list of elements placed on the diagram with the specified GUID.
    /// </summary>
    /// <param name="guid">The GUID value of the diagram.</param>
    /// <param name="cancellationToken">Optional token to be used to signal cancellation.</param>
    public async Task<IList<RepoTreeBranchElement>> LoadDiagramElementList(string guid, CancellationToken cancellationToken = default)
    {
        // A cancelled token throws before the disposal check runs, so on a disposed store
        // cancellation is reported first.
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        Logger.LogTrace("        {method} for {guid}", nameof(LoadDiagramElementList), guid);

        // The joins yield one row per placement, so an object placed twice on the diagram appears
        // twice. An unknown GUID gives an empty list. The first constructor argument is passed as
        // null, and the query runs only at ToListAsync.
        return await Diagrams
            .Join(
                DiagramObjects,
                d => d.DiagramID,
                d_o => d_o.DiagramID,
                (d, d_o) => new { d, d_o }
            )
            .Join(
                Objects,
                d_do => d_do.d_o.ObjectID,
                o => o.ObjectID,
                (d_do, o) => new { d_do, o }
            )
            .Where(d_do_o => d_do_o.d_do.d.DiagramGUID == guid)
            .Select(d_do_o => d_do_o.o)
            .Select(elm => new RepoTreeBranchElement(
                null!,
                elm.ObjectGUID,
                elm.ObjectID,
                elm.ParentID,
                elm.Name,
                elm.Type,
                elm.Stereotype,
                elm.PackageID,
                elm.DiagramID,
                elm.Tpos,
                elm.Ntype
            ))
            .ToListAsync(cancellationToken);
    }
}
