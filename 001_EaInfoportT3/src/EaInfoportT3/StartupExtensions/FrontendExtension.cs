namespace EaInfoportT3.StartupExtensions
{
    public static class FrontendExtension
    {
        /// <summary>
        /// MVC with its views, the localizers the views inject (IViewLocalizer, IHtmlLocalizer),
        /// the memory cache the cached datos wrap and the HTTP context accessor.
        /// </summary>
        public static IServiceCollection AddFrontendExtensions(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddLocalization();
            services.AddControllersWithViews()
                .AddViewLocalization()
                .AddDataAnnotationsLocalization();
            services.AddMemoryCache();
            services.AddHttpContextAccessor();
            return services;
        }
    }
}
