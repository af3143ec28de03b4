/*
 * Registers the dynamic detail store, manager and error describer and the dynamic items manager.
 * All four are scoped, so one instance of each is shared within a DI scope.
 */
using Calvovia.AspNetCore.DynamicDetail;
using EaInfoportT3.DynamicDetail.DynamicItemsGet;

namespace EaInfoportT3.StartupExtensions
{
    public static class DynamicDetailExtension
    {
        public static IServiceCollection AddDynamicDetail(this IServiceCollection services)
        {
            services.AddScoped<IDynamicDetailStore, DynamicDetailStore>();
            // The manager and error describer are registered as concrete types, so consumers
            // inject them by class rather than by interface.
            services.AddScoped<DynamicDetailManager>();
            services.AddScoped<DynamicDetailErrorDescriber>();

            services.AddScoped<IDynamicItemsManager, DynamicItemsManager>();

            return services;
        }

    }
}
