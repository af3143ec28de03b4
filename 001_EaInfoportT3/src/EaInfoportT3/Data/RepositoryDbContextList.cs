/*
 * Keeps one RepositoryDbContext per attachable EA repository, keyed by repository id. The
 * dictionary is built lazily under a lock on first access and rebuilt by Refresh, which also
 * evicts the cached repository list so the rebuild re-reads the Repositories table. A build reads
 * non-deleted kind-2 repositories, caps them at the licence limit, decodes connection strings that
 * are flagged as encrypted, and picks the EF Core provider from the stored DBMS. Repositories
 * whose context cannot be created are logged and left out.
 */
using static Calvovia.AspNetCore.Identity.Repository;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Services;
using EaInfoportT3.StartupExtensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Npgsql.EntityFrameworkCore.PostgreSQL;
using Oracle.EntityFrameworkCore.Infrastructure;

namespace EaInfoportT3.Data;

/// <summary>
/// Projection of a Repositories row kept in the memory cache; Connection holds encoded text when
/// Encryption is set.
/// </summary>
public class RepositoryDbContextListItem
{
    public int Id { get; set; }
    public DbmsEnum Dbms { get; set; }
    public string Connection { get; set; }
    public byte Kind { get; set; }
    /// <summary>
    /// Set to int.MaxValue for archive repositories and to 0 otherwise.
    /// </summary>
    public int ArchiveDiagramCount { get; set; }
    public bool Encryption { get; set; }
}

public class RepositoryDbContextList
{
    /// <summary>
    /// Guards the lazy creation in DbContextList and the rebuild in Refresh.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly object _dbContextListLock = new();
    private readonly Microsoft.Extensions.Logging.ILogger Logger;
    private readonly InfoportDbContext InfoportDbContext;
    private readonly Licence Licence;
    private readonly IConfiguration Configuration;
    private readonly IMemoryCache _memoryCache;
    private readonly IAuditServiceEADbChange AuditService;

    /// <summary>
    /// Returns null for an unknown id, for a repository cut off by the licence limit and for one
    /// that failed to connect; the first access triggers the load.
    /// </summary>
    public RepositoryDbContext this[int i]
    {
        get
        {
            return DbContextList.TryGetValue(i, out var dbContext) ? dbContext : null;
        }
    }

    /// <summary>
    /// Marked volatile so the unlocked null check in DbContextList sees a dictionary that another
    /// thread has fully published.
    /// </summary>
    private volatile Dictionary<int, RepositoryDbContext> _DbContextList;
    public Dictionary<int, RepositoryDbContext> DbContextList
    {
        get
        {
            if (_DbContextList == null)
            {
                lock (_syncRoot)
                {
                    // The second check stops a thread that waited on the lock from loading again
                    // after another thread finished.
                    if (_DbContextList == null)
                        _DbContextList = ReloadRepositories();
                }
            }
            return _DbContextList;
        }
    }


    public RepositoryDbContextList(InfoportDbContext infoportDbContext,
        IConfiguration configuration,
        Licence licence,
        Microsoft.Extensions.Logging.ILogger<RepositoryDbContextList> logger,
        IMemoryCache memoryCache,
        IAuditServiceEADbChange auditService)
    {
        InfoportDbContext = infoportDbContext;
        Licence = licence;
        Configuration = configuration;

        Logger = logger;
        _memoryCache = memoryCache;
        AuditService = auditService;
    }

    public void Refresh()
    {
        lock (_syncRoot)
        {
            // The cache is evicted first; otherwise ReloadRepositories would reuse the cached list
            // and only rebuild contexts for the same rows.
            _memoryCache.Remove(Identity.CACHE_KEYS.RepositoryList);
            _DbContextList = ReloadRepositories();
        }
    }

    // Fetch repositories from database via DbContext

