namespace EaInfoportT3.Models.Setup
{
    public class RepositorySetup
    {
        /// <summary>
        /// Startup database settings; the retry fields apply only with SQL Server.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Maximum number of retries for SQL startup connection
        /// Only used with SQL server
        /// </summary>

        public int MaxRetryCount { get; set; }

        /// <summary>
        /// Maximum number of seconds between retries for SQL startup connection
        /// Only used with SQL server
        /// </summary>
        public int MaxRetryDelaySeconds { get; set; }
    }
}
