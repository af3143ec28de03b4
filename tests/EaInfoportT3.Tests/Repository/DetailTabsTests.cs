/*
 * Signs in as the admin through the shared BrowsingHost and fetches the element-detail tab actions
 * of the Repository controller as HTML, checking that rows from the seeded sample repository
 * appear. Every tab takes the element's GUID as the guid query parameter, and the
 * structured-scenario tab also takes scenarioGuid. Belonging to the Start collection, these tests
 * run one after another with the other classes of that collection, never side by side with them.
 */
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The element-detail tabs (tests, requirements, files, efforts, resources, metrics,
/// scenarios and a scenario's structured steps) as the signed-in admin opens them on the sample
/// repository.
/// </summary>
[Collection("Start")]
public class DetailTabsTests : IClassFixture<BrowsingHost>
{
    /// <summary>
    /// Braced GUIDs of the seeded Customer and Place order elements, put into query strings as they
    /// are.
    /// </summary>
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    private const string PlaceOrder = "{00000000-0000-0000-0000-000000000106}";
    private readonly BrowsingHost _host;

    public DetailTabsTests(BrowsingHost host) => _host = host;

    [Fact]
    public async Task The_element_tabs_show_the_seeded_rows()
    {
        var browser = await _host.AdminAsync();
        // Every tab action shares the address form /Repository/{action}?guid=..., so one local
        // helper builds each request on the same signed-in client.
        async Task<string> Tab(string action, string guid) => await browser.GetStringAsync($"/Repository/{action}?guid={guid}");

        Assert.Contains("Create customer", await Tab("Detail_Test", Customer));
        Assert.Contains("<td>Store the customer name</td>", await Tab("Detail_Requirement", Customer));
        Assert.Contains("<td>customer.pdf</td>", await Tab("Detail_File", Customer));
        Assert.Contains("<td>Design</td>", await Tab("Detail_Effort", Customer));
        Assert.Contains("<td>Analyst</td>", await Tab("Detail_Resource", Customer));
        Assert.Contains("<td>Size</td>", await Tab("Detail_Metric", Customer));
        // Scenarios belong to Place order, not Customer; the GUID checked here is the scenario's,
        // which the next test passes as scenarioGuid.
        var scenarios = await Tab("Detail_Scenario", PlaceOrder);
        Assert.Contains("Order with one line", scenarios);
        Assert.Contains("{00000000-0000-0000-0000-000000000801}", scenarios);
    }

    [Fact]
    public async Task A_structured_scenario_lists_the_steps_of_its_xml_and_an_unknown_one_none()
    {
        var browser = await _host.AdminAsync();
        // Doubled braces in the interpolated string give literal braces, so scenarioGuid goes out
        // as {00000000-...-000000000801}.
        var steps = await browser.GetStringAsync($"/Repository/Detail_StructuredScenario?guid={PlaceOrder}&scenarioGuid={{00000000-0000-0000-0000-000000000801}}");
        Assert.Contains("<td>Customer picks a product</td>", steps);
        Assert.Contains("<td>System adds the order line</td>", steps);
        Assert.Contains("Order saved", steps);

        // An unknown scenario still renders the tab (its container marker is present) but lists no
        // steps, rather than failing.
        var none = await browser.GetStringAsync($"/Repository/Detail_StructuredScenario?guid={PlaceOrder}&scenarioGuid={{00000000-0000-0000-0000-000000000899}}");
        Assert.Contains("repository-detail-structuredscenario", none);
        Assert.DoesNotContain("Customer picks a product", none);
    }
}
