/*
 * Binds the shared notification routine to the weekly interval: NotifyAsync forwards to the base
 * class's NotifyAsync with NotificationInterval.Week and this class's name, and the constructor
 * passes every injected dependency straight to the base.
 */
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Models.NotificationModels;
using EaInfoportT3.Services.Hash;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    public sealed class NotificationWeekService : NotificationService
    {
        /// <summary>
        /// Fixed at Week, so each call through this service gives the base routine the weekly
        /// interval.
        /// </summary>
        private const NotificationInterval NOTIFICATION_INTERVAL = NotificationInterval.Week;
        private const string NAME = nameof(NotificationWeekService);

        public NotificationWeekService(ILogger<NotificationWeekService> logger, IEmailSender emailSender, IServer server, INotificationStore notificationStore, StableHashGenerator stableHashGenerator, IOptions<NotificationServiceOptions> notificationServiceOptions, TreeManager treeManager) : base(emailSender, server, notificationStore, stableHashGenerator, notificationServiceOptions, treeManager, logger)
        {
        }

        /// <summary>
        /// The single optional token parameter lets this be passed as a method group, as the weekly
        /// job does when queueing it.
        /// </summary>
        public Task NotifyAsync(CancellationToken cancellationToken = default)
        {
            return NotifyAsync(NOTIFICATION_INTERVAL, NAME, cancellationToken);
        }
    }
}
