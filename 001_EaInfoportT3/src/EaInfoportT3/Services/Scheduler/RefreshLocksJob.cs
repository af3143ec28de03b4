/*
 * Defines a scheduled job that logs its name on each run and then hands the work to the refresh
 * service's RefreshAsync. Its options default to a ten-minute schedule with immediate running.
 * They are fetched under the job's name and swapped in when those named options change.
 */
using CronScheduler.Extensions.Scheduler;
using EaInfoportT3.Models.Setup;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Scheduler
{
    public class RefreshLocksJobOptions : SchedulerOptions
    {
        public RefreshLocksJobOptions()
        {
            // Seconds-first cron: fires at second 0 of minutes 0, 10, 20 and so on.
            this.CronSchedule = "0 */10 * * * *";
            this.RunImmediately = true;
        }
    }

    public class RefreshLocksJob : IScheduledJob
    {
        private RefreshLocksJobOptions _options;
        private readonly ILogger<RefreshLocksJob> _logger;
        private readonly RefreshLocksService _service;

        public RefreshLocksJob(
            IOptionsMonitor<RefreshLocksJobOptions> options,
            ILogger<RefreshLocksJob> logger,
            RefreshLocksService service)
        {
            this._options = options.Get(Name);

            // Only changes for this job's name replace _options, which is why the field isn't
            // readonly.
            options.OnChange((opt, name) =>
            {
                if (name == this.Name)
                    this._options = opt;
            });

            this._logger = logger;
            this._service = service ?? throw new ArgumentNullException(nameof(service));
        }

        public string Name => "RefreshLocksJob";

        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Running {name}", this.Name);
            return _service.RefreshAsync();
        }
    }
}
