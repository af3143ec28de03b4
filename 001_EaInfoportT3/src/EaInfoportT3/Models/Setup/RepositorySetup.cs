/*
 * Repository timeout plus maximum retry count and maximum retry delay in seconds.
 */
namespace EaInfoportT3.Models.Setup;

public class RepositorySetup
{
    public int Timeout { get; set; }
    public int MaxRetryCount { get; set; }
    public int MaxRetryDelaySeconds { get; set; }
}
