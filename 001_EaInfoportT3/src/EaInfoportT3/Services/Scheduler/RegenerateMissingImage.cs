/*
 * Renders images for diagrams that have no PNG in the disk cache yet. The scheduler calls
 * RegenerateMissingImageJob.ExecuteAsync, which delegates to
 * RegenerateMissingImageService.RegenerateAsync. That method opens a DI scope, skips archive
 * repositories, and lists diagram guids from the database or the tree cache. For each guid with no
 * cached file, it starts a render task through TaskManager. Work is throttled by a sleep before
 * each render and by skipping diagrams while the background task queue holds items. A static lock
 * prevents overlapping runs, and the static start and finish properties record the latest run.
 */
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Services.Scheduler;

public class RegenerateMissingImageJobOptions : SchedulerOptions
{
    /// <summary>
    /// Defaults to the full database list, whereas RegenerateExistingImageJobOptions defaults to
    /// the tree cache.
    /// </summary>
    public bool OnlyByTreeCache {get; set;} = false;
    public int GapMiliseconds {get; set;} = 5 * 1000;

    public RegenerateMissingImageJobOptions()
    {
        // Fires at 00:00:00, 08:00:00 and 16:00:00. RunImmediately is true here, unlike the other
        // scheduler option classes.
        CronSchedule = "0 0 */8 * * *";
        RunImmediately = true;
        OnlyByTreeCache = false;
        GapMiliseconds = 5 * 1000;
    }
}

public class RegenerateMissingImageJob : IScheduledJob
{
    private RegenerateMissingImageJobOptions _options;
    private readonly ILogger<RegenerateMissingImageJob> _logger;
    public string Name { get; } = "RegenerateMissingImageJob";
    private readonly RegenerateMissingImageService _service;

    public RegenerateMissingImageJob(
        IOptionsMonitor<RegenerateMissingImageJobOptions> options,
        ILogger<RegenerateMissingImageJob> logger,
        RegenerateMissingImageService service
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
        _logger.LogInformation("Running {name}", this.Name);
        return _service.RegenerateAsync();
    }
}

public class RegenerateMissingImageService()
{
    private RegenerateMissingImageJobOptions _options;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<RegenerateMissingImageService> _logger;
    private static readonly object Lock = new();

    public static DateTime start {get; set;} = default;      
    public static DateTime finish {get; set;} = default;    

    public RegenerateMissingImageService(        
        IOptionsMonitor<RegenerateMissingImageJobOptions> options,
        ILogger<RegenerateMissingImageService> logger,
        IServiceScopeFactory serviceScopeFactory)
        : this()
    {
        _options = options.Get("RegenerateMissingImageJob");
        options.OnChange((opt,name) => 
        {
            if (name == "RegenerateMissingImageJob") _options = opt;
        });
        _logger = logger;
        _serviceScopeFactory = serviceScopeFactory;
    }

    public async Task RegenerateAsync()
    {
        await Task.Run(() => {
          
            // TryEnter returns at once; an overlapping run only logs the warning at the end.
            if (Monitor.TryEnter(Lock))
            {
                try
                {
                    _logger.LogInformation("Starting {name}", nameof(RegenerateMissingImageService));
                    start = DateTime.Now;
                    finish = default;
                    using (var scope = _serviceScopeFactory.CreateScope())            
                    {
                        var repositoryRepository = scope.ServiceProvider.GetService<RepositoryDbContextList>();
                        var treeManager = scope.ServiceProvider.GetService<TreeManager>();
                        var repoInfoCache = scope.ServiceProvider.GetService<Calvovia.AspNetCore.Identity.RepositoryManager<Calvovia.AspNetCore.Identity.Repository, Calvovia.AspNetCore.Identity.ApplicationUser, Calvovia.AspNetCore.Identity.ApplicationGroup>>();
                        var backgroundTaskQueue = scope.ServiceProvider.GetService<IBackgroundTaskQueue>();
                        var diskCache = scope.ServiceProvider.GetService<IDiskCache>();
                        var memoryCache = scope.ServiceProvider.GetService<IMemoryCache>();
                        var logger = scope.ServiceProvider.GetService<ILogger<RegenerateMissingImageService>>();
                        var taskManager = scope.ServiceProvider.GetService<TaskManager>();

                        foreach (var repo in repositoryRepository.DbContextList)
                        {
                            try
                            {
                                // Blocks until the repository record loads; a null record throws
                                // on Archive and is caught per repository.
                                var repoInfo = repoInfoCache.FindByIdAsync(repo.Key).Result;
                                if (repoInfo.Archive)
                                {
                                    logger.LogDebug("Repo {repo} is archive and regeneration will be skipped", repo.Key);
                                    continue;
                                }
                                var allDiagramsGuid = _options.OnlyByTreeCache ? GetDiagramsFromTreeCache(treeManager, repo) : GetDiagramsFromDatabase(treeManager, repo);
                                foreach (var guid in allDiagramsGuid)
                                {
                                    // The queue is checked once per diagram and never waited on.
                                    // While it holds work, the diagram is skipped until a later
                                    // run, so a queue that stays busy for the whole loop means no
                                    // renders in this run.
                                    if (backgroundTaskQueue.IsEmpty)
                                    {
                                        // Braces are stripped and a wildcard appended, so any PNG
                                        // whose name starts with the bare guid counts as present.
                                        var file = diskCache.TryGetValue(repo.Key, guid.TrimStart('{').TrimEnd('}') + "*.png", out var info);
                                        if (file == false)
                                        {
                                            // Sleeps before every render; with the default 5000
                                            // ms, 20 missing diagrams add at least 100 seconds to
                                            // the run.
                                            Thread.Sleep(_options.GapMiliseconds);
                                            // The returned task is not awaited here. TaskManager
                                            // receives it with the repository key and a label
                                            // built from the options' Name.
                                            var task = treeManager.GetDiagramImage(repo.Key, guid, repoInfo.ArchiveDiagramCount, DateTime.MinValue);
                                            taskManager.StartTask(task, repo.Key, $"{_options.Name.Capitalize()}");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one repository is logged, and the loop continues
                                // with the next.
                                logger.LogError("RepoId: {repo}", repo.Key);
                                logger.LogError("{ex}", ex.ToString());
                            }
                        }
                        _logger.LogInformation("Finishing {name}", nameof(RegenerateMissingImageService));
                    }
                }
                finally
                {
                    // Because this is in finally, finish is stamped and the static lock released
                    // even if scope setup throws.
                    finish = DateTime.Now;
                    Monitor.Exit(Lock);
                }
            }
            else
            {
                _logger.LogWarning("Parallel running {name}", nameof(RegenerateMissingImageService));
            }  
        });
    }

    static List<string> GetDiagramsFromTreeCache(TreeManager _treeManager, KeyValuePair<int, RepositoryDbContext> repository)
    {
        // Casts to the root branch, filters its enumeration to diagram branches, and keeps only
        // their guids.
        var repoTree = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)_treeManager.GetRepository(repository.Key);
        var guidList = repoTree.Where(b => b is RepoTreeBranchDiagram).Select(b => b.Guid).ToList();
        return guidList;
    }

    static List<string> GetDiagramsFromDatabase(TreeManager _treeManager, KeyValuePair<int, RepositoryDbContext> repo)
    {
        // Blocks on the async load and returns the guid list as given.
        var guidList = _treeManager.LoadAllDiagramsGuidAsync(repo.Key).Result;
        return guidList;
    }
}
