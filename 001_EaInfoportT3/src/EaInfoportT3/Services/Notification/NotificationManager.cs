/*
 * Gives callers one place to read and change users' subscriptions to changes. Every member
 * forwards to the injected INotificationStore and returns its result unchanged. The one exception
 * is GetNotificationIntervalAsync, which turns a missing subscription into an interval value.
 */
using Calvovia.AspNetCore.NotificationModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    /// <summary>
    /// The subscriptions of users to diagram changes, over the notification store.
    /// </summary>
    public class NotificationManager
    {
        private readonly INotificationStore _store;

        public NotificationManager(INotificationStore store)
        {
            _store = store;
        }

        public Task<IList<NotificationSubscribe>> GetSubscribesByRepoAsync(int repoId) => _store.GetSubscribesByRepoAsync(repoId);

        public Task<IList<NotificationSubscribe>> GetSubscribesByUserAsync(string userId) => _store.GetSubscribesByUserAsync(userId);

        public Task<IList<NotificationSubscribe>> GetAllSubscribesAsync() => _store.GetAllSubscribesAsync();

        public Task<NotificationSubscribe> FindNotificationSubscribeAsync(int id) => _store.FindNotificationSubscribeAsync(id);

        /// <summary>
        /// Returns the store's bool as it is. The subscription is picked by repository, user and
        /// GUID, and the artefact type goes to the store along with the new interval.
        /// </summary>
        public Task<bool> ChangeNotificationIntervalAsync(int repoId, string userId, string GUID, NotificationInterval notificationInterval,
            ArtefactType artefactType, CancellationToken cancellationToken = default)
            => _store.ChangeNotificationIntervalAsync(repoId, userId, GUID, notificationInterval, artefactType, cancellationToken);

        /// <summary>
        /// The user's interval for the GUID; Deleted when there is no subscription.
        /// </summary>
        public async Task<NotificationInterval> GetNotificationIntervalAsync(int repoId, string userId, string GUID)
        {
            var subscribe = await _store.GetNotificationSubscribeByUserAsync(repoId, userId, GUID);
            // Example: with no subscription for the GUID the result is Deleted, and with one
            // stored as Hour it is Hour, so callers always get an interval.
            return subscribe?.NotificationInterval ?? NotificationInterval.Deleted;
        }
    }
}
