/*
 * Calls EnterpriseArchitectStore directly against the per-class PostgreSQL database of
 * EaRepositoryFixture rather than through HTTP. The single test reads a diagram's elements, moves
 * one placement, reads the row back through a raw context and removes Customer's placement, so its
 * steps depend on that order. Each call builds a new store on a new context, so no context is
 * shared between a write and the read that checks it.
 */
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The diagram side of the EA store on the seeded repository: what a diagram shows, where an
/// element is shown, moving and removing a placement. One test, as it changes the database.
/// </summary>
public class DiagramObjectsTests : IClassFixture<EaRepositoryFixture>
{
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}";
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    private const string Order = "{00000000-0000-0000-0000-000000000104}";
    private readonly EaRepositoryFixture _repository;

    public DiagramObjectsTests(EaRepositoryFixture repository) => _repository = repository;

    /// <summary>
    /// Same repository id 1 that the fixture's contexts use; the filter store gets null and a
    /// private in-memory cache.
    /// </summary>
    private EnterpriseArchitectStore Store() => new(_repository.NewContext(), NullLogger<EnterpriseArchitectStore>.Instance,
        new FilterEnumerableStore(null, new MemoryCache(new MemoryCacheOptions())), 1);

    [Fact]
    public async Task Diagram_placements_are_listed_moved_and_removed()
    {
        var elements = await Store().LoadDiagramElementList(Diagram);
        // The GUIDs are sorted before comparing, since the store's order isn't asserted; ordinal
        // order puts ...103 before ...104.
        Assert.Equal(new[] { Customer, Order }, elements.Select(e => e.Guid).OrderBy(g => g));
        Assert.Contains(await Store().LoadElementDiagramList(Customer, default), d => d.Guid == Diagram);

        // Key 4 selects the diagram object whose ObjectID is 4, as the check below reads; the
        // string edges are stored as the integer Rect columns.
        await Store().UpdateDiagramObjectPositionsAsync(Diagram, new Dictionary<int, Dictionary<string, string>>
        {
            [4] = new() { ["Left"] = "10", ["Right"] = "110", ["Top"] = "-20", ["Bottom"] = "-80" }
        }, "tester");
        // A fresh context reads t_diagramobjects directly, so the check doesn't go through the
        // store that wrote it.
        using (var context = _repository.NewContext())
        {
            var moved = await context.TDiagramObjects.SingleAsync(o => o.DiagramID == 1 && o.ObjectID == 4);
            Assert.Equal((10, 110, -20, -80), (moved.RectLeft, moved.RectRight, moved.RectTop, moved.RectBottom));
        }

        // After Customer's placement is removed the diagram lists Order alone.
        await Store().DeleteDiagramObjectAsync(Diagram, Customer, "tester");
        Assert.Equal(new[] { Order }, (await Store().LoadDiagramElementList(Diagram)).Select(e => e.Guid));
    }
}
