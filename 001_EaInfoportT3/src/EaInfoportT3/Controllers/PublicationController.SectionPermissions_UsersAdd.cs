/*
 * Two actions let a user who holds the Permission right on a publication section grant a section
 * permission to other users. The GET action checks that the section, the signed-in user and that
 * user's repository all exist and that the user holds the right. It then loads the candidate
 * users, runs them through the shared table helper NewGetTableSetup with sort and filter
 * callbacks, and builds the page model with a breadcrumb of ancestor sections and one page of
 * users. The POST action repeats the section and right checks and grants the chosen permission to
 * the posted user ids. On success it redirects to the action named by returnBack; on failure it
 * calls the GET action directly so the same request renders the page again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Controller for managing publication sections and their permissions.
    /// Decorated with <see cref="AuthorizeAttribute"/> so all logged-in users can access basic actions,
    /// but fine-grained permission checks are done via PublicationManager.
    /// </summary>
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Renders the picker for one permission on one section; tableSetupData carries the
        /// caller's paging, sorting and filtering choices, and message is a key that the POST
        /// action supplies after a redirect.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionPermissions_UsersAdd(TableSetupData tableSetupData, int id,
            SectionClaimFlag permission, string returnBack, string message = "")
        {
            // The section is resolved first, so an unknown id returns 404 before any user or
            // repository lookup runs.
            Section section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }

            // A request whose principal does not map to a stored user gets 401 here.
            ApplicationUser user = await _userManager.GetUserAsync(User);

            if (user == null)
            {
                return Unauthorized();
            }

            ApplicationUser tempUser = await _userManager.GetUserAsync(User);
            // The repository comes from the signed-in user's RepositoryId and limits which users
            // can be offered; a missing repository gives 404.
            Repository repository = await _repoManager.FindByIdAsync(tempUser.RepositoryId);

            if (repository == null)
            {
                return NotFound();
            }

            // The caller's effective flags on this section are computed from their claims, and the
            // same value is later stored in the view model. HasFlag tests only the Permission bit,
            // so a value that combines Permission with other bits also passes.
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);

            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }

            // The manager returns the ids of users in the repository who may still receive this
            // permission on the section, and those ids are then loaded as user records.
            IList<ApplicationUser> users =
                await _userManager.FindByIdsAsync(await _publicationManager
                    .GetFilteredUserIdsInSectionByPermissionForAddAsync(repository, section, permission));

            // The permission enum's name is appended, so each permission value gets its own table
            // name and keeps its own paging, sorting and filtering state in the helper.
            string outsideTableName = "SectionPermissions_UsersAdd" + permission;

            // Gives the view the same table name the helper uses, so the view's table controls
            // refer to this table's state.
            ViewData["TableSetupName"] = outsideTableName;

            (TableSetup tableSetup, IList<ApplicationUser> returnData) = NewGetTableSetup<ApplicationUser>(
                outsideTableName,
                users.ToList(), tableSetupData,
                (inTableSetup, inList, tableName) =>
                {
                    // Sort callback: a column name that matches none of the cases leaves the list
                    // in its incoming order.
                    switch (inTableSetup.Sorting.Name)
                    {
                        case "UserName":
                            // The direction check is an exact, case-sensitive comparison, so any
                            // Type other than "ASC", including "asc" or null, sorts descending.
                            // Null field values sort as empty strings, which puts them first when
                            // ascending.
                            if (inTableSetup.Sorting.Type == "ASC")
                            {
                                inList = inList.OrderBy(x => x.UserName ?? "").ToList();
                            }
                            else
                            {
                                inList = inList.OrderByDescending(x => x.UserName ?? "").ToList();
                            }

                            break;
                        case "FirstName":
                            if (inTableSetup.Sorting.Type == "ASC")
                            {
                                inList = inList.OrderBy(x => x.FirstName ?? "").ToList();
                            }
                            else
                            {
                                inList = inList.OrderByDescending(x => x.FirstName ?? "").ToList();
                            }

                            break;
                        case "SurName":
                            if (inTableSetup.Sorting.Type == "ASC")
                            {
                                inList = inList.OrderBy(x => x.SurName ?? "").ToList();
                            }
                            else
                            {
                                inList = inList.OrderByDescending(x => x.SurName ?? "").ToList();
                            }

                            break;
                        case "Email":
                            if (inTableSetup.Sorting.Type == "ASC")
                            {
                                inList = inList.OrderBy(x => x.Email ?? "").ToList();
                            }
                            else
                            {
                                inList = inList.OrderByDescending(x => x.Email ?? "").ToList();
                            }

                            break;
                        case "Department":
                            if (inTableSetup.Sorting.Type == "ASC")
                            {
                                inList = inList.OrderBy(x => x.Department ?? "").ToList();
                            }
                            else
                            {
                                inList = inList.OrderByDescending(x => x.Department ?? "").ToList();
                            }

                            break;
                    }

                    // Returns a new list when a sort ran, or otherwise the list it received.
                    return inList;
                },
                (inTableSetup, inList, tableName) =>
                {
                    // Filter callback: Key names the column and Value holds the match Type and the
                    // text to match. An unknown column or match type leaves the list unchanged.
                    switch (inTableSetup.Key)
                    {
                        case "UserName":
                            // Both sides are upper-cased with the current culture before
                            // comparing, so matching ignores case. For example, "contains" with
                            // "son" keeps a user named "Jackson", because "JACKSON" contains
                            // "SON".
                            switch (inTableSetup.Value.Type)
                            {
                                // With an empty or null filter text, "equals" keeps only users
                                // whose field is null or empty, while the other three match types
                                // keep every user.
                                case "equals":
                                    inList = inList.Where(x =>
                                        (x.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x =>
                                        (x.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x =>
                                        (x.UserName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x =>
                                        (x.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                            }

                            break;
                        case "FirstName":
                            // FirstName uses the same four match types and the same null-to-empty
                            // rule as UserName.
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x =>
                                        (x.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x =>
                                        (x.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x =>
                                        (x.FirstName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x =>
                                        (x.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                            }

                            break;
                        case "SurName":
                            // SurName filtering follows the same pattern: null fields compare as
                            // empty and case is ignored.
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x =>
                                        (x.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x =>
                                        (x.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x =>
                                        (x.SurName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x =>
                                        (x.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                            }

                            break;
                        case "Email":
                            // Email matches are case-insensitive as well, so "starts_with" with
                            // "ADMIN" also matches addresses that begin with lower-case "admin".
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x =>
                                        (x.Email ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x =>
                                        (x.Email ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x =>
                                        (x.Email ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x =>
                                        (x.Email ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                            }

                            break;
                        case "Department":
                            // Department is the last filterable column; any other key falls
                            // through the outer switch without filtering.
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x =>
                                        (x.Department ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x =>
                                        (x.Department ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x =>
                                        (x.Department ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                    ).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x =>
                                        (x.Department ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "")
                                            .ToUpper())
                                    ).ToList();
                                    break;
                            }

                            break;
                    }

                    // The filtered list goes back to the helper, which returns the final list as
                    // returnData together with the table setup whose paging is used below.
                    return inList;
                });

            // Sections and Envelopes are set to null because this page shows only the section
            // itself and its breadcrumb, not its child sections or envelopes.
            PublicationSectionViewModel publicationSectionViewModel = new PublicationSectionViewModel()
            {
                Section = section,
                Permission = sectionPermissionFlag,
                Sections = null,
                Envelopes = null
            };

            // Each ancestor's flags are computed separately for the same user, and an ancestor
            // joins the breadcrumb only if the user holds Structure on it. A user with Permission
            // here but without Structure on some parent sees a breadcrumb with gaps.
            ICollection<Section> sectionPath = await _publicationManager.GetParentPathAsync(section);

            foreach (Section sectionForPath in sectionPath)
            {
                PublicationSectionPermissionFlag sectionForPathPermissionFlag =
                    await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);

                if (sectionForPathPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationSectionViewModel.SectionPath.Add(new PublicationSectionViewModel()
                    {
                        Section = sectionForPath,
                        Permission = sectionForPathPermissionFlag,
                        Envelopes = null,
                        Sections = null
                    });
                }
            }

            // Only one page of the filtered and sorted users reaches the view, cut by the page
            // number and page size the table setup resolved. InPermission tells the view which
            // permission the selection will grant.
            PublicationSectionUserViewModel viewModel = new PublicationSectionUserViewModel()
            {
                SectionViewModel = publicationSectionViewModel,
                InPermission = permission,
                Users = returnData
                    .ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink = returnBack
            };

            // Message holds a key such as "SelectedRequired" or "SuccessAdd" from the POST action,
            // or an empty string when the page is opened directly.
            ViewData["Message"] = message;
            return View(viewModel);
        }

        /// <summary>
        /// Grants permissionTo to the posted user ids. The antiforgery attribute rejects posts that
        /// lack a valid token before this code runs.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SectionPermissions_UsersAdd(
            int id, SectionClaimFlag permissionTo, string returnBack, string[] users,
            SectionClaimFlag? permissionIn = null)
        {
            // The section and caller checks repeat those of the GET action, because a post can
            // arrive without the page ever being rendered. The repository check is not repeated
            // here.
            Section section = await _publicationManager.FindSectionByIdAsync(id);

            if (section == null)
            {
                return NotFound();
            }

            ApplicationUser user = await _userManager.GetUserAsync(User);

            if (user == null)
            {
                return Unauthorized();
            }

            // The same Permission bit is required here as in the GET action, so the right is
            // checked again when the grant is made.
            PublicationSectionPermissionFlag sectionPermissionFlag =
                await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);

            if (!sectionPermissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }

            // An empty selection sends the user back to the picker for the same permission, with
            // the "SelectedRequired" message key and the original return target.
            if (users.Length == 0)
            {
                return RedirectToAction("SectionPermissions_UsersAdd",
                    new { id, permission = permissionTo, message = "SelectedRequired", returnBack });
            }

            // permissionIn lets the caller come back to a page that lists a different permission
            // from the one just granted. When it is omitted, the return page shows permissionTo.
            SectionClaimFlag returnPermission = (permissionIn ?? permissionTo);

            // The posted ids are loaded as users and handed to the manager together with the
            // permission to grant. The returned IdentityResult decides which branch runs next.
            IdentityResult result =
                await _publicationManager.AddToPermissionUsersInSectionAsync(
                    await _userManager.FindByIdsAsync(users), section, permissionTo);

            // returnBack is used as an action name on this controller and is passed the section
            // id, the return permission and the "SuccessAdd" message key.
            if (result.Succeeded)
            {
                // returnBack is used as an action name on this controller, and returnPermission is
                // passed to it as the permission it reads.
                return RedirectToAction(returnBack, new { id, permission = returnPermission, message = "SuccessAdd" });
            }

            // The failed result is passed to AddErrors before the page is rebuilt, so anything it
            // records on this request is still present when the view renders.
            AddErrors(result);

            // The GET action runs inside this same request instead of through a redirect, with a
            // fresh table setup and no message key. It re-runs every GET check, including the
            // repository lookup, and shows returnPermission rather than permissionTo.
            return await SectionPermissions_UsersAdd(new TableSetupData(), id, returnPermission,
                returnBack);
        }
    }
}
