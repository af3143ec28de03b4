/*
 * Registers three singleton MemoryCacheWrapper instances, each typed by the value it caches, each
 * sharing the one IMemoryCache from the container and each with its own lifetime and name. A
 * wrapper is built when it is first resolved, so IMemoryCache must be registered by then or
 * GetRequiredService throws.
 */
using System;
using EaInfoportT3.AspNetCore.Cache;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.StartupExtensions;

public static class CachedDatoExtension
{
    public static IServiceCollection AddCachedDatos(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddSingleton(provider =>
        {
            var cache = provider.GetRequiredService<Microsoft.Extensions.Caching.Memory.IMemoryCache>();
            // Repository entries live 15 minutes, while the package records below live only 1
            // minute.
            var cacheDuration = TimeSpan.FromMinutes(15);
            return new MemoryCacheWrapper<Calvovia.AspNetCore.Identity.Repository>(cache, cacheDuration, "Repository");
        });

        services.AddSingleton(provider =>
        {
            var cache = provider.GetRequiredService<Microsoft.Extensions.Caching.Memory.IMemoryCache>();
            var cacheDuration = TimeSpan.FromMinutes(1);
            return new MemoryCacheWrapper<System.Collections.Generic.IList<Calvovia.Infoport.Forest.EnterpriseArchitect.EnterpriseArchitectStore.PackageRecord>>(cache, cacheDuration, "PackageRecords");
        });

        services.AddSingleton(provider =>
        {
            var cache = provider.GetRequiredService<Microsoft.Extensions.Caching.Memory.IMemoryCache>();
            var backgroundSection = configuration.GetSection("Background");
            // The lifetime comes from Background:CacheClaimsDuration in minutes, and 1440 minutes
            // (24 hours) applies when the key is absent.
            var cacheClaimsDuration = backgroundSection.GetValue<int>("CacheClaimsDuration", 1440);
            var cacheDuration = TimeSpan.FromMinutes(cacheClaimsDuration);
            return new MemoryCacheWrapper<Calvovia.AspNetCore.Model.ModelClaimFlag>(cache, cacheDuration, "Claims");
        });

        return services;
    }
}
