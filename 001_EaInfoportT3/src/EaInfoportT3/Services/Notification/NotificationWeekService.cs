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
    /// <summary>
    /// Weekly pass: load the Week subscriptions, compare hashes per repository, e-mail the affected
    /// users, then store the new hashes.
    /// </summary>
    public sealed class NotificationWeekService : NotificationService
    {
        private readonly ILogger<NotificationWeekService> _logger;

        private const NotificationInterval NOTIFICATION_INTERVAL = NotificationInterval.Week;
        private const string NAME = nameof(NotificationWeekService);

        public NotificationWeekService(ILogger<NotificationWeekService> logger, IEmailSender emailSender, IServer server, INotificationStore notificationStore, StableHashGenerator stableHashGenerator, IOptions<NotificationServiceOptions> notificationServiceOptions, TreeManager treeManager) : base(emailSender, server, notificationStore, stableHashGenerator, notificationServiceOptions, treeManager, logger)
        {
            _logger = logger;
        }

        public async Task NotifyAsync(CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                // The three guards are checked before taking the lock, so a disabled or unlicensed
                // run never blocks another one.
                if (!NotificationServiceOptions.NotificationActive)
                {
                    _logger.LogInformation("Starting {name} is disabled", NAME);
                    return;
                }

                if (!NotificationServiceOptions.IsConfiguredEmailServer)
                {
                    _logger.LogWarning("Email server is not configured. {name}", NAME);
                    return;
                }

                if (!NotificationServiceOptions.HasNotificationLicence)
                {
                    _logger.LogWarning("Your license does not support notifications. {name}", NAME);
                    return;
                }

                // A static lock shared by every instance; a run that overlaps is skipped and
                // logged, not queued behind the current one.
                if (Monitor.TryEnter(Lock))
                {
                    // Code that accesses resources that are protected by the lock.
                    try
                    {
                        _logger.LogInformation("Starting {name}", NAME);

                        start = DateTime.Now;
                        // A default DateTime (MinValue) marks the run as in progress until the
                        // finally block sets it.
                        finish = new DateTime();

                        // Blocking on the async calls keeps the whole sequence on one pool thread
                        // inside the lock, because Monitor must be exited on the thread that
                        // entered it.
                        var notificationSubscribes = GetNotificationSubscribesByInterval(NOTIFICATION_INTERVAL).Result;
                        IList<(NotificationHash, string)> notifyDictoins = ComparingAllSubscriptionsByRepoIfHashIsChangedAddingToListAsync(notificationSubscribes).Result;
                        CheckingAllSubscriptionsByUserIfSubscriptionIsInNotifiesSendingEmailAsync(notificationSubscribes, notifyDictoins).Wait();
                        // Hashes are saved only after the e-mails have gone out. If sending
                        // throws, the old hashes remain, so the same changes are detected again on
                        // the next run.
                        SavingNotificationHashesAsync(notifyDictoins).Wait();

                        _logger.LogInformation("Finishing {name}", NAME);
                    }
                    catch (Exception exception)
                    {
                        // Only the message is logged and the exception is swallowed, so the job
                        // reports no failure to the scheduler.
                        _logger.LogError(exception.Message + " NotificationWeekService");
                    }
                    finally
                    {
                        finish = DateTime.Now;
                        Monitor.Exit(Lock);
                    }
                }
                else
                {
                    _logger.LogWarning("Parallel running {name}", NAME);
                }
            }, cancellationToken);
        }

        /// <summary>
        /// Static so the timestamps of the last run can be read without an instance. They are
        /// written without synchronisation outside the lock.
        /// </summary>
        public static DateTime start;

        public static DateTime finish;

        private static readonly object Lock = new();
    }
}
