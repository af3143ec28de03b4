using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Data;
using EaInfoportT3.Tests.Start;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The README's start: the EA repository made by its scripts, named by the settings'
/// RepositoryConnection_Npgsql, is registered by the first start and read by the portal from the next one on.
/// </summary>
[Collection("Start")]
public class RegisteredRepositoryTests : IClassFixture<EaRepositoryFixture>
{
    private const string Server = "Server=127.0.0.1;Port=5432;Uid=infoport;Pwd=infoport";
    private readonly EaRepositoryFixture _repository;

    public RegisteredRepositoryTests(EaRepositoryFixture repository) => _repository = repository;

    [Fact]
    public async Task The_repository_of_the_settings_is_registered_and_read_after_a_restart()
    {
        var database = "infoport_ea_" + Guid.NewGuid().ToString("N")[..12];
        try
        {
            var settings = $$"""
                {
                  "ConnectionStrings": {
                    "InfoportConnection_Npgsql": "{{Server}};Database={{database}}",
                    "RepositoryConnection_Npgsql": "{{_repository.ConnectionString}}"
                  },
                  "Serilog": { "MinimumLevel": { "Default": "Warning" }, "WriteTo": [ { "Name": "Console" } ] }
                }
                """;
            // The first start registers the repository; the next one attaches it.
            new StartHost(settings).Start().Dispose();
            using var host = new StartHost(settings).Start();
            using var scope = host.Services.CreateScope();
            var registered = scope.ServiceProvider.GetRequiredService<InfoportDbContext>().Repositories.Single(r => r.Kind == 2 && !r.IsDeleted);
            var store = scope.ServiceProvider.GetRequiredService<EnterpriseArchitectStoreFactoryRepositories>().Resolve(registered.Id);
            Assert.Equal("Model", (await store.LoadPackageRootsAsync()).Single().Name);
        }
        finally
        {
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection).ExecuteNonQuery();
        }
    }
}
