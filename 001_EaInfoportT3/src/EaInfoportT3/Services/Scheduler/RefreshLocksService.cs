/*
 * Reloads the locks of every repository listed in RepositoryDbContextList by calling
 * TreeManager.LoadLocks with each repository key, on a thread-pool thread. A static monitor lets
 * only one pass run at a time in the process; a call that finds it held logs a warning and returns
 * at once instead of queueing. Each pass resolves its services from a fresh DI scope that is
 * disposed when the pass ends. An exception from one repository is logged and the loop moves on to
 * the next.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Scheduler
{
    public class RefreshLocksService
    {
        private RefreshLocksJobOptions _options;
        /// <summary>
        /// Static, so the guard is shared by every instance of this class, not just one service
        /// object.
        /// </summary>
        private static readonly object Lock = new();
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly ILogger<RefreshLocksService> _logger;

        public RefreshLocksService(IOptionsMonitor<RefreshLocksJobOptions> options, ILogger<RefreshLocksService> logger, IServiceScopeFactory serviceScopeFactory)
        {
            _options = options.Get("RefreshLocksJob");
            // Only changes to the options named "RefreshLocksJob" replace the stored value;
            // changes to other names are ignored.
            options.OnChange((opt, name) =>
            {
                if (name == "RefreshLocksJob")
                {
                    _options = opt;
                }
            });
            _logger = logger;
            _serviceScopeFactory = serviceScopeFactory;
        }

        public async Task RefreshAsync()
        {
            // Monitor is thread-affine, so TryEnter and Exit must run on the same thread; keeping
            // the whole body synchronous inside Task.Run, with no await, ensures that.
            await Task.Run(() =>
            {
                // TryEnter with no timeout returns false immediately when another pass holds the
                // lock, so overlapping calls are dropped rather than run later.
                if (System.Threading.Monitor.TryEnter(Lock))
                {
                    try
                    {
                        _logger.LogInformation("Starting {name}", nameof(RefreshLocksService));
                        using (IServiceScope scope = _serviceScopeFactory.CreateScope())
                        {
                            // Both services come from the scope, so scoped instances are new for
                            // each pass and disposed at the end of the using block.
                            var _context = scope.ServiceProvider.GetService<RepositoryDbContextList>();
                            var _treeManager = scope.ServiceProvider.GetService<TreeManager>();
                            foreach (var repo in _context.DbContextList)
                            {
                                // The per-repository try keeps one failing repository from
                                // stopping the refresh of the rest.
                                try
                                {
                                    _treeManager.LoadLocks(repo.Key, true);
                                }
                                catch (Exception ex)
                                {
                                    _logger.LogError(ex.ToString());
                                }
                            }
                        }
                        _logger.LogInformation("Finishing {name}", nameof(RefreshLocksService));
                    }
                    finally
                    {
                        // Releasing in finally frees the lock even when scope creation or service
                        // resolution throws, so later passes are not blocked for good.
                        System.Threading.Monitor.Exit(Lock);
                    }
                }
                else
                {
                    _logger.LogWarning("Parallel running {name}", nameof(RefreshLocksService));
                }

            });
        }

    }
}
