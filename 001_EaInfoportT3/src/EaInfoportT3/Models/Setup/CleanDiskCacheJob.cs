/*
 * Job settings: cron schedule, immediate-run flag, a gap in seconds and a disk size limit in
 * bytes.
 */
namespace EaInfoportT3.Models.Setup
{
    public class CleanDiskCacheJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public int SafetyGapSeconds { get; set; }
        public long DiskSizeLimitBytes { get; set; }
    }
}
