/*
 * Job settings: cron schedule, immediate-run flag and a cap on DCOM per repository.
 */
namespace EaInfoportT3.Models.Setup
{
    public class CleanDcomJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public int MaxDcomPerRepository { get; set; }
    }
}
