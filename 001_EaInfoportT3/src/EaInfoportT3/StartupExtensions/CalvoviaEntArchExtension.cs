/*
 * Binds the Calvovia:EntArch:Canvas section to CalvoviaEntArchCanvasSettings and also exposes the
 * bound object through its interface.
 */
using Microsoft.Extensions.Options;

namespace EaInfoportT3.StartupExtensions
{
    public static class CalvoviaEntArchExtension
    {
        public static IServiceCollection AddCalvoviaEntArch(this IServiceCollection services, IConfiguration configuration)
        {
            // The singleton reads IOptions.Value once, so interface consumers keep the values
            // bound at first use.
            services.Configure<CalvoviaEntArchCanvasSettings>(configuration.GetSection("Calvovia:EntArch:Canvas"))
                .AddSingleton<ICalvoviaEntArchCanvasSettings>(sp =>
                    sp.GetRequiredService<IOptions<CalvoviaEntArchCanvasSettings>>().Value);
            return services;
        }

    }
}
