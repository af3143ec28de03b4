/*
 * Runs the CleanDcom job once with a limit of one automation process per repository while a stray
 * process named EA is running, and expects that process to end. The process is a renamed copy of
 * /bin/sleep that would otherwise last 60 seconds. The services are registered by hand, so the job
 * and its CleanDcomService can resolve what they read. The test needs a Unix host because it
 * copies /bin/sleep and sets Unix file modes.
 */
using System.Diagnostics;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Data;
using EaInfoportT3.Services;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Scheduler;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// The CleanDcom job ends the automation processes ("EA") beyond the allowed number per
/// repository.
/// </summary>
public class CleanDcomJobTests : IClassFixture<ModelRepositoryFixture>
{
    private readonly ModelRepositoryFixture _fixture;

    public CleanDcomJobTests(ModelRepositoryFixture fixture) => _fixture = fixture;

    [Fact]
    public async Task SurplusAutomationProcessIsEnded()
    {
        // A process named EA: no portal process runs here, so none is allowed.
        var directory = Directory.CreateTempSubdirectory("clean-dcom").FullName;
        var program = Path.Combine(directory, "EA");
        File.Copy("/bin/sleep", program);
        // Owner read and execute are enough for Process.Start to run the copy.
        File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserExecute);
        using var automation = Process.Start(program, "60");

        var services = new ServiceCollection()
            .AddLogging()
            .AddSingleton<IConfiguration>(new ConfigurationBuilder().Build())
            .AddSingleton(_fixture.Portal)
            .AddSingleton<Licence>()
            .AddSingleton<IMemoryCache>(new MemoryCache(new MemoryCacheOptions()))
            .AddSingleton<IAuditServiceEADbChange>(_fixture.Audit)
            .AddScoped<RepositoryDbContextList>()
            .AddSingleton<Dcom>()
            .Configure<CleanDcomJobOptions>("CleanDcomJob", o => o.MaxDcomPerRepository = 1)
            .BuildServiceProvider();
        // The job and its service are built by hand, both on the same options monitor; the service
        // gets the scope factory for the scoped registrations.
        var job = new CleanDcomJob(services.GetRequiredService<IOptionsMonitor<CleanDcomJobOptions>>(),
            services.GetRequiredService<ILogger<CleanDcomJob>>(),
            new CleanDcomService(services.GetRequiredService<IOptionsMonitor<CleanDcomJobOptions>>(),
                services.GetRequiredService<ILogger<CleanDcomService>>(), services.GetRequiredService<IServiceScopeFactory>()));

        await job.ExecuteAsync(CancellationToken.None);

        // Sleep would last 60 seconds, so exiting within 5 seconds means the job ended the
        // process.
        Assert.True(automation.WaitForExit(5000));
        // Removes the copied program together with its temporary directory.
        Directory.Delete(directory, true);
    }
}
