/*
 * Startup job settings: the cache prefetch job has an initial load depth and a maximum auto depth.
 */
namespace EaInfoportT3.Models.Setup;

public class StartupJobs
{
    public PrefetchRepositoryCacheJob PrefetchRepositoryCacheJob { get; set; }
}

public class PrefetchRepositoryCacheJob
{
    public int InitialLoadCacheDeep { get; set; }
    public int MaximumAutoCacheDeep { get; set; }
}
