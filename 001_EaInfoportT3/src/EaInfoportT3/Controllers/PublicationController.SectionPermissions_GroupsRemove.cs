/*
 * Lists the groups that can be removed from one permission level of a publication section, and
 * removes the groups a user selects. The GET action loads the eligible groups, lets the table
 * helper sort, filter and page them, and builds a breadcrumb path of ancestor sections. The POST
 * action removes the chosen groups, then redirects to the caller's action, or shows the GET page
 * again with errors. Both actions require the signed-in user to hold the Permission flag on the
 * section.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Publication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// used to remove groups from the permision to interact with the section (permission or structure)
        /// </summary>
        /// <param name="tableSetupData">the setup data for the table</param>
        /// <param name="id">section id</param>
        /// <param name="permission">permision level to remove groups from</param>
        /// <param name="returnBack">the name of the root action (where to go back to on cancel)</param>
        /// <param name="message">the name of the message to display</param>
        [HttpGet]
        public async Task<IActionResult> SectionPermissions_GroupsRemove(TableSetupData tableSetupData, int id, SectionClaimFlag permission, string returnBack, string message = "")
        {
            // The section is looked up before the user, so an unknown id gives 404 even to a
            // caller who is not signed in.
            var section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }
            // A null result means the request's principal does not match a stored user, and that
            // gives 401.
            var signedInUser = await _userManager.GetUserAsync(User);
            if (signedInUser == null)
            {
                return Unauthorized();
            }
            // The user's repository is passed to the group query below, so it decides which groups
            // are offered for removal.
            var signedInUserRepository = await _repoManager.FindByIdAsync(signedInUser.RepositoryId);
            if (signedInUserRepository == null)
            {
                return NotFound();
            }
            // Flags are worked out for this user on this section; only the Permission flag allows
            // managing groups here.
            var permssionFlags = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(signedInUser, section);
            if (!permssionFlags.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }

            // This gets only the ids of groups at the requested level that may be removed, then
            // loads those groups as entities for the table.
            var list = await _publicationManager.GetFiltredGroupsIdsInSectionByPermissionForRemoveAsync(signedInUserRepository, section, permission);
            var model = await _groupManager.FindByIdsAsync(list);

            // The enum is added to the name as text, so each permission level keeps its own table
            // state under a different name.
            ViewData["TableSetupName"] = "SectionPermissions_GroupsRemove" + permission;

            // The helper gets the full group list and two callbacks, one that sorts and one that
            // filters, and returns the table setup and the resulting rows.
            var (tableSetup, returnData) = NewGetTableSetup<ApplicationGroup>("SectionPermissions_GroupsRemove" + permission, model.ToList(), tableSetupData,
                (inTableSetup, inList, tableName) =>
                {
                    // Only the exact text "ASC" sorts ascending; any other type sorts descending.
                    // An unknown column leaves the order unchanged.
                    switch (inTableSetup.Sorting.Name)
                    {
                        case nameof(ApplicationGroup.Name):
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Name).ToList() : inList.OrderByDescending(x => x.Name).ToList();
                            break;

                        case nameof(ApplicationGroup.Description):
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Description).ToList() : inList.OrderByDescending(x => x.Description).ToList();
                            break;
                    }
                    return inList;

                },
                (inTableSetup, inList, tableName) =>
                {
                    // Values and filter text both become "" when null and are upper-cased, so
                    // matching ignores case: "contains" with "fin" keeps a group named "Finance".
                    // An unknown key or filter type returns the list unfiltered, and an empty
                    // filter text with "contains" keeps every row.
                    switch (inTableSetup.Key)
                    {
                        case nameof(ApplicationGroup.Name):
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

                        case nameof(ApplicationGroup.Description):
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
                }
            );


            // Sections and Envelopes stay null because this page uses the section only as a
            // header, not to list its contents.
            var vm = new PublicationSectionViewModel
            {
                Section = section,
                Permission = permssionFlags,
                Sections = null,
                Envelopes = null
            };
            // The breadcrumb adds only ancestors where the user holds the Structure flag. Others
            // are skipped, so the shown path can have gaps.
            var parentPath = await _publicationManager.GetParentPathAsync(section);
            foreach (var sectionForPath in parentPath)
            {
                var permssionFlagsForPath = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(signedInUser, sectionForPath);
                if (permssionFlagsForPath.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    vm.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = permssionFlagsForPath,
                        Envelopes = null,
                        Sections = null
                    }
                    );
                }
            }



            // Paging runs last, on the rows that were already sorted and filtered, using the page
            // number and size from the table setup.
            var returnVm = new PublicationSectionGroupViewModel
            {
                SectionViewModel = vm,
                InPermission = permission,
                Groups = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink = returnBack
            };


            // The message is a key such as "SelectedRequired" or "SuccessRemove", set by the POST
            // redirects.
            ViewData["Message"] = message;

            return View(returnVm);
        }



        /// <summary>
        /// the save action for removing groups from permission level
        /// </summary>
        /// <param name="id">the section id</param>
        /// <param name="permissionTo">the permission level to remove from (permission or structure)</param>
        /// <param name="returnBack">the name of the action to return to on cancel</param>
        /// <param name="groups">the list of groups to remove from the permission level</param>
        /// <param name="permissionIn">the permission level to return to on cancel</param>
        /// <returns>on fail returns back to the remove action (with errors), on success it returns to the returnBack action</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionPermissions_GroupsRemove(int id, SectionClaimFlag permissionTo, string returnBack, string[] groups, SectionClaimFlag? permissionIn = null)
        {
            var section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }

            var signedInUser = await _userManager.GetUserAsync(User);
            if (signedInUser == null)
            {
                return Unauthorized();
            }

            var permssionFlags = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(signedInUser, section);

            // The permission check is repeated on POST because the form can be posted without
            // going through the GET page.
            if (!permssionFlags.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }
            // An empty selection sends the user back to the list for the same level with the
            // "SelectedRequired" message, and nothing is removed.
            if (groups.Length == 0)
            {
                return RedirectToAction(nameof(PublicationController.SectionPermissions_GroupsRemove), new { id, permission = permissionTo, message = "SelectedRequired", returnBack });
            }

            // permissionIn picks the level whose list is shown afterwards. For example, removing
            // from one level while the return target shows another passes that other level;
            // without it, permissionTo is used.
            var returnPermission = permissionIn == null ? permissionTo : (SectionClaimFlag)permissionIn;

            // The posted ids are loaded as groups, and removal always uses permissionTo, not the
            // return level.
            var result = await _publicationManager.RemoveFromPermissionGroupsInSectionAsync(await _groupManager.FindByIdsAsync(groups), section, permissionTo);
            if (result.Succeeded)
            {
                // returnBack is used as the action name within this controller, and the success
                // message key goes with it.
                return RedirectToAction(returnBack, new { id, permission = returnPermission, message = "SuccessRemove" });
            }
            // Errors go into ModelState and the GET action is called directly, not through a
            // redirect, so they reach the view. The new TableSetupData resets sorting, filtering
            // and paging, and no message is passed.
            AddErrors(result);
            return await SectionPermissions_GroupsRemove(new TableSetupData(), id, returnPermission, returnBack);
        }
        
    }
}
