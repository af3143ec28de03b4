/*
 * Runs one visited-detail cleanup pass on a thread-pool thread, taking a VisitedDetailManager from
 * a new DI scope and passing it the configured day count. A static lock makes overlapping calls
 * skip with a warning rather than wait. The static start and finish fields hold the latest run's
 * times.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.VisitedDetailManage;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Calvovia.Services.Scheduler;

public class DatabaseMaintenanceService
{
    /// <summary>
    /// Not readonly, because the OnChange callback swaps in reloaded options, so each run reads the
    /// current day count.
    /// </summary>
    private DatabaseMaintenanceJobOptions _options;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<DatabaseMaintenanceService> _logger;

    /// <summary>
    /// Static, so only one cleanup runs at a time across all instances.
    /// </summary>
    private static readonly object Lock = new();
    public static DateTime start = new();
    public static DateTime finish = new();
    public DatabaseMaintenanceService(  IOptionsMonitor<DatabaseMaintenanceJobOptions> options,
                                        ILogger<DatabaseMaintenanceService> logger,
                                        IServiceScopeFactory serviceScopeFactory)
    {
        _options = options.Get("DatabaseMaintenanceJob");

        options.OnChange((opt, name) =>
        {
            if (name == "DatabaseMaintenanceJob")
            {
                _options = opt;
            }
        });

        _logger = logger;
        _serviceScopeFactory = serviceScopeFactory;
    }

    public async Task CleanVisitedDetailsAsync()
    {
        await Task.Run(() =>
        {
            if (Monitor.TryEnter(Lock))
            {
                try
                {
                    _logger.LogInformation("Starting {name}", nameof(DatabaseMaintenanceService));
                    start = DateTime.Now;
                    // Reset to default so that a cleared finish means a run is in progress.
                    finish = default;

                    using (var scope = _serviceScopeFactory.CreateScope())
                    {
                        var visitedDetailManager = scope.ServiceProvider.GetService<VisitedDetailManager>();
                        // Blocking with Wait keeps the work on the thread that owns the Monitor,
                        // which Monitor.Exit requires.
                        visitedDetailManager
                            .DeleteRangeVisitedDetailAsync(_options.CleanAfterXDays)
                            .Wait();
                    }

                    _logger.LogInformation("Finishing {name}", nameof(DatabaseMaintenanceService));
                }
                finally
                {
                    // In finally, so the finish time is recorded and the lock released even when
                    // the delete throws.
                    finish = DateTime.Now;
                    Monitor.Exit(Lock);
                }
            }
            else
            {
                _logger.LogWarning("Parallel running {name}", nameof(DatabaseMaintenanceService));

            }
        });
    }
}
