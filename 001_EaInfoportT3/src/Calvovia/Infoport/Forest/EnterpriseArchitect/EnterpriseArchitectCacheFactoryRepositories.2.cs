/*
 * Builds a cache object for one repository. Resolve asks the store factory for that repository's
 * store and wraps it in a new EnterpriseArchitectCache. Every cache it returns shares the one
 * logger and the one IMemoryCache injected here.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Forest.EnterpriseArchitect;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using Calvovia.Infoport.Forest.EnterpriseArchitect;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public class EnterpriseArchitectCacheFactoryRepositories(
        EnterpriseArchitectStoreFactoryRepositories enterpriseArchitectStoreFactory,
        ILogger<EnterpriseArchitectCache> logger,
        IMemoryCache cache)
    {
        private readonly EnterpriseArchitectStoreFactoryRepositories StoreFactory = enterpriseArchitectStoreFactory ?? throw new ArgumentNullException(nameof(enterpriseArchitectStoreFactory));
        private readonly ILogger<EnterpriseArchitectCache> Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        private readonly IMemoryCache Cache = cache ?? throw new ArgumentNullException(nameof(cache));

        public IEnterpriseArchitectCache Resolve(int repo)
        {
            // StoreFactory.Resolve throws InvalidOperationException when the repository has no
            // database context, so this method throws too and never returns a cache without a
            // store.
            return new EnterpriseArchitectCache(
                StoreFactory.Resolve(repo),
                Logger,
                Cache
            );
        }
    }
}
