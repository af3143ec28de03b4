/*
 * Builds a new EnterpriseArchitectCache on each call for a given repository number. It wraps that
 * repository's store from the store factory together with the logger and memory cache that this
 * factory holds and hands to every cache it creates.
 */
using Calvovia.Infoport;
using EaInfoportT3.Forest.EnterpriseArchitect;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using System;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// A class to create caches depending on repositories.
    /// </summary>
    public class EnterpriseArchitectCacheFactoryRepositories
    {
        readonly EnterpriseArchitectStoreFactoryRepositories StoreFactory;
        readonly Microsoft.Extensions.Logging.ILogger<EnterpriseArchitectCache> Logger;
        readonly IMemoryCache Cache;

        /// <summary>
        /// The constructor for <see cref="EnterpriseArchitectCacheFactoryRepositories"/>.
        /// </summary>
        public EnterpriseArchitectCacheFactoryRepositories(
            EnterpriseArchitectStoreFactoryRepositories enterpriseArchitectStoreFactory,
            Microsoft.Extensions.Logging.ILogger<EnterpriseArchitectCache> logger,
            IMemoryCache cache)
        {
            // A missing dependency throws here at construction, so Resolve never runs with a null
            // field.
            this.StoreFactory = enterpriseArchitectStoreFactory ?? throw new ArgumentNullException(nameof(enterpriseArchitectStoreFactory));
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.Cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        /// <summary>
        /// Resolves <see cref="IEnterpriseArchitectCache"/>.
        /// </summary>
        public IEnterpriseArchitectCache Resolve(int repo)
        {
            // StoreFactory.Resolve throws InvalidOperationException when the repository's database
            // context is null, so an unavailable repository surfaces as that exception, not as a
            // null cache.
            return new EnterpriseArchitectCache(this.StoreFactory.Resolve(repo), this.Logger, this.Cache);
        }
    }
}
