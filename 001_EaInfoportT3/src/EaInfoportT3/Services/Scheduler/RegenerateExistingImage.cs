/*
 * Rebuilds diagram images that already exist in the disk cache but are judged stale. The scheduler
 * calls RegenerateExistingImageJob.ExecuteAsync, which hands off to
 * RegenerateExistingImageService.RegenerateAsync. That method resolves its collaborators from a
 * fresh DI scope and walks every non-archive repository. For each diagram listed by the tree cache
 * or the database, it tests the cached PNG against the modified date, the hash held in the shared
 * "DiagramHash" memory-cache dictionary, or both. A stale image is re-rendered with force once the
 * background task queue has drained. A static lock keeps runs from overlapping, and the static
 * start and finish fields record the latest run.
 */
using CronScheduler.Extensions.Scheduler;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Services.Scheduler;

public class RegenerateExistingImageJobOptions : SchedulerOptions
{
    /// <summary>
    /// True: compares for diagrams only diagrams from DiskCache
    /// False: compares for diagrams all diagrams from EA database
    /// </summary>
    public bool OnlyByTreeCache {get; set;} = true;
    /// <summary>
    /// Gap for thread sleeping, due to taking off the queue of Background Tasks
    /// unit: milliseconds
    /// </summary>
    public int GapMiliseconds {get; set;} = 5 * 1000;
    /// <summary>
    /// True: compares DateTime of modified date from EA database with DateTime from File from DiskCache
    /// </summary>
    public bool CheckModifiedDate {get; set;} = true;
    /// <summary>
    /// True: compares Hash of diagram from EA database with Hash from cached Tuple from diagram
    /// </summary>
    public bool CheckHashMatching {get; set;} = true;

    public RegenerateExistingImageJobOptions()
    {
        // Fires every five minutes, at second 0.
        CronSchedule = "0 */5 * * * *";
        RunImmediately = false;
        OnlyByTreeCache = true;
        GapMiliseconds = 5 * 1000;
        CheckModifiedDate = true;
        // The constructor runs after the property initializers, so a new instance has
        // CheckHashMatching false despite the true initializer above. Configuration can still set
        // it to true.
        CheckHashMatching = false;
    }
}

public class RegenerateExistingImageJob : IScheduledJob
{
    private RegenerateExistingImageJobOptions _options;
    private readonly ILogger<RegenerateExistingImageJob> _logger;
    public string Name { get; } = "RegenerateExistingImageJob";
    private readonly RegenerateExistingImageService _service;

    public RegenerateExistingImageJob(
        IOptionsMonitor<RegenerateExistingImageJobOptions> options,
        ILogger<RegenerateExistingImageJob> logger,
        RegenerateExistingImageService service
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
        return _service.RegenerateAsync();
    }
}

public class RegenerateExistingImageService
{
    private RegenerateExistingImageJobOptions _options;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<RegenerateMissingImageService> _logger;
    private static readonly object Lock = new();

    public static DateTime start = default;      
    public static DateTime finish = default;

    public RegenerateExistingImageService(        
        IOptionsMonitor<RegenerateExistingImageJobOptions> options,
        ILogger<RegenerateMissingImageService> logger,
        IServiceScopeFactory serviceScopeFactory)
    {
        _options = options.Get("RegenerateExistingImageJob");
        options.OnChange((opt,name) => 
        {
            if (name == "RegenerateExistingImageJob") _options = opt;
        });
        _logger = logger;
        _serviceScopeFactory = serviceScopeFactory;
    }

