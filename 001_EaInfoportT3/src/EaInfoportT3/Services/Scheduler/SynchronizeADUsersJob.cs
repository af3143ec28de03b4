using System;
using System.Threading;
using System.Threading.Tasks;
using CronScheduler.Extensions.Scheduler;
using EaInfoportT3.Services.Scheduler.AD;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services.Scheduler
{
    /// <summary>
    /// Holds both the scheduler settings and the synchronization switches; the service reads these
    /// through the "SynchronizeADUsersJob" named options.
    /// </summary>
    public class SynchronizeADUsersJobOptions : SchedulerOptions
    {
        // all job parameters must be in constructor
        public SynchronizeADUsersJobOptions()
        {
            Active = true;
            // Six-field cron with seconds first, so this fires at minute 15, second 0 of every
            // hour.
            CronSchedule = "0 15 * * * *"; // every hour at the 15th minute
            RunImmediately = false;
            // Only creating users and adding them to groups are on by default; updates and
            // removals must be switched on explicitly.
            CreateUser = true;
            UpdateUser = false;
            DeleteUser = false;
            AddUserToGroup = true;
            RemoveUserFromGroup = false;
        }

        // all service parameters must be in public properties
        public bool Active { get; set; } = true;
        public bool CreateUser { get; set; } = true;
        public bool UpdateUser { get; set; }
        public bool DeleteUser { get; set; }
        public bool AddUserToGroup { get; set; } = true;
        public bool RemoveUserFromGroup { get; set; }
    }

    public class SynchronizeADUsersJob : IScheduledJob
    {
        private readonly Microsoft.Extensions.Logging.ILogger<SynchronizeADUsersJob> _logger;
        private readonly SynchronizeADUsersService _service;

        /// <summary>
        /// The logger is stored as passed, but a null service is rejected at once.
        /// </summary>
        public SynchronizeADUsersJob(
            ILogger<SynchronizeADUsersJob> logger,
            SynchronizeADUsersService service
        )
        {
            _logger = logger;
            _service = service ?? throw new ArgumentNullException("service");
        }

        /// <summary>
        /// Name must be unique because it is used in appsetting section name also
        /// </summary>
        public string Name { get; } = "SynchronizeADUsersJob";
        /// <summary>
        /// Returns the service task directly, so its completion and exceptions reach the scheduler;
        /// the token is not passed on.
        /// </summary>
        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Running {name}", Name);

            return _service.SynchronizeAsync();
        }
    }
}
