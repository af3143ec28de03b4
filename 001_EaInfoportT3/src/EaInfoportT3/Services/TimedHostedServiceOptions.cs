using System;

namespace EaInfoportT3.Services
{
    public class TimedHostedServiceOptions
    {
        /// <summary>
        /// Interval between tree maintenance runs; zero disables them.
        /// </summary>
        public TimeSpan Period { get; set; }
        /// <summary>
        /// Tree depth loaded at startup and at the start of each run.
        /// </summary>
        public int InitialLoadCacheDeep { get; set; }
        /// <summary>
        /// Upper limit reached by the growing prefetch depth.
        /// </summary>
        public int MaximumAutoCacheDeep { get; set; }
        public int RegeneratePageSize { get; set; }

        /// <summary>
        /// Prefetches the repository tree into the cache, one level deeper on each run
        /// </summary>
        public bool PrefetchRepositoryCache { get; set; }


        /// <summary>
        /// Regenerates the complete Tree on the disk
        /// </summary>
        public bool RegenerateRepositoryTree { get; set; }

        /// <summary>
        /// Regenerates the Diagrams which are missing in the Cache
        /// </summary>
        public bool RegenerateMissingDiagram { get; set; }

        public bool RegenerateExpiredDiagram { get; set; }

        public bool RegeneratePresentDiagram { get; set; }

        public bool RegenerateHashDiagram { get; set; }

        /// <summary>
        ///  */5 * * * * >> every 5 minutes
        /// </summary>
        public string SynchronizeRepositoryGroupsWithActiveDirectoryGroups { get; set; }


        /// <summary>
        ///  */5 * * * * >> every 5 minutes
        /// </summary>
        public string SynchronizeSparxUsers { get; set; }

    }
}
