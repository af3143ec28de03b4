/*
 * Records and reads a user's visits to repository elements through IVisitedDetailStore and shapes
 * them for display. Reads go day by day from today backward, with one store query per calendar
 * day. The weekly history passes each day's visits through ConvertToModel using InfoportManager
 * and TreeManager. Deletion computes a cutoff date from a day count and removes everything the
 * store reports as on or before it. Disposing the manager disposes the store, after which the
 * guarded methods throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Localization;

namespace Calvovia.VisitedDetailManage
{
    public class VisitedDetailManager : IDisposable
    {
        private readonly IStringLocalizer<VisitedDetailManager> VisitedDetailLocalizer;
        private bool _disposed;

        public VisitedDetailManager(IVisitedDetailStore visitedDetailStore, InfoportManager infoportManager, TreeManager treeManager, IStringLocalizer<VisitedDetailManager> visitedDetailLocalizer)
        {
            VisitedDetailStore = visitedDetailStore ?? throw new ArgumentNullException(nameof(visitedDetailStore));
            InfoportManager = infoportManager ?? throw new ArgumentNullException(nameof(infoportManager));
            TreeManager = treeManager ?? throw new ArgumentNullException(nameof(treeManager));
            VisitedDetailLocalizer = visitedDetailLocalizer;
        }

        protected IVisitedDetailStore VisitedDetailStore { get; private set; }

        protected InfoportManager InfoportManager { get; private set; }

        protected TreeManager TreeManager { get; private set; }

        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        /// <summary>
        /// Stamps the visit with local time from DateTime.Now, which the day-based queries later
        /// compare by calendar date. The store's result is passed through unchanged, so it is
        /// Failed on a concurrency conflict.
        /// </summary>
        public virtual async Task<IdentityResult> CreateVisitedDetailAsync(ApplicationUser user, Calvovia.AspNetCore.Identity.Repository repository, string guid, DetailKind kind)
        {
            var visitedDetail = new VisitedDetail
            {
                UserId = user.Id,
                RepositoryId = repository.Id,
                Guid = guid,
                DetailKind = kind,
                VisitTimestamp = DateTime.Now
            };

            var result = await this.VisitedDetailStore.CreateVisitedDetailAsync(visitedDetail, CancellationToken);
            return result;
        }

        /// <summary>
        /// Covers days + 1 calendar days including today: days = 2 queries today, yesterday and the
        /// day before. A negative value makes no query and returns an empty list. A null user
        /// gathers the visits of all users.
        /// </summary>
        public virtual async Task<IList<VisitedDetail>> GetVisitedDetailsAsync(int days, ApplicationUser user = null)
        {
            ThrowIfDisposed();
            var details = new List<VisitedDetail>();
            var date = DateTime.Today;

            if (user == null)
                for (int i = 0; i <= days; i++)
                {
                    details.AddRange(await VisitedDetailStore.GetVisitedDetailsInDateAsync(date, CancellationToken));
                    date = date.AddDays(-1);
                }
            else
                for (int i = 0; i <= days; i++)
                {
                    details.AddRange(await VisitedDetailStore.GetVisitedDetailsInDateByUserAsync(date, user, CancellationToken));
                    date = date.AddDays(-1);
                }

            return details;
        }

        /// <summary>
        /// Returns seven entries, from today back to six days ago, keyed by the localized
        /// day-of-week name, with the newest visit first within each day. Dictionary.Add throws if
        /// the localizer maps two days to the same string.
        /// </summary>
        public virtual async Task<IDictionary<string, IList<VisitedDetailModel>>> GetWeekHistoryForUserAsync(ApplicationUser user)
        {
            ThrowIfDisposed();
            var history = new Dictionary<string, IList<VisitedDetailModel>>();
            var date = DateTime.Today;

            for (int i = 1; i <= 7; i++)
            {
                var visitedDetails = await VisitedDetailStore.GetVisitedDetailsInDateByUserAsync(date, user, CancellationToken);
                var details = visitedDetails.OrderByDescending(x => x.VisitTimestamp).ToList();
                history.Add(VisitedDetailLocalizer[date.DayOfWeek.ToString()], details.ConvertToModel(user.RepositoryId, InfoportManager, TreeManager));
                date = date.AddDays(-1);
            }
            return history;
        }

        /// <summary>
        /// The store removes visits dated on or before the cutoff. With days = 30 that keeps today
        /// plus the previous 29 days, and days = 0 removes everything up to and including today.
        /// The matching rows are loaded first and then deleted together in one save.
        /// </summary>
        public virtual async Task DeleteRangeVisitedDetailAsync(int days)
        {
            ThrowIfDisposed();

            var date = DateTime.Today;
            date = date.AddDays(-days);
            await VisitedDetailStore.DeleteRangeVisitedDetailAsync(await VisitedDetailStore.GetOldVisitedDetailsThenDateAsync(date, CancellationToken), CancellationToken);
        }

        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                VisitedDetailStore.Dispose();
            }

            _disposed = true;
        }
    }
}
