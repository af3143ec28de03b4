/*
 * Wraps an IMemoryCache for one entity type, prefixes every key, and lets entries be dropped one
 * at a time, by named group or all at once. Each entry written through PrivateSetValue expires
 * after a fixed absolute timespan and also watches a shared cancellation token, which FlushAll
 * cancels and replaces. Entries given a group key also watch that group's token, which CancelGroup
 * cancels. GetOrCreateAsync reads through to a supplied loader on a miss and caches only results
 * that are not null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;

namespace EaInfoportT3.AspNetCore.Cache
{
    public class MemoryCacheWrapper<TEntity>
    {
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// One token source per group name, created on first use and removed when the group is
        /// cancelled, so a later write to that group starts with a fresh source.
        /// </summary>
        private readonly ConcurrentDictionary<string, CancellationTokenSource> _groupTokens = new ConcurrentDictionary<string, CancellationTokenSource>();
        /// <summary>
        /// Not readonly because FlushAll swaps it atomically.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private readonly TimeSpan _cacheExpiration;
        private readonly string _cachePreKey;

        public MemoryCacheWrapper(IMemoryCache memoryCache, TimeSpan cacheExpiration, string preKey)
        {
            _memoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
            _cacheExpiration = cacheExpiration;
            _cachePreKey = preKey;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Null loader results are not cached, so the next call runs the loader again; entries
        /// stored here get no group key.
        /// </summary>
        public async Task<TEntity> GetOrCreateAsync(Func<Task<TEntity>> databaseGet, string cacheKey)
        {
            var key = GenerateCacheKey(cacheKey);
            if (!_memoryCache.TryGetValue(key, out TEntity cachedData))
            {
                cachedData = await databaseGet();
                if (cachedData != null)
                {
                    PrivateSetValue(key, cachedData);
                }
            }

            return cachedData;
        }

        public void SetValue(string cacheKey, TEntity value, string groupKey = null)
        {
            var generatedKey = GenerateCacheKey(cacheKey);
            PrivateSetValue(generatedKey, value, groupKey);
        }

        /// <summary>
        /// SetAbsoluteExpiration with a TimeSpan counts from the moment of writing, so writing a
        /// key again restarts its lifetime.
        /// </summary>
        private void PrivateSetValue(string generatedKey, TEntity value, string groupKey = null)
        {
           
            // Configure cache entry options with the cancellation token
            var options = new MemoryCacheEntryOptions()
                .SetAbsoluteExpiration(_cacheExpiration)
                .AddExpirationToken(new CancellationChangeToken(_cancellationTokenSource.Token));

            if (groupKey != null)
            {
                // Create or retrieve the group cancellation token
                var groupToken = _groupTokens.GetOrAdd(groupKey, _ => new CancellationTokenSource());
                options.AddExpirationToken(new CancellationChangeToken(groupToken.Token));
            }

            // Add or update the entity in the cache
            _memoryCache.Set(generatedKey, value, options);
        }

        public bool TryGetValue(string cacheKey, out TEntity cachedData)
        {
            return _memoryCache.TryGetValue(GenerateCacheKey(cacheKey), out cachedData);
        }

        public void FlushValue(string cacheKey)
        {
            var generatedKey = GenerateCacheKey(cacheKey);
            // Evicts only this key and leaves the shared and group tokens untouched.
            _memoryCache.Remove(generatedKey);
        }

        /// <summary>
        /// The source is swapped for a fresh one and the old one is cancelled, so entries added
        /// after a flush are cached normally.
        /// </summary>
        public void FlushAll()
        {   
            var oldSource = Interlocked.Exchange(ref _cancellationTokenSource, new CancellationTokenSource());
            oldSource.Cancel();
        }

        /// <summary>
        /// Unknown group names are ignored. Cancelling evicts every entry tied to that group's
        /// token, and the source is disposed once it has left the map.
        /// </summary>
        public void CancelGroup(string groupKey)
        {
            if (_groupTokens.TryRemove(groupKey, out var groupToken))
            {
                groupToken.Cancel();
                groupToken.Dispose();
            }
        }

        private string GenerateCacheKey(string cacheKey)
        {
            // For example, prefix "users" and key "42" give "users_42"; a null prefix gives "_42".
            return $"{_cachePreKey}_{cacheKey}";
        }
    }
}
