using System.Xml.Linq;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The SVG masks of the sample repository's diagrams (api/EntArchSvgMask), in the coordinates of
/// the diagram image at the portal's zoom (137%).
/// </summary>
[Collection("Start")]
public class SvgMaskTests : IClassFixture<BrowsingHost>
{
    private readonly BrowsingHost _host;

    public SvgMaskTests(BrowsingHost host) => _host = host;

    private async Task<List<XElement>> MaskAsync(string address, string diagram)
    {
        var mask = await (await _host.AdminAsync()).GetStringAsync($"/api/EntArchSvgMask/{address}?guid=" + Uri.EscapeDataString(diagram));
        return XElement.Parse("<svg>" + mask + "</svg>").Elements("g").ToList();
    }

    private static int[] Place(XElement shape) =>
        new[] { "x", "y", "width", "height" }.Select(a => (int)shape.Element("rect")!.Attribute(a)!).ToArray();

    [Fact]
    public async Task The_archimate_mask_has_a_shape_per_element_naming_the_elements_its_connectors_join_it_to()
    {
        var shapes = await MaskAsync("get-svg-mask-archimate", "{00000000-0000-0000-0000-000000000701}");

        // Customer at the image's top left, Order right of it; the association joins them.
        var lines = shapes.ToDictionary(s => Place(s)[0], s => s.Elements("text").Select(t => t.Value).ToList());
        Assert.Equal(2, lines.Count);
        Assert.Equal(new[] { "Referenced: Order" }, lines[0]);
        Assert.Equal(new[] { "Referenced: Customer" }, lines.Single(l => l.Key > 0).Value);
    }

    [Fact]
    public async Task The_pools_and_lanes_mask_has_the_pool_then_the_lane_named_across_the_top_of_each()
    {
        var shapes = await MaskAsync("get-svg-mask-pools-lanes", "{00000000-0000-0000-0000-000000000702}");

        // The use case in the lane has no shape here.
        Assert.Equal(new[] { ("pool", "Shop"), ("lane", "Sales") }, shapes.Select(s => ((string)s.Attribute("class"), s.Value)));
        Assert.Equal(new[] { 0, 0, 548, 548 }, Place(shapes[0]));
        Assert.Equal(new[] { 0, 41, 274, 507 }, Place(shapes[1]));
        Assert.Equal(new[] { "translate(274,12)", "translate(137,53)" }, shapes.Select(s => (string)s.Element("text")!.Attribute("transform")));
    }
}
