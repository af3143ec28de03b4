using System;
using System.Threading;
using System.Threading.Tasks;
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;


namespace EaInfoportT3.Services.Scheduler
{
	/// <summary>
	/// Options for the hourly tree rebuild; config under the job name can override these defaults.
	/// </summary>
	public class RegenerateRepositoryTreeJobOptions : SchedulerOptions
	{
		public bool OnlyByTreeCache { get; set; } = false;
		public RegenerateRepositoryTreeJobOptions()
		{
			  // Six fields, the first being seconds, so this fires at minute 0 and second 0 of
			  // each hour.
			  CronSchedule   = "0 0 * * * *"; // This means "run at second 0 of every hour", effectively once per hour
			  RunImmediately = false;

			// You can add additional properties to the options and use them in your scheduled jobs
		}
	}

	public class RegenerateRepositoryTreeJob : IScheduledJob
	{
		public const string JobName = nameof(RegenerateRepositoryTreeJob);

		public string Name { get; } = JobName;
		private RegenerateRepositoryTreeJobOptions _options;
		private readonly ILogger<RegenerateRepositoryTreeJob> _logger;
		private readonly RegenerateRepositoryTreeService _service;


		// Using DI to get our job options as well as a logger instance
		// Notice that we are requesting an IOptionsMonitor. For a further explanation
		// on the differences between IOptionsSnapshot and IOptionsMonitor,
		// please refer to the following documentation https://docs.microsoft.com/en-us/aspnet/core/fundamentals/configuration/options?view=aspnetcore-3.1#reload-configuration-using-ioptions
		public RegenerateRepositoryTreeJob(IOptionsMonitor<RegenerateRepositoryTreeJobOptions> options, ILogger<RegenerateRepositoryTreeJob> logger, RegenerateRepositoryTreeService service)
		{
			// The options instance is picked by the job name, so the config section key must match
			// JobName.
			_options = options.Get(JobName); // Get specific options named after this job
			options.OnChange((opt, name) =>
			{
				if (name == JobName)
				{
					_options = opt; // Reset our options if a change is detected on the options configuration for this job
				}
			});
			_service = service ?? throw new ArgumentNullException(nameof(service));
			_logger  = logger;
		}

		// This is the method we want the scheduler to call based on the Crontab or TimeSpan settings
		public Task ExecuteAsync(CancellationToken cancellationToken)
		{
			_logger.LogInformation("Running {name}", nameof(RegenerateRepositoryTreeJob));
			// The cancellation token is not passed on, so a running rebuild is not stopped by
			// scheduler shutdown.
			return _service.RegenerateAsync();
		}

	}
}
