/*
 * Scheduled job that, when the cron scheduler triggers it, logs the run and hands cleanup of
 * stored visited details to DatabaseMaintenanceService, returning that service's task as its own.
 * Its options type carries defaults that bound configuration can override. The job also follows
 * live changes to the options instance named after itself.
 */
using System;
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading;
using System.Threading.Tasks;

namespace Calvovia.Services.Scheduler
{
    public class DatabaseMaintenanceJobOptions : SchedulerOptions
    {
        public int CleanAfterXDays { get; set; } = 30;

        /// <summary>
        /// Defaults: a six-field cron expression that fires at 01:00:00 every day, an immediate
        /// first run, and a 30-day retention value.
        /// </summary>
        public DatabaseMaintenanceJobOptions() :base()
        {
            CronSchedule = "0 0 1 * * *";
            RunImmediately = true;
            CleanAfterXDays = 30;
        }
    }
    public class DatabaseMaintenanceJob : IScheduledJob
    {
        private DatabaseMaintenanceJobOptions _options;
        private readonly ILogger<DatabaseMaintenanceJob> _logger;
        private readonly DatabaseMaintenanceService _service;

        public string Name { get; } = nameof(DatabaseMaintenanceJob);

        public DatabaseMaintenanceJob(IOptionsMonitor<DatabaseMaintenanceJobOptions> options, ILogger<DatabaseMaintenanceJob> logger, DatabaseMaintenanceService service)
        {
            _options = options.Get(nameof(DatabaseMaintenanceJob));
            // Only changes to the instance named after this job replace the cached options.
            // Changes to any other named instance are ignored.
            options.OnChange((opt, name) =>
            {
                if (name == nameof(DatabaseMaintenanceJob))
                {
                    _options = opt;
                }
            });

            _logger = logger;
            _service = service ?? throw new ArgumentNullException(nameof(service));
        }
        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Running {name}", nameof(DatabaseMaintenanceJob));
            return _service.CleanVisitedDetailsAsync();
        }
    }
}
