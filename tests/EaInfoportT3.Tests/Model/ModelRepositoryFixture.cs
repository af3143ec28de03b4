/*
 * Gives each test class its own PostgreSQL database with the EA schema and seed data, registered
 * in an in-memory portal context as repository 1. It also supplies a DcomRepository wired to that
 * repository, with a recording audit and a temporary web root. The constructor works in a fixed
 * order: create the database, create the tables from RepositoryDbContext, run the seed script,
 * then register the repository. Dispose undoes it all: it disposes the portal context, clears
 * Npgsql's pools so no idle connection holds the database, force-drops the database and deletes
 * the web root.
 */
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Services.EaDcom;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Npgsql;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// An EA repository on PostgreSQL (127.0.0.1, a database of its own) filled by the EA seed
/// script, registered as repository 1 of a portal database, with a DcomRepository over it.
/// </summary>
public sealed class ModelRepositoryFixture : IDisposable
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
    /// <summary>
    /// Guid format "N" gives 32 hex digits without hyphens, so each fixture gets a database name of
    /// its own that is a valid identifier.
    /// </summary>
    private readonly string _database = "model_" + Guid.NewGuid().ToString("N");

    public ModelRepositoryFixture()
    {
        // As the program does for its PostgreSQL contexts (DbContextExtension).
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        using (var admin = new NpgsqlConnection(Server + ";Database=postgres"))
        {
            admin.Open();
            // The new database does not exist yet, so the command goes through the postgres
            // database, with the name quoted.
            new NpgsqlCommand($"CREATE DATABASE \"{_database}\"", admin).ExecuteNonQuery();
        }

        Connection = $"{Server};Database={_database}";
        using (var context = NewRepositoryContext())
        {
            // EnsureCreated builds the tables from RepositoryDbContext's model, and the seed
            // script then fills them.
            context.Database.EnsureCreated();
        }

        using (var connection = new NpgsqlConnection(Connection))
        {
            connection.Open();
            // The script is read from the test output directory and sent as one command.
            new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EaRepositorySeed.sql")), connection).ExecuteNonQuery();
        }

        // Named after the PostgreSQL database, so each fixture's in-memory portal is separate too.
        Portal = new InfoportDbContext(new DbContextOptionsBuilder<InfoportDbContext>().UseInMemoryDatabase(_database).Options);
        Portal.Repositories.Add(new Repository
        {
            Id = 1, Name = "Test", Dbms = Repository.DbmsEnum.Npgsql, Connection = Connection, EapFile = Connection
        });
        Portal.SaveChanges();

        WebRoot = Directory.CreateTempSubdirectory("model-webroot").FullName;
        var configuration = new ConfigurationBuilder().Build();
        Audit = new RecordingAudit();
        DcomRepository = new DcomRepository(NullLogger<DcomRepository>.Instance, new Dcom(NullLogger<Dcom>.Instance, Portal), Audit,
            new InfoportEntArchDbService(Portal, configuration), null,
            Options.Create(new DcomRepositoryOptions { RelativeTemporatyPatch = "temp", DiagramZoomX = 100, DiagramZoomY = 100 }),
            new TestWebHost(WebRoot));
    }

    public string Connection { get; }
    public string WebRoot { get; }
    public InfoportDbContext Portal { get; }
    public RecordingAudit Audit { get; }
    public DcomRepository DcomRepository { get; }

    /// <summary>
    /// Each call returns a new context that the caller must dispose, so reads see the database
    /// rather than tracked entities.
    /// </summary>
    public RepositoryDbContext NewRepositoryContext() => new(
        new DbContextOptionsBuilder<RepositoryDbContext>().UseNpgsql(Connection).Options, 1, null);

    /// <summary>The context of a request by the signed-in user "u1".</summary>
    public static ControllerContext Request() => new()
    {
        HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, "u1") }, "test"))
        }
    };

    public void Dispose()
    {
        Portal.Dispose();
        // Idle pooled connections would otherwise keep the database open; WITH (FORCE) ends any
        // sessions still connected.
        NpgsqlConnection.ClearAllPools();
        using var admin = new NpgsqlConnection(Server + ";Database=postgres");
        admin.Open();
        new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_database}\" WITH (FORCE)", admin).ExecuteNonQuery();
        Directory.Delete(WebRoot, true);
    }

    /// <summary>Keeps the audit entries the model changes write.</summary>
    public sealed class RecordingAudit : IAuditServiceEADbChange
    {
        /// <summary>
        /// Only the kind, the item and the audit type are kept; the user, repository and element
        /// ids are dropped.
        /// </summary>
        public List<(DetailKind Kind, object Item, AuditType Type)> Entries { get; } = new();
        public void WriteAudit(DetailKind kind, object dcomObject, AuditType auditType, string userId, int repoId, string elementId = null) =>
            Entries.Add((kind, dcomObject, auditType));
        public void WriteAuditEntArch(DetailKind kind, Calvovia.EntArch.Repository.Entity.EntArchWhatever entarchObject, AuditType auditType, string userId, int repoId, string elementId = null) =>
            Entries.Add((kind, entarchObject, auditType));
        /// <summary>
        /// The old-style audit methods record nothing.
        /// </summary>
        public void WriteDbContextChangesOld(Calvovia.Models.Audit.Audit audit) { }
        public void WriteDComChangesOld(Calvovia.Models.Audit.Audit audit) { }
        public void LogDcomChange(Calvovia.Models.Audit.Audit audit) { }
        public void LogDbContextChange(Calvovia.Models.Audit.Audit audit) { }
    }

    /// <summary>
    /// Only WebRootPath, the temporary directory, is set; the file providers and the content root
    /// stay null.
    /// </summary>
    private sealed class TestWebHost : IWebHostEnvironment
    {
        public TestWebHost(string path) => WebRootPath = path;
        public string WebRootPath { get; set; }
        public IFileProvider WebRootFileProvider { get; set; }
        public string ApplicationName { get; set; } = "EaInfoportT3";
        public IFileProvider ContentRootFileProvider { get; set; }
        public string ContentRootPath { get; set; }
        public string EnvironmentName { get; set; } = "Test";
    }
}
