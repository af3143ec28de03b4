/*
 * Checks that four scheduled jobs run on the cron schedule read from configuration. Each test sets
 * the job's CronSchedule to all stars, prepares state the job should change, starts the host and
 * polls until the change shows. The disk cache test builds a minimal host of its own with the disk
 * cache service; the others use NotifyFixture with the tree services. The tree and lock tests
 * first show that a direct SQL change is not yet visible through the cache, so the change that
 * later appears can be put down to the job.
 */
using EaInfoportT3.Services;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Services.Repository;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Services.Scheduler;
using Xunit;

namespace EaInfoportT3.Tests.Notify;

public class SchedulerJobTests
{
    private static async Task<bool> WaitFor(Func<bool> condition)
    {
        // Polls every 100 ms up to 100 times, about 10 seconds, and returns the last result.
        for (var i = 0; i < 100 && !condition(); i++) await Task.Delay(100);
        return condition();
    }

    [Fact]
    public async Task CleanDiskCacheJobEmptiesTheCacheOnTheScheduleOfTheSettings()
    {
        var root = Directory.CreateTempSubdirectory("notify-cache").FullName;
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = root, WebRootPath = root });
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        // The test relies on the 600-second gap: the stale file is dated 3600 seconds back and the
        // fresh one about 0, so only the stale one is expected to go.
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["SchedulerJobs:CleanDiskCacheJob:CronSchedule"] = "* * * * * *",
            ["SchedulerJobs:CleanDiskCacheJob:SafetyGapSeconds"] = "600",
        });
        // The cache sits under the content root in 'cache', where the test creates its folder
        // below.
        builder.Services.AddDiskCacheService(options => options.RelativeCachePath = "cache");
        builder.Services.AddLicenseAndCheck(false);
        builder.Services.AddNotifications(builder.Configuration, setup: false);

        var folder = Directory.CreateDirectory(Path.Combine(root, "cache", "1")).FullName;
        var stale = Path.Combine(folder, "00000000-0000-0000-0000-000000000701.png");
        var fresh = Path.Combine(folder, "00000000-0000-0000-0000-000000000702.png");
        File.WriteAllText(stale, "old image");
        File.WriteAllText(fresh, "new image");
        // Both write and access times are pushed back, so the file counts as old whichever time
        // the job checks.
        File.SetLastWriteTime(stale, DateTime.Now.AddHours(-1));
        File.SetLastAccessTime(stale, DateTime.Now.AddHours(-1));

        await using (var app = builder.Build())
        {
            await app.StartAsync();
            Assert.True(await WaitFor(() => !File.Exists(stale)));
            Assert.True(File.Exists(fresh));
            await app.StopAsync();
        }
        // The root is removed only after the app is disposed.
        Directory.Delete(root, true);
    }

    [Fact]
    public async Task DatabaseMaintenanceJobDeletesOldVisitsOnTheScheduleOfTheSettings()
    {
        // RunImmediately false leaves the deletion to the schedule, and the 30-day limit falls
        // between the two visits seeded below.
        await using var fixture = new NotifyFixture(new Dictionary<string, string>
        {
            ["SchedulerJobs:DatabaseMaintenanceJob:CronSchedule"] = "* * * * * *",
            ["SchedulerJobs:DatabaseMaintenanceJob:RunImmediately"] = "false",
            ["SchedulerJobs:DatabaseMaintenanceJob:CleanAfterXDays"] = "30",
        }, treeServices: true);
        using (var scope = fixture.App.Services.CreateScope())
        {
            var portal = scope.ServiceProvider.GetRequiredService<InfoportDbContext>();
            // Visits 40 and 1 days old: with the 30-day limit only the 40-day one is expected to
            // be deleted, leaving a count of 1.
            foreach (var days in new[] { 40, 1 })
                portal.Add(new VisitedDetail { UserId = fixture.User.Id, RepositoryId = fixture.Repository.Id, Guid = "{00000000-0000-0000-0000-000000000701}", DetailKind = DetailKind.Diagram, VisitTimestamp = DateTime.Now.AddDays(-days) });
            portal.SaveChanges();
        }

        await fixture.App.StartAsync();
        int Visits()
        {
            using var scope = fixture.App.Services.CreateScope();
            return scope.ServiceProvider.GetRequiredService<InfoportDbContext>().Set<VisitedDetail>().Count();
        }
        Assert.True(await WaitFor(() => Visits() == 1));
        await fixture.App.StopAsync();
    }

    [Fact]
    public async Task RegenerateRepositoryTreeJobRebuildsTheCachedTreeOnTheScheduleOfTheSettings()
    {
        await using var fixture = new NotifyFixture(new Dictionary<string, string>
        {
            ["SchedulerJobs:RegenerateRepositoryTreeJob:CronSchedule"] = "* * * * * *",
        }, treeServices: true);
        // StartUpJob loads and caches the tree, so Package reads the cached copy and not the
        // database.
        await ActivatorUtilities.CreateInstance<StartUpJob>(fixture.App.Services).ExecuteAsync();
        string Package()
        {
            using var scope = fixture.App.Services.CreateScope();
            return scope.ServiceProvider.GetRequiredService<TreeManager>().GetRepository(fixture.Repository.Id)
                .Single(node => node.Guid == "{00000000-0000-0000-0000-000000000003}").Name;
        }
        Assert.Equal("Data", Package());

        fixture.Sql("UPDATE t_package SET name = 'Storage' WHERE package_id = 3");
        // The SQL rename is not seen yet, which shows Package reads the cache; only the job's
        // rebuild is expected to bring in 'Storage'.
        Assert.Equal("Data", Package());
        await fixture.App.StartAsync();
        Assert.True(await WaitFor(() => Package() == "Storage"));
        await fixture.App.StopAsync();
    }

    [Fact]
    public async Task RefreshLocksJobReloadsTheCachedSecurityGroupsOnTheScheduleOfTheSettings()
    {
        // RunImmediately false keeps the job from reloading at start, so the groups change only on
        // a scheduled run.
        await using var fixture = new NotifyFixture(new Dictionary<string, string>
        {
            ["SchedulerJobs:RefreshLocksJob:CronSchedule"] = "* * * * * *",
            ["SchedulerJobs:RefreshLocksJob:RunImmediately"] = "false",
        }, treeServices: true);
        IList<string> Groups()
        {
            using var scope = fixture.App.Services.CreateScope();
            // .Result blocks on the async call so that Groups stays synchronous for WaitFor.
            return scope.ServiceProvider.GetRequiredService<EnterpriseArchitectCacheFactoryRepositories>().Resolve(fixture.Repository.Id)
                .FindSecUserGroupListAsync(fixture.Repository.Id, "{U1}").Result;
        }
        Assert.Empty(Groups());

        fixture.Sql("INSERT INTO t_secusergroup (userid, groupid) VALUES ('{U1}', '{G1}')");
        // The new membership stays hidden until the job reloads the cached groups.
        Assert.Empty(Groups());
        await fixture.App.StartAsync();
        Assert.True(await WaitFor(() => Groups().SequenceEqual(new[] { "{G1}" })));
        await fixture.App.StopAsync();
    }
}
