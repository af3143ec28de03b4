/*
 * Builds a report of how one user's permission on a section comes about, for a logged-in user who
 * holds the Permission flag on that section. After the user, section and rights checks, it makes
 * one row for each ancestor in the section's parent path and a last row for the section itself.
 * Each row shows the section, the section whose claim was picked for it, whether the user's
 * resolved claims contain the requested permission, and the claim's type and name. The rows go
 * into a detail model, and a breadcrumb path listing only ancestors where the viewer has Structure
 * rights is added before the view is rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        // Permissions reports
        #region PermissionsReport
        #region Section

        [HttpGet]
        public async Task<IActionResult> SectionPermissionsDetail(int sectionId, string userId, SectionClaimFlag permission, SectionClaimFlag inPermission)
        {
            // Find logged in user
            ApplicationUser loggedInUser = await _userManager.GetUserAsync(this.User);
            // A request without a resolvable signed-in user stops here, before any section lookup.
            if (loggedInUser == null)
            {
                return this.Unauthorized();
            }

            // Find section
            Section section = await _publicationManager.FindSectionByIdAsync(sectionId);
            if (section == null)
            {
                return this.NotFound();
            }

            // User must have permission permission on the section
            var sectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(loggedInUser, section);
            // Only the Permission bit gates this report, so a viewer who can read a section but
            // lacks Permission still gets Unauthorized.
            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return this.Unauthorized();
            }

            // Find user
            ApplicationUser actualUser = await _userManager.FindByIdAsync(userId);

            // Rows are added in parent-path order with the requested section last, and the view
            // receives them in that order.
            List<PublicationPermissionDetailRow> publicationPermissionRowDetail = new List<PublicationPermissionDetailRow> { };

            // Add path rows
            foreach (var parentSection in await _publicationManager.GetParentPathAsync(section))
            {
                Section pathSection = parentSection;
                // The first entry's first pair gives the section that supplied the claim (its Key)
                // and a string pair that holds the claim type and claim name (its Value).
                var sectionClaims = await _publicationManager.GrepSectionClaims(actualUser, pathSection, permission);
                // Section carries the viewer's own rights on the path section, while HasAccess is
                // worked out from the inspected user's resolved claims; Enum.HasFlag needs every
                // bit of permission to be set, so a permission with no bits set always yields
                // true.
                publicationPermissionRowDetail.Add(new PublicationPermissionDetailRow
                {
                    Section = new PublicationSectionViewModel
                    {
                        Section = pathSection,
                        Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(loggedInUser, pathSection),
                        Envelopes = null,
                        SectionPath = null,
                        Sections = null
                    },
                    SectionPermission = new PublicationSectionViewModel
                    {
                        Section = sectionClaims.First().Value.First().Key,
                        Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(loggedInUser, sectionClaims.First().Value.First().Key),
                        Envelopes = null,
                        SectionPath = null,
                        Sections = null
                    },
                    HasAccess = (await _publicationManager.SolveSectionClaims(actualUser, pathSection, null)).HasFlag(permission),
                    ClaimType = (PublicationClaimType)Enum.Parse(
                        typeof(PublicationClaimType),
                        sectionClaims.First().Value.First().Value.Key.Replace(" ", ""),
                        true),
                    ClaimName = (PublicationClaimName)Enum.Parse(
                        typeof(PublicationClaimName),
                        sectionClaims.First().Value.First().Value.Value,
                        true)
                });
            }

            // Add root row
            var sectionClaimsRoot = await _publicationManager.GrepSectionClaims(actualUser, section, permission);
            // This row matches the path rows but reuses sectionPermissionFlag, which was already
            // computed for the viewer on the requested section.
            publicationPermissionRowDetail.Add(new PublicationPermissionDetailRow
            {
                Section = new PublicationSectionViewModel
                {
                    Section = section,
                    Permission = sectionPermissionFlag,
                    Envelopes = null,
                    SectionPath = null,
                    Sections = null
                },
                SectionPermission = new PublicationSectionViewModel
                {
                    Section = sectionClaimsRoot.First().Value.First().Key,
                    Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(loggedInUser, sectionClaimsRoot.First().Value.First().Key),
                    Envelopes = null,
                    SectionPath = null,
                    Sections = null
                },
                HasAccess = (await _publicationManager.SolveSectionClaims(actualUser, section, null)).HasFlag(permission),
                ClaimType = (PublicationClaimType)Enum.Parse(
                    typeof(PublicationClaimType),
                    sectionClaimsRoot.First().Value.First().Value.Key.Replace(" ", ""),
                    true),
                ClaimName = (PublicationClaimName)Enum.Parse(
                    typeof(PublicationClaimName),
                    sectionClaimsRoot.First().Value.First().Value.Value,
                    true)
            });

            // InPermission is only passed through to the view, and no step in this method reads
            // it.
            PublicationPermissionDetail publicationPermissionDetail = new PublicationPermissionDetail
            {
                Section = new PublicationSectionViewModel
                {
                    Section = section,
                    Permission = sectionPermissionFlag
                },
                User = actualUser,
                Permission = permission,
                DetailRows = publicationPermissionRowDetail,
                InPermission = inPermission
            };

            // Prepare path details
            foreach (var parentSection in await _publicationManager.GetParentPathAsync(section))
            {
                // The parent path is fetched a second time here, this time to build the breadcrumb
                // rather than the detail rows.
                Section pathSection = parentSection;
                PublicationSectionPermissionFlag pathPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(loggedInUser, pathSection);
                // An ancestor without Structure rights for the viewer still has a detail row above
                // but is left out of this breadcrumb, so the two lists can differ in length.
                if (pathPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationPermissionDetail.Section.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = pathSection,
                        Permission = pathPermission,
                        Envelopes = null,
                        Sections = null
                    });
                }
            }

            // Return result to the view
            return View(publicationPermissionDetail);
        }

        #endregion
        #endregion
    }
}
