/*
 * Entity Framework Core persistence for visit records over InfoportDbContext. Each method checks
 * the cancellation token first and the disposed flag second, then validates its arguments. Queries
 * filter on the calendar-date part of VisitTimestamp and materialize with ToListAsync. Writes
 * stage an add or remove on the context and go through SaveChanges, which commits only while
 * AutoSaveChanges is true. A concurrency conflict on save becomes IdentityResult.Failed, while
 * other exceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using EaInfoportT3.Data;

namespace Calvovia.VisitedDetailManage
{
    public class VisitedDetailStore : IVisitedDetailStore, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// When set to false, creates and deletes are only tracked by the context and stay unsaved
        /// until something calls SaveChangesAsync on it.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;
        public VisitedDetailStore(InfoportDbContext ipContext) 
        {
            InfoportDbContext = ipContext ?? throw new ArgumentNullException(nameof(ipContext));
        }
        public InfoportDbContext InfoportDbContext { get; private set; }
        public virtual DbSet<VisitedDetail> VisitedDetails => InfoportDbContext.Set<VisitedDetail>();

        public virtual async Task<IdentityResult> CreateVisitedDetailAsync(VisitedDetail visitedDetail,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (visitedDetail == null)
            {
                throw new ArgumentNullException(nameof(visitedDetail));
            }

            InfoportDbContext.Add(visitedDetail);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                // Only concurrency conflicts become a failed result, and the added entity stays
                // tracked by the context afterwards.
                return IdentityResult.Failed();
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// Matches every visit on the same calendar day as date, whatever its time of day. The
        /// DateTime default (MinValue) is rejected as if it were a null argument.
        /// </summary>
        public virtual async Task<IList<VisitedDetail>> GetVisitedDetailsInDateAsync(DateTime date, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (date == default)
            {
                throw new ArgumentNullException(nameof(date));
            }
            var result = await InfoportDbContext.VisitedDetails.Where(vd => vd.VisitTimestamp.Date == date.Date).ToListAsync(cancellationToken);
            return result;
        }

        public virtual async Task<IList<VisitedDetail>> GetVisitedDetailsInDateByUserAsync(DateTime date, ApplicationUser applicationUser, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (date == default)
            {
                // Here a default date raises ArgumentException, whose message is the parameter
                // name.
                throw new ArgumentException(nameof(date));
            }
            if (applicationUser == null)
            {
                throw new ArgumentNullException(nameof(applicationUser));
            }
            // Both filters apply together. The user is matched through the User navigation, which
            // EF Core compares by entity key.
            var result = await InfoportDbContext.VisitedDetails.Where(vd => vd.VisitTimestamp.Date == date.Date).Where(vd => vd.User == applicationUser).ToListAsync(cancellationToken);
            return result;
        }

        public virtual async Task<IList<VisitedDetail>> GetOldVisitedDetailsThenDateAsync(DateTime date, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (date == default)
            {
                throw new ArgumentNullException(nameof(date));
            }
            // The bound is inclusive: every visit on the cutoff day or on any earlier day is
            // returned.
            var result = await InfoportDbContext.VisitedDetails.Where(vd => vd.VisitTimestamp.Date <= date.Date).ToListAsync(cancellationToken);
            return result;
        }

        public virtual async Task<IList<VisitedDetail>> GetVisitedDetailsAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // Loads the whole table with no filter.
            var result = await InfoportDbContext.VisitedDetails.ToListAsync(cancellationToken);
            return result;
        }

        public virtual async Task<IList<VisitedDetail>> GetVisitedDetailsByUserAsync(ApplicationUser applicationUser, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            var res = await InfoportDbContext.VisitedDetails.Where(vd => vd.User == applicationUser).ToListAsync(cancellationToken);
            return res;
        }

        public virtual async Task<IdentityResult> DeleteVisitedDetailAsync(VisitedDetail visitedDetail, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (visitedDetail == null)
            {
                throw new ArgumentNullException(nameof(visitedDetail));
            }

            InfoportDbContext.Remove(visitedDetail);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed();
            }

            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> DeleteRangeVisitedDetailAsync(IList<VisitedDetail> visitedDetailList, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            // An empty list is accepted and leads to a save with nothing to delete; only null
            // throws.
            if (visitedDetailList == null)
            {
                throw new ArgumentNullException(nameof(visitedDetailList));
            }

            // The whole list is removed as a batch and committed in a single SaveChanges call.
            InfoportDbContext.RemoveRange(visitedDetailList);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed();
            }

            return IdentityResult.Success;
        }
        /// <summary>
        /// The single commit point for all writes, passing the caller's token to SaveChangesAsync.
        /// </summary>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            if (AutoSaveChanges)
            {
                await InfoportDbContext.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Only marks the store as disposed so that later calls throw; the context itself is not
        /// disposed here.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
        }

        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
