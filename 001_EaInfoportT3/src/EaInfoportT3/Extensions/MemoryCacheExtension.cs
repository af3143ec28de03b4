/*
 * Groups cache entries under a cancellation key. Each key owns one CancellationTokenSource, kept
 * in the same cache under a prefixed name. Each entry created through this GetOrCreateAsync is
 * tied to that source's token. Cancel removes the source before cancelling it, so every entry
 * linked to the old token expires and the next call starts a fresh group.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;

namespace EaInfoportT3.Extensions
{
    /// <summary>
    /// Cache entries grouped under a cancellation key: Cancel(key) evicts every entry created with
    /// that key.
    /// </summary>
    public static class MemoryCacheExtension
    {
        private static CancellationTokenSource TokenSource(IMemoryCache cache, string cancellationKey)
        {
            return cache.GetOrCreate("CancellationTokenSource_" + cancellationKey, entry => new CancellationTokenSource());
        }

        public static Task<TItem> GetOrCreateAsync<TItem>(this IMemoryCache cache, object key, Func<ICacheEntry, Task<TItem>> factory, string cancellationKey)
        {
            var source = TokenSource(cache, cancellationKey);
            return cache.GetOrCreateAsync(key, entry =>
            {
                // The token is attached only when the entry is created; an item already in the
                // cache keeps the token it was made with.
                entry.AddExpirationToken(new CancellationChangeToken(source.Token));
                return factory(entry);
            });
        }

        public static void Cancel(this IMemoryCache cache, string cancellationKey)
        {
            if (cache.TryGetValue("CancellationTokenSource_" + cancellationKey, out CancellationTokenSource source))
            {
                cache.Remove("CancellationTokenSource_" + cancellationKey);
                source.Cancel();
            }
        }
    }
}
