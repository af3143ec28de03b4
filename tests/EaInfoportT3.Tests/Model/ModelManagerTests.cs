/*
 * Builds a ModelManager by hand over the shared fixture and checks that updating a tagged value
 * through it writes the new value to the repository. The repository is first marked Kind 2. The
 * manager gets a RepositoryDbContextList and an EnterpriseArchitect store factory over the portal
 * context, one shared memory cache, the fixture's DcomRepository and the default MVC object
 * validator; its other constructor arguments are null.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Filters;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// Model editing through ModelManager on the seeded EA repository: a tagged value.
/// </summary>
public class ModelManagerTests : IClassFixture<ModelRepositoryFixture>
{
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    private readonly ModelRepositoryFixture _fixture;
    private readonly ModelManager _modelManager;
    private readonly IObjectModelValidator _validator;

    public ModelManagerTests(ModelRepositoryFixture fixture)
    {
        _fixture = fixture;
        var repository = _fixture.Portal.Repositories.Single();
        // Single throws unless the portal holds exactly one repository; the change is saved to the
        // portal context that the fixture shares.
        repository.Kind = 2;
        _fixture.Portal.SaveChanges();
        var configuration = new ConfigurationBuilder().Build();
        // One cache shared by the context list, the filter store and the manager.
        var cache = new MemoryCache(new MemoryCacheOptions());
        var contexts = new RepositoryDbContextList(_fixture.Portal, configuration, new Licence(configuration),
            NullLogger<RepositoryDbContextList>.Instance, cache, _fixture.Audit);
        var stores = new EnterpriseArchitectStoreFactoryRepositories(contexts, NullLogger<EnterpriseArchitectStore>.Instance,
            new FilterEnumerableStore(_fixture.Portal, cache));
        _modelManager = new ModelManager(null, null, null, cache, stores, new ModelValidator(), _fixture.DcomRepository, null,
            NullLogger<ModelManager>.Instance, configuration, null, null, new InfoportEntArchDbService(_fixture.Portal, configuration));
        // A minimal MVC Core provider, used only to get the default IObjectModelValidator that is
        // passed into the update.
        _validator = new ServiceCollection().AddLogging().AddMvcCore().Services.BuildServiceProvider().GetRequiredService<IObjectModelValidator>();
    }

    [Fact]
    public async Task TaggedValueIsSaved()
    {
        var element = new Calvovia.EA.Models.RepositoryNode.RepoTreeBranchElement(null, Customer, 3, 0, "Customer", "Class", "entity", 3, null, 1, 0);
        // PropertyID 1 picks the tagged value; the second dictionary holds the form's new values.
        await _modelManager.UpdateArtifactAsync(1, Customer, new Dictionary<string, string> { { "PropertyID", "1" } }, DetailKind.TaggedValue,
            new Dictionary<string, string> { { "Property", "Owner" }, { "Value", "Marketing" }, { "Notes", "" }, { "TaggedValueEnum", "None" } },
            _validator, ModelRepositoryFixture.Request(), element);

        using var context = _fixture.NewRepositoryContext();
        // A fresh context reads the stored row rather than an entity the manager tracks.
        Assert.Equal("Marketing", (await context.TObjectProperties.SingleAsync(t => t.PropertyID == 1)).Value);
    }
}
