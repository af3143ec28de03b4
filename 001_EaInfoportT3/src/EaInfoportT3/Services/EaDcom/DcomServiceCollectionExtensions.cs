/*
 * Registers Dcom as a singleton, one instance for the whole container, and binds DcomOptions
 * through the setup delegate.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.EaDcom;

public static class DcomServiceCollectionExtensions
{
    public static IServiceCollection AddDcomService(this IServiceCollection collection,
        Action<DcomOptions> setupAction)
    {
        if (collection == null)
        {
            throw new ArgumentNullException(nameof(collection));
        }

        if (setupAction == null)
        {
            throw new ArgumentNullException(nameof(setupAction));
        }

        // Configure stores the delegate; it runs when the options are first resolved, not at this
        // point.
        collection.Configure(setupAction);

        DcomOptions options = new DcomOptions();
        setupAction(options);

        return collection.AddSingleton<Dcom>();
    }
}
