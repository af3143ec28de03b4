/*
 * Startup job settings; the one job holds an initial cache depth and a maximum automatic cache
 * depth.
 */
namespace EaInfoportT3.Models.Setup
{
    public class StartupJobs
    {
        public PrefetchRepositoryCacheJob PrefetchRepositoryCacheJob {get;set;}
    }
    public class PrefetchRepositoryCacheJob
    {
        public int InitialLoadCacheDeep { get; set; }
        public int MaximumAutoCacheDeep { get; set; }
    }
}
