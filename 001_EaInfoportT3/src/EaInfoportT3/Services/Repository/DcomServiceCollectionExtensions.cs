/*
 * Registers the DCOM options and a single shared DCOM instance with dependency injection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.Repository
{
    public static class DcomServiceCollectionExtensions
    {
        public static IServiceCollection AddDcomService(this IServiceCollection collection, System.Action<DcomOptions> setupAction)
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException(nameof(collection));
            }
            if (setupAction == null)
            {
                throw new System.ArgumentNullException(nameof(setupAction));
            }

            // This binds setupAction to the options system, so DcomOptions can be resolved through
            // IOptions.
            collection.Configure(setupAction);

            var o = new DcomOptions();
            setupAction(o);

            // Singleton means every consumer shares one DCOM instance.
            return collection.AddSingleton<DCOM>();
        }
    }
}
