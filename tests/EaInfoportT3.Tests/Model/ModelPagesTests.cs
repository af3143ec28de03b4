/*
 * Drives the model editing pages over HTTP as the signed-in administrator and checks what a later
 * page or the repository tables then show. Each test runs inside TreeServicesHost.SignedInAsync,
 * which passes a browser client and, in one overload, the repository's connection string. The
 * usual path is to GET a form, read its fields with Form.Fields, change some with With, post the
 * list, expect a redirect, and read the result back from the edit form, the detail page or SQL.
 * The Start collection keeps xUnit from running these tests in parallel with the other classes of
 * that collection.
 */
using System.Net;
using System.Text.RegularExpressions;
using EaInfoportT3.Tests.Publication;
using EaInfoportT3.Tests.Start;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// The model editing pages as a browser gets them from the program (with the tree services the
/// licence keeps back): the seeded administrator, in the model repository of the settings, adds
/// a connector tag on its form and sees it on its edit form.
/// </summary>
[Collection("Start")]
public class ModelPagesTests
{
    [Fact]
    public Task ConnectorTagAddedOnItsFormShowsOnItsEditForm() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The add form of connector 1 is fetched first so that its hidden fields go back with the
        // post, and only the property and value are set on top of them.
        var added = await browser.PostAsync("/Repository/AddConnectorTagData", Form.Fields(await browser.GetStringAsync("/Repository/AddConnectorTag?connectorId=1"))
            .With("OutputData[Property]", "Multiplicity").With("OutputData[Value]", "0..1"));

