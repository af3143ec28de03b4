/*
 * Schedules the hourly notification pass. The cron scheduler calls ExecuteAsync, which hands
 * NotificationHourService.NotifyAsync to the background task queue instead of running it, so the
 * run happens on the queue's worker. The options class sets the schedule and leaves RunImmediately
 * off, so no pass runs at startup.
 */
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
	public class NotificationHourJobOptions : SchedulerOptions
	{
		public NotificationHourJobOptions()
		{
			// Six-field cron with seconds first: second 0 of minute 0 of every hour.
			CronSchedule = @"0 0 * * * *";
			RunImmediately = false;
		}
	}

	public class NotificationHourJob : IScheduledJob
	{
		private readonly ILogger<NotificationHourJob> _logger;
		private readonly NotificationHourService _service;
		private readonly IBackgroundTaskQueue _backgrouTaskQueue;

		public NotificationHourJob
		(
			ILogger<NotificationHourJob> logger,
			NotificationHourService service,
			IBackgroundTaskQueue backgroundTaskQueue
		)
		{
			_logger = logger;
			this._service = service ?? throw new ArgumentNullException(nameof(service));
			this._backgrouTaskQueue = backgroundTaskQueue ?? throw new ArgumentNullException(nameof(backgroundTaskQueue));

		}

		public string Name => nameof(NotificationHourJob);

		public Task ExecuteAsync(CancellationToken cancellationToken)
		{
			_logger.LogInformation("Running {name}", Name);
			// The returned task ends once the item is queued. If the token is already cancelled
			// before Task.Run starts, the task is cancelled and nothing is queued.
			return Task.Run(() =>
			{
				_backgrouTaskQueue.QueueBackgroundWorkItem(_service.NotifyAsync);
			}, cancellationToken);
		}
	}
}
