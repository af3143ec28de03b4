/*
 * Runs a nightly disk-cache cleanup. The scheduler calls CleanDiskCacheJob.ExecuteAsync, which
 * delegates to CleanDiskCacheService.CleanAsync. The service first removes entries older than a
 * safety gap and then shrinks the cache to a byte limit, both through IDiskCache. A static lock
 * lets only one cleanup run at a time across all service instances; an overlapping call logs a
 * warning and returns without waiting. Options are read under the name "CleanDiskCacheJob" and
 * refreshed when that named instance changes.
 */
using CronScheduler.Extensions.Scheduler;
using EaInfoportT3.Data;
using EaInfoportT3.Services.EaDcom;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services.Scheduler;

public class CleanDiskCacheJobOptions : SchedulerOptions
{
    public int SafetyGapSeconds {get; set;} = 24 * 60 * 60;
    public long DiskSizeLimitBytes {get; set;} = 1_000_000_000L;

    public CleanDiskCacheJobOptions()
    {
        // Seconds come first in this cron, so it fires once a day at 01:00:00.
        CronSchedule = "0 0 1 * * *";
        RunImmediately = false;
        SafetyGapSeconds = 24 * 60 * 60; //24 hours
        DiskSizeLimitBytes = 1_000_000_000L; //1 GB 
    }
}

public class CleanDiskCacheJob : IScheduledJob
{
    private CleanDiskCacheJobOptions _options;
    private readonly ILogger<CleanDiskCacheJob> _logger;
    public string Name { get; } = "CleanDiskCacheJob";
    private readonly CleanDiskCacheService _service;

    public CleanDiskCacheJob(
        IOptionsMonitor<CleanDiskCacheJobOptions> options,
        ILogger<CleanDiskCacheJob> logger,
        CleanDiskCacheService service
    )
    {
        _options = options.Get(Name);
        options.OnChange((opt,name) => 
        {
            if (name == Name) _options = opt;
        });
        _logger = logger;
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    public Task ExecuteAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Running {name}", Name);
        return _service.CleanAsync();
    }
}

public class CleanDiskCacheService
{
    private CleanDiskCacheJobOptions _options;
    private readonly IDiskCache _diskCache;
    private readonly ILogger<CleanDiskCacheService> _logger;
    /// <summary>
    /// The lock is static, so the guard spans every instance of the service, not just one.
    /// </summary>
    private static readonly object Lock = new();

    public static DateTime start = default;      
    public static DateTime finish = default;

    public CleanDiskCacheService(
        IOptionsMonitor<CleanDiskCacheJobOptions> options,
        IDiskCache diskCache,
        ILogger<CleanDiskCacheService> logger
    )
    {
        _options = options.Get("CleanDiskCacheJob");
        options.OnChange((opt,name) => 
        {
            if (name == "CleanDiskCacheJob") _options = opt;
        });
        _diskCache = diskCache;
        _logger = logger;
    }

    public async Task CleanAsync()
    {
        await Task.Run(() => {
            // TryEnter does not block: a run started while another is active goes straight to the
            // warning branch and does no cleanup.
            if (Monitor.TryEnter(Lock))
            {
                try
                {
                    _logger.LogInformation("Starting {name}", nameof(CleanDiskCacheService));
                    start = DateTime.Now;
                    finish = default;
                    // The cutoff is now minus the gap; with the default 86400 seconds, a run at
                    // 01:00 passes 01:00 of the previous day. ReduceSize runs afterwards, on what
                    // remains after garbage removal.
                    _diskCache.CleanGarbage(DateTime.Now - TimeSpan.FromSeconds(_options.SafetyGapSeconds));
                    _diskCache.ReduceSize(_options.DiskSizeLimitBytes);
                    _logger.LogInformation("Finishing {name}", nameof(CleanDiskCacheService));
                }
                finally
                {
                    // Because this is in finally, finish is stamped and the lock released even
                    // when a cleanup call throws.
                    finish = DateTime.Now;
                    Monitor.Exit(Lock);
                }
            }
            else
            {
                _logger.LogWarning("Parallel running {name}", nameof(CleanDiskCacheService));
            }  
        });
    }
}
