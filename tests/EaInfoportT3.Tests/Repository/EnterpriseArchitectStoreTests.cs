/*
 * Checks LoadConnectorStartObjectIdAsync on the seeded per-class database: connector 1 starts at
 * object 3, and an unknown connector id such as 999 yields 0 instead of throwing.
 */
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

    /// <summary>
    /// A new store on a new context per call, with the repository id 1 the fixture's contexts also
    /// use.
    /// </summary>
    private EnterpriseArchitectStore Store() => new(_repository.NewContext(), NullLogger<EnterpriseArchitectStore>.Instance,
        new FilterEnumerableStore(null, new MemoryCache(new MemoryCacheOptions())), 1);

    [Fact]
    public async Task Connector_start_element_is_found_and_unknown_connector_gives_zero()
    {
        Assert.Equal(3, await Store().LoadConnectorStartObjectIdAsync(1));
        Assert.Equal(0, await Store().LoadConnectorStartObjectIdAsync(999));
    }
}
