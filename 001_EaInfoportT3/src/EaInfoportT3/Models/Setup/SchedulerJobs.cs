/*
 * Groups settings for eleven scheduled jobs, one property per job type. CleanDcomJob,
 * CleanDiskCacheJob and RegenerateExistingImageJob each carry a cron schedule and a
 * run-immediately flag besides their own limits.
 */
namespace EaInfoportT3.Models.Setup;

public class SchedulerJobs
{
    public CleanDcomJob CleanDcomJob { get; set; }
    public CleanDiskCacheJob CleanDiskCacheJob { get; set; }
    public RegenerateExistingImageJob RegenerateExistingImageJob { get; set; }
    public RegenerateMissingImageJob RegenerateMissingImageJob { get; set; }
    public RegenerateRepositoryTreeJob RegenerateRepositoryTreeJob { get; set; }
    public SynchronizeADUsersJob SynchronizeADUsersJob { get; set; }
    public SynchronizeSparxUsersJob SynchronizeSparxUsersJob { get; set; }
    public NotificationHourJob NotificationHourJob { get; set; }
    public NotificationDayJob NotificationDayJob { get; set; }
    public NotificationWeekJob NotificationWeekJob { get; set; }
    public DatabaseMaintenanceJob DatabaseMaintenanceJob { get; set; }
}
