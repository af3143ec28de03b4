/*
 * Builds a throwaway portal for each test. Two PostgreSQL databases with random names are created;
 * the EA one gets its schema from RepositoryDbContext.EnsureCreated and its data from
 * EaRepositorySeed.sql, and the portal one is migrated. A WebApplication is then built with the
 * program's service registrations pointed at them, plus one Repository row and one user. Tests
 * pass settings layered over the portal connection string, and call Sql to change EA data while
 * the app runs; DisposeAsync disposes the app, clears pools, force-drops both databases and
 * deletes the temp root.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Services;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Serilog;

namespace EaInfoportT3.Tests.Notify;

/// <summary>
/// The portal's services as the program registers them, over a portal database and an EA
/// repository (seeded) of their own on PostgreSQL (127.0.0.1), with a user of that repository.
/// </summary>
public sealed class NotifyFixture : IAsyncDisposable
{
    /// <summary>
    /// Server and credentials only; each connection appends its own Database.
    /// </summary>
    private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
    /// <summary>
    /// Random suffixes keep fixtures that run side by side from colliding on database names.
    /// </summary>
    private readonly string _portal = "notify_" + Guid.NewGuid().ToString("N");
    private readonly string _model = "notifyea_" + Guid.NewGuid().ToString("N");

    public NotifyFixture(IDictionary<string, string> settings = null, bool treeServices = false)
    {
        // Npgsql's legacy timestamp mapping lets DateTime values of any Kind, such as the
        // DateTime.Now the tests store, be written; it is a process-wide switch and must be set
        // before Npgsql is first used.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        using (var admin = new NpgsqlConnection(Server + ";Database=postgres"))
        {
            admin.Open();
            // Both databases are created from the postgres maintenance database, since neither
            // exists yet to connect to.
            new NpgsqlCommand($"CREATE DATABASE \"{_portal}\"; CREATE DATABASE \"{_model}\"", admin).ExecuteNonQuery();
        }
        ModelConnection = $"{Server};Database={_model}";
        // Only the schema is wanted here; EnsureCreated builds it from the model without
        // migrations.
        using (var context = new RepositoryDbContext(new DbContextOptionsBuilder<RepositoryDbContext>().UseNpgsql(ModelConnection).Options, 0, null))
        {
            context.Database.EnsureCreated();
        }
        // The seed fills tables that EnsureCreated made, so it must run after it.
        Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EaRepositorySeed.sql")));

        // A temp directory as content and web root gives each fixture a root of its own, which
        // DisposeAsync deletes.
        Root = Directory.CreateTempSubdirectory("notify").FullName;
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = Root, WebRootPath = Root });
        // Port 0 lets the OS pick a free port when the host starts, so several fixtures can be
        // started at once.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ConnectionStrings:InfoportConnection_Npgsql"] = $"{Server};Database={_portal}",
        });
        // Added after the connection string, so a test's settings win on any shared key.
        if (settings != null) builder.Configuration.AddInMemoryCollection(settings);
        // Serilog replaces the default logging only when the settings name a first sink.
        if (settings?.ContainsKey("Serilog:WriteTo:0:Name") == true)
            builder.Host.UseSerilog((ctx, cfg) => cfg.ReadFrom.Configuration(ctx.Configuration));
        builder.Services.AddLicenseAndCheck(false);
        builder.Services.AddCalvoviaEntArch(builder.Configuration);
        builder.Services.AddDbContextByConfig(builder.Configuration);
        builder.Services.AddInfoportUserIdentity();
        builder.Services.AddInfoportGroupIdentity();
        builder.Services.AddInfoportRepositoryIdentity();
        builder.Services.AddPublication();
        builder.Services.AddDynamicDetail();
        builder.Services.AddActiveDirectory(builder.Configuration);
        builder.Services.AddTreeDependencies(builder.Configuration);
        // The licence keeps the tree services back; a test of what stands behind them adds them
        // as TreeExtension does for a licensed Repository module.
        if (treeServices) builder.Services.AddScoped<EaInfoportT3.Services.Repository.TreeManager>();
        builder.Services.AddAudit(builder.Configuration);
        builder.Services.AddNotifications(builder.Configuration, setup: settings == null);
        builder.Services.AddInfoportAuthorization();
        builder.Services.AddCachedDatos(builder.Configuration);
        builder.Services.AddCalvoviaExtensions(builder.Configuration);
        builder.Services.AddFrontendExtensions(builder.Configuration);
        builder.Services.AddHostedService<QueuedHostedService>();
        builder.Services.AddSingleton<IBackgroundTaskQueue, BackgroundTaskQueue>();
        App = builder.Build();

        using var scope = App.Services.CreateScope();
        var portal = scope.ServiceProvider.GetRequiredService<InfoportDbContext>();
        // Migrate must come before the rows are added, since the tables do not exist until then.
        portal.Database.Migrate();
        // Connection and EapFile both point at the seeded EA database; this SaveChanges gives the
        // Repository its Id, which the user row below needs.
        portal.Repositories.Add(Repository = new Repository { Name = "Test", Kind = 2, Dbms = Repository.DbmsEnum.Npgsql, Connection = ModelConnection, EapFile = ModelConnection });
        portal.SaveChanges();
        portal.Users.Add(User = new ApplicationUser { UserName = "reader", NormalizedUserName = "READER", Email = "reader@example.org", RepositoryId = Repository.Id });
        portal.SaveChanges();
    }

    public WebApplication App { get; }
    public string Root { get; }
    public string ModelConnection { get; }
    public ApplicationUser User { get; }
    public Repository Repository { get; }

    /// <summary>Runs SQL on the EA repository.</summary>
    public void Sql(string sql)
    {
        using var connection = new NpgsqlConnection(ModelConnection);
        connection.Open();
        new NpgsqlCommand(sql, connection).ExecuteNonQuery();
    }

    public async ValueTask DisposeAsync()
    {
        // The app is disposed and the pools cleared first so no pooled connection holds the
        // databases open; WITH (FORCE) still ends any session left over.
        await App.DisposeAsync();
        NpgsqlConnection.ClearAllPools();
        using var admin = new NpgsqlConnection(Server + ";Database=postgres");
        admin.Open();
        new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_portal}\" WITH (FORCE); DROP DATABASE IF EXISTS \"{_model}\" WITH (FORCE)", admin).ExecuteNonQuery();
        Directory.Delete(Root, true);
    }
}
