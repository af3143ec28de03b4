/*
 * xUnit tests that run publication actions through fixture controllers, each acting as one of the
 * fixture's users, and verify the outcome through a fresh PublicationManager. All tests share one
 * fixture database and run in no fixed order. Each therefore creates its own uniquely named
 * section under the repository root and asserts only on that section. The helpers chain:
 * NewSection creates a section as Admin, Publish makes an envelope for the seeded diagram,
 * GrantApprovers gives the Approvers group the approver claim on a section, and MoveStatus changes
 * status as Approver. Tests check both the action result type (redirect on success, view on a
 * refused change, unauthorized without a right) and the state read back afterwards.
 */
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;
using EaInfoportT3.Discussions;
using EaInfoportT3.Models.ManageUserModels;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Publication
{
    /// <summary>
    /// One test a publication job, through PublicationController as the users of the fixture.
    /// </summary>
    public class PublicationJobTests : IClassFixture<PublicationFixture>
    {
        private readonly PublicationFixture _f;

        public PublicationJobTests(PublicationFixture fixture) => _f = fixture;

        /// <summary>
        /// Creates the section as Admin under the repository root and reloads it through a fresh
        /// manager; defaultRead defaults to true, so only UserAndGroupPermissions makes a section
        /// unreadable by default.
        /// </summary>
        private async Task<Section> NewSection(string name, bool approveRequired, bool defaultRead = true)
        {
            var root = await _f.Manager().FindSectionRootAsync(_f.Repository.Id);
            var result = await _f.Controller(_f.Admin).SectionCreate(root.ID,
                new Section { Name = name, DefaultReadAllowed = defaultRead, ApproveRequired = approveRequired });
            // The cast assumes the create action redirects with the new section's Id as a boxed
            // int under route key "ID".
            var id = (int)Assert.IsType<RedirectToActionResult>(result).RouteValues["ID"];
            return await _f.Manager().FindSectionByIdAsync(id);
        }

        /// <summary>
        /// Publishes the diagram in the section under the next version number, as the create form
        /// offers it.
        /// </summary>
        private async Task<Envelope> Publish(Section section)
        {
            // The version comes from a fresh manager each time; the Single on the last line relies
            // on no earlier envelope in the section having this version.
            var artifact = await _f.Manager().ArtifactVersionCounterAsync(new Artifact { Guid = PublicationFixture.DiagramGuid });
            // The section is a stub carrying only the ID, as a posted form would send it, not a
            // tracked entity.
            var envelope = new Envelope { Name = "Domain model", Section = new Section { ID = section.ID }, Artifact = artifact };
            Assert.IsType<RedirectToActionResult>(await _f.Controller(_f.Admin).EnvelopeCreate(envelope, true));
            // Picks the new envelope by artifact version, because a section can hold several
            // envelopes of the same diagram.
            return (await _f.Manager().GetActiveEnvelopesAsync(section, false)).Single(e => e.Artifact.Version == artifact.Version);
        }

        /// <summary>
        /// Sends a stub carrying the Id, a decision reason and PublishedFrom set to today plus
        /// fromDays, with the target status as an int; callers assert on the returned result.
        /// </summary>
        private async Task<IActionResult> MoveStatus(Envelope envelope, EnvelopeStatusEnum status, int fromDays = 0) =>
            await _f.Controller(_f.Approver).EnvelopeStatus(new Envelope { ID = envelope.ID, DecissionReason = "checked", PublishedFrom = DateTime.Today.AddDays(fromDays) }, (int)status);

        /// <summary>
        /// Grants the Approver flag on the section to the Approvers group, which is how Approver
        /// gains approval rights.
        /// </summary>
        private async Task GrantApprovers(Section section) =>
            await _f.Controller(_f.Admin).SectionPermissions_GroupsAdd(section.ID, SectionClaimFlag.Approver, "SectionPermissionsGroups", new[] { _f.Approvers.Id });

        [Fact]
        public async Task CreateSection()
        {
            // Approval is off here, since this test checks only placement under the root.
            var section = await NewSection("Processes", false);

            var root = await _f.Manager().FindSectionRootAsync(_f.Repository.Id);
            // The parent is the root, and the root's child listing contains the section.
            Assert.Equal(root.ID, section.ParentId);
            Assert.Contains(await _f.Manager().GetChildSectionsAsync(root, false), s => s.ID == section.ID);
        }

        [Fact]
        public async Task UserAndGroupPermissions()
        {
            // A section that is not readable by default, so before any grant even a
            // Publication-role user is refused.
            var section = await NewSection("Restricted", true, defaultRead: false);
            Assert.IsType<UnauthorizedResult>(await _f.Controller(_f.Reader).Section(section.ID));

            // Reader gets Read directly, while Approver gets approval only through the group.
            await _f.Controller(_f.Admin).SectionPermissions_UsersAdd(section.ID, SectionClaimFlag.Read, "SectionPermissions", new[] { _f.Reader.Id });
            await GrantApprovers(section);

            // Reader's view shows Read but not Approve; Approver's Approve is checked through the
            // manager because it comes only from group membership.
            var readerView = Assert.IsType<PublicationSectionViewModel>(Assert.IsType<ViewResult>(await _f.Controller(_f.Reader).Section(section.ID)).Model);
            Assert.True(readerView.Permission.HasFlag(PublicationSectionPermissionFlag.Read));
            Assert.False(readerView.Permission.HasFlag(PublicationSectionPermissionFlag.Approve));
            Assert.True((await _f.Manager().ConvertSectionClaimFlagToPermissionFlag(_f.Approver, section)).HasFlag(PublicationSectionPermissionFlag.Approve));
            // Stranger holds the Publication role but no right on this section, so access is
            // refused.
            Assert.IsType<UnauthorizedResult>(await _f.Controller(_f.Stranger).Section(section.ID));

            // The admin's permission list for the Read flag shows Reader with access.
            var list = Assert.IsType<PublicationSectionPermissionViewModel>(Assert.IsType<ViewResult>(
                await _f.Controller(_f.Admin).SectionPermissions(new TableSetupData(), section.ID, SectionClaimFlag.Read)).Model);
            Assert.Contains(list.PermissionSummary, row => row.User.Id == _f.Reader.Id && row.HasAccess);

            // A right granted again and then removed is gone.
            await _f.Controller(_f.Admin).SectionPermissions_UsersAdd(section.ID, SectionClaimFlag.Read, "SectionPermissions", new[] { _f.Reader.Id });
            // Reader has now been added twice, so if the add kept a duplicate entry, this single
            // remove would leave access and the next assertion would fail.
            await _f.Controller(_f.Admin).SectionPermissions_UsersRemove(section.ID, SectionClaimFlag.Read, "SectionPermissions", new[] { _f.Reader.Id });
            Assert.IsType<UnauthorizedResult>(await _f.Controller(_f.Reader).Section(section.ID));
        }

        [Fact]
        public async Task CreateEnvelopes()
        {
            // Approval is required here, so a newly published envelope is expected to wait in
            // InApproval.
            var section = await NewSection("Models", true);

            var first = await Publish(section);
            var second = await Publish(section);

            Assert.Equal((int)EnvelopeStatusEnum.InApproval, first.StatusID);
            Assert.NotEqual(0, second.Artifact.ExtID);
            // Active envelopes come back in creation order.
            Assert.Equal(new[] { first.ID, second.ID }, (await _f.Manager().GetActiveEnvelopesAsync(section, false)).Select(e => e.ID));
        }

        [Fact]
        public async Task StatusMoves()
        {
            // Approvers must be granted on the section before Approver can move an envelope's
            // status.
            var section = await NewSection("Approval", true);
            await GrantApprovers(section);
            var envelope = await Publish(section);

            // InApproval to Approved, then Approved to Historized; each move redirects and is
            // checked against the stored status.
            Assert.IsType<RedirectToActionResult>(await MoveStatus(envelope, EnvelopeStatusEnum.Approved));
            Assert.Equal((int)EnvelopeStatusEnum.Approved, (await _f.Manager().FindEnvelopeByIdAsync(envelope.ID)).StatusID);
            Assert.IsType<RedirectToActionResult>(await MoveStatus(envelope, EnvelopeStatusEnum.Historized));
            Assert.Equal((int)EnvelopeStatusEnum.Historized, (await _f.Manager().FindEnvelopeByIdAsync(envelope.ID)).StatusID);
        }

        [Fact]
        public async Task ForbiddenStatusChangeIsRefusedWithTheValidatorsMessage()
        {
            var section = await NewSection("Refused", true);
            await GrantApprovers(section);
            var envelope = await Publish(section);
            var controller = _f.Controller(_f.Approver);

            // Skipping from InApproval straight to Historized returns the view instead of a
            // redirect.
            Assert.IsType<ViewResult>(await controller.EnvelopeStatus(new Envelope { ID = envelope.ID, DecissionReason = "old", PublishedFrom = DateTime.Today }, (int)EnvelopeStatusEnum.Historized));

            // The refusal is recorded as one model-state error under the empty key, and the stored
            // status stays InApproval.
            Assert.Equal("The current version environment is not valid.", Assert.Single(controller.ModelState[string.Empty].Errors).ErrorMessage);
            Assert.Equal((int)EnvelopeStatusEnum.InApproval, (await _f.Manager().FindEnvelopeByIdAsync(envelope.ID)).StatusID);
        }

        [Fact]
        public async Task Republish()
        {
            // Approval is off in this section, so the republished envelope is expected to be
            // Approved at once.
            var section = await NewSection("Republish", false);
            var envelope = await Publish(section);

            // Takes a fresh version so the republished envelope can be told apart from the first
            // one.
            var artifact = await _f.Manager().ArtifactVersionCounterAsync(new Artifact { Guid = PublicationFixture.DiagramGuid });
            var again = new Envelope { ID = envelope.ID, Name = envelope.Name, Section = new Section { ID = section.ID }, Artifact = artifact };
            Assert.IsType<RedirectToActionResult>(await _f.Controller(_f.Admin).EnvelopeRepublicate(again, true));

            var republished = (await _f.Manager().GetActiveEnvelopesAsync(section, false)).Single(e => e.Artifact.Version == artifact.Version);
            Assert.Equal((int)EnvelopeStatusEnum.Approved, republished.StatusID);
            // The original envelope is listed among the other versions of the republished one.
            Assert.Contains(await _f.Manager().GetEnvelopeAnotherVersionsAsync(republished), e => e.ID == envelope.ID);
        }

        [Fact]
        public async Task EnvelopeAndSectionLogs()
        {
            var section = await NewSection("Logged", true);
            await GrantApprovers(section);
            var envelope = await Publish(section);
            // fromDays of 1 shifts PublishedFrom to tomorrow, so the log gets a "From" entry as
            // well as the status change.
            await MoveStatus(envelope, EnvelopeStatusEnum.Approved, 1);

            var envelopeLog = Assert.IsType<PublicationEnvelopeLogViewModel>(Assert.IsType<ViewResult>(await _f.Controller(_f.Admin).EnvelopeLog(new TableSetupData(), envelope.ID)).Model);
            Assert.Contains(envelopeLog.Logs, l => l.ChangeType.Type == "Status" && l.OldValue == "InApproval" && l.NewValue == "Approved");
            Assert.Contains(envelopeLog.Logs, l => l.ChangeType.Type == "From");

            // The section log carries entries from its envelopes, matched by EnvelopeId.
            var sectionLog = Assert.IsType<PublicationEnvelopeLogViewModel>(Assert.IsType<ViewResult>(await _f.Controller(_f.Admin).SectionLog(new TableSetupData(), section.ID, true)).Model);
            Assert.Contains(sectionLog.Logs, l => l.EnvelopeId == envelope.ID && l.NewValue == "Approved");

            // A page past the end shows the last one, a log a page; a new search keeps that page size.
            var pages = _f.Controller(_f.Admin);
            await pages.SectionLog(new TableSetupData { Paging_pageSize = 1 }, section.ID, true);
            await pages.SectionLog(new TableSetupData { Paging_pageNumber = 9 }, section.ID, true);
            // With a page size of 1, the last page number equals the number of log rows; for
            // example, 3 rows put page 9 back to page 3.
            Assert.Equal(sectionLog.Logs.Count, ((Dictionary<string, TableSetup>)pages.ViewData["tableSetup"])["Publication_SectionLog"].Paging.PageNumber);
            await pages.SectionLog(new TableSetupData { Searching_name = "Envelope.Name", Searching_type = "ALL" }, section.ID, true);
            // The page size of 1 set two requests earlier is still in effect after the search.
            Assert.Equal(1, ((Dictionary<string, TableSetup>)pages.ViewData["tableSetup"])["Publication_SectionLog"].Paging.PageSize);
        }

        [Fact]
        public async Task ChangeOrder()
        {
            // No approval is needed here, so ordering acts on envelopes that are active right
            // away.
            var section = await NewSection("Ordered", false);
            var first = await Publish(section);
            var second = await Publish(section);

            // Moving the second envelope swaps it ahead of the first.
            Assert.IsType<RedirectToActionResult>(await _f.Controller(_f.Admin).PublicationOrder(section.ID, second.ID, false));

            Assert.Equal(new[] { second.ID, first.ID }, (await _f.Manager().GetActiveEnvelopesAsync(section, false)).Select(e => e.ID));

            // The first one moved up again stays first.
            Assert.IsType<RedirectToActionResult>(await _f.Controller(_f.Admin).PublicationOrder(section.ID, second.ID, false));
            // Moving the envelope that is already first leaves the order unchanged, with no
            // wrap-around.
            Assert.Equal(new[] { second.ID, first.ID }, (await _f.Manager().GetActiveEnvelopesAsync(section, false)).Select(e => e.ID));
        }

        [Fact]
        public async Task DeleteEnvelope()
        {
            var section = await NewSection("Deleting", false);
            var envelope = await Publish(section);

            // A stub carrying only the Id is enough for the delete action.
            Assert.IsType<RedirectToActionResult>(await _f.Controller(_f.Admin).EnvelopeDelete(new Envelope { ID = envelope.ID }));

            Assert.Null(await _f.Manager().FindEnvelopeByIdAsync(envelope.ID));
            // After the delete the envelope can't be found and the section lists no active
            // envelopes.
            Assert.Empty(await _f.Manager().GetActiveEnvelopesAsync(section, false));
        }

        [Fact]
        public async Task DiscussionGetsAPost()
        {
            var section = await NewSection("Discussed", false);
            var envelope = await Publish(section);

            // DiscussionCreate runs synchronously and returns the new topic's id as an int in an
            // OkObjectResult; ids travel to the actions as strings.
            var topicId = (int)Assert.IsType<OkObjectResult>(_f.Controller(_f.Reader).DiscussionCreate(envelope.ID.ToString(), "Is the order total gross?")).Value;
            Assert.IsType<OkResult>(await _f.Controller(_f.Admin).DiscussionPostCreate(topicId.ToString(), "Yes, gross."));

            // A separate scope reads the discussion as Reader, independent of the controllers that
            // wrote it.
            var discussions = _f.Services.CreateScope().ServiceProvider.GetRequiredService<DiscussionManager>();
            var topic = Assert.Single(await discussions.GetDiscussionsListAsync(envelope, _f.Reader, _f.Repository));
            // Only the admin's reply counts as a post; the question that opened the topic is not
            // included in NumberOfPosts or in the post list.
            Assert.Equal(1, topic.NumberOfPosts);
            Assert.Equal("Yes, gross.", Assert.Single(await discussions.GetDiscussionsPostListAsync(topic, _f.Reader, _f.Repository)).DiscussionText);
        }
    }
}
