/*
 * Ties the shared notification run to the daily interval. The constructor passes every dependency
 * on to NotificationService, and NotifyAsync calls the base run with NotificationInterval.Day and
 * this class's name.
 */
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Services.Hash;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    /// <summary>
    /// Daily pass over the Day subscriptions.
    /// </summary>
    public sealed class NotificationDayService : NotificationService
    {
        public NotificationDayService(ILogger<NotificationDayService> logger, IEmailSender emailSender, IServer server, INotificationStore notificationStore, StableHashGenerator stableHashGenerator, IOptions<NotificationServiceOptions> notificationServiceOptions, TreeManager treeManager) : base(emailSender, server, notificationStore, stableHashGenerator, notificationServiceOptions, treeManager, logger)
        {
        }

        /// <summary>
        /// NotificationDayJob passes this method as a delegate to the background task queue. The
        /// default token also lets it be called directly without one.
        /// </summary>
        public Task NotifyAsync(CancellationToken cancellationToken = default)
        {
            return NotifyAsync(NotificationInterval.Day, nameof(NotificationDayService), cancellationToken);
        }
    }
}
