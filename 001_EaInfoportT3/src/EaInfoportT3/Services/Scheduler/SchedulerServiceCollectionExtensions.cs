/*
 * Registers the scheduler and, inside its configuration callback, each background job together
 * with the service that job calls. Each job's options are bound from the "SchedulerJobs"
 * configuration section. Most services are singletons that open their own DI scopes per run, while
 * the notification services and SyncManager are registered as scoped.
 */
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Scheduler.AD;
using System;
using System.Linq;
using Calvovia.Services.Scheduler;
using Calvovia.Synchronize;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.Scheduler
{
    public static class SchedulerServiceCollectionExtensions
    {
        public static IServiceCollection AddSchedulerService (this IServiceCollection collection)
        {
            // Throwing here reports a null collection before AddScheduler is reached.
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            return collection.AddScheduler(ctx =>
            {
                // Each service is registered just before its job, so the job's constructor can
                // receive it when the job is built.
                ctx.Services.AddSingleton<CleanDiskCacheService>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<CleanDiskCacheJob, CleanDiskCacheJobOptions>(configuration:  "SchedulerJobs");
                ctx.Services.AddSingleton<CleanDcomService>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<CleanDcomJob, CleanDcomJobOptions>(configuration:  "SchedulerJobs");
                ctx.Services.AddSingleton<DatabaseMaintenanceService>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<DatabaseMaintenanceJob, DatabaseMaintenanceJobOptions>(configuration: "SchedulerJobs");
                // A single instance serves every run, and it opens a new scope per pass for its
                // scoped dependencies.
                ctx.Services.AddSingleton<RegenerateMissingImageService>();
                // TaskManager is registered here without a job of its own.
                ctx.Services.AddSingleton<TaskManager>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<RegenerateMissingImageJob, RegenerateMissingImageJobOptions>(configuration:  "SchedulerJobs");
                ctx.Services.AddSingleton<RegenerateExistingImageService>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<RegenerateExistingImageJob, RegenerateExistingImageJobOptions>(configuration:  "SchedulerJobs");
                // The tree job's constructor takes this singleton, and its ExecuteAsync delegates
                // to RegenerateAsync.
                ctx.Services.AddSingleton<RegenerateRepositoryTreeService>();
                // This will use the provider from ConfigurationBuilder
                ctx.AddJob<RegenerateRepositoryTreeJob, RegenerateRepositoryTreeJobOptions>(configuration:  "SchedulerJobs");
                ctx.Services.AddSingleton<SynchronizeADUsersService>();
                // This will use the provider from ConfigurationBuilder

                ctx.AddJob<SynchronizeADUsersJob, SynchronizeADUsersJobOptions>(configuration: "SchedulerJobs");
                ctx.Services.AddSingleton<RefreshLocksService>();
                ctx.AddJob<RefreshLocksJob, RefreshLocksJobOptions>(configuration: "SchedulerJobs");
                // SyncManager is scoped and has no job of its own in this method.
                ctx.Services.AddScoped<SyncManager>();
                ctx.Services.AddSingleton<SynchronizeSparxUsersService>();
                ctx.AddJob<SynchronizeSparxUsersJob, SynchronizeSparxUsersJobOptions>(configuration: "SchedulerJobs");

                // The notification services are scoped, unlike most services here, so each scope
                // that resolves one gets its own instance.
                ctx.Services.AddScoped<NotificationHourService>();
                ctx.AddJob<NotificationHourJob, NotificationHourJobOptions>(configuration: "SchedulerJobs");

                ctx.Services.AddScoped<NotificationDayService>();
                ctx.AddJob<NotificationDayJob, NotificationDayJobOptions>(configuration: "SchedulerJobs");

                ctx.Services.AddScoped<NotificationWeekService>();
                ctx.AddJob<NotificationWeekJob, NotificationWeekJobOptions>(configuration: "SchedulerJobs");
                        

            });
        }
    }
}
