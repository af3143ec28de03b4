/*
 * Lists the diagrams on which one element appears, looked up by the element's GUID. The query
 * links objects to diagram-object rows by object ID, then those rows to diagrams by diagram ID,
 * and keeps the matches for the given GUID. It projects each diagram into a RepoTreeBranchDiagram
 * and reads the result asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        /// <summary>
        /// Loads a list of diagrams corresponding to the element
        /// </summary>
        /// <param name="guid">Element GUID</param>
        /// <param name="cancellationToken"></param>
        /// <remarks>Loads all columns of every diagram; calling code may discard unused columns, if performance is more important than code readability</remarks>
        /// <returns></returns>
        public async Task<IList<RepoTreeBranchDiagram>> LoadElementDiagramList(string guid, CancellationToken cancellationToken)
        {
            // Cancellation and disposal are checked before logging or querying, so a call that is
            // stopped early never reaches the database.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            Logger.LogTrace("        {method} for {guid}", nameof(LoadElementDiagramList), guid);

            // These are inner joins with no Distinct, so a diagram that links the element twice is
            // returned twice. A null ParentID becomes 0.
            var rows = await (
                Objects
                    .Join(DiagramObjects, o => o.ObjectID, d_o => d_o.ObjectID, (o, d_o) => new { o = o, d_o = d_o })
                    .Join(Diagrams, o_do => o_do.d_o.DiagramID, d => d.DiagramID, (o_do, d) => new { o_do = o_do, d = d })
                    .Where(o_do_d => o_do_d.o_do.o.ObjectGUID == guid)
                    .Select(o_do_d => o_do_d.d)
            ).Select(dgr => new RepoTreeBranchDiagram(
                    null,
                    dgr.DiagramGUID,
                    dgr.DiagramID,
                    dgr.ParentID ?? 0,
                    dgr.Name,
                    dgr.Type,
                    dgr.Stereotype,
                    dgr.PackageID,
                    dgr.ModifiedDate,
                    dgr.Notes
                )
            ).ToListAsync(cancellationToken);

            // An unknown GUID gives an empty list, not null.
            return rows;
        }
    }
}
