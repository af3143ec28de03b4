using Calvovia.AspNetCore.Model;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Notify;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// RepositoryController's writing jobs through the services it calls, as the program registers
/// them (the tree services that the licence keeps back added as a licensed portal would).
/// </summary>
public class RepositoryWritingTests
{
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";

    [Fact]
    public async Task ElementStatusIsSet()
    {
        await using var fixture = new NotifyFixture(treeServices: true);
        using var scope = fixture.App.Services.CreateScope();
        var tree = scope.ServiceProvider.GetRequiredService<TreeManager>();

        await tree.SetElementStatus(fixture.Repository.Id, Customer, "Implemented", ModelRepositoryFixture.Request());

        Assert.Equal("Implemented", await tree.GetElementStatusAsync(fixture.Repository.Id, Customer));
    }

    [Fact]
    public async Task UploadedDocumentDownloadsAgain()
    {
        await using var fixture = new NotifyFixture(treeServices: true);
        using var scope = fixture.App.Services.CreateScope();
        using var content = new MemoryStream(@"{\rtf1 Order rules}"u8.ToArray());

        await scope.ServiceProvider.GetRequiredService<ModelManager>().UploadDocument(fixture.Repository.Id, Customer,
            new FormFile(content, 0, content.Length, "file", "rules.rtf"), true, false);

        var (document, name) = await scope.ServiceProvider.GetRequiredService<EnterpriseArchitectStoreFactoryRepositories>()
            .Resolve(fixture.Repository.Id).DownloadDocument(Customer);
        Assert.Equal("rules.rtf", name);
        Assert.Equal(content.ToArray(), document);
    }

    [Theory]
    [InlineData("{00000000-0000-0000-0000-000000000003}", ImportResults.Success)]
    [InlineData("{00000000-0000-0000-0000-000000000002}", ImportResults.GuidsAreNotEqual)]
    public async Task ExportedPackageImportsBackIntoItselfOnly(string target, ImportResults expected)
    {
        await using var fixture = new NotifyFixture(treeServices: true);
        using var scope = fixture.App.Services.CreateScope();
        var tree = scope.ServiceProvider.GetRequiredService<TreeManager>();
        tree.GetRepository(fixture.Repository.Id); // as the startup job loads the tree
        var file = tree.Export(fixture.Repository.Id, "{00000000-0000-0000-0000-000000000003}", true);

        using var stream = File.OpenRead(file);
        Assert.Equal(expected, tree.Import(fixture.Repository.Id, target, new FormFile(stream, 0, stream.Length, "file", "data.xml"),
            true, false, false, ModelRepositoryFixture.Request()));
    }
}
