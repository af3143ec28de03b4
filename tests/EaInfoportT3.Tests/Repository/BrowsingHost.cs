using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Publication;
using EaInfoportT3.Tests.Start;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The portal as the README starts it over the sample EA repository (made by its scripts,
/// registered by the first start from RepositoryConnection_Npgsql), with admin given the
/// repository's roles; the tree services the licence keeps back are added as TreeExtension adds
/// them for a licensed Repository module.
/// </summary>
public sealed class BrowsingHost : IDisposable
{
    private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";
    private readonly EaRepositoryFixture _repository = new();
    private readonly string _database = "infoport_ea_" + Guid.NewGuid().ToString("N")[..12];

    public BrowsingHost()
    {
        var settings = $$"""
            {
              "ConnectionStrings": {
                "InfoportConnection_Npgsql": "{{Server}};Database={{_database}}",
                "RepositoryConnection_Npgsql": "{{_repository.ConnectionString}}"
              },
              "StartupJobs": { "PrefetchRepositoryCacheJob": { "MaximumAutoCacheDeep": 0 } },
              "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
            }
            """;
        new StartHost(settings).Start().Dispose();
        using (var connection = new NpgsqlConnection($"{Server};Database={_database}"))
        {
            connection.Open();
            new NpgsqlCommand("""
                INSERT INTO "AspNetUserRoles" SELECT u."Id", r."Id", 2 FROM "AspNetUsers" u, "AspNetRoles" r WHERE u."UserName" = 'admin' AND r."Name" IN ('Repository', 'AdminRepository', 'Tree', 'EditorGlossary', 'Views');
                UPDATE "AspNetUsers" SET "RepositoryId" = 2 WHERE "UserName" = 'admin'
                """, connection).ExecuteNonQuery();
        }
        Host = new TreeServicesHost(settings).Start();
        // StartUpJob loads the tree before the server starts; its deep load in the background queue
        // (a depth of 0 here) would refill it in place beside the screens, which the tree does not allow.
        using var scope = Host.Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<TreeManager>().GetRepository(2);
    }

    public StartHost Host { get; }

    /// <summary>A browser signed in as admin.</summary>
    public async Task<HttpClient> AdminAsync()
    {
        var browser = Host.Browser();
        var form = Form.Fields(await browser.GetStringAsync("/Account/Login"));
        await browser.PostAsync("/Account/Login", form.With("UserName", "admin").With("Password", "admin123"));
        return browser;
    }

    public void Dispose()
    {
        Host.Dispose();
        _repository.Dispose();
        NpgsqlConnection.ClearAllPools();
        using var connection = new NpgsqlConnection(Server + ";Database=postgres");
        connection.Open();
        new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_database}\" WITH (FORCE)", connection).ExecuteNonQuery();
    }
}