        // A redirect means the save was accepted; a form shown again with errors would come back
        // as 200.
        Assert.Equal(HttpStatusCode.Redirect, added.StatusCode);
        // The Location of the redirect is the connector tag's edit form, so reading its fields
        // shows what was stored.
        var edit = Form.Fields(await browser.GetStringAsync(added.Headers.Location!.ToString()));
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Value]", "0..1"), edit);
    });

    [Fact]
    public Task ElementNameEditedOnItsFormShowsOnItsEditForm() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The element's GUID goes into the query with its braces URL-encoded as %7B and %7D; the
        // same URL serves both the GET here and the read-back after saving.
        const string edit = "/Model/Edit?Guid=%7B00000000-0000-0000-0000-000000000103%7D&Type=Element";
        // Only the name changes; every other field is posted as the form gave it.
        var saved = await browser.PostAsync("/Model/EditData", Form.Fields(await browser.GetStringAsync(edit)).With("OutputData[Name]", "Client"));

        // The redirect shows the save went through, and the name is then read back from a fresh
        // GET of the same edit form.
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Name]", "Client"), Form.Fields(await browser.GetStringAsync(edit)));
    });

    /// <summary>
    /// Clerk made an instance of Customer with notes of two lines naming a glossary term, the
    /// abstract Order and the concrete Customer, each opened in the detail, then on its form and
    /// saved unchanged: the form shows the rows' values, the rows stay as they were, the detail
    /// names the instance with its classifier once. The Data package's notes, and AddLine's notes
    /// and return type, changed on their forms are saved, the rest of their rows (AddLine's
    /// behaviour of two lines too) and AddLine's parameter kept. Total's form shows its bounds as its
    /// multiplicity, and its stereotype changed there is saved to its stereotype, the bounds kept.
    /// </summary>
    [Fact]
    public Task ArtefactsSavedOnTheirFormsKeepTheRestOfTheirRows() => TreeServicesHost.SignedInAsync(async (browser, repository) =>
    {
        // Clerk's GUID, already URL-encoded, is used both in URLs and for the comparison in the
        // loop below.
        const string clerk = "%7B00000000-0000-0000-0000-000000000107%7D";
        // The test's own connection seeds the rows it needs and later reads the tables directly,
        // apart from the pages.
        using var connection = new NpgsqlConnection(repository);
        connection.Open();
        // Makes object 7 an instance classified by object 3, whose GUID is the ...103 one, with
        // notes of two lines joined by CRLF; marks only object 4 abstract among 3, 4 and 7; gives
        // operation 2 a two-line behaviour; and gives attribute 3 a stereotype and the bounds 0
        // and *.
        new NpgsqlCommand("""
            UPDATE t_object SET classifier = 3, classifier_guid = '{00000000-0000-0000-0000-000000000103}', note = E'Serves each Customer\r\nat the desk' WHERE object_id = 7;
            UPDATE t_object SET abstract = CASE object_id WHEN 4 THEN '1' ELSE '0' END WHERE object_id IN (3, 4, 7);
            UPDATE t_operation SET behaviour = E'sum of the lines\r\nthen round' WHERE operationid = 2;
            UPDATE t_attribute SET stereotype = 'money', lowerbound = '0', upperbound = '*' WHERE id = 3
            """, connection).ExecuteNonQuery();
        // Returns the first column of each row as a string, so every query passed in must select a
        // single text column.
        List<string> Rows(string select)
        {
            // The reader is disposed when Rows returns, before the next command runs, because
            // Npgsql allows only one open reader per connection.
            using var rows = new NpgsqlCommand(select, connection).ExecuteReader();
            var list = new List<string>();
            while (rows.Read()) list.Add(rows.GetString(0));
            return list;
        }
        // Whole rows are cast to text, so a change to any column of objects 3, 4 or 7 makes the
        // later comparison fail.
        const string elements = "SELECT o::text FROM t_object o WHERE object_id IN (3, 4, 7) ORDER BY object_id";
        // The columns the test changes on purpose are removed from the JSON with the minus
        // operator: notes from the package, notes and type from the operation. Operation 2's
        // parameters are compared whole.
        const string unchanged = """
            SELECT (to_jsonb(p) - 'notes')::text FROM t_package p WHERE package_id = 3
            UNION ALL SELECT (to_jsonb(o) - 'notes' - 'type')::text FROM t_operation o WHERE operationid = 2
            UNION ALL SELECT p::text FROM t_operationparams p WHERE operationid = 2
            """;
        // Snapshots taken after seeding and before any page is opened, for comparison after the
        // saves.
        var before = Rows(elements);
        var othersBefore = Rows(unchanged);
        await browser.GetStringAsync("/Repository/TreeData?guid=%7B00000000-0000-0000-0000-000000000002%7D&deep=1&force=true&view=0"); // the tree takes Clerk's row

        // Clerk, Customer and Order are each opened in the detail and then on their edit form, and
        // saved unchanged.
        foreach (var guid in new[] { clerk, "%7B00000000-0000-0000-0000-000000000103%7D", "%7B00000000-0000-0000-0000-000000000104%7D" })
        {
            await browser.GetStringAsync("/Repository/Detail?guid=" + guid);
            var form = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=" + guid + "&Type=Element"));
            // Only Clerk's form is checked, to show the name and the two-line notes with their
            // CRLF unchanged.
            if (guid == clerk)
            {
                Assert.Contains(new KeyValuePair<string, string>("OutputData[Name]", "Clerk"), form);
                Assert.Contains(new KeyValuePair<string, string>("OutputData[Notes]", "Serves each Customer\r\nat the desk"), form);
            }
            // The form goes back exactly as it was received, so any change to the rows would come
            // from the save itself.
            Assert.Equal(HttpStatusCode.Redirect, (await browser.PostAsync("/Model/EditData", form)).StatusCode);
        }

        // Saving the three forms unchanged must leave every column of their rows as it was,
        // including the classifier and abstract flags seeded above.
        Assert.Equal(before, Rows(elements));
        // The detail shows the instance as its name, a colon and its classifier's name.
        Assert.Contains("<div>Clerk :Customer</div>", await browser.GetStringAsync("/Repository/Detail?guid=" + clerk));

        // The package's edit URL has no Type parameter, unlike the element URLs above.
        var package = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=%7B00000000-0000-0000-0000-000000000003%7D"));
        Assert.Equal(HttpStatusCode.Redirect, (await browser.PostAsync("/Model/EditData", package.With("OutputData[Notes]", "Tables of the shop"))).StatusCode);
        var operation = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=%7B00000000-0000-0000-0000-000000000302%7D"));
        // The operation's notes come from the seeded repository, not from the UPDATEs above.
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Notes]", "Adds an order line"), operation);
        // The result of With is not kept; the post below and the expected notes and return type
        // depend on With changing operation itself.
        operation.With("OutputData[Notes]", "Adds a line of goods").With("OutputData[Return]", "bool");
        Assert.Equal(HttpStatusCode.Redirect, (await browser.PostAsync("/Model/EditData", operation)).StatusCode);
        // The package row without its notes, the operation row without notes and type, and the
        // parameters all match their snapshot.
        Assert.Equal(othersBefore, Rows(unchanged));
        // The expected values follow the order of the UNION ALL branches: package notes, operation
        // notes, return type, then the two-line behaviour kept from the seed.
        Assert.Equal(["Tables of the shop", "Adds a line of goods", "bool", "sum of the lines\r\nthen round"],
            Rows("SELECT notes FROM t_package WHERE package_id = 3 UNION ALL SELECT notes FROM t_operation WHERE operationid = 2 UNION ALL SELECT type FROM t_operation WHERE operationid = 2 UNION ALL SELECT behaviour FROM t_operation WHERE operationid = 2"));
        // Attribute 3 was seeded with the bounds 0 and *, which its form is expected to show as
        // the multiplicity 0..*.
        var attribute = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=%7B00000000-0000-0000-0000-000000000203%7D"));
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Multiplicity]", "0..*"), attribute);
        Assert.Equal(HttpStatusCode.Redirect, (await browser.PostAsync("/Model/EditData", attribute.With("OutputData[Stereotype]", "entity"))).StatusCode);
        // concat_ws joins with spaces, so "entity 0 *" shows the new stereotype with both bounds
        // as they were seeded.
        Assert.Equal(["entity 0 *"], Rows("SELECT concat_ws(' ', stereotype, lowerbound, upperbound) FROM t_attribute WHERE id = 3"));
    });

    [Fact]
    public Task TaggedValueEditedOnItsFormShowsOnTheElementsTaggedValues() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The element whose tagged value is edited and whose tagged values are read back.
        const string guid = "%7B00000000-0000-0000-0000-000000000103%7D";
        // The tagged value is picked by Keys.PropertyID=1 in the query, together with the
        // element's GUID and Type=TaggedValue.
        var edit = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=" + guid + "&Type=TaggedValue&Keys.PropertyID=1"));
        var saved = await browser.PostAsync("/Model/EditData", edit.With("OutputData[Value]", "Marketing"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        // The tagged values page writes the value as "Value" followed by the value in single
        // quotes, which is matched literally.
        Assert.Contains("\"Value\": 'Marketing'", await browser.GetStringAsync("/Repository/Detail_TaggedValue?guid=" + guid));
    });

    [Fact]
    public Task ElementWithoutNameShowsTheValidatorsMessage() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The add form places the new element under the package whose GUID ends in 003.
        const string add = "/Model/Add?Guid=%7B00000000-0000-0000-0000-000000000003%7D&Type=Element";
        // Only the type is set, so the name is posted as the form gave it.
        var page = await browser.PostAsync("/Model/AddData", Form.Fields(await browser.GetStringAsync(add)).With("OutputData[Type]", "Class"));

        // No status code is checked; the page content must carry the validator's message.
        Assert.Contains("Name can not be empty!", await page.Content.ReadAsStringAsync());
    });

    [Fact]
    public Task FileUploadedOnTheElementFilesPageBecomesAnArtifactHoldingIt() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The upload is multipart, so the page's own fields are copied into it as string parts.
        var form = new MultipartFormDataContent();
        foreach (var field in Form.Fields(await browser.GetStringAsync("/Model/AddElementFile?ParentGuid=%7B00000000-0000-0000-0000-000000000003%7D")))
            form.Add(new StringContent(field.Value), field.Key);
        // The file part is named File and has a file name, which makes it an uploaded file to the
        // server and not a plain field.
        form.Add(new ByteArrayContent("Invoice rules"u8.ToArray()), "File", "rules.txt");

        var created = await browser.PostAsync("/Model/AddElementFilePost", form);

        Assert.Equal(HttpStatusCode.Redirect, created.StatusCode);
        // The new artifact's GUID is the text after guid= in the redirect's Location, URL-decoded
        // there and encoded again for the download URL.
        var guid = WebUtility.UrlDecode(created.Headers.Location!.ToString().Split("guid=")[1]);
        // The downloaded text must equal the uploaded bytes, read as a string.
        Assert.Equal("Invoice rules", await browser.GetStringAsync("/Repository/DownloadDocument?guid=" + WebUtility.UrlEncode(guid)));
    });

    /// <summary>
    /// The diagram's query string, shared by the position page test and the notification test.
    /// </summary>
    private const string Diagram = "guid=%7B00000000-0000-0000-0000-000000000701%7D";

    /// <summary>The image the page shows, as the browser gets it.</summary>
    private static async Task<string> ImageType(HttpClient browser, string page) =>
        (await browser.GetAsync(Regex.Match(page, "<img src=\"([^\"]+)\"").Groups[1].Value)).Content.Headers.ContentType?.MediaType;

    /// <summary>Order (object 4) moved on the position page; Customer (object 3) stays.</summary>
    [Fact]
    public Task AnElementMovedOnThePositionPageMovesAloneAndThePageShowsTheDiagram() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // The position page of the diagram, fetched once before the move and again after it.
        const string page = "/Model/GetDiagramForUpdate?" + Diagram;
        var before = await browser.GetStringAsync(page);
        var fields = Form.Fields(before);
        // Single throws when the field is missing or appears more than once, so each position
        // field must occur exactly once on the page.
        int At(List<KeyValuePair<string, string>> form, string name) => int.Parse(form.Single(f => f.Key == name).Value);

        // The fields are parsed again instead of reusing fields, so that fields keeps the
        // positions from before the move for the comparisons below. Left and Right both grow by
        // 100, so the element keeps its width.
        var moved = await browser.PostAsync("/Repository/UpdateDiagramPosition", Form.Fields(before)
            .With("positions[4][Left]", (At(fields, "positions[4][Left]") + 100).ToString()).With("positions[4][Right]", (At(fields, "positions[4][Right]") + 100).ToString()));

        Assert.Contains("view=", moved.Headers.Location!.ToString()); // back on the page in its view

        var after = Form.Fields(await browser.GetStringAsync(page));
        // Order's left edge moved by exactly 100, and Customer's left edge (object 3) stayed where
        // it was.
        Assert.Equal(At(fields, "positions[4][Left]") + 100, At(after, "positions[4][Left]"));
        Assert.Equal(At(fields, "positions[3][Left]"), At(after, "positions[3][Left]"));
        // The image is taken from the page as it was before the move and must be served as PNG.
        Assert.Equal("image/png", await ImageType(browser, before));
    });

    /// <summary>The diagram's page of a notification subscription, and the drawn image kept valid.</summary>
    [Fact]
    public Task TheNotificationPageShowsTheDiagramWhoseImageIsValid() => TreeServicesHost.SignedInAsync(async browser =>
    {
        // Subscribes the signed-in user to daily notifications for the diagram; the response is
        // not checked.
        await browser.GetAsync("/Notification/NotificationEveryDay?GUID=%7B00000000-0000-0000-0000-000000000701%7D");
        // The subscription's id is read from the ChangeNotificationTypeForDiagram link on the
        // overview page.
        var subscription = Regex.Match(await browser.GetStringAsync("/Notification/Overview"), "ChangeNotificationTypeForDiagram/(\\d+)").Groups[1].Value;

        // The subscription's page must show an image that is served as PNG.
        Assert.Equal("image/png", await ImageType(browser, await browser.GetStringAsync("/Notification/ChangeNotificationTypeForDiagram/" + subscription)));
        // The endpoint answers with the literal text true.
        Assert.Equal("true", await browser.GetStringAsync("/Repository/IsDiagramImageValid?" + Diagram));
    });
}
