/*
 * Groups the settings of the scheduled jobs, one property per job: DCOM and disk cache cleanup,
 * image and tree regeneration, user synchronisation, three experimental notification jobs and
 * database maintenance.
 */
namespace EaInfoportT3.Models.Setup
{
    public class SchedulerJobs
    {
        /// <summary>
        /// None of these properties has an initializer, so each stays null until it is set.
        /// </summary>
        public CleanDcomJob CleanDcomJob { get; set; }
        public CleanDiskCacheJob CleanDiskCacheJob { get; set; }
        public RegenerateExistingImageJob RegenerateExistingImageJob { get; set; }
        public RegenerateMissingImageJob RegenerateMissingImageJob { get; set; }
        public RegenerateRepositoryTreeJob RegenerateRepositoryTreeJob { get; set; }
        public SynchronizeADUsersJob SynchronizeADUsersJob { get; set; }
        public SynchronizeSparxUsersJob SynchronizeSparxUsersJob { get; set; }
        /// <summary>
        /// EXPERIMENTAL
        /// </summary>
        public NotificationHourJob NotificationHourJob { get; set; }
        /// <summary>
        /// EXPERIMENTAL
        /// </summary>
        public NotificationDayJob NotificationDayJob { get; set; }
        /// <summary>
        /// EXPERIMENTAL
        /// </summary>
        public NotificationWeekJob NotificationWeekJob { get; set; }

        public DatabaseMaintenanceJob DatabaseMaintenanceJob { get; set; }
    }
}
