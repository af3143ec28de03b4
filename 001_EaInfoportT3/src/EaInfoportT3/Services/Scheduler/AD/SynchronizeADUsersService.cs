/*
 * Runs Active Directory user and group synchronization on a thread-pool thread, using the named
 * options "SynchronizeADUsersJob", which are reloaded whenever they change. A static lock lets
 * only one run proceed at a time across all instances. A call made while a run is in progress logs
 * a warning and returns at once. The static start and finish fields record the times of the
 * current or last run, and a fresh service scope supplies the ActiveDirectoryService for each run.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Calvovia.AspNetCore.AD;

namespace EaInfoportT3.Services.Scheduler.AD
{
    public class SynchronizeADUsersService
    {
        private SynchronizeADUsersJobOptions _options;

        private readonly IServiceScopeFactory _serviceScopeFactory;

        private readonly ILogger<SynchronizeADUsersService> _logger;

        public SynchronizeADUsersService(IOptionsMonitor<SynchronizeADUsersJobOptions> options, ILogger<SynchronizeADUsersService> logger, IServiceScopeFactory serviceScopeFactory)
        {
            // Only changes to the "SynchronizeADUsersJob" named instance replace _options, and
            // changes to other names are ignored.
            _options = options.Get("SynchronizeADUsersJob");
            options.OnChange((opt, name) =>
            {
                if (name == "SynchronizeADUsersJob")
                {
                    _options = opt;
                }
            });
            _logger = logger;
            _serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// The lock is static, so one lock is shared by every instance.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// A run sets start and resets finish to MinValue. A set start with finish at MinValue
        /// therefore means a run is in progress.
        /// </summary>
        public static DateTime start = DateTime.MinValue;
        public static DateTime finish = DateTime.MinValue;
        public async Task SynchronizeAsync()
        {
            await Task.Run(() =>
            {
                if (!_options.Active)
                {
                    _logger.LogInformation("Service {name} is not activated", nameof(SynchronizeADUsersService));
                    return;
                }

                // TryEnter with no timeout never waits, so an overlapping call skips the run
                // instead of queueing behind it.
                if (System.Threading.Monitor.TryEnter(Lock))
                {
                    try
                    {
                        _logger.LogInformation("Starting {name}", nameof(SynchronizeADUsersService));
                        start = DateTime.Now;
                        finish = DateTime.MinValue;
                        // Service run
                        using (var scope = _serviceScopeFactory.CreateScope())
                        {
                            // Resolving from a new scope means scoped dependencies are disposed
                            // when the run ends.
                            var service = scope.ServiceProvider.GetService<ActiveDirectoryService>();
                            // Each enabled option adds its flag. With the default options, only
                            // CreateUser and AddUserToGroup are true, giving Create | Add.
                            ActiveDirectoryService.UserGroupSynchronizeFlag flags = (
                                    (_options.CreateUser ? ActiveDirectoryService.UserGroupSynchronizeFlag.Create : 0)
                                    | (_options.UpdateUser ? ActiveDirectoryService.UserGroupSynchronizeFlag.Update : 0)
                                    | (_options.DeleteUser ? ActiveDirectoryService.UserGroupSynchronizeFlag.Delete : 0)
                                    | (_options.AddUserToGroup ? ActiveDirectoryService.UserGroupSynchronizeFlag.Add : 0)
                                    | (_options.RemoveUserFromGroup ? ActiveDirectoryService.UserGroupSynchronizeFlag.Remove : 0)
                                    );
                            service.SyncRepositoryGroupsWithActiveDirectoryGroups(flags, _logger);
                        }
                        _logger.LogInformation("Finishing {name}", nameof(SynchronizeADUsersService));
                    }
                    finally
                    {
                        // Runs even when the sync throws, so finish is always recorded and the
                        // lock is always released.
                        finish = DateTime.Now;
                        System.Threading.Monitor.Exit(Lock);
                    }
                }
                else
                {
                    _logger.LogWarning("Parallel running {name}", nameof(SynchronizeADUsersService));
                }
            });
        }
    }
}
