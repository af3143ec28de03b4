namespace EaInfoportT3.StartupExtensions
{
    public static class FrontendExtension
    {
        /// <summary>
        /// MVC with its views, the localizers the views inject (IViewLocalizer, IHtmlLocalizer),
        /// the memory cache the cached datos wrap, the store the session keeps its data in and the
        /// HTTP context accessor.
        /// </summary>
        public static IServiceCollection AddFrontendExtensions(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddLocalization();
            services.AddControllersWithViews()
                .AddViewLocalization()
                .AddDataAnnotationsLocalization();
            services.AddMemoryCache();
            services.AddDistributedMemoryCache();
            services.AddHttpContextAccessor();
            return services;
        }
    }
}
