/*
 * Drives DcomRepository directly against the fixture's seeded PostgreSQL repository, always as
 * repository 1: a failed XMI import, row updates keyed by old values, a deletion, a package clone
 * and two creations. Update and delete calls take one dictionary that names the existing row by
 * its current values and, for updates, a second one with the new values. Afterwards each test
 * opens a fresh RepositoryDbContext, so it reads what was written rather than cached entities. The
 * fixture and its database are shared by every test in the class, and most tests change the
 * Customer element, each in a different detail table.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

using Xunit;

namespace EaInfoportT3.Tests.Model;

/// <summary>
/// Model changes through DcomRepository against the seeded EA repository: a package XMI import that
/// fails, and element details through the EntArch layer.
/// </summary>
public class DcomRepositoryTests : IClassFixture<ModelRepositoryFixture>
{
    private const string DataPackage = "{00000000-0000-0000-0000-000000000003}";
    /// <summary>
    /// The seeded element whose ObjectID is 3, the id the queries below filter on.
    /// </summary>
    private const string Customer = "{00000000-0000-0000-0000-000000000103}";
    private readonly ModelRepositoryFixture _fixture;

    public DcomRepositoryTests(ModelRepositoryFixture fixture) => _fixture = fixture;

    [Fact]
    public void ImportOfAFileThatIsNoXmlFails()
    {
        using var stream = new MemoryStream("not xml"u8.ToArray());
        // The whole stream is wrapped as the uploaded file; Import reports the failure by
        // returning false rather than throwing.
        Assert.False(_fixture.DcomRepository.Import(1, DataPackage, new FormFile(stream, 0, stream.Length, "file", "broken.xmi"), false, false));
    }

    [Fact]
    public async Task RenamedConstraintReplacesItsRow()
    {
        // The first dictionary finds the constraint by its current text and type. The second gives
        // the new text, and Weight as the string "5", which is read back as the number 5.
        await _fixture.DcomRepository.UpdateArtefact(1, Customer,
            new Dictionary<string, string> { { "Constraint", "Email is unique" }, { "ConstraintType", "Invariant" } },
            new Dictionary<string, object> { { "Constraint", "Email is unique per customer" }, { "Weight", "5" } },
            DetailKind.Constraint, ModelRepositoryFixture.Request());

        using var context = _fixture.NewRepositoryContext();
        // SingleAsync fails if the rename added a row beside the old one, so exactly one
        // constraint must remain on the element.
        var constraint = await context.TObjectConstraint.SingleAsync(c => c.ObjectID == 3);
        Assert.Equal("Email is unique per customer", constraint.Constraint);
        Assert.Equal(5, constraint.Weight);
    }

    [Fact]
    public async Task TestEditedWithItsTypeKeepsItsInputAndAcceptanceCriteria()
    {
        // As the test tab's edit form posts the row: its type and stored input and criteria with it.
        await _fixture.DcomRepository.UpdateArtefact(1, Customer,
            new Dictionary<string, string> { { "Test", "Create customer" }, { "TestClass", "1" } },
            new Dictionary<string, object> { { "TestType", "Standard" }, { "InputData", "Name and e-mail" }, { "AcceptanceCriteria", "Customer is listed" }, { "Status", "Fail" } },
            DetailKind.Test, ModelRepositoryFixture.Request());

        using var context = _fixture.NewRepositoryContext();
        var test = await context.TObjectTests.SingleAsync(t => t.ObjectID == 3);
        Assert.Equal(("Standard", "Name and e-mail", "Customer is listed", "Fail"), (test.TestType, test.InputData, test.AcceptanceCriteria, test.Status));
    }

    [Fact]
    public async Task ResourceEditedInOneRoleLeavesTheSameResourceInAnother()
    {
        using (var seed = _fixture.NewRepositoryContext())
        {
            // A second resource row in the Reviewer role; the expected notes show another row on
            // object 3 whose role sorts first and whose notes stay empty.
            seed.TObjectResource.Add(new EaInfoportT3.Models.Repository.TObjectResource { ObjectID = 3, Resource = "admin", Role = "Reviewer", Notes = "" });
            seed.SaveChanges();
        }

        await _fixture.DcomRepository.UpdateArtefact(1, Customer,
            new Dictionary<string, string> { { "Resource", "admin" }, { "Role", "Reviewer" } },
            new Dictionary<string, object> { { "Notes", "Reviews the model" } },
            DetailKind.Resource, ModelRepositoryFixture.Request());

        using var context = _fixture.NewRepositoryContext();
        var notes = await context.TObjectResource.Where(r => r.ObjectID == 3).OrderBy(r => r.Role).Select(r => r.Notes).ToListAsync();
        Assert.Equal(new[] { "", "Reviews the model" }, notes);
    }

    [Fact]
    public async Task DeletedRiskIsGone()
    {
        // The risk is identified by its text only.
        await _fixture.DcomRepository.DeleteArtefact(1, Customer, new Dictionary<string, string> { { "Risk", "Data leak" } },
            DetailKind.Risk, ModelRepositoryFixture.Request());

        using var context = _fixture.NewRepositoryContext();
        // No risk may remain on the element, so the named risk was its only one.
        Assert.False(await context.TObjectRisks.AnyAsync(r => r.ObjectID == 3));
    }

    [Fact]
    public async Task ClonedPackagesElementNamesTheCopyAndItsDiagramShowsTheCopies()
    {
        // Returns the GUID shared by the copied package and its package element.
        var guid = await _fixture.DcomRepository.CloneArtefact(1, DataPackage, Calvovia.AspNetCore.Model.ModelType.Package, ModelRepositoryFixture.Request());

        using var context = _fixture.NewRepositoryContext();
        var copy = await context.TPackage.SingleAsync(p => p.PackageGUID == guid);
        // The copy's package element holds the new package's id, as text, in Pdata1.
        Assert.Equal(copy.PackageID.ToString(), (await context.TObject.SingleAsync(o => o.ObjectGUID == guid)).Pdata1);
        // The copy's "Domain model" shows the copied Customer and Order, joined by the copied "places".
        var diagram = await context.TDiagram.SingleAsync(d => d.PackageID == copy.PackageID);
        var shown = await context.TDiagramObjects.Where(o => o.DiagramID == diagram.DiagramID).Join(context.TObject, d => d.ObjectID, o => o.ObjectID, (d, o) => o).ToListAsync();
        Assert.Equal(new[] { "Customer", "Order" }, shown.Select(o => o.Name).Order());
        // Every shown object lives in the copy's package, so the diagram points at the copies and
        // not at the originals.
        Assert.All(shown, o => Assert.Equal(copy.PackageID, o.PackageID));
        var link = await context.TDiagramLinks.Where(l => l.DiagramId == diagram.DiagramID).Join(context.TConnectors, l => l.ConnectorId, c => c.ConnectorId, (l, c) => c).SingleAsync();
        Assert.Equal("places", link.Name);
        // The copied connector joins exactly the two shown objects, in either direction.
        Assert.Equal(shown.Select(o => o.ObjectID).Order(), new[] { link.Start_ObjectID, link.End_ObjectID }.Order());
    }

    [Fact]
    public async Task ElementCreatedInAPackageHasItsAuthorAndDefaultVersion()
    {
        // The returned keys include the new element's GUID; the user is passed as the creator.
        var keys = await _fixture.DcomRepository.CreateArtefact(1, DataPackage, DetailKind.Package, DetailKind.Element, "Invoice", "Class",
            new ApplicationUser { Id = "u1", FirstName = "Ada", SurName = "Lovelace" });

        using var context = _fixture.NewRepositoryContext();
        var element = await context.TObject.SingleAsync(o => o.ObjectGUID == keys["GUID"]);
        // PackageID 3 is the package that DataPackage names, and "1.0" is the version a new
        // element gets.
        Assert.Equal(("Invoice", "Class", 3, "1.0"), (element.Name, element.Type, element.PackageID, element.Version));
        // The element's author must also exist as an author row.
        Assert.True(await context.TAuthors.AnyAsync(a => a.AuthorName == element.Author));
    }

    [Fact]
    public async Task IssueCreatedOnAnElementIsAnIssue()
    {
        await _fixture.DcomRepository.CreateArtefact(1, Customer, DetailKind.Element, DetailKind.Issue, "Slow login", "Issue", new ApplicationUser { Id = "u1" });

        using var context = _fixture.NewRepositoryContext();
        // The issue is stored as a problem row on the element, with "Issue" as its type.
        Assert.True(await context.TObjectProblems.AnyAsync(p => p.ObjectID == 3 && p.Problem == "Slow login" && p.ProblemType == "Issue"));
    }
}
