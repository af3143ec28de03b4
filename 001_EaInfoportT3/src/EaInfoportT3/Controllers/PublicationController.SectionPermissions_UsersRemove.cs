/*
 * Lists the users who hold a given section claim and removes selected ones from it. The GET action
 * checks that the section exists, that a caller is signed in and that the caller has the
 * Permission flag on it. It then loads candidate users for the caller's repository and sorts,
 * filters and pages them through NewGetTableSetup. It also builds a breadcrumb of ancestor
 * sections. The POST action repeats the same checks, removes the claim from the chosen users, and
 * then either redirects to the action named by returnBack or re-renders the GET view with errors.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using EaInfoportT3.Models.ManageUserModels;
using Microsoft.AspNetCore.Mvc.Infrastructure;

namespace EaInfoportT3.Controllers;

public partial class PublicationController : Controller
{
    [HttpGet]
    public async Task<IActionResult> SectionPermissions_UsersRemove(
        TableSetupData tableSetupData,
        int id,
        SectionClaimFlag permission,
        string returnBack,
        string message = "")
    {
        var section = await _publicationManager.FindSectionByIdAsync(id);

        // An unknown section id gives 404 before any user lookup, so the permission checks below
        // always have a section to work on.
        if (section == null) return NotFound();

        var applicationUser = await _userManager.GetUserAsync(User);

        if (applicationUser == null)
            return Unauthorized();

        var permissionPage = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);

        // Being signed in is not enough: without the Permission flag on this section the caller
        // gets 401, the same result as an anonymous request.
        if (!permissionPage.HasFlag(PublicationSectionPermissionFlag.Permission))
            return Unauthorized();

        // The candidate ids come from the publication manager, given the repository found by the
        // caller's RepositoryId, the section and the requested permission. FindByIdsAsync then
        // loads those ids as full user records.
        var usersCall = await _userManager.FindByIdsAsync(await _publicationManager.GetFilteredUserIdsInSectionByPermissionForRemoveAsync(await _repoManager.FindByIdAsync((await _userManager.GetUserAsync(User)).RepositoryId), section, permission));
        
        // The table name joins the action name and the permission enum's name. Each permission's
        // removal table therefore gets a distinct name, and the view reads the same name from
        // ViewData.
        ViewData["TableSetupName"] = "SectionPermissions_UsersRemove" + permission;
        // The first callback sorts and the second filters. returnData is the list after both have
        // run, and tableSetup supplies the paging values used further down.
        var (tableSetup, returnData) = this.NewGetTableSetup("SectionPermissions_UsersRemove" + permission, usersCall.ToList(), tableSetupData,
            (inTableSetup, inList, tableName) =>
            {
                // Sorting.Type "ASC" sorts ascending and any other value sorts descending. A
                // column name not listed leaves the order unchanged. Null fields compare as "", so
                // users with no department come first when sorting Department ascending.
                inList = inTableSetup.Sorting.Name switch
                {
                    "UserName" => inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.UserName ?? "").ToList() : inList.OrderByDescending(x => x.UserName ?? "").ToList(),
                    "FirstName" => inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.FirstName ?? "").ToList() : inList.OrderByDescending(x => x.FirstName ?? "").ToList(),
                    "SurName" => inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.SurName ?? "").ToList() : inList.OrderByDescending(x => x.SurName ?? "").ToList(),
                    "Email" => inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Email ?? "").ToList() : inList.OrderByDescending(x => x.Email ?? "").ToList(),
                    "Department" => inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Department ?? "").ToList() : inList.OrderByDescending(x => x.Department ?? "").ToList(),
                    _ => inList
                };
                return inList;
            },
            (inTableSetup, inList, tableName) =>
            {
                // Key selects the column and Value.Type selects the operator. Both sides are
                // upper-cased, so matching ignores case: Email "contains" with "ab" keeps
                // "xAB@host". A null filter value becomes "", so "contains" with no text keeps
                // every row. An unknown column or operator leaves the list as it is.
                inList = inTableSetup.Key switch
                {
                    "UserName" => inTableSetup.Value.Type switch
                    {
                        "equals" => inList.Where(x => (x.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "contains" => inList.Where(x => (x.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "starts_with" => inList.Where(x => (x.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "ends_with" => inList.Where(x => (x.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        _ => inList
                    },
                    "FirstName" => inTableSetup.Value.Type switch
                    {
                        "equals" => inList.Where(x => (x.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "contains" => inList.Where(x => (x.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "starts_with" => inList.Where(x => (x.FirstName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "ends_with" => inList.Where(x => (x.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        _ => inList
                    },
                    "SurName" => inTableSetup.Value.Type switch
                    {
                        "equals" => inList.Where(x => (x.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "contains" => inList.Where(x => (x.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "starts_with" => inList.Where(x => (x.SurName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "ends_with" => inList.Where(x => (x.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        _ => inList
                    },
                    "Email" => inTableSetup.Value.Type switch
                    {
                        "equals" => inList.Where(x => (x.Email ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "contains" => inList.Where(x => (x.Email ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "starts_with" => inList.Where(x => (x.Email ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "ends_with" => inList.Where(x => (x.Email ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        _ => inList
                    },
                    "Department" => inTableSetup.Value.Type switch
                    {
                        "equals" => inList.Where(x => (x.Department ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "contains" => inList.Where(x => (x.Department ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "starts_with" => inList.Where(x => (x.Department ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        "ends_with" => inList.Where(x => (x.Department ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList(),
                        _ => inList
                    },
                    _ => inList
                };
                return inList;
            });

        // Sections and Envelopes stay null because this page shows only the section, the caller's
        // flags and the user table.
        var q = new PublicationSectionViewModel
        {
            Section = section,
            Permission = permissionPage,
            Sections = null,
            Envelopes = null
        };

        // Flags are computed again for each ancestor, and only ancestors where the caller has
        // Structure join the breadcrumb. Ancestors without it are skipped, so the path can have
        // gaps.
        foreach (var sec in await _publicationManager.GetParentPathAsync(section))
        {
            var permissionInSection = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, sec);
            if (permissionInSection.HasFlag(PublicationSectionPermissionFlag.Structure))
                q.SectionPath.Add(new PublicationSectionViewModel()
                {
                    Section = sec,
                    Permission = permissionInSection,
                    Envelopes = null,
                    Sections = null
                });
        }

        // Paging is applied last, to the already sorted and filtered list, using the page number
        // and size from tableSetup.
        var model = new PublicationSectionUserViewModel()
        {
            SectionViewModel = q,
            InPermission = permission,
            Users = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
            ReturnBackLink = returnBack
        };
        // The view shows this message, for example "SelectedRequired" or "SuccessRemove" passed
        // back from the POST action.
        ViewData["Message"] = message;
        return View(model);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> SectionPermissions_UsersRemove(
        int id,
        SectionClaimFlag permissionTo,
        string returnBack,
        string[] users,
        SectionClaimFlag? permissionIn = null)
    {
        var section = await _publicationManager.FindSectionByIdAsync(id);

        if (section == null) return NotFound();

        ApplicationUser? applicationUser = await _userManager.GetUserAsync(User);

        if (applicationUser == null)
            return Unauthorized();

        var permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);

        if (!permission.HasFlag(PublicationSectionPermissionFlag.Permission))
            return Unauthorized();

        // An empty selection removes nothing. It redirects back to the GET page for the same
        // permission with the "SelectedRequired" message.
        if (users.Length == 0)
            return RedirectToAction("SectionPermissions_UsersRemove", new
            {
                id,
                permission = permissionTo,
                message = "SelectedRequired",
                returnBack
            });

        // permissionIn lets the follow-up page show a different permission from the one just
        // removed. When it is absent, the removed permission permissionTo is used.
        var returnPermission = permissionIn == null ? permissionTo : (SectionClaimFlag)permissionIn;
        var removeResult = await _publicationManager.RemoveFromPermissionUsersInSectionAsync(await _userManager.FindByIdsAsync(users), section, permissionTo);

        // Here returnBack is used as an action name for the redirect, while the GET action hands
        // the same value to the view as ReturnBackLink.
        if (removeResult.Succeeded)
            return RedirectToAction(returnBack, new { id, permission = returnPermission, message = "SuccessRemove" });
        // The failed result's errors go to AddErrors before the view is rendered again, so the
        // error details it records are available to that view.
        AddErrors(removeResult);
        // The GET action is called directly on this same controller with an empty TableSetupData.
        // Its table starts from a new setup, and anything AddErrors recorded on this controller
        // stays visible to the view it returns.
        var returnItem = await SectionPermissions_UsersRemove(new(), id, returnPermission, returnBack, "");
        return returnItem;
    }
}
