using System;
using System.IO;
using System.Linq;
using EaInfoportT3.StartupExtensions;
using EaInfoportT3.Extensions.ServiceStartup;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Scheduler;
using Infoportt3Base.Middlewares;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.HttpLogging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration.Json;

namespace EaInfoportT3
{
    public class Startup
    {
        private readonly bool Setup;
        private const string MyAllowSpecificOrigins = "_myAllowSpecificOrigins";

        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            Setup = true;
            // Cast fails unless the configuration passed in is the root. Only JSON providers are
            // checked. If none is registered, Setup stays true.
            var providers = ((IConfigurationRoot)configuration)
                .Providers.Where(prv => prv is JsonConfigurationProvider).ToArray();

            foreach (JsonConfigurationProvider provider in providers)
            {
                // One existing JSON file is enough to clear Setup. A provider with no path counts
                // as missing, because File.Exists returns false for null.
                Setup &= !File.Exists(provider.Source.Path);
            }
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // add licence and check
            services.AddLicenseAndCheck(Setup);
            // add cached datos
            services.AddCachedDatos(Configuration);
            // add dbcontext
            services.AddDbContextByConfig(Configuration);
            // add identity
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            services.AddInfoportRepositoryIdentity();
            // add publication
            services.AddPublication();
            // add dataprojekt entarch
            services.AddCalvoviaEntArch(Configuration);
            // add dynamic detail
            services.AddDynamicDetail();
            // add active directory
            services.AddActiveDirectory(Configuration);
            // add tree dependencies
            services.AddTreeDependencies(Configuration);
            // add audit
            services.AddAudit(Configuration);
            // add notifications
            services.AddNotifications(Configuration, Setup);
            // add authorization
            services.AddInfoportAuthorization();
            // add AutenticationExtensionService
            services.AddCalvoviaAuthenticationCollection(Configuration);
            // add dataprojekt extensions for data, news, licences
            services.AddCalvoviaExtensions(Configuration);
            // add dataprojekt frontend extensions
            services.AddFrontendExtensions(Configuration);
            // Setup background job
            services.AddStartupJob<StartUpJob>();
            services.AddHostedService<QueuedHostedService>();
            services.AddSingleton<IBackgroundTaskQueue, BackgroundTaskQueue>();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // These custom environment names get the same detailed error pages as Development.
            if (env.IsDevelopment()
                || env.IsEnvironment("DevOne")
                || env.IsEnvironment("D2O")
                || env.IsEnvironment("DevTwo")
                || env.IsEnvironment("DevThree")
                )
            {
                app.UseDeveloperExceptionPage();
                app.UseMigrationsEndPoint();
            }
            else if (Configuration.GetSection("LDAP").GetValue<bool>("automaticLogin") == true)
            {
                app.UseStatusCodePages(context =>
                {
                    // A 401 passes through unchanged, so in automatic-login mode it is never
                    // turned into a redirect. Any other error status becomes a client redirect,
                    // e.g. 404 goes to /Home/StatusCode?StatusCode=404.
                    if (context.HttpContext.Response.StatusCode != 401 && context.HttpContext.Response.StatusCode != 200)
                    {
                        var statusCode = context.HttpContext.Response.StatusCode;
                        var url = $"/Home/StatusCode?StatusCode={statusCode}";
                        context.HttpContext.Response.Redirect(url);
                    }

                    return System.Threading.Tasks.Task.CompletedTask;
                });
            }
            else
            {
                // Re-executes the status page on the same request, so the browser keeps the
                // original URL and status code.
                app.UseStatusCodePagesWithReExecute("/Home/StatusCode", "?StatusCode={0}");
            }

            // GetValue<bool> returns false when the key is absent, so HTTP logging and the later
            // toggles are off unless configured.
            if (Configuration.GetSection("Background").GetValue<bool>("HttpLogs") == true)
            {
                app.UseHttpLogging();
            }

            var supportedCultures = new[]
            {
                new System.Globalization.CultureInfo("en-US"),
                new System.Globalization.CultureInfo("cs-CZ"),
                new System.Globalization.CultureInfo("de-DE"),
            };
            // Requests asking for a culture outside these three fall back to en-US.
            app.UseRequestLocalization(new RequestLocalizationOptions
            {
                DefaultRequestCulture = new Microsoft.AspNetCore.Localization.RequestCulture("en-US"),

                // Formatting numbers, dates, etc.
                SupportedCultures = supportedCultures,
                // UI strings that we have localized.
                SupportedUICultures = supportedCultures,
            });

            if (Configuration.GetSection("HttpsRedirection").GetValue<bool>("Active") == true)
            {
                app.UseHttpsRedirection();
            }

            app.UseStaticFiles();
            app.UseCookiePolicy();
            if (Configuration.GetSection("Insights").GetValue<bool>("Request") == true)
            {
                app.UseMiddleware<LoggingMiddleWare>();
            }

            // Registered before routing and authentication, so exceptions from those stages and
            // from endpoints reach it. The insights middleware sits outside it.
            app.UseMiddleware<Middlewares.ExceptionMiddleware>();

            app.UseRouting();

            if (Configuration.GetSection("XFrame").GetValue<bool>("Active") == true)
            {
                app.UseMiddleware<Middlewares.XFrameMiddleware>();
            }

            // Authentication must run before the custom authorization middleware, and after
            // routing so endpoint metadata is available.
            app.UseAuthentication();
            app.UseMiddleware<Middlewares.CalvoviaAuthorizationMiddleware>();

            // Setup is fixed when Startup is built. After the configuration file is created, the
            // app must restart to switch from the Setup routes to the Home routes.
            if (Setup)
            {
                app.UseEndpoints(endpoints =>
                {
                    endpoints.MapControllerRoute(
                        name: "default",
                        pattern: "{controller=Setup}/{action=Index}/{id?}");
                });
            }
            else
            {
                app.UseEndpoints(endpoints =>
                {
                    endpoints.MapControllerRoute(
                        name: "default",
                        pattern: "{controller=Home}/{action=Index}/{id?}");
                });
            }
        }

        /// <summary>
        /// Returns true for clients that mishandle SameSite=None cookies. A missing User-Agent
        /// returns false.
        /// </summary>
        private static bool DisallowsSameSiteNone(HttpContext httpContext)
        {
            var userAgent = httpContext.Request.Headers["User-Agent"].ToString();
            if (string.IsNullOrEmpty(userAgent)) return false;

            // Check if a browser has implemented new behavior for SameSite=None cookies, and is therefore
            // incompatible with the change to treat SameSite=None as if SameSite were Strict.
            if (userAgent.Contains("CPU iPhone OS 12") ||
                userAgent.Contains("iPad; CPU OS 12"))
            {
                // iOS 12. Will be fixed in iOS 13. Can be removed when iOS 12 is no longer relevant.
                return true;
            }

            if (userAgent.Contains("Macintosh; Intel Mac OS X 10_14") &&
            userAgent.Contains("Version/") && userAgent.Contains("Safari"))
            {
                // macOS 10.14 and Safari 12. Will be fixed in macOS 10.15 and Safari 13.
                return true;
            }

            // Substring match, so "Chrome/5" covers every version beginning with 5, e.g. 50 to 59.
            if (userAgent.Contains("Chrome/5") || userAgent.Contains("Chrome/6"))
            {
                // Cover all Chromium framework (Chrome, Edge, Opera, Vivaldi), from version 50 to 69.
                return true;
            }

            return false;
        }
    }
}
