/*
 * Connection string settings plus retry limits: a maximum retry count and a maximum delay in
 * seconds.
 */
namespace EaInfoportT3.Models.Setup;

public class ConnectionStrings
{
    public string InfoportConnection_ { get; set; }
    public Resilience Resilience { get; set; }
}

public class Resilience
{
    public int MaxRetryCount { get; set; }
    public int MaxRetryDelaySeconds { get; set; }
}
