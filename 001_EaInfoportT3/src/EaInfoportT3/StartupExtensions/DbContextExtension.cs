/*
 * Picks the database provider for InfoportDbContext from the first non-empty connection string,
 * checked in the order MySql, SqlServer, Oracle, Npgsql. When none is set, it falls back to an
 * in-memory database. Every real provider gets the same retry settings through
 * ConnectionResilienceExtensions.ApplyRetry. The context is registered transient with scoped
 * options, so each injection gets a fresh context, and InfoportEntArchDbService is then added as
 * scoped.
 */
using System;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.StartupExtensions;

public static class DbContextExtension
{
    /// <summary>
    /// The Npgsql timestamp switch set below is process-wide and is set whichever provider is
    /// chosen, so it is in effect before any Npgsql connection opens.
    /// </summary>
    public static IServiceCollection AddDbContextByConfig(this IServiceCollection services, IConfiguration configuration)
    {
        // Configure AppContext for Npgsql legacy timestamp behavior
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        // The retry settings are read once here and captured by each options lambda, so all
        // providers share the same values.
        ConnectionResilienceOptions resilience = ConnectionResilienceOptions.FromInfoportConnectionStrings(configuration);

        if (!string.IsNullOrEmpty(configuration.GetConnectionString("InfoportConnection_MySql")))
        {
            services.AddDbContext<InfoportDbContext>(options =>
            {
                // The server version is fixed at 5.7.7 instead of being detected from the server.
                options.UseMySql(configuration.GetConnectionString("InfoportConnection_MySql"),
                    new MySqlServerVersion(new Version(5, 7, 7)),
                    sqlServerOptions =>
                    {
                        ConnectionResilienceExtensions.ApplyRetry(sqlServerOptions, resilience);
                    });
            }, ServiceLifetime.Transient, ServiceLifetime.Scoped);
        }
        else if (!string.IsNullOrEmpty(configuration.GetConnectionString("InfoportConnection_SqlServer")))
        {
            services.AddDbContext<InfoportDbContext>(options =>
                {
                    options.UseSqlServer(configuration.GetConnectionString("InfoportConnection_SqlServer"), sqlServerOptions =>
                    {
                        // The command timeout is in seconds, taken from Repository:Timeout with a
                        // default of 60, and ApplyRetry is applied to the builder that
                        // CommandTimeout returns.
                        ConnectionResilienceExtensions
                            .ApplyRetry(sqlServerOptions.CommandTimeout(configuration.GetSection("Repository").GetValue<int>("Timeout", 60)),
                                resilience);
                    });
                }, ServiceLifetime.Transient, ServiceLifetime.Scoped
            );
        }
        else if (!string.IsNullOrEmpty(configuration.GetConnectionString("InfoportConnection_Oracle")))
        {
            services.AddDbContext<InfoportDbContext>(options =>
                {
                    options.UseOracle(configuration.GetConnectionString("InfoportConnection_Oracle"), oracleOptions =>
                    {
                        ConnectionResilienceExtensions
                            .ApplyRetry(oracleOptions, resilience);
                    });
                }, ServiceLifetime.Transient, ServiceLifetime.Scoped
            );
        }
        else if (!string.IsNullOrEmpty(configuration.GetConnectionString("InfoportConnection_Npgsql")))
        {
            string npgsqlConnectionString = configuration.GetConnectionString("InfoportConnection_Npgsql")!;
            // The schema is resolved once at registration, so the migrations history table below
            // goes into that schema for every context instance.
            string schema = NpgsqlSchemaResolver.ResolveSchema(npgsqlConnectionString);

            services.AddDbContext<InfoportDbContext>(options =>
                {
                    options.UseNpgsql(npgsqlConnectionString, npgsqlOptions =>
                        {
                            ConnectionResilienceExtensions.ApplyRetry(npgsqlOptions, resilience)
                                .MigrationsHistoryTable("__EFMigrationsHistory", schema);
                        });
                }, ServiceLifetime.Transient, ServiceLifetime.Scoped
            );
        }
        else
        {
            // With no connection string, the context and its options are both scoped, no retry is
            // applied and data lives only in process memory.
            services.AddDbContext<InfoportDbContext>(options => options.UseInMemoryDatabase("InMemory"), ServiceLifetime.Scoped, ServiceLifetime.Scoped);
        }

        // this is a scoped service
        services.AddScoped<InfoportEntArchDbService>();

        return services;
    }
}
