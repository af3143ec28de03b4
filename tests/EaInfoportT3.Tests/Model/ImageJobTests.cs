using EaInfoportT3.Services;
using EaInfoportT3.Services.Scheduler;
using EaInfoportT3.Tests.Notify;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// The diagram image jobs over the seeded EA repository, with the services the program registers
/// (the tree services that the licence keeps back added as a licensed portal would).
/// </summary>
public class ImageJobTests
{
    private const string Diagram = "00000000-0000-0000-0000-000000000701";

    private static NotifyFixture Portal() => new(new Dictionary<string, string>
    {
        ["SchedulerJobs:RegenerateMissingImageJob:GapMiliseconds"] = "0",
        ["SchedulerJobs:RegenerateExistingImageJob:GapMiliseconds"] = "0",
        ["SchedulerJobs:RegenerateExistingImageJob:OnlyByTreeCache"] = "false",
    }, treeServices: true);

    private static FileInfo Image(NotifyFixture fixture)
    {
        fixture.App.Services.GetRequiredService<IDiskCache>().TryGetValue(fixture.Repository.Id, Diagram + "*.png", out FileInfo image);
        return image;
    }

    /// <summary>
    /// Runs the job until it did its work: a job runs once per process at a time, and the portals
    /// that other tests start run theirs on their schedules.
    /// </summary>
    private static async Task<bool> RunUntil(Func<Task> job, Func<bool> done)
    {
        for (var i = 0; i < 100 && !done(); i++)
        {
            await job();
            if (!done()) await Task.Delay(300);
        }
        return done();
    }

    [Fact]
    public async Task MissingDiagramImageIsGenerated()
    {
        await using var fixture = Portal();
        Assert.Null(Image(fixture));

        Assert.True(await RunUntil(fixture.App.Services.GetRequiredService<RegenerateMissingImageService>().RegenerateAsync,
            () => Image(fixture)?.Exists == true));
    }

    [Fact]
    public async Task ImageOlderThanItsDiagramIsGeneratedAgain()
    {
        await using var fixture = Portal();
        await RunUntil(fixture.App.Services.GetRequiredService<RegenerateMissingImageService>().RegenerateAsync, () => Image(fixture) != null);
        var first = Image(fixture).LastWriteTimeUtc;
        fixture.Sql("UPDATE t_diagram SET modifieddate = now() + interval '1 hour' WHERE diagram_id = 1");

        Assert.True(await RunUntil(fixture.App.Services.GetRequiredService<RegenerateExistingImageService>().RegenerateAsync,
            () => Image(fixture).LastWriteTimeUtc > first));
    }
}
