// Stand-in for the CronScheduler.Extensions package (not served here): scheduled jobs
// (IScheduledJob, SchedulerOptions, AddScheduler/AddJob) run on their cron schedules by a hosted
// service on the Cronos package, and startup jobs (IStartupJob, AddStartupJob,
// RunStartupJobsAsync) run once before the server takes requests.
using Cronos;
using CronScheduler.Extensions.Scheduler;
using CronScheduler.Extensions.StartupInitializer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace CronScheduler.Extensions.Scheduler
{
    public interface IScheduledJob
    {
        string Name { get; }
        Task ExecuteAsync(CancellationToken cancellationToken);
    }

    /// <summary>The settings of one job, read from its section under the name the job has.</summary>
    public class SchedulerOptions
    {
        /// <summary>The name of the job the options belong to.</summary>
        public string Name { get; set; }
        /// <summary>Five fields, or six with the seconds first.</summary>
        public string CronSchedule { get; set; } = string.Empty;
        /// <summary>Runs the job once at start as well.</summary>
        public bool RunImmediately { get; set; }
    }

    public class SchedulerBuilder
    {
        internal readonly List<ScheduledJobRegistration> Jobs = new();

        public SchedulerBuilder(IServiceCollection services) => Services = services;

        public IServiceCollection Services { get; }

        /// <summary>
        /// Registers <typeparamref name="TJob"/> under its class name; its options are
        /// <typeparamref name="TOptions"/>'s defaults overridden by the section
        /// <paramref name="configuration"/>:&lt;class name&gt;.
        /// </summary>
        public SchedulerBuilder AddJob<TJob, TOptions>(string configuration)
            where TJob : class, IScheduledJob
            where TOptions : SchedulerOptions, new()
        {
            var name = typeof(TJob).Name;
            Services.AddTransient<TJob>();
            Services.AddOptions<TOptions>(name)
                .Configure<IConfiguration>((options, config) =>
                {
                    options.Name = name;
                    config.GetSection(configuration).GetSection(name).Bind(options);
                });
            Jobs.Add(new ScheduledJobRegistration(name, typeof(TJob),
                sp => sp.GetRequiredService<IOptionsMonitor<TOptions>>().Get(name)));
            return this;
        }
    }

    internal record ScheduledJobRegistration(string Name, Type JobType, Func<IServiceProvider, SchedulerOptions> Options);

    /// <summary>Runs each registered job at the times its cron schedule names, each run in a scope of its own.</summary>
    internal class SchedulerHostedService : BackgroundService
    {
        private readonly IServiceProvider _services;
        private readonly IReadOnlyList<ScheduledJobRegistration> _jobs;
        private readonly ILogger<SchedulerHostedService> _logger;

        public SchedulerHostedService(IServiceProvider services, IReadOnlyList<ScheduledJobRegistration> jobs, ILogger<SchedulerHostedService> logger)
        {
            _services = services;
            _jobs = jobs;
            _logger = logger;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
            => Task.WhenAll(_jobs.Select(job => Task.Run(() => RunJobAsync(job, stoppingToken), stoppingToken)));

        private async Task RunJobAsync(ScheduledJobRegistration job, CancellationToken stoppingToken)
        {
            var options = job.Options(_services);
            if (options.RunImmediately)
                await RunOnceAsync(job, stoppingToken);
            // The occurrence last waited for: a delay that ends a moment early must not find it again.
            var last = DateTimeOffset.MinValue;
            while (!stoppingToken.IsCancellationRequested)
            {
                // Read again each round, so a changed schedule applies from the next run.
                var schedule = job.Options(_services).CronSchedule;
                if (string.IsNullOrWhiteSpace(schedule))
                    return;
                CronExpression expression;
                try
                {
                    var format = schedule.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Length == 6
                        ? CronFormat.IncludeSeconds : CronFormat.Standard;
                    expression = CronExpression.Parse(schedule, format);
                }
                catch (CronFormatException ex)
                {
                    _logger.LogError(ex, "Job {name} has an invalid cron schedule {schedule}", job.Name, schedule);
                    return;
                }
                var now = DateTimeOffset.Now;
                var next = expression.GetNextOccurrence(last > now ? last : now, TimeZoneInfo.Local);
                if (next == null)
                    return;
                last = next.Value;
                var delay = next.Value - DateTimeOffset.Now;
                if (delay > TimeSpan.Zero)
                    await Task.Delay(delay, stoppingToken).ContinueWith(_ => { });
                if (stoppingToken.IsCancellationRequested)
                    return;
                await RunOnceAsync(job, stoppingToken);
            }
        }

        private async Task RunOnceAsync(ScheduledJobRegistration job, CancellationToken stoppingToken)
        {
            try
            {
                // Not disposed at the end of the run: work the job queues (the notification runs
                // go to the background queue) goes on with this scope's services after the job
                // returns; the scope is left to the garbage collector.
                var scope = _services.CreateScope();
                var instance = (IScheduledJob)scope.ServiceProvider.GetRequiredService(job.JobType);
                await instance.ExecuteAsync(stoppingToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Job {name} failed", job.Name);
            }
        }
    }
}

namespace CronScheduler.Extensions.StartupInitializer
{
    public interface IStartupJob
    {
        Task ExecuteAsync(CancellationToken cancellationToken = default);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class CronSchedulerServiceCollectionExtensions
    {
        /// <summary>Registers the jobs <paramref name="configure"/> adds and the hosted service that runs them.</summary>
        public static IServiceCollection AddScheduler(this IServiceCollection services, Action<SchedulerBuilder> configure)
        {
            var builder = new SchedulerBuilder(services);
            configure(builder);
            services.AddHostedService(sp => new SchedulerHostedService(sp, builder.Jobs,
                sp.GetRequiredService<ILogger<SchedulerHostedService>>()));
            return services;
        }

        public static IServiceCollection AddStartupJob<TJob>(this IServiceCollection services)
            where TJob : class, IStartupJob
            => services.AddTransient<IStartupJob, TJob>();
    }
}

namespace Microsoft.Extensions.Hosting
{
    public static class StartupJobHostExtensions
    {
        /// <summary>Runs every registered startup job once, one after another, in a scope of its own.</summary>
        public static async Task RunStartupJobsAsync(this IHost host, CancellationToken cancellationToken = default)
        {
            using var scope = host.Services.CreateScope();
            foreach (var job in scope.ServiceProvider.GetServices<IStartupJob>())
                await job.ExecuteAsync(cancellationToken);
        }
    }
}
