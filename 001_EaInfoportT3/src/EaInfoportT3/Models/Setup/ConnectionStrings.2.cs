/*
 * Holds a connection string and a nested Resilience section with a retry count and a maximum retry
 * delay in seconds.
 */
namespace EaInfoportT3.Models.Setup
{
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
}
