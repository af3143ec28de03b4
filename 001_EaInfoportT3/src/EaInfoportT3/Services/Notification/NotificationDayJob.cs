/*
 * Schedules the daily notification pass. The cron scheduler calls ExecuteAsync, which hands
 * NotificationDayService.NotifyAsync to the background task queue instead of running it, so the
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
	public class NotificationDayJobOptions : SchedulerOptions
	{
		public NotificationDayJobOptions()
		{
			// Six-field cron with seconds first: every day at 04:30:00.
			CronSchedule = @"0 30 4 * * *";
			RunImmediately = false;
		}
	}

	public class NotificationDayJob : IScheduledJob
	{
		private readonly ILogger<NotificationDayJob> _logger;
		private readonly NotificationDayService _service;
		private readonly IBackgroundTaskQueue _backgrouTaskQueue;

		public NotificationDayJob
		(
			ILogger<NotificationDayJob> logger,
			NotificationDayService service,
			IBackgroundTaskQueue backgroundTaskQueue
		)
		{
			_logger = logger;
			this._service = service ?? throw new ArgumentNullException(nameof(service));
			this._backgrouTaskQueue = backgroundTaskQueue ?? throw new ArgumentNullException(nameof(backgroundTaskQueue));

		}

		public string Name => nameof(NotificationDayJob);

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
