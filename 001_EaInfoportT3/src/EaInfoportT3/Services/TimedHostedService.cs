/*
 * Runs as a background host service that warms the repository tree cache and then keeps it up to
 * date on timers. StartAsync loads each repository tree to InitialLoadCacheDeep and refreshes
 * locks before it returns. It then starts three timers: DoWork every Period for cache and diagram
 * upkeep, DoWork2 for Active Directory group sync, and DoWork3 for Sparx user sync, each on a
 * minute interval read from a cron-like string. Each callback stops its own timer on entry and
 * re-arms it on exit, so a slow run does not overlap the next. State kept between runs lives in
 * IMemoryCache.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics;
using System.Linq;
using EaInfoportT3.Data;
using EaInfoportT3.Models;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.Caching.Memory;

namespace EaInfoportT3.Services
{
    public static class CacheExtensions
    {
        /// <summary>
        /// Looks the item up by repository, key and stamp. On a miss it asks CreateEntry for a path
        /// and builds the item from that path with the factory. Nothing here writes the result
        /// back, so any persisting is left to CreateEntry or the factory. The final cast throws if
        /// a stored value has another type.
        /// </summary>
        public static TItem GetOrCreate<TItem>(this IDiskCache cache, int repo, object key, DateTime stamp, Func<string, TItem> factory)
        {
            object result;

            if (!cache.TryGetValue(repo, key, stamp, out result))
            {
                var path = cache.CreateEntry(repo, key);
                result = factory(path);                
            }

            return (TItem)result;
        }
    }

    internal class TimedHostedService : IHostedService, IDisposable
    {
        /// <summary>
        /// _timer drives DoWork, _cron drives DoWork2 and _cron2 drives DoWork3; each callback
        /// pauses and re-arms only its own timer.
        /// </summary>
        private Timer _timer;
        private Timer _cron;
        private Timer _cron2;

        private readonly ILogger _logger;
        private readonly IOptions<TimedHostedServiceOptions> _options;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        /// <summary>
        /// Holds state across runs: LastIconsUpdate_ plus the repository id for lock throttling,
        /// and one ActualCacheLevel key for prefetch depth.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        private readonly DCOM _dcom;

        public TimedHostedService(IOptions<TimedHostedServiceOptions> options, IServiceScopeFactory serviceScopeFactory, ILogger<TimedHostedService> logger, IMemoryCache memoryCache, DCOM dcom)
        {
            _logger = logger;
            _memoryCache = memoryCache;
            _serviceScopeFactory = serviceScopeFactory;
            _options = options;
            _dcom = dcom;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogDebug("Timed Background Service is starting.");
            // The service is registered as a singleton (see AddTimedHostedService), so TreeManager
            // and the context list are resolved from a scope created here for this pass.
            using (var scope = _serviceScopeFactory.CreateScope())
            {
                var swatch = new System.Diagnostics.Stopwatch();
                _logger.LogInformation($"InitialLoadRepository for {_options.Value.InitialLoadCacheDeep} levels is starting");
                var repositoryManager = scope.ServiceProvider.GetService<TreeManager>();
                var repoListDbs = scope.ServiceProvider.GetService<RepositoryDbContextList>();

                foreach (var repo in repoListDbs.DbContextList)
                {
                    // The same stopwatch is started and stopped for each repository without a
                    // reset, so the logged elapsed time adds up across repositories.
                    swatch.Start();
                    // The cast requires GetRepository to return a RepoTreeBranchRoot for an empty
                    // id; if it does not, an InvalidCastException leaves StartAsync and host
                    // startup fails.
                    var items = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)repositoryManager.GetRepository(repo.Key, "", _options.Value.InitialLoadCacheDeep, fullElements: false);
                    swatch.Stop();
                    _logger.LogInformation($"InitialLoadRepository with {items.Count()} items finished after {swatch.ElapsedMilliseconds}ms");
                    _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchDiagram).Count()} diagrams ");
                    _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchElement).Count()} elements ");
                    _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage).Count()} packages ");
                    


                    // The first call for each repository always refreshes, because the stored
                    // last-update time starts at DateTime.MinValue.
                    DoRefreshLocks(repo.Key, repositoryManager);
                }
            }

            // A zero Period gives an infinite due time, so DoWork never fires. Otherwise the first
            // run comes one Period after startup.
            _timer = new Timer(DoWork, null, _options.Value.Period == default(TimeSpan) ? Timeout.InfiniteTimeSpan : _options.Value.Period, _options.Value.Period);

            #region cron1
            string cron = _options.Value.SynchronizeRepositoryGroupsWithActiveDirectoryGroups;
            TimeSpan cronPeriod = default(TimeSpan);

            if (cron == "0 * * * *")
            {
                cronPeriod = TimeSpan.FromMinutes(60d);
            }
            else
            {
                cronPeriod = TimeSpan.FromMinutes(double.Parse(cron.Replace(" * * * *", "").Replace("*/", "")));
            }
            #endregion
            _cron = new Timer(DoWork2, null, cronPeriod == default(TimeSpan) ? Timeout.InfiniteTimeSpan : cronPeriod, cronPeriod);

            #region cron2
            // Parsed by the same rules as the group sync schedule above.
            string cron2 = _options.Value.SynchronizeSparxUsers;
            TimeSpan cronPeriod2 = default(TimeSpan);

            if (cron2 == "0 * * * *")
            {
                cronPeriod2 = TimeSpan.FromMinutes(60d);
            }
            else
            {
                cronPeriod2 = TimeSpan.FromMinutes(double.Parse(cron2.Replace(" * * * *", "").Replace("*/", "")));
            }
            #endregion
            _cron2 = new Timer(DoWork3, null, cronPeriod2 == default(TimeSpan) ? Timeout.InfiniteTimeSpan : cronPeriod2, cronPeriod2);



            return Task.CompletedTask;
        }


        /// <summary>
        /// Only _timer is paused here; _cron and _cron2 keep their schedules.
        /// </summary>
        public Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogDebug("Timed Background Service is stopping.");

            _timer?.Change(Timeout.Infinite, 0);

            return Task.CompletedTask;
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        /// <summary>
        /// For each repository, in turn: load the tree to the initial depth, refresh locks
        /// (throttled), check the EA process count, then run each enabled option step in a fixed
        /// order.
        /// </summary>
        private void DoWork(object state)
        {
            _logger.LogInformation("Timed Background Service Work starting");
            try
            {
                // Pausing first stops another callback from starting while this run is still
                // working.
                _timer.Change(Timeout.Infinite, Timeout.Infinite);

                using (var scope = _serviceScopeFactory.CreateScope())
                {

                    var repositoryManager = scope.ServiceProvider.GetService<TreeManager>();
                    var repoListDbs = scope.ServiceProvider.GetService<RepositoryDbContextList>();


                    foreach (var repo in repoListDbs.DbContextList)
                    {
                        var items = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)repositoryManager.GetRepository(repo.Key, "", _options.Value.InitialLoadCacheDeep, fullElements: false);
                        DoRefreshLocks(repo.Key, repositoryManager);

                        // Runs once per repository rather than once per pass, so the process check
                        // repeats within a single run.
                        _dcom.CheckInstances();

                        if (_options.Value.PrefetchRepositoryCache)
                        {
                            DoPrefetchRepositoryCache(repo.Key, repositoryManager);
                        }

                        if (_options.Value.RegenerateRepositoryTree)
                        {
                            DoRegenerateRepositoryTree(repo.Key, repositoryManager);
                        }

                        if (_options.Value.RegenerateMissingDiagram)
                        {
                            DoRegenerateMissingDiagram(repo.Key, repositoryManager);
                        }

                        if (_options.Value.RegenerateExpiredDiagram)
                        {
                            DoRegenerateExpiredDiagram(repo.Key, repositoryManager);
                        }

                        if (_options.Value.RegeneratePresentDiagram)
                        {
                            DoRegeneratePresentDiagram(repo.Key, repositoryManager);
                        }

                        if (_options.Value.RegenerateHashDiagram)
                        {
                            DoRegenerateHashDiagram(repo.Key, repositoryManager);
                        }
                    }
                }
                
            }
            catch (Exception)
            {
                // Any exception ends this pass for all remaining repositories, but the timer is
                // still re-armed below.
                _logger.LogInformation($"Timed Background Service Work failed");
            }
            _logger.LogInformation("Timed Background Service Work finished");
            // Re-arms with the same Period rule as StartAsync, so the next run starts one Period
            // after this one finishes, not on a fixed clock.
            _timer.Change(_options.Value.Period == default(TimeSpan) ? Timeout.InfiniteTimeSpan : _options.Value.Period, _options.Value.Period);
        }

        private void DoWork2(object state)
        {
            // Parsed again on every run, by the same rules as StartAsync, so the re-arm at the end
            // uses the same interval.
            string cron = _options.Value.SynchronizeRepositoryGroupsWithActiveDirectoryGroups;
            TimeSpan cronPeriod = default(TimeSpan);

            if (cron == "0 * * * *")
            {
                cronPeriod = TimeSpan.FromMinutes(60d);
            }
            else
            {
                cronPeriod = TimeSpan.FromMinutes(double.Parse(cron.Replace(" * * * *", "").Replace("*/", "")));
            }
            _logger.LogInformation("Timed Background Service 2 Work starting");
            try
            {
                _cron.Change(Timeout.Infinite, Timeout.Infinite);

                using (var scope = _serviceScopeFactory.CreateScope())
                {

                    var repositoryManager = scope.ServiceProvider.GetService<TreeManager>();
                    var repoListDbs = scope.ServiceProvider.GetService<RepositoryDbContextList>();

                    foreach (var repo in repoListDbs.DbContextList)
                    {
                        var items = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)repositoryManager.GetRepository(repo.Key, "", _options.Value.InitialLoadCacheDeep, fullElements: false);

                        // The Active Directory sync takes no repository argument, so the same call
                        // repeats once for each repository in the list.
                        DoSyncRepositoryGroupsWithActiveDirectoryGroups(scope.ServiceProvider.GetService<Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryService>());

                    }
                }

            }
            catch (Exception)
            {
                _logger.LogInformation($"Timed Background Service 2 Work failed");
            }
            _logger.LogInformation("Timed Background Service 2 Work finished");
            _cron.Change(cronPeriod == default(TimeSpan) ? Timeout.InfiniteTimeSpan : cronPeriod, cronPeriod);
        }

        /// <summary>
        /// async void because the Timer callback must return void. Awaits stay inside the try, so
        /// exceptions after the first await are still caught, and _cron2 is re-armed only after
        /// every sync has finished. The log texts are the same as DoWork2's.
        /// </summary>
        private async void DoWork3(object state)
        {
            string cron = _options.Value.SynchronizeSparxUsers;
            TimeSpan cronPeriod = default(TimeSpan);

            if (cron == "0 * * * *")
            {
                cronPeriod = TimeSpan.FromMinutes(60d);
            }
            else
            {
                cronPeriod = TimeSpan.FromMinutes(double.Parse(cron.Replace(" * * * *", "").Replace("*/", "")));
            }
            _logger.LogInformation("Timed Background Service 2 Work starting");
            try
            {
                _cron2.Change(Timeout.Infinite, Timeout.Infinite);

                using (var scope = _serviceScopeFactory.CreateScope())
                {

                    var repositoryManager = scope.ServiceProvider.GetService<TreeManager>();
                    var repoListDbs = scope.ServiceProvider.GetService<RepositoryDbContextList>();
                    // An identity-side repository manager, separate from TreeManager;
                    // DoSyncSparxUsers uses it to load each repository entity by id.
                    var repo = scope.ServiceProvider.GetService<Calvovia.AspNetCore.Identity.RepositoryManager<Calvovia.AspNetCore.Identity.Repository, Calvovia.AspNetCore.Identity.ApplicationUser, Calvovia.AspNetCore.Identity.ApplicationGroup>>();
                    var sync = scope.ServiceProvider.GetService<Calvovia.Synchronize.SyncManager>();

                    foreach (var _repo in repoListDbs.DbContextList)
                    {
                       
                        
                        var items = (Models.RepoTreeNode.Branch.RepoTreeBranchRoot)repositoryManager.GetRepository(_repo.Key, "", _options.Value.InitialLoadCacheDeep, fullElements: false);
                        // Repositories are synced one after another; each sync is awaited before
                        // the next one starts.
                        await DoSyncSparxUsers(sync, repo, _repo.Key);

                    }
                }

            }
            catch (Exception)
            {
                _logger.LogInformation($"Timed Background Service 2 Work failed");
            }
            _logger.LogInformation("Timed Background Service 2 Work finished");
            _cron2.Change(cronPeriod == default(TimeSpan) ? Timeout.InfiniteTimeSpan : cronPeriod, cronPeriod);
        }

        private void DoRefreshLocks(int repo, Services.Repository.TreeManager _repository)
        {
            // GetOrCreate stores DateTime.MinValue on the first lookup for this repository, so the
            // throttle check below lets the first refresh through.
            var lastUpdate = _memoryCache.GetOrCreate("LastIconsUpdate_" + repo, entry =>
            {
               
                return DateTime.MinValue;
            });

            // Lock refreshes are throttled to at most one every 10 minutes per repository,
            // because each repository has its own timestamp key.
            if (lastUpdate + TimeSpan.FromMinutes(10) > DateTime.Now)
            {
                return;
            }

            _logger.LogInformation("Refresh Lock is starting");
            // The timestamp is stored only after LoadLocks returns. If LoadLocks throws, no new
            // time is recorded and the next call tries again. Example: a refresh at time T skips
            // calls at T+5 min and runs again after T+10 min.
            _repository.LoadLocks(repo, true);
            _logger.LogInformation("Refresh Lock is done");
            _memoryCache.Set("LastIconsUpdate_" + repo, DateTime.Now);

        }
        private void DoPrefetchRepositoryCache(int repo, Services.Repository.TreeManager _repository)
        {
            // ActualCacheLevel is one key for all repositories, so every repository prefetched in
            // a pass raises it. Example: with InitialLoadCacheDeep 2, MaximumAutoCacheDeep 4 and
            // two repositories, the depths used are 2 and 3, then 4 and 4.
            var actualCacheLevel = _memoryCache.GetOrCreate("ActualCacheLevel", entry =>
            {
                return _options.Value.InitialLoadCacheDeep;
            });

            _logger.LogInformation($"Prefetch Repository Chache ({actualCacheLevel}) starting");
            var items = _repository.GetRepository(repo, Guid.Empty.ToString(), actualCacheLevel, fullElements: false );            
            _logger.LogInformation($"PrefetchRepositoryCache with {items.Count()} items");

            _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchDiagram).Count()} diagrams ");
            _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchElement).Count()} elements ");
            _logger.LogInformation($"Cache contains {items.Where(x => x is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage).Count()} packages ");
            _logger.LogInformation($"Prefetch Repository Chache ({actualCacheLevel}) finished");
            
            // Depth stops growing at MaximumAutoCacheDeep. If InitialLoadCacheDeep already meets
            // or passes that value, the depth stays where it started.
            if (actualCacheLevel<_options.Value.MaximumAutoCacheDeep)
            {
                actualCacheLevel++;
            }

            _memoryCache.Set("ActualCacheLevel", actualCacheLevel);

        }
        private void DoRegenerateRepositoryTree(int repo, Services.Repository.TreeManager _repository)
        {
            _logger.LogInformation("Regenerate Repository Tree starting");
            var root = _repository.GetRepository(repo, "", 0, fullElements: true);
            _logger.LogInformation("Regenerate Repository Tree finished");
        }
        private void DoRegenerateMissingDiagram(int repo, Services.Repository.TreeManager _repository)
        {
            
            _logger.LogInformation("Regenerate Missing Diagram starting");
            var root = _repository.GetRepository(repo, "", 0, fullElements: false);

            // Only items of the returned root that are RepoTreeBranchPackage are queued, one queue
            // call per package; diagrams and elements at this level are skipped.
            foreach (var package in root.Where(b => b is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage))
            {
                _repository.QueueRegenerateMissingDiagramsInPackage(repo, (Calvovia.EA.Models.RepositoryNode.RepoTreeBranchPackage)package);
            }

            _logger.LogInformation("Regenerate Missing Diagram finished");
        }
        private void DoRegenerateExpiredDiagram(int repo, Services.Repository.TreeManager _repository)
        {
        }
        private void DoRegeneratePresentDiagram(int repo, Services.Repository.TreeManager _repository)
        {
        }
        private void DoRegenerateHashDiagram(int repo, Services.Repository.TreeManager _repository)
        {
        }

        private void DoSyncRepositoryGroupsWithActiveDirectoryGroups(Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryService _activeDirectory)
        {
            
            _activeDirectory.SyncRepositoryGroupsWithActiveDirectoryGroups();
        }

        /// <summary>
        /// Loads the repository entity by id and passes whatever FindByIdAsync returns straight to
        /// SynchronizeSparxUsers.
        /// </summary>
        private async Task DoSyncSparxUsers(Calvovia.Synchronize.SyncManager syncManager, Calvovia.AspNetCore.Identity.RepositoryManager<Calvovia.AspNetCore.Identity.Repository, Calvovia.AspNetCore.Identity.ApplicationUser, Calvovia.AspNetCore.Identity.ApplicationGroup> repositoryManager, int repoId)
        {
            var repo = await repositoryManager.FindByIdAsync(repoId);
            await syncManager.SynchronizeSparxUsers(repo);
        }

    }
}
