/*
 * Gives each EF Core provider options builder one ApplyRetry overload: SQL Server, MySQL,
 * PostgreSQL and Oracle. Each overload turns on a retrying execution strategy only when the
 * ConnectionResilienceOptions ask for it. Each returns the builder it was given, so it can sit
 * inside a provider's options chain.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql.EntityFrameworkCore.PostgreSQL.Infrastructure;
using Oracle.EntityFrameworkCore;
using Oracle.EntityFrameworkCore.Infrastructure;
using Oracle.EntityFrameworkCore.Infrastructure.Internal;

namespace EaInfoportT3.StartupExtensions
{
    public static class ConnectionResilienceExtensions
    {
        public static SqlServerDbContextOptionsBuilder ApplyRetry(
            this SqlServerDbContextOptionsBuilder builder,
            ConnectionResilienceOptions? options)
        {
            // The property pattern fails for null and for a MaxRetryCount of zero or less. In
            // those cases no strategy is set and the provider's default stays.
            if (options is { Enabled: true })
            {
                // The null argument adds no extra error numbers, so only errors the provider
                // itself treats as transient are retried. The delay is a cap on the wait between
                // attempts, not a fixed wait.
                builder.EnableRetryOnFailure(options.MaxRetryCount, options.MaxRetryDelay, null);
            }
            return builder;
        }

        public static MySqlDbContextOptionsBuilder ApplyRetry(
            this MySqlDbContextOptionsBuilder builder,
            ConnectionResilienceOptions? options)
        {
            if (options is { Enabled: true })
            {
                builder.EnableRetryOnFailure(options.MaxRetryCount, options.MaxRetryDelay, null);
            }
            return builder;
        }

        public static NpgsqlDbContextOptionsBuilder ApplyRetry(
            this NpgsqlDbContextOptionsBuilder builder,
            ConnectionResilienceOptions? options)
        {
            if (options is { Enabled: true })
            {
                builder.EnableRetryOnFailure(options.MaxRetryCount, options.MaxRetryDelay, null);
            }
            return builder;
        }

        public static OracleDbContextOptionsBuilder ApplyRetry(
            this OracleDbContextOptionsBuilder builder,
            ConnectionResilienceOptions? options)
        {
            if (options is { Enabled: true })
            {
                // Oracle's builder takes a factory instead of a convenience method. The factory
                // builds an OracleRetryingExecutionStrategy from the context dependencies with the
                // same count, the same maximum delay and no extra error codes.
                builder.ExecutionStrategy(dependencies =>
                    new OracleRetryingExecutionStrategy(
                        dependencies,
                        options.MaxRetryCount,
                        options.MaxRetryDelay,
                        null));
            }
            return builder;
        }
    }
}