    public async Task RegenerateAsync()
    {
        await Task.Run(() => {
          
            // Non-blocking: if a previous run still holds the static lock, this call only logs the
            // warning at the end.
            if (Monitor.TryEnter(Lock))
            {
                try
                {
                    _logger.LogInformation("Starting {name}", nameof(RegenerateExistingImageService));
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
                        var logger = scope.ServiceProvider.GetService<ILogger<RegenerateExistingImageService>>();
                        // Gets the shared dictionary keyed by diagram guid, or creates an empty
                        // one; below, only Item1, the stored hash, is compared.
                        var hashMap = memoryCache.GetOrCreate("DiagramHash", entry => {
                            return new Dictionary<string, Tuple<string, DateTime>>();
                        });

                        foreach (var repo in repositoryRepository.DbContextList)
                        {
                            try
                            {
                                // .Result blocks this pool thread until the lookup finishes, and
                                // the whole loop runs synchronously inside Task.Run. A null record
                                // makes the Archive check throw, which the per-repository catch
                                // handles.
                                var repoInfo = repoInfoCache.FindByIdAsync(repo.Key).Result;
                                if (repoInfo.Archive)
                                {
                                    logger.LogDebug("Repo {repo} is archive and regeneration will be skipped", repo.Key);
                                    continue;
                                }
                                // OnlyByTreeCache chooses between the diagrams in the in-memory
                                // tree and every diagram the database lists with its modified
                                // date.
                                var guidAndModified = _options.OnlyByTreeCache ? GetDiagramsFromTreeCache(treeManager, repo) : GetDiagramsFromDatabase(treeManager, repo);
                                foreach (var diagram in guidAndModified)
                                {
                                    // Braces are stripped and a wildcard appended, so "{AB-12}"
                                    // searches for "AB-12*.png". Only info is examined, and it
                                    // must be non-null and exist.
                                    var file = diskCache.TryGetValue(repo.Key, diagram.guid.TrimStart('{').TrimEnd('}') + "*.png", out var info);
                                    if (info != null && info.Exists) // diagram exist as generated
                                    {
                                        bool isGenerated = true;
                                        // With both checks switched off, every cached image counts
                                        // as stale, so each one is regenerated on every run.
                                        if (!_options.CheckModifiedDate && !_options.CheckHashMatching)
                                        {
                                            isGenerated = false;
                                        }
                                        if (isGenerated && _options.CheckModifiedDate)
                                        {
                                            // The image is stale when the file was created before
                                            // the diagram was last modified, e.g. created 10:00
                                            // and modified 10:05. A database row with no modified
                                            // date yields DateTime.MinValue, which never trips
                                            // this test.
                                            if (info.CreationTime < diagram.modified)
                                            {
                                                isGenerated = false;
                                            }
                                        }
                                        if (isGenerated && _options.CheckHashMatching)
                                        {
                                            Tuple<string, DateTime> tuple;
                                            // Renders write this dictionary under its lock.
                                            lock (hashMap)
                                                hashMap.TryGetValue(diagram.guid, out tuple);
                                            // A diagram with no stored hash counts as stale, as
                                            // does one whose stored hash differs from the hash
                                            // computed from the database.
                                            if (tuple != null)
                                            {
                                                var dbHash = treeManager.GetDiagramWithPropertiesHash(repo.Key, diagram.guid);
                                                if (tuple.Item1 != dbHash)
                                                {
                                                    isGenerated = false;
                                                }
                                            } 
                                            else
                                            {
                                                isGenerated = false;
                                            }
                                        }
                                        if (!isGenerated) // diagram has mismatch properties
                                        {
                                            // Waits the configured gap, then polls once a second
                                            // until the background queue is empty, so the forced
                                            // render starts only after queued work has drained.
                                            Thread.Sleep(_options.GapMiliseconds);
                                            while(!backgroundTaskQueue.IsEmpty)
                                            {
                                                Thread.Sleep(1000);
                                            }
                                            // Forced: without it the cache hands back the stale
                                            // image. The returned result is not inspected here.
                                            var imageResult = treeManager.GetDiagramImage(repo.Key, diagram.guid, repoInfo.ArchiveDiagramCount, force: true);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure in one repository, such as a missing repository
                                // record or a failed tree cast, is logged, and the loop moves on
                                // to the next repository.
                                logger.LogError("RepoId: {repo}", repo.Key);
                                logger.LogError("{ex}", ex.ToString());
                            }
                        }
                    }
                    _logger.LogInformation("Finishing {name}", nameof(RegenerateExistingImageService));
                }
                finally
                {
                    // Because this is in finally, finish is set and the lock released even when
                    // scope setup before the loop throws.
                    finish = DateTime.Now;
                    Monitor.Exit(Lock);
                }
            }
            else
            {
                _logger.LogWarning("Parallel running {name}", nameof(RegenerateExistingImageService));
            }  
        });
    }

    static List<(string guid, DateTime modified)> GetDiagramsFromTreeCache(TreeManager _treeManager, KeyValuePair<int, RepositoryDbContext> repository)
    {
        // The cast throws InvalidCastException if the tree is not a root branch. The root is then
        // enumerated to pick out diagram branches and their modified dates.
        var repoTree = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)_treeManager.GetRepository(repository.Key);
        var guidAndModified = repoTree.Where(b => b is RepoTreeBranchDiagram)
            .Select(b => (guid: b.Guid, modified: ((RepoTreeBranchDiagram)b).ModifiedDate))
            .ToList();
        return guidAndModified;
    }

    static List<(string guid, DateTime modified)> GetDiagramsFromDatabase(TreeManager _treeManager, KeyValuePair<int, RepositoryDbContext> repo)
    {
        // Blocks on the async load; a null modified date becomes DateTime.MinValue through
        // GetValueOrDefault.
        var guidAndModified = _treeManager.LoadAllDiagramsGuidAndModifiedDateAsync(repo.Key).Result
            .Select(t => (guid:t.Item1, modified:t.Item2.GetValueOrDefault())).ToList();
        return guidAndModified;
    }
}
