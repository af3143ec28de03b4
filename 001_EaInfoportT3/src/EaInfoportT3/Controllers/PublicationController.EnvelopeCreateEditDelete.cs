using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.AspNetCore.Publication;
using Calvovia.Models.Publication;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EaInfoportT3.Controllers;

public partial class PublicationController : Controller
{
    #region Add Envelope

    /// <summary>
    /// This function is used to create a new envelope object for an specific artifact GUID.
    /// 
    /// This function is the default GET action, instantiating a default envelope object with its name set to the artifact name.
    /// When no section id is given, the publication root section is used as a default value.
    /// The envelope is given a new artifact version and is then past to the private function EnvelopeCreateObject, which is used to create the envelope object view model.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> EnvelopeCreate(string guid, int? id)
    {
        Section section;
        if (id != null)
            section = await _publicationManager.FindSectionByIdAsync(id.Value);
        else
        {
            // When no id is given, the root section of the signed-in user's repository is used;
            // this lookup runs before the null-user check below, so it dereferences the user
            // before that check.
            var sectionIdUser = await _userManager.GetUserAsync(User);
            section = await _publicationManager.FindSectionRootAsync(sectionIdUser.RepositoryId);
        }

        if (section == null)
            return NotFound();

        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        var repo = await _repoManager.FindByIdAsync(applicationUser.RepositoryId);
        if (repo is null)
        {
            return NotFound();
        }

        // Publishing needs the AddPublication right on the target section itself.
        var sectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);
        if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            return Unauthorized();

        // The artifact is looked up in the user's own repository, so a GUID from another
        // repository yields NotFound.
        var artifactDetail = _treeManager.GetDetail(repo.Id, guid);
        if (artifactDetail == null)
            return NotFound();
        
        var envelope = new Envelope
        {
            Name = artifactDetail.Name,
            Artifact = await _publicationManager.ArtifactVersionCounterAsync(new Artifact { Guid = guid }),
        };
        
