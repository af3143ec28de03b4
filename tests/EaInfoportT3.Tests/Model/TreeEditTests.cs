/*
 * Drives the running portal over HTTP as a signed-in browser through
 * TreeServicesHost.SignedInAsync, doing each model action the way the repository page does. Each
 * test fetches the form or link the page would use, posts its fields back, then reads the tree
 * data or the detail tab again to see the change. Form.Fields turns a fetched page into form
 * content, and With overrides single fields. The tests belong to the "Start" collection, so xUnit
 * runs them one at a time with the other tests in that collection.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using EaInfoportT3.Tests.Publication;
using EaInfoportT3.Tests.Start;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// The model actions of the repository page's tree menu and detail tabs, called as the page calls
/// them in the program (with the tree services the licence keeps back), each seen again in the
/// tree the page loads.
/// </summary>
[Collection("Start")]
public class TreeEditTests
{
    /// <summary>
    /// Element GUIDs with their braces URL-encoded as %7B and %7D, ready for query strings.
    /// </summary>
    private const string Business = "%7B00000000-0000-0000-0000-000000000002%7D";
    private const string Data = "%7B00000000-0000-0000-0000-000000000003%7D";
    private const string Customer = "%7B00000000-0000-0000-0000-000000000103%7D";
    private const string Order = "%7B00000000-0000-0000-0000-000000000104%7D";
    private const string PlaceOrder = "%7B00000000-0000-0000-0000-000000000106%7D";
    private const string Clerk = "%7B00000000-0000-0000-0000-000000000107%7D";

    /// <summary>The names of the node's children as the page's tree gets them.</summary>
    private static async Task<List<string>> Children(HttpClient browser, string guid)
    {
        // The response is a JSON array of nodes whose "text" property is the name shown in the
        // tree.
        using var nodes = JsonDocument.Parse(await browser.GetStringAsync($"/Repository/TreeData?guid={guid}&deep=1&view=0"));
        return nodes.RootElement.EnumerateArray().Select(node => node.GetProperty("text").GetString()!).ToList();
    }

    [Fact]
    public Task ElementDeletedFromTheTreeMenuLeavesItsPackage() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The delete confirmation page is fetched and its form is posted back unchanged.
        var deleted = await browser.PostAsync("/Model/DeleteData", Form.Fields(await browser.GetStringAsync("/Model/Delete?Guid=" + Clerk)));

        // Redirects are not followed, so the response carries the Location of the parent package's
        // page.
        Assert.Equal("/Repository?guid=" + Business, deleted.Headers.Location?.OriginalString);
        Assert.DoesNotContain("Clerk", await Children(browser, Business));
    });

    [Fact]
    public Task TaggedValueDeletedFromItsTabLeavesTheElement() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // Keys.PropertyID=1 selects the tagged value row on Customer's tab.
        var form = Form.Fields(await browser.GetStringAsync($"/Model/Delete?Guid={Customer}&View=0&Type=TaggedValue&Keys.PropertyID=1"));
        var deleted = await browser.PostAsync("/Model/DeleteData", form);

        Assert.Equal("/Repository?guid=" + Customer, deleted.Headers.Location?.OriginalString);
        // The tab no longer shows "Sales", the value that row held.
        Assert.DoesNotContain("Sales", await browser.GetStringAsync("/Repository/Detail_TaggedValue?guid=" + Customer));
    });

    [Fact]
    public Task ConnectorEditedFromItsTabKeepsItsTypeAndItsDeleteRemovesIt() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The tab's links, as its script ends them with the row's id (the connector "places", 1).
        var tab = await browser.GetStringAsync("/Repository/Detail_Connector?guid=" + Customer);
        // The regex finds, in the tab's script, an href opened by \" with a /Model/{action} URL
        // closed by " + row["ID"]. HtmlDecode undoes entities and "1" is appended as the row id,
        // so href=\"/Model/Edit?a=x&amp;b=" + row["ID"] gives /Model/Edit?a=x&b=1. Without a match
        // the link is just "1".
        string Link(string action) => WebUtility.HtmlDecode(Regex.Match(tab, $"href=\\\\\"(/Model/{action}\\?[^\"]*)\" \\+ row\\[\"ID\"\\]").Groups[1].Value) + "1";

        // The edit form's own fields are posted with only the name and the notes replaced.
        var saved = await browser.PostAsync("/Model/EditData", Form.Fields(await browser.GetStringAsync(Link("Edit")))
            .With("OutputData[Name]", "orders").With("OutputData[Notes]", "Each order of the customer"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.DoesNotContain("orders", await browser.GetStringAsync("/Repository/Detail?guid=" + Customer)); // the element keeps its own values
        tab = await browser.GetStringAsync("/Repository/Detail_Connector?guid=" + Customer);
        // The tab's script lists the connector's values as single-quoted strings; its type is
        // still Association after the edit.
        Assert.Contains("\"Name\": 'orders'", tab);
        Assert.Contains("Each order of the customer", tab);
        Assert.Contains("\"Type\": 'Association'", tab);
        // The response is not checked; the next assertion shows that the connector is gone.
        await browser.PostAsync("/Model/DeleteData", Form.Fields(await browser.GetStringAsync(Link("Delete"))));
        Assert.DoesNotContain("orders", await browser.GetStringAsync("/Repository/Detail_Connector?guid=" + Customer));
    });

    [Fact]
    public Task ClonedElementStandsBesideItsOriginalWithItsAttributesAndOperations() => TreeServicesHost.SignedInAsync(async browser =>
    {
        using var clone = JsonDocument.Parse(await browser.GetStringAsync($"/Model/CloneArtefact?eaGuid={Order}&modelType=Element"));
        // The clone's GUID comes back in JSON and is URL-encoded for the query strings below.
        var guid = WebUtility.UrlEncode(clone.RootElement.GetProperty("guid").GetString());

        Assert.Contains("Order (Clone)", await Children(browser, Data));
        Assert.Contains("Order (Clone)", await browser.GetStringAsync("/Repository/Detail?guid=" + guid));
        Assert.Contains("Sum of the order lines", await browser.GetStringAsync("/Repository/Detail_Attribute?guid=" + guid));
        using var nodes = JsonDocument.Parse(await browser.GetStringAsync($"/Repository/TreeData?guid={guid}&deep=1&view=0"));
        // Single fails unless exactly one child of the clone is named AddLine, so the operations
        // were copied.
        var operation = nodes.RootElement.EnumerateArray().Single(node => node.GetProperty("text").GetString() == "AddLine").GetProperty("guid").GetString();
        // The quantity parameter shows that the operation's parameters were copied as well.
        Assert.Contains("<td>quantity</td>", await browser.GetStringAsync("/Repository/Detail_OperationParameters?operationGuid=" + WebUtility.UrlEncode(operation)));
    });

    [Fact]
    public Task ElementDroppedOnAnotherPackageComesFirstThere() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The move reports success as the JSON {"status":true}.
        Assert.Equal("{\"status\":true}", await browser.GetStringAsync($"/Model/Tree_Move?guid={PlaceOrder}&parent_guid={Data}&position=3"));

        Assert.DoesNotContain("Place order", await Children(browser, Business));
        // Place order has left Business and now follows Domain model in Data, ahead of Customer
        // and Order.
        Assert.Equal(new[] { "Domain model", "Place order", "Customer", "Order" }, await Children(browser, Data));
        // A package does not go under its own child.
        Assert.Equal("{\"status\":false}", await browser.GetStringAsync($"/Model/Tree_Move?guid=%7B00000000-0000-0000-0000-000000000001%7D&parent_guid={Data}&position=0"));
    });

    [Fact]
    public Task ElementMovedUpChangesPlacesWithTheOneAbove() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The expected order puts Clerk ahead of Place order, the element above it before the
        // move.
        Assert.Equal("{\"status\":true}", await browser.GetStringAsync($"/Model/Tree_ChangePosition?guid={Clerk}&position=1"));

        Assert.Equal(new[] { "Order process", "Customer login", "Clerk", "Place order", "Shop" }, await Children(browser, Business));
        // The first cannot go further up.
        Assert.Equal("{\"status\":false}", await browser.GetStringAsync("/Model/Tree_ChangePosition?guid=%7B00000000-0000-0000-0000-000000000105%7D&position=1"));
    });

    [Fact]
    public Task ElementDroppedOnTheDiagramIsPlacedOnceOnIt() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The same request is sent twice; left and top are passed as they stand.
        const string drop = "/Model/AddElementOnDiagram?elementGuid=" + Clerk + "&diagramGuid=%7B00000000-0000-0000-0000-000000000701%7D&left=20&top=-30";

        Assert.Equal("{\"status\":true}", await browser.GetStringAsync(drop));
        // Clerk now appears among the diagram's elements.
        Assert.Contains("Clerk", await browser.GetStringAsync("/Repository/DiagramElements?guid=%7B00000000-0000-0000-0000-000000000701%7D"));
        // A second drop of the same element is refused as a duplicate instead of placing it again.
        Assert.Equal("{\"duplicate\":true}", await browser.GetStringAsync(drop));
    });
}
