/*
 * Handles three section actions for a signed-in user: a read-only page listing a section's
 * inactive envelopes, and reordering of a section's child sections or active envelopes. Each
 * action first resolves the user, then the section, then the user's permission flags on that
 * section, and returns 401 or 404 before doing any work. The single-step move actions first give
 * unpositioned items (Position 0) a position. They then shift one id by one slot in the
 * Position-ordered id list and hand the whole list to the manager's ordering call. The
 * child-section move reuses the list-based SectionOrder overload, so its checks run twice and it
 * returns that overload's redirect.
 */
#nullable disable
namespace EaInfoportT3.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.Publication;
    using Calvovia.AspNetCore.PublicationViewModels;
    using Calvovia.AspNetCore.Search;
    using Calvovia.Models.Publication;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;

    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Lists the inactive envelopes of one section. The HistorizedPublication right opens the
        /// page, but envelopes are loaded only when the user also holds Read on the section.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionHistoricalPubliaction(int id)
        {
            var user = await this._userManager.GetUserAsync(this.User);
            if (user == null)
            {
                return this.Unauthorized();
            }

            Calvovia.Models.Publication.Section section = await this._publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return this.NotFound();
            }

            PublicationSectionViewModel psvm;
            var sectionPermissionFlag = await this._publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.HistorizedPublication))
            {
                return this.Unauthorized();
            }

            var listPublicationEnvelopeViewModel = new List<PublicationEnvelopeViewModel>();

            // Without section Read the list stays empty, so the view gets an empty envelope
            // dictionary rather than a 401.
            if (sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Read))
            {
                foreach (var envelope in await this._publicationManager.GetInactiveEnvelopesAsync(section, false))
                {
                    this._publicationManager.GetImageFilePath(envelope);
                    // Each envelope is checked for its own Read right as well, so the section
                    // right alone does not show an envelope.
                    var epermission = await this._publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);
                    if (epermission.HasFlag(PublicationEnvelopePermissionFlag.Read))
                    {
                        listPublicationEnvelopeViewModel.Add(new PublicationEnvelopeViewModel()
                        {
                            Envelope = envelope,
                            Permission = epermission,
                        });
                    }
                }
            }

            // Edit is removed from the section permission, so the view sees no edit right on this
            // page even for editors. Envelopes are grouped by Status into one list per status, and
            // a status with no visible envelope gets no key.
            psvm = new PublicationSectionViewModel()
            {
                Section = section,
                Permission = sectionPermissionFlag & ~PublicationSectionPermissionFlag.Edit,
                Envelopes = listPublicationEnvelopeViewModel.GroupBy(envelopes => envelopes.Envelope.Status)
                                                                .Select(envelope => envelope)
                                                                .ToDictionary(e => e.Key, e => e.ToList()),
                Sections = null,
            };

            // Only ancestors where the user holds Structure join the breadcrumb, so the path can
            // skip levels or be empty.
            foreach (var sectionForPath in await this._publicationManager.GetParentPathAsync(section))
            {
                var parentPermission = await this._publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);
                if (parentPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    psvm.SectionPath.Add(new PublicationSectionViewModel()
                    {
                        Section = sectionForPath,
                        Permission = parentPermission,
                        Envelopes = null,
                        SectionPath = null,
                        Sections = null,
                    });
                }
            }

            // Reads RelativePublicationPath under the Environment configuration section. If the
            // key is absent, GetValue yields null and the view receives null.
            this.ViewData["PublicationRelativePath"] = this._configuration.GetSection("Environment").GetValue<string>("RelativePublicationPath");

            return this.View(psvm);
        }

        /// <summary>
        /// Saves a complete order of child ids for a parent section and requires Edit on the
        /// parent.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionOrder(int parent, IList<int> orderdChildren)
        {
            var user = await this._userManager.GetUserAsync(this.User);
            if (user == null)
            {
                return this.Unauthorized();
            }

            var parentSection = await this._publicationManager.FindSectionByIdAsync(parent);
            if (parentSection == null)
            {
                return this.NotFound();
            }

            var parentPermission = await this._publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, parentSection);
            if (!parentPermission.HasFlag(PublicationSectionPermissionFlag.Edit))
            {
                return this.Unauthorized();
            }

            var result = await this._publicationManager.OrderSectionChilds(parent, orderdChildren);
            // Both outcomes redirect to the parent's Section page, and only the message key
            // differs.
            if (result.Succeeded)
            {
                return this.RedirectToAction(
                    actionName: "Section",
                    routeValues: new
                    {
                        id = parent,
                        message = "SuccessSave",
                        alert = true,
                    });
            }
            else
            {
                return this.RedirectToAction(
                    actionName: "Section",
                    routeValues: new
                    {
                        id = parent,
                        message = "ErrorSaving",
                        alert = true,
                    });
            }
        }

        // Posted to its own address, as the plain POST of SectionOrder is the list one above.
        [HttpPost("[controller]/[action]/{actualSectionId}")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionOrder(int actualSectionId, int sectionId, bool shuffleRight)
        {
            var user = await this._userManager.GetUserAsync(this.User);
            if (user == null)
            {
                return this.Unauthorized();
            }

            var section = await this._publicationManager.FindSectionByIdAsync(actualSectionId);
            if (section == null)
            {
                return this.NotFound();
            }

            var sectionPermission = await this._publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!sectionPermission.HasFlag(PublicationSectionPermissionFlag.Edit))
            {
                return this.Unauthorized();
            }

            // Child sections still at Position 0 are numbered 1, 2, … in ID order. For example,
            // IDs 7 and 4 at Position 0 become 4 → 1 and 7 → 2. Each update is waited on with Wait
            // before the next one starts.
            var childsections = await this._publicationManager.GetChildSectionsAsync(section, false);
            List<Section> sections = childsections.Where(s => s.Position == 0).OrderBy(s => s.ID).ToList();
            for (int i = 1; i <= sections.Count; i++)
            {
                sections[i - 1].Position = i;
                this._publicationManager.UpdateAsync(sections[i - 1]).Wait();
            }

            // The ids are taken in Position order, and this list is the order that gets shifted
            // and saved.
            List<int> idsOfSectionChilds = childsections.OrderBy(s => s.Position).Select(s => s.ID).ToList();
            ObservableCollection<int> collectionToShuffle = new ObservableCollection<int>(idsOfSectionChilds);
            var sectionIndex = idsOfSectionChilds.FindIndex(ch => ch == sectionId);
            // Ends with a plain redirect, without a message, if sectionId is not a child or the
            // move would leave the list: rightward from the last index or leftward from index 0.
            if (sectionIndex < 0 || (shuffleRight ? sectionIndex + 1 >= collectionToShuffle.Count : sectionIndex == 0))
            {
                return this.RedirectToAction(actionName: "Section", routeValues: new { id = actualSectionId });
            }

            if (shuffleRight)
            {
                // Move shifts one id by one slot. For example, [5, 8, 3] with 8 moved right gives
                // [5, 3, 8].
                collectionToShuffle.Move(sectionIndex, sectionIndex + 1);
            }
            else
            {
                collectionToShuffle.Move(sectionIndex, sectionIndex - 1);
            }

            // The collection is passed as the IList<int> of the list overload, which checks the
            // user and Edit again and saves the order through OrderSectionChilds.
            var result = await this.SectionOrder(actualSectionId, collectionToShuffle);

            return result;
        }

        /// <summary>
        /// Performs the same one-slot move as the section variant, applied to the section's active
        /// envelopes. It saves through OrderEnvelopes directly and builds its own redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> PublicationOrder(int actualSectionId, int publicationID, bool shuffleRight)
        {
            var user = await this._userManager.GetUserAsync(this.User);
            if (user == null)
            {
                return this.Unauthorized();
            }

            var section = await this._publicationManager.FindSectionByIdAsync(actualSectionId);
            if (section == null)
            {
                return this.NotFound();
            }

            var sectionPermission = await this._publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!sectionPermission.HasFlag(PublicationSectionPermissionFlag.Edit))
            {
                return this.Unauthorized();
            }

            var childpublications = await this._publicationManager.GetActiveEnvelopesAsync(section, false);
            // Envelopes at Position 0 get positions 1..n in ID order, and each update is passed
            // the current user.
            List<Envelope> envelopes = childpublications.Where(p => p.Position == 0).OrderBy(p => p.ID).ToList();
            for (int i = 1; i <= envelopes.Count; i++)
            {
                envelopes[i - 1].Position = i;
                this._publicationManager.UpdateAsync(envelopes[i - 1], user).Wait();
            }

            List<int> idsOfEnvelopes = childpublications.OrderBy(p => p.Position).Select(p => p.ID).ToList();
            ObservableCollection<int> collectionToShuffle = new ObservableCollection<int>(idsOfEnvelopes);
            // Holds the envelope's index in the Position-ordered id list, or -1 when publicationID
            // is not an active envelope of this section.
            var sectionIndex = idsOfEnvelopes.FindIndex(ch => ch == publicationID);
            if (sectionIndex < 0 || (shuffleRight ? sectionIndex + 1 >= collectionToShuffle.Count : sectionIndex == 0))
            {
                return this.RedirectToAction(actionName: "Section", routeValues: new { id = actualSectionId });
            }

            if (shuffleRight)
            {
                collectionToShuffle.Move(sectionIndex, sectionIndex + 1);
            }
            else
            {
                collectionToShuffle.Move(sectionIndex, sectionIndex - 1);
            }

            // Success or failure only changes the message key on the redirect to the Section page.
            var result = await this._publicationManager.OrderEnvelopes(actualSectionId, collectionToShuffle);
            if (result.Succeeded)
            {
                return this.RedirectToAction(
                    actionName: "Section",
                    routeValues: new
                    {
                        id = actualSectionId,
                        message = "SuccessSave",
                        alert = true,
                    });
            }
            else
            {
                return this.RedirectToAction(
                    actionName: "Section",
                    routeValues: new
                    {
                        id = actualSectionId,
                        message = "ErrorSaving",
                        alert = true,
                    });
            }
        }
    }
}