        var envelopeViewModel = await EnvelopeCreateObject(applicationUser, section, envelope);
        return View(envelopeViewModel);
    }

    /// <summary>
    /// The envelope is created and published by using the function PublishArtifactAsync in this HttpPost action.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> EnvelopeCreate(Envelope envelope, bool save = false)
    {
        var section = await _publicationManager.FindSectionByIdAsync(envelope.Section.ID);
        if (section == null)
            return NotFound();
        
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        // The right is checked again on POST against the section looked up by the posted id,
        // because the posted envelope may name any section.
        var sectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);
        if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.AddPublication))
            return Unauthorized();

        // The section is cleared so validation and publishing see only the resolved section
        // object, not the posted one; the looked-up section is passed to PublishArtifactAsync
        // separately.
        envelope.Section = null;
        envelope = new Envelope { Name = envelope.Name, Notes = envelope.Notes, Artifact = new Artifact { Guid = envelope.Artifact?.Guid, Version = envelope.Artifact?.Version } };
        
        // Without save the form is only redrawn with the posted envelope, e.g. after a field
        // change, and nothing is published.
        if (save)
        {
            // Model errors from binding are cleared so the envelope is validated again in its
            // current state, after its section was set to null.
            ModelState.Clear(); //Clears ModelErrors to revalidate
            TryValidateModel(envelope, nameof(PublicationEnvelopeCreate.Envelope));
            if (ModelState.IsValid)
            {
                envelope.Name = envelope.Name;
                envelope.Notes = envelope.Notes;

                var result = await _publicationManager.PublishArtifactAsync(applicationUser.RepositoryId, envelope.Artifact, envelope, section, applicationUser);
                if (result.Succeeded)
                {
                    // After success the browser is sent to the section page, and the message key
                    // is shown there.
                    return RedirectToAction(nameof(Section), new { id = section.ID, successMessage = "PublicationAdd" });
                }
                AddErrors(result);
            }
        }
        
        // On invalid input or a failed publish the form is shown again with the errors in
        // ModelState.
        var envelopeViewModel = await EnvelopeCreateObject(applicationUser, section, envelope);
        return View(envelopeViewModel);
    }

    /// <summary>
    /// This function is responsible for creating the envelope object view model.
    ///
    /// The function is responsible for adding the child sections of the section to a list.
    /// Furthermore, the function adds the upstream direct sections of the section, creating a section path (list) which is used to create a hyperlink path in the view.
    /// </summary>
    private async Task<PublicationEnvelopeCreate> EnvelopeCreateObject(ApplicationUser applicationUser, Section section, Envelope envelope)
    {
        var sectionViewModels = new List<PublicationSectionViewModel>();
        foreach (Section section_ in await _publicationManager.GetChildSectionsAsync(section, false))
        {
            var sectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section_);
            // Only child sections the user may see in the structure are listed; others are left
            // out of the page silently.
            if (sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
                sectionViewModels.Add(new PublicationSectionViewModel { Section = section_, Permission = sectionPermissionFlag, Sections = null, Envelopes = null, SectionPath = null });
        }

        var sectionViewModel = new PublicationSectionViewModel
        {
            Section = section,
            Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section) & ~PublicationSectionPermissionFlag.AddSection, //Remove AddSection permission flag as you cannot create a child section in the level of an envelope
            Sections = sectionViewModels,
            Envelopes = null
        };
        
        // The parent path is filtered by the same Structure right, so a section hidden from the
        // user breaks the link path instead of showing.
        foreach (Section sectionForPath in await _publicationManager.GetParentPathAsync(section))
        {
            var sectionPathPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, sectionForPath);
            if (sectionPathPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
                sectionViewModel.SectionPath.Add(new PublicationSectionViewModel { Section = sectionForPath, Permission = sectionPathPermissionFlag, Sections = null, Envelopes = null, SectionPath = null });
        }
        
        return new PublicationEnvelopeCreate
        {
            guid = envelope.Artifact.Guid,
            Envelope = envelope,
            SectionViewModel = sectionViewModel,
        };
    }

    #endregion
    
    #region Edit Envelope

    /// <summary>
    /// This function is responsible for the EnvelopeEdit view.
    /// This function controls and validates the permission of the user, and then inserts the envelope into the EnvelopeEditObject private function,
    /// which creates the envelope object view model.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> EnvelopeEdit(int id)
    {
        var envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
        if (envelope == null)
            return NotFound();
        
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        // Editing requires the Edit right on the envelope; the same check is repeated on POST.
        var permissionEnvelope = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, envelope);
        if (!permissionEnvelope.HasFlag(PublicationEnvelopePermissionFlag.Edit))
            return Unauthorized();
        
        var publicationEnvelopeViewModel = await EnvelopeEditObject(applicationUser, envelope);
        return View(publicationEnvelopeViewModel);
    }

    /// <summary>
    /// This POST function is responsible of editting/modifying the envelope, handling the backend logic.
    /// The envelope's name and notes, as well as its artifact version, can be modified in the backend function.
    /// The envelope stays in its current section.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> EnvelopeEdit([Bind("ID, Name, Notes")] Envelope envelope, [Bind("Version")] Artifact artifact)
    {
        // The posted id is resolved to the stored envelope so the rights check uses stored data,
        // not form values.
        var actualEnvelope = await _publicationManager.FindEnvelopeByIdAsync(envelope.ID);
        if (actualEnvelope == null)
            return NotFound();
        
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        var permissionEnvelope = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, actualEnvelope);
        if (!permissionEnvelope.HasFlag(PublicationEnvelopePermissionFlag.Edit))
            return Unauthorized();

        ModelState.Clear();
        // Validation runs against the posted envelope, so the posted data decides
        // ModelState.IsValid; the posted fields are limited by Bind to ID, Name, Notes and
        // Version.
        TryValidateModel(envelope);
        // Only the Version of the artifact is bound from the form; the update receives that
        // artifact as posted.
        envelope.Artifact = artifact;
        // The section id is copied from the stored envelope so an edit never moves the envelope to
        // another section.
        envelope.SectionID = actualEnvelope.SectionID;

        if (ModelState.IsValid)
        {
            var result = await _publicationManager.UpdateAsync(envelope, applicationUser);
            if (result.Succeeded)
            {
                // On success the user is sent to the envelope page with a save message.
                return RedirectToAction(nameof(Envelope), new { id = envelope.ID, successMessage = "SuccessSave" });
            }
            AddErrors(result);
        }
        
        // On failure the view shows the stored envelope, not the posted changes.
        var publicationEnvelopeViewModel = await EnvelopeEditObject(applicationUser, actualEnvelope);
        return View(publicationEnvelopeViewModel);
    }

    /// <summary>
    /// This function is responsible for creating the view model, which contains the envelope and its envelope view permission (PublicationEnvelopePermissionFlag).
    /// This function is used for the EnvelopeEdit view and its both GET and POST actions.
    /// </summary>
    private async Task<PublicationEnvelopeViewModel> EnvelopeEditObject(ApplicationUser applicationUser, Envelope envelope)
    {
        var envelopeViewModel = new PublicationEnvelopeViewModel
        {
            Envelope = envelope,
            Permission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, envelope),
        };
        // The path is built from the envelope's sections, keeping only those with the Structure
        // right.
        foreach (Section sectionForPath in await _publicationManager.GetEnvelopePathAsync(envelope))
        {
            var sectionForPathPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, sectionForPath);
            if (sectionForPathPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                envelopeViewModel.EnvelopePath.Add(new PublicationSectionViewModel { Section = sectionForPath, Permission = sectionForPathPermission, Sections = null, Envelopes = null, SectionPath = null });
        }
        return envelopeViewModel;
    }
    
    #endregion
    
    #region Delete Envelope

    /// <summary>
    /// This function is responsible for the EnvelopeDelete view.
    /// This function controls and validates the permission of the user, and then inserts the envelope into the EnvelopeDeleteObject private function,
    /// which creates the envelope object view model.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> EnvelopeDelete(int id)
    {
        var envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
        if (envelope == null)
            return NotFound();
        
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        var permissionEnvelope = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, envelope);
        // Deleting requires the Delete right on the envelope; the same check is repeated on POST.
        if (!permissionEnvelope.HasFlag(PublicationEnvelopePermissionFlag.Delete))
            return Unauthorized();
        
        var publicationEnvelopeViewModel = await EnvelopeDeleteObject(applicationUser, envelope);
        return View(publicationEnvelopeViewModel);
    }

    /// <summary>
    /// This POST function is responsible for removing the envelope, handling the backend logic.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> EnvelopeDelete([Bind("ID")] Envelope envelope)
    {
        var actualEnvelope = await _publicationManager.FindEnvelopeByIdAsync(envelope.ID);
        if (actualEnvelope == null)
            return NotFound();
        
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser is null)
        {
            return Unauthorized();
        }
        
        var permissionEnvelope = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, actualEnvelope);
        if (!permissionEnvelope.HasFlag(PublicationEnvelopePermissionFlag.Delete))
            return Unauthorized();
        
        var result = await _publicationManager.DeleteEnvelopeAsync(actualEnvelope);
        if (result.Succeeded)
        {
            // The section id of the stored envelope is used for the redirect, since the posted one
            // carries only its ID.
            return RedirectToAction(nameof(Section), new { id = actualEnvelope.Section.ID, successMessage = "SuccessDelete" });
        }
        AddErrors(result);
        
        // On failure the view is built from the posted envelope, which holds only the ID.
        var publicationEnvelopeViewModel = await EnvelopeDeleteObject(applicationUser, envelope);
        return View(publicationEnvelopeViewModel);
    }

    /// <summary>
    /// This function is responsible for creating the view model responsible for EnvelopeDelete.
    /// Works in a similar fashion as the function EnvelopeEditObject.
    /// </summary>
    private async Task<PublicationEnvelopeViewModel> EnvelopeDeleteObject(ApplicationUser applicationUser, Envelope envelope)
    {
        var envelopeViewModel = new PublicationEnvelopeViewModel
        {
            Envelope = envelope,
            Permission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, envelope),
        };
        foreach (Section sectionForPath in await _publicationManager.GetEnvelopePathAsync(envelope))
        {
            var sectionForPathPermission =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, sectionForPath);
            if (sectionForPathPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                envelopeViewModel.EnvelopePath.Add(new PublicationSectionViewModel
                    { Section = sectionForPath, Permission = sectionForPathPermission, Sections = null, Envelopes = null, SectionPath = null });
        }

        return envelopeViewModel;
    }

    #endregion
}