    private Dictionary<int, RepositoryDbContext> ReloadRepositories()
    {
        // Licence cap on attached repositories, defaulting to 1 when the key is absent.
        int repositories = Licence.GetValue<int>("Limits:Repositories", 1);
        var RepositoryDbContextList = new Dictionary<int, RepositoryDbContext>();
        var resilience = ConnectionResilienceOptions.FromRepositorySection(Configuration);
        

        // No expiry is set on the entry here, so the list is reused until Refresh removes it or
        // the cache evicts it.
        var repositoryList = _memoryCache.GetOrCreate(Identity.CACHE_KEYS.RepositoryList,
            entry =>
            {
                return InfoportDbContext.Repositories
                    .Where(r => !r.IsDeleted)
                    .Where(r => r.Kind == 2)
                    .Select(r => new RepositoryDbContextListItem
                    {
                        Dbms = r.Dbms,
                        Id = r.Id,
                        Connection = r.Connection,
                        Kind = r.Kind,
                        ArchiveDiagramCount = r.Archive ? int.MaxValue : 0,
                        Encryption = r.Encryption
                    })
                    .ToList();
            });

        foreach (var repo in repositoryList)
        {
            // Post-decrement: with a limit of 2, the first two repositories pass (2, then 1). The
            // third sees 0, logs and ends the whole loop, so which repositories are attached
            // depends on list order.
            if (repositories-- <= 0)
            {
                Logger.LogCritical("The maximum number of attachable repositories has exceeded.");
                break;
            }

            RepositoryDbContext db = null;

            // Up to three attempts to build the context; a successful attempt leaves through the
            // break at the end of the try.
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                try
                {
                    // Encrypted strings are decoded with the configured key and an id-derived
                    // third argument, e.g. 13*5+7 = 72 for repository 5.
                    var connStr = repo.Encryption ? ((EaInfoportT3.Helpers.SecurityHelper.DeXor64String(Configuration.GetValue<string>("Encryption:EncryptionKey"), repo.Connection, (13 * repo.Id) + 7 ))) : repo.Connection;
                    switch (repo.Dbms)
                    {
                        case DbmsEnum.MySql:
                            var mysqlOptions = new DbContextOptionsBuilder<RepositoryDbContext>();
                            
                            // ServerVersion.AutoDetect connects to the server to read its version,
                            // so an unreachable MySQL server throws here and the attempt is
                            // retried.
                            mysqlOptions.UseMySql(connStr, ServerVersion.AutoDetect(connStr),
                                mySqlOptions => mySqlOptions.ApplyRetry(resilience));
                                
                            db = new RepositoryDbContext(mysqlOptions.Options, repo.Id, AuditService);
                            break;

                        case DbmsEnum.SqlServer:
                            // Command timeout in seconds, used for SQL Server only, with 60 when
                            // unset.
                            var timeout = Configuration.GetValue<int>("Repository:Timeout", 60);

                            var sqlServerOptions = new DbContextOptionsBuilder<RepositoryDbContext>();

                            sqlServerOptions.UseSqlServer(connStr, sqlServerOptions =>
                                sqlServerOptions.CommandTimeout(timeout).ApplyRetry(resilience));

                            db = new RepositoryDbContext(sqlServerOptions.Options, repo.Id, AuditService);
                            break;
                        
                        case DbmsEnum.Oracle:
                            var oracleOptions = new DbContextOptionsBuilder<RepositoryDbContext>();

                            oracleOptions.UseOracle(connStr, oracleOptions =>
                                oracleOptions.ApplyRetry(resilience));

                            db = new RepositoryDbContext(oracleOptions.Options, repo.Id, AuditService);
                            break;
                        
                        case DbmsEnum.Npgsql:
                            var pgOptions = new DbContextOptionsBuilder<RepositoryDbContext>();

                            pgOptions.UseNpgsql(connStr, npgsqlOptions =>
                                npgsqlOptions.ApplyRetry(resilience));

                            db = new RepositoryDbContext(pgOptions.Options, repo.Id, AuditService);
                            break;
                        
                        // An unknown DBMS leaves db null. The break below still exits the retry
                        // loop, so the repository is logged as a failure without any retry.
                        default:
                            break;
                    }
                    
                    break;
                }
                catch (Exception e)
                {
                    db = null;

                    if (attempt < 3)
                    {
                        Logger.LogWarning(e, "Attempt {attempt} to connect to repository {id} database failed, retrying.", attempt, repo.Id);
                        // Linear backoff of 200 ms after the first failure and 400 ms after the
                        // second, blocking the calling thread.
                        Thread.Sleep(200 * attempt);
                        continue;
                    }

                    Logger.LogCritical(e, "Unable to connect to repository {id} database after {maxAttempts} attempts.", repo.Id, 3);
                }
            }

            // Failed repositories are omitted from the dictionary rather than stored as null
            // entries.
            if (db == null)
            {
                Logger.LogCritical("Unable to connect to repository {id} database", repo.Id);
            }
            else
            {
                RepositoryDbContextList.Add(repo.Id, db);
            }
        }

        return RepositoryDbContextList;
    }
}
