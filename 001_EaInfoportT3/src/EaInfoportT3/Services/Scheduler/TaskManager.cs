using System.Globalization;

namespace EaInfoportT3.Services.Scheduler;

/// <summary>
/// Records the work a scheduled job did for a repository under the job's name in the log.
/// </summary>
public class TaskManager
{
    private readonly ILogger<TaskManager> _logger;

    public TaskManager(ILogger<TaskManager> logger)
    {
        _logger = logger;
    }

    public void StartTask<TResult>(TResult result, int repositoryId, string name)
    {
        _logger.LogDebug("{name} on repository {repo} gave {result}", name, repositoryId, result);
    }
}

public static class StringCapitalizeExtension
{
    /// <summary>The text with its first letter in upper case: "regenerate" gives "Regenerate".</summary>
    public static string Capitalize(this string text) =>
        string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0], CultureInfo.InvariantCulture) + text[1..];
}
