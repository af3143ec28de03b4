/*
 * Async store contract for VisitedDetail records. It covers create, queries by date, user or age,
 * and delete one at a time or in bulk, and every method takes an optional cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.VisitedDetailManage
{
    /// <summary>
    /// Extends IDisposable, so whoever holds a store should dispose it when done.
    /// </summary>
    public interface IVisitedDetailStore : IDisposable
    {
        /// <summary>
        /// Create and delete return IdentityResult, whose Succeeded and Errors carry the outcome.
        /// </summary>
        Task<IdentityResult> CreateVisitedDetailAsync(VisitedDetail visitedDetail, CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<VisitedDetail>> GetVisitedDetailsInDateAsync(DateTime date, CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<VisitedDetail>> GetVisitedDetailsInDateByUserAsync(DateTime date, ApplicationUser applicationUser, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes a cutoff date; the returned list has the type DeleteRangeVisitedDetailAsync
        /// accepts.
        /// </summary>
        Task<IList<VisitedDetail>> GetOldVisitedDetailsThenDateAsync(DateTime date, CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<VisitedDetail>> GetVisitedDetailsAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<VisitedDetail>> GetVisitedDetailsByUserAsync(ApplicationUser applicationUser, CancellationToken cancellationToken = default(CancellationToken));
        Task<IdentityResult> DeleteVisitedDetailAsync(VisitedDetail visitedDetail, CancellationToken cancellationToken = default(CancellationToken));
        Task<IdentityResult> DeleteRangeVisitedDetailAsync(IList<VisitedDetail> visitedDetailList, CancellationToken cancellationToken = default(CancellationToken));
    }
}
