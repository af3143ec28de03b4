/*
 * Extension method that builds a RepositoryDbContext for a repository record. It picks the EF Core
 * provider from the record's DBMS value and passes it the record's connection string. Retry
 * options are read once from configuration and applied to whichever provider is chosen. Every
 * branch also attaches the same shared interceptor instance. A DBMS value with no matching case
 * yields null instead of an exception.
 */
using EaInfoportT3.Data;
using EaInfoportT3.StartupExtensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.EntArch
{
    /// <summary>
    /// Factory helpers for creating RepositoryDbContext instances based on RepositoryInfo DBMS configuration.
    /// </summary>
    public static class RepositoryDbContextFactory
    {
        /// <summary>
        /// Create a RepositoryDbContext using the RepositoryInfo capability to determine which
        /// DBMS/provider to configure.
        /// </summary>
        public static RepositoryDbContext CreateEntArchRepositoryDbContext(this RepositoryInfo repositoryInfo,
            IConfiguration configuration)
        {
            // Remains null when the Dbms value matches none of the four cases, so callers must
            // handle a null result.
            RepositoryDbContext repositoryDb = null;
            // Read once before the switch and shared by every branch through ApplyRetry. Each
            // provider therefore gets the same retry settings from the repository section of
            // configuration.
            var resilience = ConnectionResilienceOptions.FromRepositorySection(configuration);

            switch (repositoryInfo.Dbms)
            {
                case Calvovia.AspNetCore.Identity.Repository.DbmsEnum.MySql:
                {
                    DbContextOptionsBuilder<RepositoryDbContext> optionBuilder = new DbContextOptionsBuilder<RepositoryDbContext>();
                    // ServerVersion.AutoDetect opens a connection to read the server version. The
                    // MySQL server must therefore be reachable when the context is built, not only
                    // when it is first queried.
                    optionBuilder.UseMySql(
                        repositoryInfo.Connection,
                        ServerVersion.AutoDetect(repositoryInfo.Connection),
                        mySqlOptions => mySqlOptions.ApplyRetry(resilience))
                        .AddInterceptors(EaRepositoryDefaultsInterceptor.Instance);

                    // Each branch passes the same 0 and null extra constructor arguments, so
                    // contexts built here differ only in provider configuration.
                    repositoryDb = new RepositoryDbContext(optionBuilder.Options, 0, null);
                    break;
                }
                case Calvovia.AspNetCore.Identity.Repository.DbmsEnum.SqlServer:
                {
                    // Only the SQL Server branch sets a command timeout, of 60 seconds. The other
                    // providers keep their default.
                    DbContextOptions<RepositoryDbContext> optionBuilder = new DbContextOptionsBuilder<RepositoryDbContext>()
                        .UseSqlServer(repositoryInfo.Connection, sqlServerOptions =>
                            sqlServerOptions.CommandTimeout(60).ApplyRetry(resilience))
                        .AddInterceptors(EaRepositoryDefaultsInterceptor.Instance)
                        .Options;

                    repositoryDb = new RepositoryDbContext(optionBuilder, 0, null);
                    break;
                }
                case Calvovia.AspNetCore.Identity.Repository.DbmsEnum.Oracle:
                {
                    // Same pattern as the SQL Server branch, minus the explicit command timeout.
                    DbContextOptions<RepositoryDbContext> optionBuilder = new DbContextOptionsBuilder<RepositoryDbContext>()
                        .UseOracle(repositoryInfo.Connection, oracleOptions => oracleOptions.ApplyRetry(resilience))
                        .AddInterceptors(EaRepositoryDefaultsInterceptor.Instance)
                        .Options;

                    repositoryDb = new RepositoryDbContext(optionBuilder, 0, null);
                    break;
                }
                case Calvovia.AspNetCore.Identity.Repository.DbmsEnum.Npgsql:
                {
                    // PostgreSQL branch, configured like Oracle: connection string, shared retry
                    // options, shared interceptor.
                    DbContextOptions<RepositoryDbContext> optionBuilder = new DbContextOptionsBuilder<RepositoryDbContext>()
                        .UseNpgsql(repositoryInfo.Connection, npgsqlOptions => npgsqlOptions.ApplyRetry(resilience))
                        .AddInterceptors(EaRepositoryDefaultsInterceptor.Instance)
                        .Options;

                    repositoryDb = new RepositoryDbContext(optionBuilder, 0, null);
                    break;
                }
            }

            return repositoryDb;
        }
    }
}
