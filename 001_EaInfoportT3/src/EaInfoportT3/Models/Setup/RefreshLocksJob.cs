/*
 * Plain settings holder with a cron schedule string and a boolean run-immediately flag, both
 * publicly settable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Setup
{
    public class RefreshLocksJob
    {      
        public string CronSchedule { get; set; }
        //default false
        public bool RunImmediately { get; set; }

    }

}
