using System.Net;
using EaInfoportT3.Tests.Publication;
using EaInfoportT3.Tests.Start;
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
        var added = await browser.PostAsync("/Repository/AddConnectorTagData", Form.Fields(await browser.GetStringAsync("/Repository/AddConnectorTag?connectorId=1"))
            .With("OutputData[Property]", "Multiplicity").With("OutputData[Value]", "0..1"));

        Assert.Equal(HttpStatusCode.Redirect, added.StatusCode);
        var edit = Form.Fields(await browser.GetStringAsync(added.Headers.Location!.ToString()));
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Value]", "0..1"), edit);
    });

    [Fact]
    public Task ElementNameEditedOnItsFormShowsOnItsEditForm() => TreeServicesHost.SignedInAsync(async browser =>
    {
        const string edit = "/Model/Edit?Guid=%7B00000000-0000-0000-0000-000000000103%7D&Type=Element";
        var saved = await browser.PostAsync("/Model/EditData", Form.Fields(await browser.GetStringAsync(edit)).With("OutputData[Name]", "Client"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.Contains(new KeyValuePair<string, string>("OutputData[Name]", "Client"), Form.Fields(await browser.GetStringAsync(edit)));
    });

    [Fact]
    public Task TaggedValueEditedOnItsFormShowsOnTheElementsTaggedValues() => TreeServicesHost.SignedInAsync(async browser =>
    {
        const string guid = "%7B00000000-0000-0000-0000-000000000103%7D";
        var edit = Form.Fields(await browser.GetStringAsync("/Model/Edit?Guid=" + guid + "&Type=TaggedValue&Keys.PropertyID=1"));
        var saved = await browser.PostAsync("/Model/EditData", edit.With("OutputData[Value]", "Marketing"));

        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.Contains("\"Value\": 'Marketing'", await browser.GetStringAsync("/Repository/Detail_TaggedValue?guid=" + guid));
    });

    [Fact]
    public Task ElementWithoutNameShowsTheValidatorsMessage() => TreeServicesHost.SignedInAsync(async browser =>
    {
        const string add = "/Model/Add?Guid=%7B00000000-0000-0000-0000-000000000003%7D&Type=Element";
        var page = await browser.PostAsync("/Model/AddData", Form.Fields(await browser.GetStringAsync(add)).With("OutputData[Type]", "Class"));

        Assert.Contains("Name can not be empty!", await page.Content.ReadAsStringAsync());
    });

    [Fact]
    public Task FileUploadedOnTheElementFilesPageBecomesAnArtifactHoldingIt() => TreeServicesHost.SignedInAsync(async browser =>
    {
        var form = new MultipartFormDataContent();
        foreach (var field in Form.Fields(await browser.GetStringAsync("/Model/AddElementFile?ParentGuid=%7B00000000-0000-0000-0000-000000000003%7D")))
            form.Add(new StringContent(field.Value), field.Key);
        form.Add(new ByteArrayContent("Invoice rules"u8.ToArray()), "File", "rules.txt");

        var created = await browser.PostAsync("/Model/AddElementFilePost", form);

        Assert.Equal(HttpStatusCode.Redirect, created.StatusCode);
        var guid = WebUtility.UrlDecode(created.Headers.Location!.ToString().Split("guid=")[1]);
        Assert.Equal("Invoice rules", await browser.GetStringAsync("/Repository/DownloadDocument?guid=" + WebUtility.UrlEncode(guid)));
    });
}
