using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Search;
using EA;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Models.Repository;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        /// <summary>
        /// Retrieves the problems reported on objects within the given number of days.
        /// Each problem is returned as a search result dictionary together with its object.
        /// </summary>
        /// <param name="age">Age in days.</param>
        /// <param name="cancellationToken">
        /// The cancellation token to cancel operation.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/> representing the asynchronous operation.
        /// </returns>
        public async Task<IList<IDictionary<string, object>>> GetProblemsAsync(int age, CancellationToken cancellationToken)
        {
            // Cancellation and disposal are checked before the query is built, so a cancelled or
            // disposed store never starts a database call.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            // Problems are inner-joined to their owning objects, so a problem whose ObjectID
            // matches no object is left out. The cutoff is computed from local time with
            // AddDays(-age), so age 7 keeps problems reported in the last seven days up to now;
            // age 0 keeps only those reported from this instant on.
            return await ObjectProblems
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
        }
    }
}
