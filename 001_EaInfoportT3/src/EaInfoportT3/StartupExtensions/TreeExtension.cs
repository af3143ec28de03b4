/*
 * Registers the repository, tree, search, diagram-detail, visited-detail, filter and model
 * services, mostly as scoped. Connection settings and temp and cache paths come from
 * configuration. One diagram zoom factor comes from the Windows registry, falls back to 137, and
 * can be overridden by configuration. The licence decides whether TreeManager is registered, and
 * every other registration is unconditional.
 */
using System;
using Microsoft.Win32;

namespace EaInfoportT3.StartupExtensions
{
    using Calvovia.AspNetCore.Model;
    using Calvovia.AspNetCore.RepositoryViews;
    using Calvovia.EA.Services.Repository;
    using Calvovia.Infoport.Forest.EnterpriseArchitect;
    using Calvovia.VisitedDetailManage;
    using EaInfoportT3.Data;
    using EaInfoportT3.Filters;
    using EaInfoportT3.Infoport.DiagramDetailKey;
    using EaInfoportT3.SearchFilter;
    using EaInfoportT3.Services;
    using EaInfoportT3.Services.EaDcom;
    using EaInfoportT3.Services.Hash;
    using EaInfoportT3.Services.Repository;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.AspNetCore.Identity;

    public static class TreeExtension
    {
        public static IServiceCollection AddTreeDependencies(this IServiceCollection services, IConfiguration configuration)
        {
              // A missing Username or Password becomes an empty string. A missing FilePath becomes
              // null.
              services.AddDcomService((options) =>
            {
                options.FilePath = configuration.GetSection("Repository").GetValue<string>("FilePath");
                options.Username = configuration.GetSection("Repository").GetValue<string>("Username", "");
                options.Password = configuration.GetSection("Repository").GetValue<string>("Password", "");
            });
            
            // Registry lookup order is IMG_SCALE_FACTOR3, then IMG_SCALE_FACTOR2, then
            // IMG_SCALE_FACTOR, then 137; the first non-null value wins. The registry exists on
            // Windows only; elsewhere the lookup finds nothing.
            var eaOptions = OperatingSystem.IsWindows() ? Registry.CurrentUser.OpenSubKey("SOFTWARE\\Sparx Systems\\EA400\\EA\\OPTIONS") : null;
            object? scaleFactorValue = eaOptions?.GetValue("IMG_SCALE_FACTOR3");
            if (scaleFactorValue == null)
            {
                // If IMG_SCALE_FACTOR3 is absent and IMG_SCALE_FACTOR2 holds 150, the result is
                // 150. If no key exists, or the registry key is missing, the result is 137.
                scaleFactorValue = eaOptions?.GetValue("IMG_SCALE_FACTOR2") ?? eaOptions?.GetValue("IMG_SCALE_FACTOR") ?? 137;
            }
            // Convert.ToInt32 accepts the registry's numeric or string value. A non-numeric string
            // throws FormatException here.
            var IMG_SCALE_FACTOR3 = Convert.ToInt32(scaleFactorValue);
            // Preferences:DiagramZoomX overrides the registry value, so a registry value of 150
            // with 100 in configuration gives 100.
            IMG_SCALE_FACTOR3 = configuration.GetSection("Preferences").GetValue("DiagramZoomX", IMG_SCALE_FACTOR3);

            services.AddDcomRepositoryService((options) =>
            {
                // The same factor is used for both axes, and no separate Y setting is read.
                options.DiagramZoomX = IMG_SCALE_FACTOR3;
                options.DiagramZoomY = IMG_SCALE_FACTOR3;
                options.RelativeTemporatyPatch = configuration.GetSection("Environment").GetValue("RelativeTempPath", "temp");
            });
            services.AddDiskCacheService((options) =>
            {
                options.RelativeCachePath = configuration.GetSection("Environment").GetValue("RelativeCachePath", "cache");
            });
              
            services.AddScoped<EnterpriseArchitectStoreFactoryRepositories>();
            services.AddScoped<EnterpriseArchitectCacheFactoryRepositories>();
            services.AddScoped<DbmsRepository>();
            // Builds a throwaway provider from the registrations made so far, just to read the
            // licence. Licence must already be registered, or GetService returns null and the
            // chained call throws. A missing Modules:Repository key reads as false.
            bool enabled = services.BuildServiceProvider().GetService<Licence>().GetSection("Modules").GetValue<bool>("Repository", false);
            if (enabled)
            {
                services.AddScoped<TreeManager>();
            }
               // SearchManager and everything below are registered whether or not the repository
               // module is licensed.
               services.AddScoped<SearchManager>();
                services.AddScoped<RepositoryDbContextList>();
            

               services.AddScoped<InfoportManager>();
                services.AddScoped<DbmsInfoport>();

            services.AddScoped<IDiagramDetailManager, DiagramDetailManager>();
            services.AddScoped<IDiagramDetailStore, DiagramDetailStore>();
              
            services.AddScoped<IVisitedDetailStore, VisitedDetailStore>();
            services.AddScoped<VisitedDetailManager>();

              services.AddScoped<StableHashGenerator>();
              services.AddScoped<FilterEnumerableStore>();
              services.AddScoped<FilterEnumerableManager>();

              services.AddScoped<ModelManager>();
              services.AddScoped<IModelClaimStore, ModelClaimStore>();
              services.AddScoped<IModelValidator, ModelValidator>();
              services.AddScoped<RepositoryViewManager>();
              services.AddScoped<IRepositoryViewStore, RepositoryViewStore>();
              services.AddScoped<SearchFilterClass>();
            return services;

        }

    }
}
