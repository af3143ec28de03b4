/*
 * Registers a scheduled job that starts Sparx user synchronization by delegating to
 * SynchronizeSparxUsersService. Its options default to the six-field cron expression "0 10 * * *
 * *", with seconds first, which is ten minutes past every hour, and also run once at startup. The
 * job instance keeps only the options named "SynchronizeSparxUsersJob", refreshed when they
 * change.
 */
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Scheduler
{
    public class SynchronizeSparxUsersJobOptions : SchedulerOptions
    {
        public SynchronizeSparxUsersJobOptions()
        {
            CronSchedule = "0 10 * * * *";
            RunImmediately = true;
        }
    }
    public class SynchronizeSparxUsersJob : IScheduledJob
    {
        private SynchronizeSparxUsersJobOptions _options;
        private readonly ILogger<SynchronizeSparxUsersJob> _logger;
        private readonly SynchronizeSparxUsersService _service;

        /// <summary>
        /// Matches the options name used in the constructor.
        /// </summary>
        public string Name { get; } = "SynchronizeSparxUsersJob";

        public SynchronizeSparxUsersJob(IOptionsMonitor<SynchronizeSparxUsersJobOptions> options, ILogger<SynchronizeSparxUsersJob> logger, SynchronizeSparxUsersService service)
        {
            _options = options.Get("SynchronizeSparxUsersJob");
            options.OnChange((opt, name) =>
            {
                if (name == "SynchronizeSparxUsersJob")
                { _options = opt; }
            });
            _logger = logger;
            // The service is required; a null one fails at construction rather than on the first
            // scheduled run.
            _service = service ?? throw new ArgumentNullException(nameof(service));
        }

        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Running {name}", nameof(SynchronizeSparxUsersJob));
            // The service's own lock skips a run that starts while the previous one is still
            // working.
            return _service.SynchronizeAsync();

        }
    }
}
