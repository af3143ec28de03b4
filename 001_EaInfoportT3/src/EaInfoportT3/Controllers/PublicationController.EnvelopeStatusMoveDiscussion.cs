/*
 * Handles status decisions, republishing and moving for publication envelopes, plus threaded
 * discussions attached to envelopes. Each envelope action follows the same order: load the stored
 * envelope and any section, resolve the signed-in user, check the user's claim-derived permission
 * flags, and only then act. GET actions render a view model. POST actions validate a rebuilt
 * entity, call the publication manager, and either redirect on success or redisplay the view with
 * errors. Private builders assemble the view models and keep only sections carrying the Structure
 * flag for the user, so breadcrumbs and child lists hide other sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3.Discussions;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Shows the status page. The user needs at least one of Approved, Denied or Historized on
        /// this envelope: a user holding only Denied passes, while a user with none of the three
        /// gets 401.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> EnvelopeStatus(int id)
        {
            // The envelope is looked up before the user, so an unknown id returns 404 whoever is
            // signed in.
            Envelope envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Permissions come from the user's claims evaluated against this particular envelope,
            // not from a global role.
            PublicationEnvelopePermissionFlag permission = await  _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);
            if (!permission.HasFlag(PublicationEnvelopePermissionFlag.Approved) &&
                !permission.HasFlag(PublicationEnvelopePermissionFlag.Denied) &&
                !permission.HasFlag(PublicationEnvelopePermissionFlag.Historized))
            {
                return Unauthorized();
            }

            PublicationEnvelopeViewModel envelopeObject = await EnvelopeStatusObject(user, envelope);

            return View(envelopeObject);
        }

        /// <summary>
        /// Only ID, PublishedFrom, PublishedTo and DecissionReason are bound from the form. The new
        /// status arrives separately as statusID, and all other fields are filled in on the server
        /// before validation.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> EnvelopeStatus([Bind("ID, PublishedFrom, PublishedTo, DecissionReason")] Envelope envelope, int statusID)
        {
            // The posted ID is used only to find the stored envelope. The permission check below
            // runs against that stored copy, not against the posted data.
            Envelope actualEnvelope = await _publicationManager.FindEnvelopeByIdAsync(envelope.ID);
            if (actualEnvelope == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // A PublishedTo that was not supplied keeps DateTime's default MinValue. Replacing it
            // with MaxValue makes the publication open-ended instead of already expired.
            if (envelope.PublishedTo == DateTime.MinValue)
            {
                envelope.PublishedTo = DateTime.MaxValue;
            }

            PublicationEnvelopePermissionFlag permission = await  _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, actualEnvelope);
            if (!permission.HasFlag(PublicationEnvelopePermissionFlag.Approved) &&
                !permission.HasFlag(PublicationEnvelopePermissionFlag.Denied) &&
                !permission.HasFlag(PublicationEnvelopePermissionFlag.Historized))
            {
                return Unauthorized();
            }

            // Name is not in the Bind list, so it is copied from the stored envelope. Without it,
            // validation would see an envelope with no name.
            envelope.ApproverUserId = user.Id;
            envelope.StatusID = statusID;
            envelope.Name = actualEnvelope.Name;
            if (envelope.PublishedTo == DateTime.MinValue)
            {
                envelope.PublishedTo = DateTime.MaxValue;
            }

            // Clearing first drops errors recorded during binding, including those for fields
            // excluded by Bind, so the result reflects the completed envelope.
            ModelState.Clear();
            TryValidateModel(envelope);

            if (ModelState.IsValid)
            {
                // On success the user is redirected to the Envelope page with context
                // "SuccessSave". On failure the manager's errors are added to ModelState and the
                // form is shown again.
                IdentityResult result = await _publicationManager.UpdateEnvelopeStatusAsync(envelope, user);
                if (result.Succeeded)
                {
                    return RedirectToAction("Envelope", new { id = envelope.ID, context = "SuccessSave" });
                }

                AddErrors(result);
            }

            // For redisplay, the stored envelope is shown with the user's submitted dates and
            // reason, so their input survives while the remaining fields come from storage.
            actualEnvelope.PublishedFrom = envelope.PublishedFrom;
            actualEnvelope.PublishedTo = envelope.PublishedTo;
            actualEnvelope.DecissionReason = envelope.DecissionReason;
            PublicationEnvelopeViewModel envelopeObject = await EnvelopeStatusObject(user, actualEnvelope);

            return View(envelopeObject);
        }

        /// <summary>
        /// Builds the status view model. The envelope permission is computed again for the view.
        /// Each section on the envelope's path is included only if the user has Structure on it, so
        /// skipped sections leave gaps in the breadcrumb. Entries are leaves with null Sections,
        /// Envelopes and SectionPath.
        /// </summary>
        private async Task<PublicationEnvelopeViewModel> EnvelopeStatusObject(ApplicationUser user, Envelope envelope)
        {
            PublicationEnvelopeViewModel envelopeObject = new PublicationEnvelopeViewModel
            {
                Envelope = envelope,
                Permission = await  _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope)
            };
            
            foreach (Section sectionForPath in await _publicationManager.GetEnvelopePathAsync(envelope))
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);
                if(permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    envelopeObject.EnvelopePath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = permission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            return envelopeObject;
        }

        /// <summary>
        /// Opens the republish form. Both checks must pass: AddPublication on the envelope's
        /// current section and Republicate on the envelope itself.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> EnvelopeRepublicate(int id)
        {
            Envelope envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null)
                return NotFound();
            
            Section section = await _publicationManager.FindSectionByIdAsync(envelope.SectionID);
            if (section == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Permission set in Section
            PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if(!permission.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            {
                return Unauthorized();
            }
            
            // can republicate from enevelope
            PublicationEnvelopePermissionFlag envelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);
            if (!envelopePermission.HasFlag(PublicationEnvelopePermissionFlag.Republicate))
            {
                return Unauthorized();
            }
            
            var envelopeObject = await EnvelopeRepublicateObject(user, envelope, section);

            return View(envelopeObject);
        }

        /// <summary>
        /// With save false the action only re-renders the picker for the chosen section. With save
        /// true it validates and publishes.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> EnvelopeRepublicate(Envelope envelope, bool save = false)
        {
            Envelope actualEnvelope = await _publicationManager.FindEnvelopeByIdAsync(envelope.ID);
            if (actualEnvelope == null)
                return NotFound();

            // The target section comes from the posted envelope.Section.ID, so the form must post
            // it. It can differ from the section the envelope is in now, and AddPublication is
            // checked on that target.
            Section section = await _publicationManager.FindSectionByIdAsync(envelope.Section.ID);
            if (section == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Permission set in Section
            PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if(!permission.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            {
                return Unauthorized();
            }

            // can republicate from enevelope
            PublicationEnvelopePermissionFlag envelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, actualEnvelope);
            if (!envelopePermission.HasFlag(PublicationEnvelopePermissionFlag.Republicate))
            {
                return Unauthorized();
            }

            // A fresh Envelope is built from the posted ID, Name and Notes. The artifact Guid is
            // taken from the stored envelope, so the republished artifact is always the source
            // envelope's. The version comes from the post and is null when no Artifact was posted.
            envelope = new Envelope { ID = envelope.ID, Name = envelope.Name, Notes = envelope.Notes, Artifact = new Artifact { Guid = actualEnvelope.Artifact.Guid, Version = envelope.Artifact?.Version } };
            // Clearing Section keeps the posted navigation object off the entity passed to
            // validation and publishing.
            envelope.Section = null;

            // The ID is zeroed so that validation and publishing treat this as a new envelope. The
            // source ID is kept and restored before redisplay, so the view still refers to the
            // original envelope.
            int envelopeId = envelope.ID;
            envelope.ID = 0;

            if (save)
            {
                ModelState.Clear();
                // The "Envelope" prefix gives error keys such as "Envelope.Name", which match the
                // fields of the PublicationEnvelopeCreate form.
                TryValidateModel(envelope, nameof(PublicationEnvelopeCreate.Envelope));

                if (ModelState.IsValid)
                {
                    // Publishes into the signed-in user's repository. On success the user is
                    // redirected to the target section with context "PublicationAdd".
                    IdentityResult result = await _publicationManager.PublishArtifactAsync(user.RepositoryId, envelope.Artifact, envelope, section, user);
                    if (result.Succeeded)
                    {
                        return RedirectToAction("Section", new { id = section.ID, context = "PublicationAdd"});
                    }

                    AddErrors(result);
                }
            }

            envelope.ID = envelopeId;
            var envelopeObject = await EnvelopeRepublicateObject(user, envelope, section);

            return View(envelopeObject);
        }

        /// <summary>
        /// Builds the section picker: the target's child sections with Structure, the target
        /// section itself, and its parent path filtered by Structure. The target's own flags have
        /// AddPublication cleared, so Structure|AddPublication becomes Structure alone in the view
        /// model.
        /// </summary>
        private async Task<PublicationEnvelopeCreate> EnvelopeRepublicateObject(ApplicationUser user, Envelope envelope, Section section)
        {
            List<PublicationSectionViewModel> listPublicationSectionViewModel = new List<PublicationSectionViewModel>();
            foreach (Section childSection in await _publicationManager.GetChildSectionsAsync(section, false))
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, childSection);
                if (permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    listPublicationSectionViewModel.Add(new PublicationSectionViewModel
                    {
                        Section = childSection, 
                        Permission = permission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            PublicationSectionViewModel sectionViewModel = new PublicationSectionViewModel
            {
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section) & ~PublicationSectionPermissionFlag.AddPublication, 
                Section = section,
                Sections = listPublicationSectionViewModel,
                Envelopes = null
            };
            // SectionPath is not assigned in the initializer above, so Add here relies on the list
            // created by the view model itself.
            foreach (Section childSection in await _publicationManager.GetParentPathAsync(section))
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, childSection);
                if (permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    sectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = childSection,
                        Permission = permission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            // Reading envelope.Artifact.Guid needs a non-null Artifact. The republish flow always
            // sets one when it rebuilds the envelope.
            PublicationEnvelopeCreate envelopeObject = new PublicationEnvelopeCreate
            {
                guid = envelope.Artifact.Guid,
                Envelope = envelope,
                SectionViewModel = sectionViewModel
            };

            return envelopeObject;
        }
        
        /// <summary>
        /// Opens the move form. It needs AddPublication on the envelope's current section and Move
        /// on the envelope.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> EnvelopeMove(int id)
        {
            Envelope envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null)
                return NotFound();
            
            Section section = await _publicationManager.FindSectionByIdAsync(envelope.SectionID);
            if (section == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Permission set in Section to do AddsAllowed
            PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if(!permission.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            {
                return Unauthorized();
            }

            // can move from Envelope
            PublicationEnvelopePermissionFlag envelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);
            if (!envelopePermission.HasFlag(PublicationEnvelopePermissionFlag.Move))
            {
                return Unauthorized();
            }
            
            var envelopeObject = await EnvelopeMoveObject(user, envelope, section);

            return View(envelopeObject);
        }

        /// <summary>
        /// Saving a move passes three checks: AddPublication on the target section, AddPublication
        /// on the section the envelope is in now, and Move on the envelope. Moving from section 4
        /// to section 9 needs AddPublication in both sections.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> EnvelopeMove(Envelope envelope, bool save = false)
        {
            Envelope actualEnvelope = await _publicationManager.FindEnvelopeByIdAsync(envelope.ID);
            if (actualEnvelope == null)
                return NotFound();

            Section section = await _publicationManager.FindSectionByIdAsync(envelope.Section.ID);
            if (section == null)
                return NotFound();

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Permission set in Section to do AddsAllowed
            PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if(!permission.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            {
                return Unauthorized();
            }

            // Permission set in the current Section of the Envelope
            Section sourceSection = await _publicationManager.FindSectionByIdAsync(actualEnvelope.SectionID);
            if (sourceSection == null)
                return NotFound();

            PublicationSectionPermissionFlag sourcePermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sourceSection);
            if (!sourcePermission.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            {
                return Unauthorized();
            }

            // can move from Envelope
            PublicationEnvelopePermissionFlag envelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, actualEnvelope);
            if (!envelopePermission.HasFlag(PublicationEnvelopePermissionFlag.Move))
            {
                return Unauthorized();
            }

            // The posted envelope is used only for redisplay. It keeps the chosen section as
            // SectionID and drops the navigation object.
            envelope.SectionID = envelope.Section.ID;
            envelope.Section = null;

            if (save)
            {
                // Only the stored envelope's SectionID changes. Every other posted field is
                // ignored when saving.
                actualEnvelope.SectionID = section.ID;

                ModelState.Clear();
                TryValidateModel(actualEnvelope);

                if (ModelState.IsValid)
                {
                    IdentityResult result = await _publicationManager.UpdateAsync(actualEnvelope, user);
                    if (result.Succeeded)
                    {
                        // The posted ID is the one used to load actualEnvelope, so the redirect
                        // leads to the moved envelope's page with context "PublicationMove".
                        return RedirectToAction("Envelope", new { id = envelope.ID, context = "PublicationMove"});
                    }

                    AddErrors(result);
                }
            }

            var envelopeObject = await EnvelopeMoveObject(user, envelope, section);

            return View(envelopeObject);
        }

        /// <summary>
        /// Builds the same picker as EnvelopeRepublicateObject for the move form:
        /// Structure-filtered children and parent path, with AddPublication cleared on the target
        /// section. The guid is read from the posted envelope's Artifact.
        /// </summary>
        private async Task<PublicationEnvelopeCreate> EnvelopeMoveObject(ApplicationUser user, Envelope envelope, Section section)
        {
            List<PublicationSectionViewModel> listPublicationSectionViewModel = new List<PublicationSectionViewModel>();
            foreach (Section childSection in await _publicationManager.GetChildSectionsAsync(section, false))
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, childSection);
                if (permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    listPublicationSectionViewModel.Add(new PublicationSectionViewModel
                    {
                        Section = childSection, 
                        Permission = permission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            PublicationSectionViewModel sectionViewModel = new PublicationSectionViewModel
            {
                Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section) & ~PublicationSectionPermissionFlag.AddPublication, 
                Section = section,
                Sections = listPublicationSectionViewModel,
                Envelopes = null
            };

            foreach (Section childSection in await _publicationManager.GetParentPathAsync(section))
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, childSection);
                if (permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    sectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = childSection,
                        Permission = permission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            PublicationEnvelopeCreate envelopeObject = new PublicationEnvelopeCreate
            {
                guid = envelope.Artifact.Guid,
                Envelope = envelope,
                SectionViewModel = sectionViewModel
            };

            return envelopeObject;
        }

        /// <summary>
        /// The discussionGuid string is parsed as an integer id, and int.Parse throws
        /// FormatException for non-numeric input. The lookup receives the user and their
        /// repository, and the result is rendered by the view named after this action.
        /// </summary>
        public async Task<IActionResult> DiscussionDetail(string discussionGuid)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            return View(_discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result);
        }

        /// <summary>
        /// Performs the same lookup as DiscussionDetail but renders the view named
        /// DiscussionDetailFull.
        /// </summary>
        public async Task<IActionResult> DiscussionDetailFull(string discussionGuid)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            return View(_discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result);
        }

        /// <summary>
        /// Creates a top-level discussion on an envelope. elementGuid is parsed as the envelope id.
        /// Parent is null, which is what DiscussionEdit checks to tell top-level discussions from
        /// replies. Status and priority start at 0. The returned discussion.ID is read after the
        /// create call, so it reflects any id assigned during creation.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DiscussionCreate(string elementGuid, string context)
        {
            Discussion discussion = new Discussion
            {
                PublicationID = _publicationManager.FindEnvelopeByIdAsync(int.Parse(elementGuid)).Result.ID,
                DiscussionText = context,
                CreatedDate = DateTime.Now,
                ModifiedDate = DateTime.Now,
                CreatedUserId = _userManager.GetUserAsync(User).Result.Id,
                Parent = null,
                Status = 0,
                Priority = 0,
                IsDeleted = false,
            };
            _discussionManager.DiscussionCreateAsync(discussion).Wait();
            return Ok(discussion.ID);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DiscussionEdit(string discussionGuid, string discussionType, string priority, string status, string context)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            Discussion discussion = _discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result;
            // Replies only get their text replaced. Top-level discussions also take priority and
            // status.
            if (discussion.Parent != null)
            {
                discussion.DiscussionText = context;
            }
            else
            {
                discussion.DiscussionText = context;
                // Names are matched to DiscussionPriority and DiscussionStatus ignoring case and
                // then stored as bytes. A missing value falls back to "None", and an unknown name
                // makes Enum.Parse throw ArgumentException.
                discussion.Priority = (byte) (DiscussionPriority) Enum.Parse(typeof(DiscussionPriority), priority ?? "None", true);
                discussion.Status = (byte) (DiscussionStatus) Enum.Parse(typeof(DiscussionStatus), status ?? "None", true);
            }

            // Records who changed the discussion and when, whichever branch ran above.
            discussion.ModifiedUserId = _userManager.GetUserAsync(User).Result.Id;
            discussion.ModifiedDate = DateTime.Now;
            _discussionManager.DiscussionEditAsync(discussion).Wait();
            return Ok();
        }

        /// <summary>
        /// Loads the discussion, then its list of replies, for the same user and repository. The
        /// raw id string is passed back as Guid so the view can post to the other discussion
        /// actions.
        /// </summary>
        public async Task<IActionResult> DiscussionPostList(string discussionGuid)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            return View(new DiscussionViewModel
            {
                Guid = discussionGuid,
                ItemsDiscussions = _discussionManager.GetDiscussionsPostListAsync(_discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result, user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result,
        });
        }

        /// <summary>
        /// Adds a reply. PublicationID is copied from the parent discussion's publication, and
        /// ParentID is set to the parsed id, so the reply stays attached to the same envelope and
        /// thread.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DiscussionPostCreate(string discussionGuid, string context)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            Discussion discussion = new Discussion
            {
                PublicationID = _discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result.Publication.ID,
                DiscussionText = context,
                CreatedDate = DateTime.Now,
                ModifiedDate = DateTime.Now,
                CreatedUserId = _userManager.GetUserAsync(User).Result.Id,
                ParentID = int.Parse(discussionGuid),
                Status = 0,
                Priority = 0,
                IsDeleted = false,
            };
            _discussionManager.DiscussionCreateAsync(discussion).Wait();
            return Ok();
        }
        
        /// <summary>
        /// Looks up the discussion through the same user and repository lookup as the other actions
        /// before passing it to the delete call.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DiscussionDelete(string discussionGuid)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            Discussion discussion = _discussionManager.GetDiscussionByIdAsync(int.Parse(discussionGuid), user, await _repoManager.FindByIdAsync(user.RepositoryId)).Result;
            _discussionManager.DiscussionDeleteAsync(discussion).Wait();
            return Ok();
        }
        
        /// <summary>
        /// The empty key makes each IdentityResult error a model-level error, shown in the
        /// validation summary rather than next to a field.
        /// </summary>
        private void AddErrors(IdentityResult result)
        {
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError(string.Empty, error.Description);
            }
        }
    }
}
