/*
 * Registers DcomRepository as a scoped service and binds its options from the given setup action.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.EaDcom
{
    public static class DcomRepositoryServiceCollectionExtensions
    {
        public static IServiceCollection AddDcomRepositoryService(this IServiceCollection collection, Action<DcomRepositoryOptions> setupAction)
        {
            // Both arguments are checked first, so a null throws before anything is registered.
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            if (setupAction == null)
            {
                throw new ArgumentNullException(nameof(setupAction));
            }
            collection.Configure(setupAction);
            var options = new DcomRepositoryOptions();
            // The setup action runs once here at registration, and again when the options system
            // builds the options.
            setupAction(options);
            // Scoped means one DcomRepository for each service scope.
            collection.AddScoped<DcomRepository>();
            return collection;
        }
    }
}
