/*
 * Signs in as admin on the shared BrowsingHost and checks the HTML of repository detail pages,
 * matching markup by plain text and by regular expression. The first test checks that a diagram
 * and an element each get their own icon actions and that the dialog form of a detail has no hide
 * or unhide icon. The second writes values straight into the EA repository tables, then collects
 * each page's label and value pairs into a dictionary and compares the cells. The third follows
 * the package headline link from the package permissions page. The host is shared by the class, so
 * the updates made in the second test stay in the repository for any test that runs after it.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The detail's icon menu (the compiled Views/Repository/Shared/Icons the detail renders), its cells
/// and the package headline's link to the repository page, as the signed-in admin meets them on the
/// sample repository.
/// </summary>
[Collection("Start")]
public class DetailIconsTests : IClassFixture<BrowsingHost>
{
    /// <summary>
    /// GUIDs of the seeded diagram and element; they are escaped whenever they go into a query
    /// string.
    /// </summary>
    private const string Diagram = "{00000000-0000-0000-0000-000000000701}", Customer = "{00000000-0000-0000-0000-000000000103}";
    private readonly BrowsingHost _host;

    public DetailIconsTests(BrowsingHost host) => _host = host;

    [Fact]
    public async Task A_diagram_detail_offers_its_ea_path_and_elements_an_element_its_diagrams_a_dialog_no_menu()
    {
        var browser = await _host.AdminAsync();

        // EscapeDataString percent-encodes the braces of the GUID.
        var diagram = await browser.GetStringAsync("/Repository/Detail?guid=" + Uri.EscapeDataString(Diagram));
        Assert.Contains("id=\"repository-icon-ea-url\" class=\"fas fa-sitemap\" data-controller=\"Repository\" data-action=\"GetEaPath\"", diagram);
        Assert.Contains($"data-action=\"DiagramElements\" data-id=\"{Diagram}\" data-attribute-guid=\"{Diagram}\"", diagram);

        var element = await browser.GetStringAsync("/Repository/Detail?guid=" + Uri.EscapeDataString(Customer));
        Assert.Contains($"data-action=\"ElementDiagrams\" data-id=\"{Customer}\"", element);
        // An element page offers ElementDiagrams and never the diagram-only DiagramElements
        // action.
        Assert.DoesNotContain("DiagramElements", element);
        Assert.DoesNotContain("repository-icon-hide-unhide", await browser.GetStringAsync("/Repository/Detail?dialog=true&guid=" + Uri.EscapeDataString(Customer)));
    }

    /// <summary>
    /// The cells of the default layouts of a diagram, a Class with a classifier, a package (with its
    /// own element's items), an attribute and an operation, on values of the test's own where the seed
    /// has none; the instance's name carries its classifier once however often it is opened.
    /// </summary>
    [Fact]
    public async Task Each_cell_of_the_default_layouts_shows_the_value_its_item_names()
    {
        // The test's own GUIDs for a diagram, an element, a package, an attribute and an operation
        // of the seed.
        const string Process = "{00000000-0000-0000-0000-000000000702}", Order = "{00000000-0000-0000-0000-000000000104}", Data = "{00000000-0000-0000-0000-000000000003}";
        const string Total = "{00000000-0000-0000-0000-000000000203}", AddLine = "{00000000-0000-0000-0000-000000000302}";
        // Writes through the repository connection string the host itself is configured with, so
        // the pages read the changed rows.
        using (var connection = new NpgsqlConnection(_host.Host.Services.GetRequiredService<IConfiguration>().GetConnectionString("RepositoryConnection_Npgsql")))
        {
            connection.Open();
            // Rows are chosen by seed ids; the expected package ID "3" and operation ID "2" below
            // tie those ids to the Data and AddLine GUIDs.
            new NpgsqlCommand($"""
                UPDATE t_diagram SET styleex = 'ExcludeRTF=0;MDGDgm=BPMN2.0::Business Process;Theme=Paper:119;', createddate = '2019-01-05', modifieddate = '2021-02-06' WHERE diagram_id = 2;
                UPDATE t_object SET classifier_guid = '{Customer}', gentype = 'C#', createddate = '2019-01-05', modifieddate = '2021-02-06' WHERE object_id = 4;
                UPDATE t_object SET alias = 'DM', stereotype = 'model', gentype = 'Java', genfile = 'data.jar' WHERE object_id = 2;
                UPDATE t_package SET createddate = '2019-01-05', modifieddate = '2021-02-06' WHERE package_id = 3;
                UPDATE t_attribute SET iscollection = 1, isstatic = 1, lowerbound = '0', upperbound = '*', container = 'List' WHERE id = 3;
                UPDATE t_operation SET isstatic = '1', const = 1, isquery = 1, throws = 'IOException', behaviour = 'Adds a line', code = 'lines.Add(line);' WHERE operationid = 2
                """, connection).ExecuteNonQuery();
        }
        var browser = await _host.AdminAsync();
        // Pairs each label with the div that follows it; since "." does not match newlines, a pair
        // is caught only when its value sits on one line. DistinctBy keeps the first cell of any
        // repeated label so ToDictionary does not throw, and values are HTML-decoded before
        // comparison.
        async Task<Dictionary<string, string>> Cells(string guid) => Regex.Matches(await browser.GetStringAsync("/Repository/Detail?guid=" + Uri.EscapeDataString(guid)), @"<label>(.*?)</label>\s*<div>(.*?)</div>")
            .DistinctBy(m => m.Groups[1].Value).ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

        var diagram = await Cells(Process);
        // Comparing tuples reports every mismatched cell in one failure.
        Assert.Equal((Process, "BPMN2.0::Business Process", "Paper:119"), (diagram["GUID"], diagram["MDGTechnology"], diagram["Theme"]));
        var element = await Cells(Order);
        Assert.Equal(("Proposed", Order, "Customer", "C#"), (element["Status"], element["GUID"], element["Classifier"], element["Language"]));
        // Opening Order a second time must still give the classifier only once in the name.
        Assert.Equal("Order :Customer", (await Cells(Order))["Name"]);
        var package = await Cells(Data);
        Assert.Equal((Data, "3", "DM", "Package", "model", "Proposed", "1.0", "admin", "1", "Java", "data.jar"), (package["GUID"], package["ID"], package["Alias"], package["Type"],
            package["Stereotype"], package["Status"], package["Phase"], package["Author"], package["Complexity"], package["Language"], package["Filename"]));
        // Dates are checked only by year, so the page's date format does not matter.
        Assert.All(new[] { diagram, element, package }, cells => Assert.True(cells["Created"].Contains("2019") && cells["Modified"].Contains("2021")));
        var attribute = await Cells(Total);
        // Multiplicity is built from the lower and upper bound, so '0' and '*' become "0..*"; the
        // attribute's Static shows "True".
        Assert.Equal(("0", "True", Total, "True", "0..*", "List"), (attribute["InitialValue"], attribute["Static"], attribute["GUID"], attribute["IsCollection"], attribute["Multiplicity"],
            attribute["ContainerType"]));
        var operation = await Cells(AddLine);
        // The operation's Static shows the stored '1' as is, and Modifiers joins the const and
        // isquery flags as "Const, IsQuery".
        Assert.Equal(("void", "1", AddLine, "2", "Const, IsQuery", "IOException", "Adds a line", "lines.Add(line);"), (operation["Return"], operation["Static"], operation["GUID"],
            operation["ID"], operation["Modifiers"], operation["RaisedExceptions"], operation["Behaviour"], operation["Code"]));
    }

    [Fact]
    public async Task The_package_headline_opens_the_repository_page_on_the_package()
    {
        var browser = await _host.AdminAsync();
        // The package GUID is already percent-encoded in the query.
        var permissions = await browser.GetStringAsync("/Repository/x_PackagePermissions?guid=%7B00000000-0000-0000-0000-000000000002%7D");

        // Takes the first link inside an h3 and decodes HTML entities so the href can be
        // requested.
        var link = WebUtility.HtmlDecode(Regex.Match(permissions, "<h3>\\s*<a href=\"([^\"]+)\"").Groups[1].Value);

        // The repository page opens on the package by calling TreeDetail with its GUID.
        Assert.Contains("TreeDetail( { data: { guid: \"{00000000-0000-0000-0000-000000000002}\"", await browser.GetStringAsync(link));
    }
}
