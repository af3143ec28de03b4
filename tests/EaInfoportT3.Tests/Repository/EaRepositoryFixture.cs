/*
 * Creates a uniquely named PostgreSQL database for each fixture instance, runs the schema and then
 * the seed script into it, hands out RepositoryDbContext instances bound to it and drops it on
 * disposal. xUnit makes one instance per test class that declares it as a class fixture, so
 * classes never see each other's writes. Contexts use repository id 1 and an audit sink that does
 * nothing.
 */
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// A small EA repository on PostgreSQL, created and filled by the scripts the README's start
/// uses (the schema is the RepositoryDbContext model's). One database per test class.
/// </summary>
public sealed class EaRepositoryFixture : IDisposable
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
    /// <summary>
    /// Format N gives 32 lowercase hex digits without hyphens, so the name is a plain unquoted
    /// identifier that PostgreSQL keeps as written.
    /// </summary>
    private readonly string _database = "ea_repo_" + Guid.NewGuid().ToString("N");

    public string ConnectionString => $"{Server};Database={_database}";

    public EaRepositoryFixture()
    {
        // Connects to the postgres maintenance database, since the new database doesn't exist yet.
        using (var admin = new NpgsqlConnection($"{Server};Database=postgres"))
        {
            admin.Open();
            new NpgsqlCommand($"CREATE DATABASE {_database}", admin).ExecuteNonQuery();
        }
        // Walks up from the test binary folder to the first directory holding EaInfoportT3.csproj;
        // the script paths are relative to it. If none is found GetDirectoryName ends at null and
        // Path.Combine throws.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "EaInfoportT3.csproj"))) root = Path.GetDirectoryName(root);
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        // Schema before seed, since the seed fills the tables the schema creates; each file is
        // sent as one command text.
        foreach (var script in new[] { "EaRepositorySchema.sql", "EaRepositorySeed.sql" })
            new NpgsqlCommand(File.ReadAllText(Path.Combine(root, "001_EaInfoportT3/src/EaInfoportT3/Data", script)), connection).ExecuteNonQuery();
    }

    public RepositoryDbContext NewContext()
    {
        var options = new DbContextOptionsBuilder<RepositoryDbContext>().UseNpgsql(ConnectionString).Options;
        // Repository id 1 and the no-op audit, so saves through these contexts write no audit
        // records.
        return new RepositoryDbContext(options, 1, new NoAudit());
    }

    public void Dispose()
    {
        // Closes pooled idle connections to the test database; WITH (FORCE) then ends any sessions
        // still open so the drop goes through.
        NpgsqlConnection.ClearAllPools();
        using var connection = new NpgsqlConnection($"{Server};Database=postgres");
        connection.Open();
        using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS {_database} WITH (FORCE)", connection);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Every member is empty, so any audit call the context or store makes is dropped.
    /// </summary>
    private sealed class NoAudit : IAuditServiceEADbChange
    {
        public void WriteDbContextChangesOld(Calvovia.Models.Audit.Audit audit) { }
        public void WriteDComChangesOld(Calvovia.Models.Audit.Audit audit) { }
        public void WriteAudit(Calvovia.Models.Infoport.DetailKind kind, object dcomObject, Calvovia.Models.Audit.AuditType auditType, string userId, int repoId, string elementId = null) { }
        public void WriteAuditEntArch(Calvovia.Models.Infoport.DetailKind kind, Calvovia.EntArch.Repository.Entity.EntArchWhatever entarchObject, Calvovia.Models.Audit.AuditType auditType, string userId, int repoId, string elementId = null) { }
        public void LogDcomChange(Calvovia.Models.Audit.Audit audit) { }
        public void LogDbContextChange(Calvovia.Models.Audit.Audit audit) { }
    }
}
