/*
 * Starts the web host in one of two modes, chosen before anything else is configured. Setup mode
 * applies when none of the JSON configuration files exist on disk; normal mode applies otherwise.
 * The setup flag shapes Kestrel, licensing, notifications and logging. In setup mode the app
 * serves only static files and controllers, with Setup as the default controller. In normal mode
 * it builds a fixed middleware order from error pages through authentication and authorization,
 * seeds the database and awaits startup jobs before serving.
 */
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration.Json;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using Serilog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Authentication;
using System.Threading.Tasks;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.AuditLog.Login;
using EaInfoportT3.Middlewares;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Scheduler;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Diagnostics.HealthChecks;
using Microsoft.AspNetCore.Http;
using EaInfoportT3.Extensions.ServiceStartup;
using Infoportt3Base.Middlewares;

namespace EaInfoportT3
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);

            // Setup starts true and survives only if every JSON provider's file is missing, so one
            // existing file such as appsettings.json switches to normal mode. With no JSON
            // providers at all, setup stays true.
            var setup = true;

            var jsonSources = ((IConfigurationRoot)builder.Configuration).Providers.Where(prv => prv is JsonConfigurationProvider)
                .ToArray();

            foreach (JsonConfigurationProvider source in jsonSources)
            {
                // The && short-circuits, so once setup is false no further files are checked. A
                // relative Path is resolved by File.Exists against the process working directory.
                setup = setup && !File.Exists(source.Source.Path);
            }

            builder.WebHost.ConfigureKestrel((ctx, kestrelOptions) =>
            {
                if (setup)
                {
                    // Setup mode listens only on loopback port 5000, so the setup pages are
                    // reachable only from the same machine.
                    kestrelOptions.Listen(System.Net.IPAddress.Loopback, 5000);
                }
                else
                {
                    // When the key is absent, the current Kestrel default is passed back and kept.
                    kestrelOptions.Limits.MaxRequestHeadersTotalSize = ctx.Configuration
                        .GetSection("Kestrel:Limits")
                        .GetValue("MaxRequestHeadersTotalSize", kestrelOptions.Limits.MaxRequestHeadersTotalSize);

                    kestrelOptions.ConfigureHttpsDefaults(httpsOptions =>
                    {
                        // Entries are matched by exact string against the enum names "Tls12" and
                        // "Tls13".
                        var sslProtocols = ctx.Configuration.GetSection("Kestrel:Https:Ssl:Tls").Get<List<string>>();

                        // A missing or empty list leaves Kestrel's default protocol selection
                        // untouched.
                        if (sslProtocols is null || sslProtocols.Count == 0)
                        {
                            return;
                        }

                        // For example, ["Tls12","Tls13"] gives Tls12|Tls13 and ["Tls13"] gives
                        // Tls13 only. A list of unrecognised names such as ["TLS1.2"] gives None,
                        // which leaves the choice to the operating system.
                        httpsOptions.SslProtocols = (sslProtocols.Contains(SslProtocols.Tls12.ToString()) ? SslProtocols.Tls12 : SslProtocols.None) |
                                                    (sslProtocols.Contains(SslProtocols.Tls13.ToString()) ? SslProtocols.Tls13 : SslProtocols.None);
                    });
                }
            });

            // Only these two registrations receive the setup flag.
            builder.Services.AddLicenseAndCheck(setup);
            builder.Services.AddCalvoviaEntArch(builder.Configuration);
            builder.Services.AddDbContextByConfig(builder.Configuration);
            builder.Services.AddInfoportUserIdentity();
            builder.Services.AddInfoportGroupIdentity();
            builder.Services.AddInfoportRepositoryIdentity();
            builder.Services.AddPublication();
            builder.Services.AddDynamicDetail();
            builder.Services.AddActiveDirectory(builder.Configuration);
            builder.Services.AddTreeDependencies(builder.Configuration);
            builder.Services.AddAudit(builder.Configuration);
            builder.Services.AddNotifications(builder.Configuration, setup);
            builder.Services.AddInfoportAuthorization();
            builder.Services.AddCalvoviaAuthenticationCollection(builder.Configuration);
            builder.Services.AddCalvoviaExtensions(builder.Configuration);
            builder.Services.AddCachedDatos(builder.Configuration);
            builder.Services.AddFrontendExtensions(builder.Configuration);
            builder.Services.AddStartupJob<StartUpJob>();
            builder.Services.AddHostedService<QueuedHostedService>();
            // Registered as a singleton, so every component resolving the queue gets the same
            // instance.
            builder.Services.AddSingleton<IBackgroundTaskQueue, BackgroundTaskQueue>();
            builder.Services.AddCustomTextEncoder();
            builder.Services.AddSession(options =>
            {
                // For example, AutomaticLogoutMinutes = 15 ends a session after 15 minutes without
                // a request. The default is 30.
                options.IdleTimeout = TimeSpan.FromMinutes(builder.Configuration
                    .GetSection("Background").GetValue("AutomaticLogoutMinutes", 30));
                options.Cookie.Name = ".Infoport.Session";
                options.Cookie.HttpOnly = true;
            });

            if (!setup)
            {
                // Serilog reads its settings from configuration, which exists only in normal mode.
                // Setup mode falls back to console logging, with Warning and above written to
                // standard error.
                builder.Host.UseSerilog((ctx, cfg) => cfg.ReadFrom.Configuration(ctx.Configuration));
            }
            else
            {
                builder.Logging.AddConsole(options =>
                {
                    options.LogToStandardErrorThreshold = LogLevel.Warning;
                });
            }

            builder.Services.AddCors(options =>
            {
                options.AddDefaultPolicy(policy =>
                {
                    // A missing section yields an empty array, so the default policy then allows
                    // no cross-origin origins.
                    policy.WithOrigins(builder.Configuration.GetSection("Kestrel:CORS:WithOrigins")?.Get<string[]>() ?? []);
                });
            });

            var app = builder.Build();

            app.Logger.LogInformation("Infoport version {Version} starting (environment: {Environment})",
                typeof(Startup).Assembly.GetName().Version, app.Environment.EnvironmentName);

            // Run blocks until shutdown and the method then returns, so seeding, startup jobs and
            // the normal pipeline never execute in setup mode.
            if (setup)
            {
                app.UseStaticFiles();
                app.MapControllerRoute("default", "{controller=Setup}/{action=Index}/{id?}");
                app.MapControllers();
                app.Run();
                return;
            }

            if (app.Environment.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
                app.UseMigrationsEndPoint();
            }
            else if (app.Configuration.GetSection("LDAP").GetValue("automaticLogin", false))
            {
                // With LDAP automatic login, error codes are answered with a client redirect
                // instead of an internal re-execute. For example, a 404 redirects to
                // /Home/StatusCode?StatusCode=404, while a 401 passes through unchanged.
                app.UseStatusCodePages(context =>
                {
                    if (context.HttpContext.Response.StatusCode != 401 && context.HttpContext.Response.StatusCode != 200)
                    {
                        string statusResult = string.Format(CultureInfo.InvariantCulture, "/Home/StatusCode?StatusCode={0}",
                            context.HttpContext.Response.StatusCode);

                        context.HttpContext.Response.Redirect(statusResult);
                    }

                    return Task.CompletedTask;
                });
            }
            else
            {
                // Re-executes the pipeline at the status page, keeping the original URL and status
                // code.
                app.UseStatusCodePagesWithReExecute("/Home/StatusCode", "?StatusCode={0}");
            }

            if (app.Configuration.GetSection("Background").GetValue("HttpLogs", false))
            {
                app.UseHttpLogging();
            }

            // **AVOID USING THIS - if needed it should be represented in the database
            var supportedCultures = new[]
            {
                new CultureInfo("en-US"),
                new CultureInfo("cs-CZ"),
                new CultureInfo("de-DE"),
            };

            // Requests asking for a culture outside the three listed fall back to en-US.
            app.UseRequestLocalization(new RequestLocalizationOptions
            {
                DefaultRequestCulture = new Microsoft.AspNetCore.Localization.RequestCulture("en-US"),
                SupportedCultures = supportedCultures,
                SupportedUICultures = supportedCultures
            });

            if (app.Configuration.GetSection("HttpsRedirection").GetValue("Active", false))
            {
                app.UseHttpsRedirection();
            }

            app.UseCors();
            app.UseStaticFiles();
            app.UseCookiePolicy();

            // UseStaticFiles runs earlier and ends requests for matched files, so static file
            // responses do not carry this header.
            app.Use(async (context, next) =>
            {
                context.Response.Headers.Append("Content-Security-Policy", "default-src 'self'; connect-src *; script-src 'self' 'unsafe-inline' 'unsafe-eval' blob:; style-src 'self' 'unsafe-inline'; font-src 'self'; img-src 'self' data:");
                await next();
            });
            if (app.Configuration.GetSection("Insights").GetValue("Request", false))
            {
                app.UseMiddleware<LoggingMiddleWare>();
            }

            // Placed ahead of routing and authentication, so exceptions thrown by later middleware
            // and controllers pass through it.
            app.UseMiddleware<ExceptionMiddleware>();
            app.UseMiddleware<AuditLogin>();

            app.UseRouting();

            if (app.Configuration.GetSection("XFrame").GetValue("Active", false))
            {
                app.UseMiddleware<XFrameMiddleware>();
            }

            // Session must follow routing and precede the endpoints. Authentication must run
            // before the authorization middleware so that HttpContext.User is already populated
            // when it runs.
            app.UseSession();
            app.UseAuthentication();
            app.UseMiddleware<CalvoviaAuthorizationMiddleware>();

            app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            app.MapControllers();

            // Seeding happens after the pipeline is built but before the startup jobs run.
            app.SeedDatabase();

            // Startup jobs are awaited, so the server accepts no requests until they finish.
            await app.RunStartupJobsAsync();
            app.Run();
        }
    }
}
