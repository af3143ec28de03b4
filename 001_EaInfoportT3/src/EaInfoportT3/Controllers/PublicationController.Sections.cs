/*
 * Serves the section tree of the publication area to the signed-in user: one page lists a section
 * with its visible child sections, readable envelopes and ancestor path, and other pages create,
 * edit and delete sections. Each action first resolves the current user, then loads the target
 * section, asks PublicationManager to turn the user's claims on that section into a
 * PublicationSectionPermissionFlag set, and returns Unauthorized unless the flag the action needs
 * is present. Three private builders assemble the view models for the create, edit and delete
 * forms, including an ancestor path kept to sections on which the user holds Structure. Editing is
 * a two-step exchange when DefaultReadAllowed or ApproveRequired change: the first post only shows
 * a confirmation, and a second post with removePerm set saves the section and then resets the
 * hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Configuration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.PublicationViewModels;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Discussions;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Dependencies supplied through the constructor; of these, the actions here use only
        /// _publicationManager, _userManager and _configuration.
        /// </summary>
        private readonly PublicationManager _publicationManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repoManager;
        private readonly DynamicDetailManager _dynamicDetailManager;
        private readonly TreeManager _treeManager;
        private readonly DiscussionManager _discussionManager;
        private readonly IHtmlLocalizer<SharedResource> _sharedLocalizer;
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Filled by ASP.NET Core dependency injection; each argument is stored unchanged in the
        /// matching readonly field.
        /// </summary>
        public PublicationController(
            PublicationManager publicationManager,
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repoManager,
            DynamicDetailManager dynamicDetailManager,
            TreeManager treeManager,
            DiscussionManager discussionManager,
            IHtmlLocalizer<SharedResource> sharedLocalizer,
        IConfiguration configuration
            )
        {
            _publicationManager = publicationManager;
            _groupManager = groupManager;
            _userManager = userManager;
            _repoManager = repoManager;
            _dynamicDetailManager = dynamicDetailManager;
            _treeManager = treeManager;
            _discussionManager = discussionManager;
            _sharedLocalizer = sharedLocalizer;
            _configuration = configuration;
        }

        /// <summary>
        /// Publication
        /// </summary>
        /// <returns>Default publication page with root section</returns>
        [HttpGet]
        public async Task<IActionResult> Section(int? id, string message = "", bool order = false)
        {
            // A null user means the cookie principal no longer maps to a stored account, so the
            // request is refused before any section is looked up.
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }

            // Get root section from PublicationManager
            Calvovia.Models.Publication.Section section;
            // Without an id, the page opens at the root of the user's own repository, which is how
            // the default publication page is reached.
            if (id == null)
            {
                section = await _publicationManager.FindSectionRootAsync(appUser.RepositoryId);
            } else
            {
                section = await _publicationManager.FindSectionByIdAsync((int)id);
            }
            if (section == null)
            {
                return NotFound();
            }

            // The flag set is computed per user and per section and drives every check below, for
            // this section and separately for each child and ancestor.
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section);

            // Structure is the minimum right to see a section at all; without it the whole page is
            // refused, even if other flags are set.
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
            {
                return Unauthorized();
            }

            List<PublicationEnvelopeViewModel> listPublicationEnvelopeViewModel = new List<PublicationEnvelopeViewModel>();

            // Read on the section gates the envelope list; a user with Structure but not Read sees
            // the child sections and path but no envelopes.
            if (sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Read))
            {
                List<Calvovia.Models.Publication.Envelope> envelopes = await _publicationManager.GetActiveEnvelopesAsync(section, false);
                foreach (Calvovia.Models.Publication.Envelope envelope in envelopes)
                {
                    _publicationManager.GetImageFilePath(envelope);
                    // Each envelope is checked on its own, so an envelope inside a readable
                    // section is still hidden when the user lacks Read on that envelope.
                    PublicationEnvelopePermissionFlag envelopePermissionFlag =
                        await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(appUser, envelope);

                    if (envelopePermissionFlag.HasFlag(PublicationEnvelopePermissionFlag.Read))
                    {
                        PublicationEnvelopeViewModel publicationEnvelopeViewModel = new PublicationEnvelopeViewModel
                        {
                            Envelope = envelope,
                            Permission = envelopePermissionFlag,
                        };
                        listPublicationEnvelopeViewModel.Add(publicationEnvelopeViewModel);
                    }
                }
            }

            List<PublicationSectionViewModel> listPublicationSectionViewModel = new List<PublicationSectionViewModel>();
            // Children are listed only one level deep; their own Sections, Envelopes and
            // SectionPath stay null, so the view gets just the name and permission of each.
            List<Calvovia.Models.Publication.Section> childSections = await _publicationManager.GetChildSectionsAsync(section, false);
            foreach (Calvovia.Models.Publication.Section childSection in childSections)
            {
                PublicationSectionPermissionFlag childSectionPermissionFlag =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, childSection);
                // A child the user has no Structure right on is left out entirely, so the listing
                // can show fewer children than the section holds.
                if (childSectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    listPublicationSectionViewModel.Add(new PublicationSectionViewModel
                    {
                        Section = childSection,
                        Permission = childSectionPermissionFlag,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            PublicationSectionViewModel publicationSectionViewModel = new PublicationSectionViewModel
            {
                Order = order,
                Section = section,
                Permission = sectionPermissionFlag & ~(PublicationSectionPermissionFlag)64,
                Sections = listPublicationSectionViewModel,
                Envelopes = listPublicationEnvelopeViewModel.
                    GroupBy(envelopes => envelopes.Envelope.Status).
                    Select(envelope => envelope).
                    ToDictionary(e => e.Key, e => e.ToList()),
            };

            // Ancestors are filtered the same way as children, so the breadcrumb can skip levels:
            // if the user lacks Structure on one ancestor, that one is dropped and the others
            // stay.
            List<Calvovia.Models.Publication.Section> parentSections = await _publicationManager.GetParentPathAsync(section);
            foreach (Calvovia.Models.Publication.Section childSectionPath in parentSections)
            {
                PublicationSectionPermissionFlag permissionFlagPath =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser,  childSectionPath);
                if (permissionFlagPath.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationSectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = childSectionPath,
                        Permission = permissionFlagPath,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            // The relative publication path comes from the RelativePublicationPath value under the
            // Environment configuration section and reaches the view through ViewData.
            ViewData["PublicationRelativePath"] = _configuration.GetSection("Environment").GetValue<string>("RelativePublicationPath");
            // The message is a key such as SuccessCreate or SuccessSave set by the redirects in
            // this controller, passed through to the view.
            ViewData["Message"] = message;

            return View(publicationSectionViewModel);
        }

        /// <summary>
        /// Publication section create GET
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionCreate(int id)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }

            // Here id names the parent under which the new section will be created, so Create is
            // checked on that parent, not on a section that does not yet exist.
            Calvovia.Models.Publication.Section section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section);
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Create))
            {
                return Unauthorized();
            }

            // A fresh, empty section gives the form blank fields; the POST action reuses the same
            // builder with the posted section instead.
            Calvovia.Models.Publication.Section handleSection = new Calvovia.Models.Publication.Section();
            PublicationSectionCreateViewModel publicationSectionCreateViewModel = await SectionCreateObject(appUser, section, handleSection);

            return View(publicationSectionCreateViewModel);
        }

        /// <summary>
        /// The Bind list accepts only Name, Notes, Color, DefaultReadAllowed and ApproveRequired
        /// from the form, so the creator, repository and parent are never taken from the request
        /// but are assigned below from the user and the route id.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionCreate(int id, [Bind("Name, Notes, Color, DefaultReadAllowed, ApproveRequired")] Calvovia.Models.Publication.Section section)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }
            Calvovia.Models.Publication.Section sectionParent = await _publicationManager.FindSectionByIdAsync(id);
            if (sectionParent == null)
            {
                return NotFound();
            }
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, sectionParent);
            // As in the GET, the Create right is rechecked on the parent because the POST can be
            // sent without first opening the form.
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Create))
            {
                return Unauthorized();
            }
            if (ModelState.IsValid)
            {
                // The new section belongs to the current user and that user's repository, and sits
                // directly under the section given by id.
                section.CreatorUserId = appUser.Id;
                section.RepositoryId = appUser.RepositoryId;
                section.ParentId = id;
                IdentityResult identityResult = await _publicationManager.CreateSectionAsync(section);
                if (identityResult.Succeeded)
                {
                    // On success the browser is sent to the Section page with the section's ID as
                    // the route value, which binds to that action's id parameter.
                    return RedirectToAction("Section", new { section.ID, message = "SuccessCreate" });
                }
                // A failed create passes its errors to AddErrors and then falls through, as an
                // invalid model does, to redisplay the form with the posted values.
                AddErrors(identityResult);
            }
            
            PublicationSectionCreateViewModel publicationSectionCreateViewModel = await SectionCreateObject(appUser, sectionParent, section);
            return View(publicationSectionCreateViewModel);
        }

        /// <summary>
        /// Builds the create form's model from two parts: the parent with its permission and
        /// filtered ancestor path for the breadcrumb, and the section being created with its own
        /// permission. It awaits PublicationManager once per ancestor.
        /// </summary>
        private async Task<PublicationSectionCreateViewModel> SectionCreateObject(ApplicationUser appUser, Calvovia.Models.Publication.Section parentSection, Calvovia.Models.Publication.Section section)
        {
            PublicationSectionViewModel publicationParentSectionViewModel = new PublicationSectionViewModel
            {
                Section = parentSection,
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, parentSection),
                Sections = null,
                Envelopes = null
            };

            // The path is built for the parent, since the new section has no place in the tree
            // yet.
            List<Calvovia.Models.Publication.Section> parentSections = await _publicationManager.GetParentPathAsync(parentSection);
            foreach (Calvovia.Models.Publication.Section sectionForPath in parentSections)
            {
                PublicationSectionPermissionFlag permissionFlagPath =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, sectionForPath);
                if (permissionFlagPath.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationParentSectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = permissionFlagPath,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            // For a section that is not yet stored, the permission still comes from the same claim
            // conversion used for stored sections.
            PublicationSectionViewModel publicationSectionViewModel = new PublicationSectionViewModel
            {
                Section = section,
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section),
                Sections = null,
                Envelopes = null
            };

            PublicationSectionCreateViewModel publicationSectionCreateViewModel = new PublicationSectionCreateViewModel
            {
                Section = publicationSectionViewModel,
                ParentSection = publicationParentSectionViewModel
            };
            return publicationSectionCreateViewModel;
        }

        /// <summary>
        /// This GET serves two callers: a plain request with only ID, where Name is null and the
        /// stored values are shown, and the POST action's confirmation step, which passes the
        /// posted section, a message key and removePerm set to true.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionEdit([Bind("ID, Name, Notes, Color, DefaultReadAllowed, ApproveRequired")] Calvovia.Models.Publication.Section section, string message, bool removePerm = false)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }
            Calvovia.Models.Publication.Section actualSection = await _publicationManager.FindSectionByIdAsync(section.ID);
            if (actualSection == null)
            {
                return NotFound();
            }
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, actualSection);

            // Edit is required; Structure alone lets a user see the section but not change it.
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Edit))
            {
                return Unauthorized();
            }

            // Clearing model state makes the form render from the model below rather than from
            // values left over from a post, which matters when this action is called directly by
            // the POST.
            ModelState.Clear();
            // A non-null Name shows that form values came in, so they are copied onto the loaded
            // entity in memory only; nothing is saved here, and the page shows the pending values
            // awaiting confirmation.
            if (section.Name != null)
            {
                actualSection.Name = section.Name;
                actualSection.Notes = section.Notes;
                actualSection.Color = section.Color;
                actualSection.DefaultReadAllowed = section.DefaultReadAllowed;
                actualSection.ApproveRequired = section.ApproveRequired;
            }

            ViewData["Message"] = message;
            // RemovePerm goes to the view through ViewData, so on the confirmation round the form
            // can post again with removePerm set to true.
            ViewData["RemovePerm"] = removePerm;
            PublicationSectionViewModel publicationSectionViewModel = await SectionEditObject(appUser, actualSection);
            return View(publicationSectionViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionEdit([Bind("ID, Name, Notes, Color, DefaultReadAllowed, ApproveRequired")] Calvovia.Models.Publication.Section section, bool removePerm = false)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }
            // The posted ID picks the stored section; all permission checks use that stored
            // entity, not the posted values.
            Calvovia.Models.Publication.Section actualSection = await _publicationManager.FindSectionByIdAsync(section.ID);
            if (actualSection == null)
            {
                return NotFound();
            }
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, actualSection);

            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Edit))
            {
                return Unauthorized();
            }

            if (ModelState.IsValid)
            {
                // Each bool records whether the form changes that setting compared to what is
                // stored.
                bool bDefaultReadAllowed = actualSection.DefaultReadAllowed != section.DefaultReadAllowed;
                bool bApproveRequired = actualSection.ApproveRequired != section.ApproveRequired;
                // A change to either setting needs explicit confirmation: for example stored
                // DefaultReadAllowed true, posted false and removePerm false returns the
                // confirmation page, and only a second post with removePerm true reaches the save
                // below.
                if ((bDefaultReadAllowed || bApproveRequired) && !removePerm)
                {
                    // The GET action is called as a method, so it returns its own view with the
                    // posted values and the SectionEditRewriteHierarchy message without a
                    // redirect.
                    return await SectionEdit(section, "SectionEditRewriteHierarchy", true);
                } else
                {

                    // Only the five bound fields are copied onto the stored entity, so other
                    // stored properties remain as they were when UpdateAsync saves it.
                    actualSection.Name = section.Name;
                    actualSection.Notes = section.Notes;
                    actualSection.Color = section.Color;
                    actualSection.DefaultReadAllowed = section.DefaultReadAllowed;
                    actualSection.ApproveRequired = section.ApproveRequired;

                    IdentityResult identityResult = await _publicationManager.UpdateAsync(actualSection);

                    if (identityResult.Succeeded)
                    {
                        // The hierarchy reset runs only after a successful save and only when one
                        // of the two settings changed, and the two bools tell it which one did.
                        if (bDefaultReadAllowed || bApproveRequired)
                        {
                            // The reset is given the posted section together with the change
                            // flags; if it fails, control falls through to redisplay the form.
                            identityResult =
                                await _publicationManager.ResetParentSection(section, bDefaultReadAllowed, bApproveRequired);
                            if (identityResult.Succeeded)
                            {
                                return RedirectToAction("Section", new { section.ID, message = "SuccessSave" });
                            }
                        } else
                        {
                            return RedirectToAction("Section", new { section.ID, message = "SuccessSave" });
                        }
                    }
                    else
                    {
                        AddErrors(identityResult);
                    }
                }
            }
            // Reached when the model is invalid, the save fails or the reset fails; the form is
            // rebuilt from the posted section and keeps the current removePerm value.
            ViewData["RemovePerm"] = removePerm;
            PublicationSectionViewModel publicationSectionViewModel = await SectionEditObject(appUser, section);
            return View(publicationSectionViewModel);
        }

        /// <summary>
        /// Builds the edit and confirmation page model: the section with its permission, plus an
        /// ancestor path kept to sections the user holds Structure on. It has the same shape as the
        /// create and delete builders but takes no parent.
        /// </summary>
        private async Task<PublicationSectionViewModel> SectionEditObject(ApplicationUser appUser, Calvovia.Models.Publication.Section section)
        {
            PublicationSectionViewModel publicationSectionViewModel = new PublicationSectionViewModel
            {
                Section = section,
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section),
                Sections = null,
                Envelopes = null
            };

            // Each ancestor costs one more claim conversion, so deep trees make this page do more
            // lookups.
            List<Calvovia.Models.Publication.Section> parentSections = await _publicationManager.GetParentPathAsync(section);
            foreach (Calvovia.Models.Publication.Section sectionForPath in parentSections)
            {
                PublicationSectionPermissionFlag permissionFlagPath =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, sectionForPath);
                if (permissionFlagPath.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationSectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = permissionFlagPath,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            return publicationSectionViewModel;
        }

        /// <summary>
        /// The GET only shows the confirmation page; deletion happens in the POST after the Delete
        /// right is checked again.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionDelete(int id)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }
            Calvovia.Models.Publication.Section section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section);
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Delete))
            {
                return Unauthorized();
            }

            PublicationSectionViewModel publicationSectionViewModel = await SectionDeleteObject(appUser, section);
            return View(publicationSectionViewModel);
        }

        /// <summary>
        /// Only ID is bound from the form, so the section to delete and its parent are always read
        /// from the store.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionDelete([Bind("ID")] Calvovia.Models.Publication.Section section)
        {
            ApplicationUser appUser = await _userManager.GetUserAsync(User);
            if (appUser == null)
            {
                return Unauthorized();
            }
            Calvovia.Models.Publication.Section actualSection = await _publicationManager.FindSectionByIdAsync(section.ID);
            if (actualSection == null)
            {
                return NotFound();
            }

            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, actualSection);

            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Delete))
            {
                return Unauthorized();
            }

            // The stored entity, not the posted stub, is passed to the delete so that it carries
            // all stored fields.
            IdentityResult identityResult = await _publicationManager.DeleteSectionAsync(actualSection);
            if (identityResult.Succeeded)
            {
                // After deletion the user lands on the parent section with a SuccessDelete
                // message, since the deleted section's own page no longer exists.
                return RedirectToAction("Section", new { ID = actualSection.ParentId, message = "SuccessDelete" });
            }
            AddErrors(identityResult);
            // On failure the page is rebuilt from the posted section, which holds only the bound
            // ID.
            PublicationSectionViewModel publicationSectionViewModel = await SectionDeleteObject(appUser, section);
            return View(publicationSectionViewModel);
        }

        /// <summary>
        /// Builds the delete confirmation model: the section with the user's permission and its
        /// breadcrumb of ancestors on which the user holds Structure, in the same way as the edit
        /// builder.
        /// </summary>
        private async Task<PublicationSectionViewModel> SectionDeleteObject(ApplicationUser appUser, Calvovia.Models.Publication.Section section)
        {
            PublicationSectionViewModel publicationSectionViewModel = new PublicationSectionViewModel
            {
                Section = section,
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, section),
                Sections = null,
                Envelopes = null
            };

            // Ancestors without Structure for this user are left out, so the breadcrumb never
            // names a section the user may not see.
            List<Calvovia.Models.Publication.Section> parentSections = await _publicationManager.GetParentPathAsync(section);
            foreach (Calvovia.Models.Publication.Section sectionForPath in parentSections)
            {
                PublicationSectionPermissionFlag permissionFlagPath =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(appUser, sectionForPath);
                if (permissionFlagPath.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationSectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = permissionFlagPath,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            return publicationSectionViewModel;
        }
    }

}
