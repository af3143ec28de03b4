/*
 * Registers DcomRepository as a scoped service and binds its options from the caller's setup
 * delegate, so each scope gets its own repository instance.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.EaDcom;

public static class DcomRepositoryServiceCollectionExtensions
{
    public static IServiceCollection AddDcomRepositoryService(this IServiceCollection collection,
        Action<DcomRepositoryOptions> setupAction)
    {
        // A null collection or delegate throws ArgumentNullException before anything is
        // registered.
        if (collection == null)
        {
            throw new ArgumentNullException(nameof(collection));
        }

        if (setupAction == null)
        {
            throw new ArgumentNullException(nameof(setupAction));
        }

        collection.Configure(setupAction);

        DcomRepositoryOptions options = new DcomRepositoryOptions();
        setupAction(options);

        return collection.AddScoped<DcomRepository>();
    }
}
