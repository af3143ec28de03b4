/*
 * Contract for storing notification subscriptions and their hashes. Subscriptions can be listed by
 * interval, repository or user, or all at once. They can be found by id or by repository, user and
 * GUID, deleted, or have their interval and artefact type changed. Hashes are fetched by
 * repository, GUID and interval, and saving one pairs a stored hash record with a newly calculated
 * hash string.
 */
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Models.NotificationModels;
using Microsoft.AspNetCore.Identity;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    public interface INotificationStore  
    {
        Task<IList<NotificationSubscribe>> GetNotificationSubscribesByInterval(NotificationInterval interval);

        Task<NotificationHash> GetNotificationHashByGUID(int repoId, string GUID, NotificationInterval interval);
        Task SaveNotificationHash(NotificationHash notificationHash, string calculatedHash);

        /// <summary>
        /// Deletion reports its outcome as an ASP.NET Core Identity IdentityResult, while
        /// ChangeNotificationIntervalAsync reports only a bool.
        /// </summary>
        Task<IdentityResult> DeleteNotificationSubscribeAsync(NotificationSubscribe notificationSubscribe,CancellationToken cancellationToken = default);
        Task<NotificationSubscribe> GetNotificationSubscribeByUserAsync(int repoId, string userId, string GUID);
        Task<bool> ChangeNotificationIntervalAsync(int repoId, string userId, string GUID,
           NotificationInterval notificationInterval, ArtefactType artefactType, CancellationToken cancellationToken = default);
       Task<IList<NotificationSubscribe>> GetSubscribesByRepoAsync(int repoId); 
        Task<IList<NotificationSubscribe>> GetSubscribesByUserAsync(string userId);     
        Task<IList<NotificationSubscribe>> GetAllSubscribesAsync();
        Task<NotificationSubscribe> FindNotificationSubscribeAsync(int id);

    }
}
