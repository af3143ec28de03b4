/*
 * Job settings for regenerating existing images: cron schedule, immediate-run flag, a gap in
 * milliseconds, and which checks apply.
 */
namespace EaInfoportT3.Models.Setup
{
    public class RegenerateExistingImageJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public bool OnlyByTreeCache { get; set; }
        public int GapMiliseconds { get; set; }
        public bool CheckModifiedDate { get; set; }
        public bool CheckHashMatching { get; set; }
    }
}
