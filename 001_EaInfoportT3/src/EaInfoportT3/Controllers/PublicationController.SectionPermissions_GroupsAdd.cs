/*
 * Lists the groups that can be granted a chosen permission on a publication section, and grants
 * that permission to the groups the user selects. The GET action loads the section, the current
 * user and the user's repository, then fetches candidate group ids and the group records. It then
 * hands them to NewGetTableSetup with one callback for sorting and one for filtering, and pages
 * the result for the view. The POST action adds the chosen groups and redirects to the action
 * named by returnBack. Both actions refuse users who lack the Permission flag on the section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        [Microsoft.AspNetCore.Mvc.HttpGet]
        public async Task<IActionResult> SectionPermissions_GroupsAdd(TableSetupData tableSetupData, int id, SectionClaimFlag permission, string returnBack, string message = "")
        {
            // Order matters: the section is checked first, then the signed-in user, whose
            // RepositoryId is needed for the repository lookup.
            var section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null) return NotFound();
            var user = await _userManager.GetUserAsync(this.User);
            if (user == null) return Unauthorized();
            var repo = await _repoManager.FindByIdAsync(user.RepositoryId);
            if (repo == null) return NotFound();

            var publicationSectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            // Being signed in is not enough; the user's flags on this section must include
            // Permission, otherwise the request gets Unauthorized.
            if(!publicationSectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission)) return Unauthorized();
            // The manager works out the candidate group ids from the repository, the section and
            // the requested permission; the ids are then resolved to group records below.
            var usersByNameId = await _publicationManager.GetFiltredGroupIdsInSectionByPermissionForAddAsync(repo, section, permission);

            var usersByName = await _groupManager.FindByIdsAsync(usersByNameId);
            
            // The name includes the permission's string form, so each permission keeps separate
            // table state; it must stay equal to the name passed to NewGetTableSetup.
            ViewData["TableSetupName"] = "SectionPermissions_GroupAdd" + permission;
            var (tableSetup, returnData) = NewGetTableSetup(
                $"SectionPermissions_GroupAdd{permission}",
                usersByName.ToList(),
                        tableSetupData,
                (inTableSetup, inList, tableName) =>
                {
                    // Only "Name" and "Description" are sortable; any other column name leaves the
                    // list in its current order. Only the exact type "ASC" sorts ascending; every
                    // other value sorts descending.
                    switch (inTableSetup.Sorting.Name)
                    {
                        case "Name":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Name).ToList() : inList.OrderByDescending(x => x.Name).ToList();
                            break;
                        case "Description":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Description).ToList() : inList.OrderByDescending(x => x.Description).ToList();
                            break;
                    }

                    return inList;
                },
                (inTableSetup, inList, tableName) =>
                {
                    // Comparisons upper-case both sides and treat null as an empty string, so they
                    // ignore case. For example, a "contains" filter of "adm" keeps a group named
                    // "Admins". An empty value under "contains" keeps every group, while under
                    // "equals" it keeps only groups whose field is null or empty. Unknown keys or
                    // types leave the list unfiltered.
                    switch (inTableSetup.Key)
                    {
                        case "Name":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                        case "Description":
                            switch (inTableSetup.Value.Type)

                            {
                                case "equals":
                                    inList = inList.Where(x => (x.Description ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.Description ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.Description ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.Description ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                    }

                    return inList;
                });

            PublicationSectionViewModel sectionViewModel =
                new PublicationSectionViewModel() {Section = section, Permission = publicationSectionPermissionFlag, Sections = null, Envelopes = null};
            // Parent sections where the user lacks the Structure flag are left out of the path, so
            // the breadcrumb can skip levels.
            foreach (var sectionForPath in await _publicationManager.GetParentPathAsync(section))
            {
                var sectionForPathFlag =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);
                if (sectionForPathFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    sectionViewModel.SectionPath.Add(new PublicationSectionViewModel() { Section = sectionForPath, Permission = sectionForPathFlag, Envelopes = null, Sections = null});
                }
            }
            
            // Paging runs on the already sorted and filtered returnData, using the page number and
            // size from the table setup.
            var renderData = new PublicationSectionGroupViewModel
            {
                SectionViewModel = sectionViewModel,
                InPermission = permission,
                Groups = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink =  returnBack
            };

            // The message arrives through the query string from the POST redirects, such as
            // "SelectedRequired" or "SuccessAdd".
            ViewData["Message"] = message;
            return View(renderData);
        }

        [Microsoft.AspNetCore.Mvc.HttpPost]
        [Microsoft.AspNetCore.Mvc.ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionPermissions_GroupsAdd(int id, SectionClaimFlag permissionTo, string returnBack, string[] groups, SectionClaimFlag? permissionIn = null)
        {
            var section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null) return NotFound();
            var user = await _userManager.GetUserAsync(this.User);
            if (user == null) return Unauthorized();
            // The POST repeats the section and permission checks but does not look up the
            // repository.
            var publicationSectionPermissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if(!publicationSectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission)) return Unauthorized();
            
            // An empty selection adds nothing. It sends the user back to the GET list for
            // permissionTo with the "SelectedRequired" message.
            if (groups.Length == 0)
            {
                return RedirectToAction(nameof(SectionPermissions_GroupsAdd), new {id, permission = permissionTo, message = "SelectedRequired", returnBack});
            }

            // permissionIn, when supplied, only decides which permission's list the user returns
            // to. The groups themselves are always added under permissionTo.
            var returnPermission = permissionIn == null ? permissionTo : permissionIn.GetValueOrDefault();
            // The selected ids are resolved to group records first, and all of them are passed to
            // the manager in one call.
            var result = await _publicationManager.AddToPermissionGroupsInSectionAsync(await _groupManager.FindByIdsAsync(groups), section, permissionTo);

            if (result.Succeeded)
                return RedirectToAction(returnBack, new{id, permission = returnPermission, message = "SuccessAdd"});
            // On failure the result is handed to AddErrors. The remove-groups page for
            // returnPermission is then produced in this same request, not by a redirect, with a
            // fresh table setup and no message.
            AddErrors(result);
            return await SectionPermissions_GroupsRemove(new TableSetupData(), id, returnPermission, returnBack, "");
        }
    }
}
