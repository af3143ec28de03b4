namespace EaInfoportT3.Models.Setup;

public class CleanDcomJob
{
    public string CronSchedule { get; set; }

    public bool RunImmediately { get; set; }
    
    /// <summary>
    /// Zero unless set.
    /// </summary>
    public int MaxDcomPerRepository { get; set; }
}

public class CleanDiskCacheJob
{
    public string CronSchedule { get; set; }

    public bool RunImmediately { get; set; }

    /// <summary>
    /// How many seconds a file should live after last time it was accessed.
    /// </summary>
    public int SafetyGapSeconds { get; set; }

    /// <summary>
    /// A long because int tops out at 2,147,483,647 bytes, just under 2 GiB.
    /// </summary>
    public long DiskSizeLimitBytes { get; set; }
}

public class RegenerateExistingImageJob
{
    public string CronSchedule { get; set; }

    public bool RunImmediately { get; set; }

    /// <summary>
    /// As default the jobs regenerate all images from the database. However,
    /// it is possible to limit the run to the tree cache. There might still be
    /// images in the tree cache that is no longer present in in the database.
    /// </summary>
    public bool OnlyByTreeCache { get; set; }

    /// <summary>
    /// As a default the scheduler run with no gap. 
    /// </summary>
    public int GapMiliseconds { get; set; }

    /// <summary>
    /// As default the jobs never compare image generation dates. EA Repository have a flaw, as
    /// it reports createdDate on a table/row level, but never modifiedDate. This means the
    /// regeneration of images are depending on an imageSha256Hash.
    /// </summary>
    public bool CheckModifiedDate { get; set; }

    /// <summary>
    /// As a default the jobs always regenerate the image and store it in the database.
    /// However depending on the size of the image this can take a long time. The job
    /// prepare by reading the image.
    /// </summary>
    public bool CheckHashMatching { get; set; }
}
