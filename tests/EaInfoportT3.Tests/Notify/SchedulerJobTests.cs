using EaInfoportT3.Services;
using EaInfoportT3.Services.Scheduler;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Notify;

public class SchedulerJobTests
{
    private static async Task<bool> WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++) await Task.Delay(100);
        return condition();
    }

    [Fact]
    public async Task CleanDiskCacheJobEmptiesTheCacheOnTheScheduleOfTheSettings()
    {
        var root = Directory.CreateTempSubdirectory("notify-cache").FullName;
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = root, WebRootPath = root });
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["SchedulerJobs:CleanDiskCacheJob:CronSchedule"] = "* * * * * *",
            ["SchedulerJobs:CleanDiskCacheJob:SafetyGapSeconds"] = "600",
        });
        builder.Services.AddDiskCacheService(options => options.RelativeCachePath = "cache");
        builder.Services.AddScheduler(ctx =>
        {
            ctx.Services.AddSingleton<CleanDiskCacheService>();
            ctx.AddJob<CleanDiskCacheJob, CleanDiskCacheJobOptions>(configuration: "SchedulerJobs");
        });

        var folder = Directory.CreateDirectory(Path.Combine(root, "cache", "1")).FullName;
        var stale = Path.Combine(folder, "00000000-0000-0000-0000-000000000701.png");
        var fresh = Path.Combine(folder, "00000000-0000-0000-0000-000000000702.png");
        File.WriteAllText(stale, "old image");
        File.WriteAllText(fresh, "new image");
        File.SetLastWriteTime(stale, DateTime.Now.AddHours(-1));
        File.SetLastAccessTime(stale, DateTime.Now.AddHours(-1));

        await using (var app = builder.Build())
        {
            await app.StartAsync();
            Assert.True(await WaitFor(() => !File.Exists(stale)));
            Assert.True(File.Exists(fresh));
            await app.StopAsync();
        }
        Directory.Delete(root, true);
    }
}
