using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Filters;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

public class EnterpriseArchitectStoreTests : IClassFixture<EaRepositoryFixture>
{
    private readonly EaRepositoryFixture _repository;

    public EnterpriseArchitectStoreTests(EaRepositoryFixture repository) => _repository = repository;

    private EnterpriseArchitectStore Store() => new(_repository.NewContext(), NullLogger<EnterpriseArchitectStore>.Instance,
        new FilterEnumerableStore(null, new MemoryCache(new MemoryCacheOptions())), 1);

    [Fact]
    public async Task Packages_of_the_model_root_are_listed()
    {
        var roots = await Store().LoadPackageRootsAsync();
        var children = await Store().LoadPackageListAsync(roots.Single().ID, roots.Single());
        Assert.Equal(new[] { "Business", "Data" }, children.Select(p => p.Name).OrderBy(n => n));
    }

    [Fact]
    public async Task Element_properties_and_tabs_show_the_seeded_values()
    {
        var store = Store();
        var guid = "{00000000-0000-0000-0000-000000000103}";
        var props = await store.LoadElementPropAsync(guid);
        Assert.Equal("Customer", props["Name"]);
        var node = await store.LoadElementItemAsync(guid);
        Assert.Single(await store.LoadObjectConstraintPropListAsync(guid, node));
        Assert.Equal("Sales", (await store.LoadObjectTaggedValuesPropListAsync(guid, node)).Single().Properties["Value"]);
        var connector = (await store.LoadConnectorPropListAsync(guid, node)).Single();
        Assert.Equal("Order", connector.Properties["SupplierName"]);
        Assert.Single(await store.LoadObjectRiskPropListAsync(guid, node));
        Assert.Equal(2, (await store.LoadAttributeListAsync(3, node)).Count);
    }

    [Fact]
    public async Task Operation_parameters_are_leaves()
    {
        var leaves = await Store().LoadOperationPropListAsync("{00000000-0000-0000-0000-000000000302}");
        Assert.Equal("quantity", leaves.Single().Properties["Name"]);
    }

    [Fact]
    public async Task Glossary_term_without_text_is_refused()
    {
        var store = Store();
        var context = new Microsoft.AspNetCore.Mvc.ControllerContext { HttpContext = new Microsoft.AspNetCore.Http.DefaultHttpContext() };
        var refused = await store.CreateGlossaryAsync(new EaInfoportT3.Models.Glossary.ManageGlossaryMV { Term = " " }, context);
        Assert.False(refused.Succeeded);
        var created = await store.CreateGlossaryAsync(new EaInfoportT3.Models.Glossary.ManageGlossaryMV { Term = "Invoice", Type = "Business", Meaning = "A bill" }, context);
        Assert.True(created.Succeeded);
        Assert.Contains(await Store().LoadGlossariesListAsync(), g => g.term == "Invoice");
    }

    [Fact]
    public async Task Connector_start_element_is_found_and_unknown_connector_gives_zero()
    {
        Assert.Equal(3, await Store().LoadConnectorStartObjectIdAsync(1));
        Assert.Equal(0, await Store().LoadConnectorStartObjectIdAsync(999));
    }
}
