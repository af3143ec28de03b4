/*
 * Runs a periodic check of DCOM instances against the number of configured repositories. The
 * scheduler calls CleanDcomJob.ExecuteAsync, which logs and hands off to
 * CleanDcomService.CleanAsync. The service opens a DI scope, counts the repository contexts, and
 * passes that count with the per-repository cap to Dcom.CheckInstances. Both classes read the
 * options instance named "CleanDcomJob" and replace their copy when that named instance changes.
 * The static start and finish fields record the latest run.
 */
using CronScheduler.Extensions.Scheduler;
using EaInfoportT3.Data;
using EaInfoportT3.Services.EaDcom;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services.Scheduler;

public class CleanDcomJobOptions : SchedulerOptions
{
    public int MaxDcomPerRepository {get; set;} = 3;

    public CleanDcomJobOptions()
    {
        // Six-field cron with seconds first: it fires at second 0 of every tenth minute, e.g.
        // 10:00:00, 10:10:00, 10:20:00.
        CronSchedule = "0 */10 * * * *";
        RunImmediately = false;
        MaxDcomPerRepository = 3;
    }
}

public class CleanDcomJob : IScheduledJob
{
    private CleanDcomJobOptions _options;
    private readonly ILogger<CleanDcomJob> _logger;
    public string Name { get; } = "CleanDcomJob";
    private readonly CleanDcomService _service;

    public CleanDcomJob(
        IOptionsMonitor<CleanDcomJobOptions> options,
        ILogger<CleanDcomJob> logger,
        CleanDcomService service
    )
    {
        _options = options.Get(Name);
        // The callback fires for every named instance, so the name test keeps the job from picking
        // up another job's options.
        options.OnChange((opt,name) => 
        {
            if (name == Name) _options = opt;
        });
        _logger = logger;
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    public Task ExecuteAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Running {name}", this.Name);
        return _service.CleanAsync();
    }
}

public class CleanDcomService
{
    private CleanDcomJobOptions _options;

    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<CleanDcomService> _logger;
    public static DateTime start;
    public static DateTime finish;
      
    public CleanDcomService(
        IOptionsMonitor<CleanDcomJobOptions> options,
        ILogger<CleanDcomService> logger,
        IServiceScopeFactory serviceScopeFactory
    )
    {
        _options = options.Get("CleanDcomJob");
        options.OnChange((opt,name) => 
        {
            if (name == "CleanDcomJob") _options = opt;
        });
        _logger = logger;
        _serviceScopeFactory = serviceScopeFactory;    
    }

    public async Task CleanAsync()
    {
        await Task.Run(() => {
          
            _logger.LogInformation("Starting {name}", nameof(CleanDcomService));
            start = DateTime.Now;
            // finish is cleared when a run begins, so it stays default while a run is in progress.
            // Because there is no finally, it also stays default after a run that throws.
            finish = default;
            using (var scope = _serviceScopeFactory.CreateScope())
            {
                var repositoryRepository = scope.ServiceProvider.GetService<RepositoryDbContextList>();
                var dcom = scope.ServiceProvider.GetService<Dcom>();
                // Example: three repository contexts and the default cap of 3 give
                // CheckInstances(3, 3).
                var i = repositoryRepository.DbContextList.Count;
                dcom.CheckInstances(i, _options.MaxDcomPerRepository);
            }
            finish = DateTime.Now;
            _logger.LogInformation("Finishing {name}", nameof(CleanDcomService));
        });
    }
}
