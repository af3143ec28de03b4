/*
 * Holds connection options for Dcom (file path, user name and password), and provides an extension
 * that registers Dcom as a singleton and binds those options from a setup action.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.EaDcom
{
    public class DcomOptions
    {
        public string FilePath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public static class DcomServiceCollectionExtensions
    {
        public static IServiceCollection AddDcomService(this IServiceCollection collection, Action<DcomOptions> setupAction)
        {
            // Both arguments are checked before registration, so a null argument throws and leaves
            // the collection unchanged.
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            if (setupAction == null)
            {
                throw new ArgumentNullException(nameof(setupAction));
            }
            collection.Configure(setupAction);
            var options = new DcomOptions();
            // The setup action runs once here, as well as whenever the options system builds
            // DcomOptions.
            setupAction(options);
            // Singleton means one Dcom instance is shared by the whole application.
            collection.AddSingleton<Dcom>();
            return collection;
        }
    }
}
