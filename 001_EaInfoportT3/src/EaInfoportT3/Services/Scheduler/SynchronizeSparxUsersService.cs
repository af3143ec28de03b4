/*
 * Synchronizes Sparx users for every repository known to RepositoryDbContextList. For each context
 * key it looks up the matching repository record through RepositoryManager and passes it to
 * SyncManager.SynchronizeSparxUsers, blocking until that finishes. The work runs on a thread-pool
 * thread behind a static monitor, so a call made while a pass is running logs a warning and
 * returns. Services come from a new DI scope for each pass, and failures during synchronization of
 * one repository are logged without stopping the others.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Synchronize;
using EaInfoportT3.Data;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Scheduler
{
    public class SynchronizeSparxUsersService
    {
        /// <summary>
        /// Shared by all instances, so at most one synchronization pass runs in the process at any
        /// time.
        /// </summary>
        private static readonly object Lock = new();
        private readonly ILogger<SynchronizeSparxUsersService> _logger;
        private readonly IServiceScopeFactory _serviceScopeFactory;

        public SynchronizeSparxUsersService(ILogger<SynchronizeSparxUsersService> logger, IServiceScopeFactory serviceScopeFactory)
        {
            _logger = logger;
            _serviceScopeFactory = serviceScopeFactory;
        }

        public async Task SynchronizeAsync()
        {
            await Task.Run(() =>
            {
                // Enter and Exit stay on one thread because the lambda never awaits, as Monitor
                // requires.
                if (System.Threading.Monitor.TryEnter(Lock))
                {
                    try
                    {
                        _logger.LogInformation("Starting {name}", nameof(SynchronizeSparxUsersService));
                        using (IServiceScope scope = _serviceScopeFactory.CreateScope())
                        {
                            var _context = scope.ServiceProvider.GetService<RepositoryDbContextList>();
                            var _syncManager = scope.ServiceProvider.GetService<SyncManager>();
                            // The repository manager and the sync manager come from the same
                            // scope, so both use the scoped services of this pass.
                            var _repoManager = scope.ServiceProvider.GetService<RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup>>();

                            _logger.LogDebug($"Repositories Count: {_context.DbContextList.Count}");
                            foreach (var repo in _context.DbContextList)
                            {
                                _logger.LogDebug($"Synchronizing SparxUsers for repository: {repo.Key}");
                                // The lookup blocks with Result and sits outside the
                                // per-repository try, so an exception here ends the whole pass;
                                // the finally still releases the lock.
                                var repository = _repoManager.FindByIdAsync(repo.Key).Result;
                                try
                                {
                                    // Wait blocks until the task completes; a failure surfaces as
                                    // an AggregateException, whose ToString below also logs the
                                    // inner exceptions.
                                    _syncManager.SynchronizeSparxUsers(repository).Wait();
                                }
                                catch (Exception ex)
                                {
                                    _logger.LogError(ex.ToString());
                                }
                            }
                        }
                        _logger.LogInformation("Finishing {name}", nameof(SynchronizeSparxUsersService));
                    }
                    finally
                    {
                        // Runs on every exit path, including an exception from the lookup above,
                        // so the next scheduled call can enter.
                        System.Threading.Monitor.Exit(Lock);
                    }
                }
                else
                {
                    _logger.LogWarning("Parallel running {name}", nameof(SynchronizeSparxUsersService));
                }

            });
        }

    }
}
