/*
 * Schedules the weekly notification run: the options give a cron schedule with no run at startup,
 * and each firing of the job hands the weekly service's NotifyAsync to a background task queue
 * rather than running it inline.
 */
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
	public class NotificationWeekJobOptions : SchedulerOptions
	{
		public NotificationWeekJobOptions()
		{
			// Read as six cron fields with seconds first, this fires at 04:30:00 on day-of-week 1
			// of any month.
			CronSchedule = @"0 30 4 * * 1";
			RunImmediately = false;
		}
	}

	public class NotificationWeekJob : IScheduledJob
	{
		private readonly ILogger<NotificationWeekJob> _logger;
		private readonly NotificationWeekService _service;
		private readonly IBackgroundTaskQueue _backgrouTaskQueue;

		public NotificationWeekJob
		(
			ILogger<NotificationWeekJob> logger,
			NotificationWeekService service,
			IBackgroundTaskQueue backgroundTaskQueue
		)
		{
			_logger = logger;
			this._service = service ?? throw new ArgumentNullException(nameof(service));
			this._backgrouTaskQueue = backgroundTaskQueue ?? throw new ArgumentNullException(nameof(backgroundTaskQueue));

		}

		public string Name => nameof(NotificationWeekJob);

		public Task ExecuteAsync(CancellationToken cancellationToken)
		{
			_logger.LogInformation("Running {name}", Name);
			return Task.Run(() =>
			{
				// Only the enqueue happens here, so the returned task completes before NotifyAsync
				// runs on whatever drains the queue.
				_backgrouTaskQueue.QueueBackgroundWorkItem(_service.NotifyAsync);
			}, cancellationToken);
		}
	}
}
