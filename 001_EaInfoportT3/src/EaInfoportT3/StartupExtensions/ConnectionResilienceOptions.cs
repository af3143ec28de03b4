/*
 * Holds a retry count and a maximum delay for transient database faults. They can be read from the
 * Repository section or from ConnectionStrings:Resilience. Enabled and MaxRetryDelay are computed
 * on each read, so the two stored integers are the only state.
 */
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.StartupExtensions
{
    /// <summary>
    /// Optional retry policy for transient SQL connection faults.
    /// <para>Options: <c>MaxRetryCount</c> (0 off), <c>MaxRetryDelaySeconds</c>.</para>
    /// </summary>
    public sealed class ConnectionResilienceOptions
    {
        public int MaxRetryCount { get; init; }
        public int MaxRetryDelaySeconds { get; init; }

        /// <summary>
        /// A negative count is also treated as disabled.
        /// </summary>
        public bool Enabled => this.MaxRetryCount > 0;

        /// <summary>
        /// For example, MaxRetryDelaySeconds of 30 gives a 00:00:30 cap, and 0 gives TimeSpan.Zero.
        /// </summary>
        public TimeSpan MaxRetryDelay => TimeSpan.FromSeconds(MaxRetryDelaySeconds);

        public static ConnectionResilienceOptions FromRepositorySection(IConfiguration configuration)
        {
            IConfigurationSection section = configuration.GetSection("Repository");
            // Absent keys fall back to 0, so an unconfigured section produces a disabled policy.
            return new ConnectionResilienceOptions
            {
                MaxRetryCount = section.GetValue("MaxRetryCount", 0),
                MaxRetryDelaySeconds = section.GetValue("MaxRetryDelaySeconds", 0),
            };
        }

        public static ConnectionResilienceOptions FromInfoportConnectionStrings(IConfiguration configuration)
        {
            // The chained lookup is the same as ConnectionStrings:Resilience. GetSection returns
            // an empty section rather than null, so a missing section reads the defaults.
            IConfigurationSection section = configuration
                .GetSection("ConnectionStrings")
                .GetSection("Resilience");
            return new ConnectionResilienceOptions
            {
                MaxRetryCount = section.GetValue("MaxRetryCount", 0),
                MaxRetryDelaySeconds = section.GetValue("MaxRetryDelaySeconds", 0),
            };
        }
    }
}
