/*
 * Exercises the repository browsing features of the portal against the sample repository that
 * BrowsingHost serves: the tree, the element detail and its tabs, tagged values, diagrams, search,
 * the glossary and history. Most tests sign in as admin through AdminAsync and read pages over
 * HTTP. Several also resolve TreeManager or SearchManager from a fresh service scope to check the
 * same data below the views. The fixture is created once for the class, so rows a test inserts
 * into the repository database, or glossary changes it makes, stay there for the tests that run
 * after it.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Start;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.EaRepository;

/// <summary>
/// The browsing jobs on the sample repository, as the signed-in admin meets them (the screens'
/// own actions) or, where the screen's view is not in the build, through the service it calls.
/// </summary>
[Collection("Start")]
public class BrowsingTests : IClassFixture<BrowsingHost>
{
    /// <summary>
    /// The repository id that BrowsingHost gives admin as RepositoryId and loads through
    /// TreeManager.GetRepository. Every service call below passes it.
    /// </summary>
    private const int Repository = 2;
    /// <summary>
    /// The seeded Customer element. Some requests put the braced GUID into the query raw, while the
    /// pages render it escaped.
    /// </summary>
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    /// <summary>
    /// The seeded GetName operation of Customer. It is read both as a tree node and through the
    /// generic Detail page.
    /// </summary>
    private const string GetName = "{00000000-0000-0000-0000-000000000301}";
    private readonly BrowsingHost _host;

    public BrowsingTests(BrowsingHost host) => _host = host;

    /// <summary>
    /// Resolves from the caller's scope, so scoped services such as TreeManager live only as long
    /// as the test's using block.
    /// </summary>
    private T Service<T>(IServiceScope scope) => scope.ServiceProvider.GetRequiredService<T>();

    [Fact]
    public async Task The_tree_lists_the_seeded_packages_and_elements()
    {
        // TreeData without arguments answers with the top of the tree as JSON. The names are
        // matched with their quotes so that each one is found as a whole JSON string value.
        var tree = await (await _host.AdminAsync()).GetStringAsync("/Repository/TreeData");
        Assert.All(new[] { "\"Model\"", "\"Business\"", "\"Data\"", "\"Customer\"", "\"Order\"", "\"Clerk\"" }, name => Assert.Contains(name, tree));
    }

    [Fact]
    public async Task The_element_detail_holds_the_seeded_values_in_its_tabs()
    {
        var browser = await _host.AdminAsync();
        var detail = await browser.GetStringAsync("/Repository/Detail?guid=" + Customer);
        Assert.Contains("A person who buys goods", detail);
        // The tab link is expected with the escaped GUID, as the page writes it, although the
        // request above sent it raw.
        Assert.Contains("href=\"/Repository/Detail_Risk?guid=" + Uri.EscapeDataString(Customer), detail); // its tab
        Assert.Contains("Data leak", await browser.GetStringAsync("/Repository/Detail_Risk?guid=" + Customer));
        // Sets the notes of every row of t_objectproblems, using chr(13) and chr(10) to build a
        // real CR LF line break. The Issue tab must then turn that break into <br/> so the
        // single-quoted script string below stays on one line.
        using (var notes = _host.Host.Services.CreateScope())
            Service<RepositoryDbContextList>(notes)[Repository].Database.ExecuteSqlRaw("UPDATE t_objectproblems SET problemnotes = 'Seen in review' || chr(13) || chr(10) || 'of the totals'");
        var issues = await browser.GetStringAsync("/Repository/Detail_Issue?guid={00000000-0000-0000-0000-000000000104}");
        Assert.Contains("Total can be negative", issues);
        Assert.Contains("'Seen in review<br/>of the totals'", issues); // a line break of the notes stays out of the script's string
        Assert.Contains("Contact address", await browser.GetStringAsync("/Repository/Detail_Attribute?guid=" + Customer));
        Assert.Contains("Returns the full name", await browser.GetStringAsync("/Repository/Detail_Operation?guid=" + Customer));
        // Operation parameters are keyed by operationGuid, here a second seeded operation, not by
        // the element's guid.
        Assert.Contains("<td>quantity</td>", await browser.GetStringAsync("/Repository/Detail_OperationParameters?operationGuid={00000000-0000-0000-0000-000000000302}"));
        Assert.Contains("A customer places orders", await browser.GetStringAsync("/Repository/Detail_Connector?guid=" + Customer));
        Assert.Contains("<td>Email is unique</td>", await browser.GetStringAsync("/Repository/Detail_Constraint?guid=" + Customer));
        Assert.Contains("<td>Contains @</td>", await browser.GetStringAsync("/Repository/Detail_Constraint?guid={00000000-0000-0000-0000-000000000202}"));

        using var scope = _host.Host.Services.CreateScope();
        // GetDetail returns a more general node type, and a cast to the wrong type throws and
        // fails the test. Leafs is indexed by DetailProperty, and Single fails unless exactly one
        // tagged value exists.
        var node = (Calvovia.EA.Models.RepositoryNode.RepoTreeBranchElement)Service<TreeManager>(scope).GetDetail(Repository, Customer);
        Assert.Equal("Customer", node.Properties["Name"]);
        Assert.Equal("Sales", node.Leafs[DetailProperty.TaggedValues].Single().Properties["Value"]);
        Assert.Single(node.Leafs[DetailProperty.Risks]);
    }

    [Fact]
    public async Task A_memo_tagged_value_shows_its_notes_as_text_in_its_tab()
    {
        using (var connection = new NpgsqlConnection(_host.Host.Services.GetRequiredService<IConfiguration>().GetConnectionString("RepositoryConnection_Npgsql")))
        {
            connection.Open();
            // Adds a property type whose notes are '<memo>' and a tagged value of that type on
            // object 4, which the tab below reads through GUID ...104. The value's notes hold HTML
            // markup.
            new NpgsqlCommand("""
                INSERT INTO t_propertytypes (property, description, notes) VALUES ('Remark', 'Remark', '<memo>');
                INSERT INTO t_objectproperties (object_id, property, value, notes, ea_guid) VALUES (4, 'Remark', '<memo>', '<div>Ship <b>fast</b></div>', '{00000000-0000-0000-0000-000000000503}')
                """, connection).ExecuteNonQuery();
        }

        var tab = await (await _host.AdminAsync()).GetStringAsync("/Repository/Detail_TaggedValue?guid={00000000-0000-0000-0000-000000000104}");

        // The notes sit in the page's own div with their markup HTML-encoded. The next assertion
        // proves that no raw <b> got through.
        Assert.Contains("<div>&lt;div&gt;Ship &lt;b&gt;fast", tab);
        Assert.DoesNotContain("<b>fast", tab);
    }

    [Fact]
    public async Task A_tagged_value_beginning_with_a_div_shows_its_markup_as_text_in_its_tab()
    {
        using (var connection = new NpgsqlConnection(_host.Host.Services.GetRequiredService<IConfiguration>().GetConnectionString("RepositoryConnection_Npgsql")))
        {
            connection.Open();
            // Here the value itself starts with a div, with no property type row and empty notes,
            // so a different path through the tab than the memo case is tested.
            new NpgsqlCommand("INSERT INTO t_objectproperties (object_id, property, value, notes, ea_guid) VALUES (4, 'Packing', '<div><b>boxed</b></div>', '', '{00000000-0000-0000-0000-000000000504}')", connection).ExecuteNonQuery();
        }

        var tab = await (await _host.AdminAsync()).GetStringAsync("/Repository/Detail_TaggedValue?guid={00000000-0000-0000-0000-000000000104}");

        Assert.Contains("&lt;b&gt;boxed", tab);
        Assert.DoesNotContain("<b>boxed", tab);
    }

    [Fact]
    public async Task An_element_opened_in_the_tree_lists_its_attributes_and_operations()
    {
        var browser = await _host.AdminAsync();

        // deep=1 together with a guid asks for the children of that node. The JSON names each one
        // in a "text" field.
        var nodes = await browser.GetStringAsync("/Repository/TreeData?deep=1&guid=" + Customer);

        Assert.Contains("\"text\":\"Email\"", nodes);
        Assert.Contains("\"text\":\"GetName\"", nodes);
        // IsOperation answers with a bare body, so the whole string is compared.
        Assert.Equal("true", await browser.GetStringAsync("/Tree/IsOperation?guid=" + GetName));
    }

    [Fact]
    public async Task The_operation_detail_holds_its_values()
    {
        Assert.Contains("Returns the full name", await (await _host.AdminAsync()).GetStringAsync("/Repository/Detail?guid=" + GetName));
    }

    [Fact]
    public void The_package_detail_names_its_parent_package()
    {
        using var scope = _host.Host.Services.CreateScope();
        // DetailProperty.Basic limits the detail to its basic properties. The Package property is
        // a link object whose Label carries the parent package's name.
        var node = Service<TreeManager>(scope).GetDetail(Repository, "{00000000-0000-0000-0000-000000000003}", DetailProperty.Basic);
        Assert.Equal("Model", ((Calvovia.AspNetCore.Model.CshtmlInformationHref)node.Properties["Package"]).Label);
    }

    [Fact]
    public async Task The_diagram_shows_its_elements()
    {
        Assert.Contains(">Order</a>", await (await _host.AdminAsync()).GetStringAsync("/Repository/DiagramElements?guid={00000000-0000-0000-0000-000000000701}"));
        using var scope = _host.Host.Services.CreateScope();
        // The service gives the elements in no set order, so the names are sorted before they are
        // compared.
        var elements = Service<TreeManager>(scope).DiagramElements(Repository, "{00000000-0000-0000-0000-000000000701}");
        Assert.Equal(new[] { "Customer", "Order" }, elements.Select(e => e.Properties["Name"]).OrderBy(n => n));
    }

    [Fact]
    public async Task Search_finds_an_element_by_part_of_its_name_and_nothing_for_an_unknown_name()
    {
        var browser = await _host.AdminAsync();
        // The search page's form action is read rather than fixed. The form is identified by the
        // hidden Kind=Simple input directly inside it, and the later requests reuse its action.
        var form = System.Text.RegularExpressions.Regex.Match(await browser.GetStringAsync("/Search"), @"<form action=""([^""]+)"" method=""get"">\s*<input type=""hidden"" name=""Kind"" value=""Simple"">");
        Assert.True(form.Success);
        // "ustom" is only part of "Customer", so this proves the search matches on substrings.
        Assert.Contains(">Customer</a>", await browser.GetStringAsync(form.Groups[1].Value + "?Kind=Simple&Phrase=ustom"));
        // A result row's link ends in "</a></td>", so this marker being absent means no rows were
        // found.
        Assert.DoesNotContain("</a></td>", await browser.GetStringAsync(form.Groups[1].Value + "?Kind=Simple&Phrase=Warehouse"));
        using var scope = _host.Host.Services.CreateScope();
        var search = Service<SearchManager>(scope);
        Assert.Contains(search.SearchSimple(Repository, "ustom", false, false), row => row.Values.Contains("Customer"));
        Assert.Empty(search.SearchSimple(Repository, "Warehouse", false, false));
    }

    [Fact]
    public async Task The_glossary_lists_adds_edits_and_deletes_a_term_and_refuses_an_empty_one()
    {
        var browser = await _host.AdminAsync();
        Assert.Contains("A person or company that buys goods", await browser.GetStringAsync("/View/Glossary"));
        var form = Form.Fields(await browser.GetStringAsync("/View/GlossaryCreate"));

        // A blank term is refused by answering 200 with the form again. The edit-link count below
        // confirms that nothing was stored.
        Assert.Equal(System.Net.HttpStatusCode.OK, (await browser.PostAsync("/View/GlossaryCreate", form.With("Term", " ").With("Type", "Business"))).StatusCode);
        await browser.PostAsync("/View/GlossaryCreate", form.With("Term", "Invoice").With("Meaning", "A bill"));
        var list = await browser.GetStringAsync("/View/Glossary");
        Assert.Contains("Invoice", list);
        // Three edit links: the seeded terms plus Invoice, with no row for the blank term.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(list, @"GlossaryEdit\?glossaryID=").Count);

        // Takes the largest glossaryID on the page as the id of the term just added.
        var id = System.Text.RegularExpressions.Regex.Matches(list, @"GlossaryEdit\?glossaryID=(\d+)").Max(m => int.Parse(m.Groups[1].Value)).ToString();
        var edit = Form.Fields(await browser.GetStringAsync("/View/GlossaryEdit?glossaryID=" + id));
        Assert.Contains(edit, field => field.Key == "Term" && field.Value == "Invoice");
        await browser.PostAsync("/View/GlossaryEdit", edit.With("Meaning", "A request to pay"));
        Assert.Contains("A request to pay", await browser.GetStringAsync("/View/Glossary"));
        // Reuses the fields of the create page for the delete post, with the ID of the term added.
        await browser.PostAsync("/View/GlossaryDelete", form.With("ID", id));
        Assert.DoesNotContain("Invoice", await browser.GetStringAsync("/View/Glossary"));
    }

    [Fact]
    public async Task History_lists_what_was_visited()
    {
        var browser = await _host.AdminAsync();
        // Visits the detail page first so that the history has an entry to list.
        await browser.GetAsync("/Repository/Detail?guid=" + Customer);
        Assert.Contains("Customer", await browser.GetStringAsync("/History/Get"));
        // The History page itself does not hold the list; it refers to /History/Get to load it.
        Assert.Contains("/History/Get", await browser.GetStringAsync("/History"));
    }
}
