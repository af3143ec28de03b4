using Calvovia.AspNetCore.Search;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    /// <summary>
    /// Asynchronously determines whether a diagram with the specified GUID exists in the Enterprise Architect
    /// repository.
    /// </summary>
    /// <param name="diagramGuid">The GUID of the diagram to search for. Cannot be null.</param>
    /// <param name="cancellationToken">An optional cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result is <see langword="true"/> if a diagram
    /// with the specified GUID exists; otherwise, <see langword="false"/>.</returns>
    public async Task<bool> DiagramExistsAsync(string diagramGuid, CancellationToken cancellationToken = default)
    {
        // Cancellation and disposal are checked before any query is built, so neither case sends a
        // query.
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        return await Diagrams.AnyAsync(d => d.DiagramGUID == diagramGuid, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<IList<IDictionary<string, object>>> FindRecentProblemsAsync(int age, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        // Inner join, so a problem whose ObjectID matches no object is left out. The cutoff is now
        // minus age days in local time, time of day included: for age 7 at 14:00, problems
        // reported from 14:00 seven days earlier onward are returned. A negative age moves the
        // cutoff into the future.
        var rows = await ObjectProblems
            .Join(Objects, op => op.ObjectID, obj => obj.ObjectID, (op, obj) => new { op, obj })
            .Where(p => p.op.DateReported >= DateTime.Now.AddDays(-age))
            .Select(p => SearchProblem.Create(
                p.op.ProblemType,
                p.op.Problem,
                p.op.Status,
                p.op.Priority,
                p.op.ResolvedBy,
                p.op.DateResolved,
                p.obj.ObjectGUID,
                p.obj.Name))
            .ToListAsync(cancellationToken);

        return rows;
    }
}
