/*
 * Registers TimedHostedService as a singleton IHostedService after binding
 * TimedHostedServiceOptions to the given setup action. A null collection or null action throws
 * ArgumentNullException before anything is registered.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace EaInfoportT3.Services
{
    public static class TimedHostedServiceCollectionExtensions
    {
        public static IServiceCollection AddTimedHostedService(this IServiceCollection collection, Action<TimedHostedServiceOptions> setupAction)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (setupAction == null)
            {
                throw new ArgumentNullException(nameof(setupAction));
            }

            collection.Configure(setupAction);

            return collection.AddSingleton<Microsoft.Extensions.Hosting.IHostedService, TimedHostedService>();
        }
    }
}
