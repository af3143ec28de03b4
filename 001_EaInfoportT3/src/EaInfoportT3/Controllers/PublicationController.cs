/*
 * Builds the per-user permission table for one publication section. The signed-in user must hold
 * the Permission right on the section. Parent sections on which that user has Structure rights
 * become the path shown with it. Each user in the repository's "Publication" role or groups is
 * then expanded into one row for each requested claim (Read, Owner, Approver), with HasAccess
 * showing whether the solved claims include it. The rows pass through NewGetTableSetup with a sort
 * callback and a filter callback, and the filtered rows are paged into the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// The permission argument picks which claim rows are built for each user: None builds all
        /// three, and otherwise each of Read, Owner and Approver set in it adds one row.
        /// tableSetupData carries the sort, filter and paging state handed to NewGetTableSetup, and
        /// message is passed to the view through ViewData.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionPermissions(TableSetupData tableSetupData, int id,
            SectionClaimFlag permission = SectionClaimFlag.None, string message = "")
        {
            // The caller is resolved from the request's claims principal; if no stored user
            // matches it, the request ends with 401 before any section lookup.
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            // An unknown section id gives 404, but only after the caller has been confirmed.
            Section section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
            {
                return NotFound();
            }

            // The caller's own rights on this section decide access. Lacking the Permission flag
            // returns 401, not 403, so a signed-in user without rights sees the same status as an
            // anonymous one.
            PublicationSectionPermissionFlag sectionPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!sectionPermission.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }
                
            // The section header model is given the caller's flags plus PermissionGroups. Sections
            // and Envelopes stay null because only the section itself and its path are filled in
            // here.
            PublicationSectionViewModel publicationSectionViewModel = new()
            {
                Section = section,
                Permission = sectionPermission | PublicationSectionPermissionFlag.PermissionGroups,
                Sections = null,
                Envelopes = null
            };
            // Each ancestor is checked on its own, and only ancestors where the caller holds
            // Structure are added to SectionPath. The path can therefore skip levels, while the
            // kept entries stay in the order GetParentPathAsync returns them.
            foreach (Section sectionForPath in await _publicationManager.GetParentPathAsync(section))
            {
                PublicationSectionPermissionFlag sectionPathPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);
                if (sectionPathPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationSectionViewModel.SectionPath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = sectionPathPermission,
                        Envelopes = null,
                        Sections= null
                    });
                }
            }
                
            List<PublicationPermissionSummary> publicationPermissionRowSummaries = new();
            // The repository is looked up from the caller's RepositoryId, so the listed users come
            // from the caller's repository and the "Publication" role or groups within it.
            IList<ApplicationUser> users = await _userManager.GetUsersInRoleRepoOrInGroupsAsync(await _repoManager.FindByIdAsync(user.RepositoryId), "Publication");
            foreach (ApplicationUser sectionUser in users)
            {
                // Each listed user object is given the caller's RepositoryId before its claims are
                // solved against the section. This changes the loaded object, not just a copy made
                // for this call.
                sectionUser.RepositoryId = user.RepositoryId;
                // The claims are solved once per user and then reused for all three row checks
                // below.
                SectionClaimFlag sectionUserPermission =
                    await _publicationManager.SolveSectionClaims(sectionUser, section, null);
                
                // Worked example: permission None with 10 users gives 30 rows; Read|Owner gives
                // 20; Approver alone gives 10. If permission holds none of the three flags and is
                // not None, no rows are made. The Equals(None) test is needed because HasFlag
                // never matches None against these flags.
                if (permission.HasFlag(SectionClaimFlag.Read) || permission.Equals(SectionClaimFlag.None))
                {
                    publicationPermissionRowSummaries.Add(new PublicationPermissionSummary
                    {
                        User = sectionUser,
                        HasAccess = sectionUserPermission.HasFlag(SectionClaimFlag.Read),
                        Permission = SectionClaimFlag.Read
                    });
                }
                // Owner row: HasAccess is true only if the solved claims contain Owner.
                if (permission.HasFlag(SectionClaimFlag.Owner) || permission.Equals(SectionClaimFlag.None))
                {
                    publicationPermissionRowSummaries.Add(new PublicationPermissionSummary
                    {
                        User = sectionUser,
                        HasAccess = sectionUserPermission.HasFlag(SectionClaimFlag.Owner),
                        Permission = SectionClaimFlag.Owner
                    });
                }
                // Approver row, built the same way; for each user the rows are always added in the
                // order Read, Owner, Approver.
                if (permission.HasFlag(SectionClaimFlag.Approver) || permission.Equals(SectionClaimFlag.None))
                {
                    publicationPermissionRowSummaries.Add(new PublicationPermissionSummary
                    {
                        User = sectionUser,
                        HasAccess = sectionUserPermission.HasFlag(SectionClaimFlag.Approver),
                        Permission = SectionClaimFlag.Approver
                    });
                }
            }

            TableSetup tableSetup;
            IList<PublicationPermissionSummary> filteredRow;
            // The same table name is stored in ViewData and passed to NewGetTableSetup, so the
            // view and the saved table state refer to one key.
            ViewData["TableSetupName"] = "Publication_SectionPermissions";
            (tableSetup, filteredRow) = NewGetTableSetup<PublicationPermissionSummary>("Publication_SectionPermissions", publicationPermissionRowSummaries, tableSetupData, (inTableSetup, inList, tableName) => {
                // Sort callback. Sorting.Name picks the column; Type "ASC" sorts ascending, and
                // any other value sorts descending. An unknown column name returns the list in its
                // original order.
                switch (inTableSetup.Sorting.Name)
                {
                    // The Permission column sorts by its localized label (for example the resource
                    // "perm_pub_Read"), not by enum value, so the order can change with the
                    // request culture.
                    case "Permission":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value).ToList()
                            : inList.OrderByDescending(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value).ToList();
                        break;
                    case "User.UserName":
                        // Null user fields sort as empty strings, so users with no value come
                        // first when ascending and last when descending.
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.User.UserName ?? "").ToList()
                            : inList.OrderByDescending(x => x.User.UserName ?? "").ToList();
                        break;
                    case "User.FirstName":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.User.FirstName ?? "").ToList()
                            : inList.OrderByDescending(x => x.User.FirstName ?? "").ToList();
                        break;
                    case "User.SurName":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.User.SurName ?? "").ToList()
                            : inList.OrderByDescending(x => x.User.SurName ?? "").ToList();
                        break;
                    case "User.Email":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.User.Email ?? "").ToList()
                            : inList.OrderByDescending(x => x.User.Email ?? "").ToList();
                        break;
                    case "User.Department":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.User.Department ?? "").ToList()
                            : inList.OrderByDescending(x => x.User.Department ?? "").ToList();
                        break;
                    case "HasAccess":
                        // HasAccess is a bool, so ascending puts rows without access (false)
                        // before rows with access (true).
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.HasAccess).ToList()
                            : inList.OrderByDescending(x => x.HasAccess).ToList();
                        break;
                }
                return inList;
            }, (inTableSetup, inList, tableName) => {
                // Filter callback. It receives one column filter as Key and Value: Key names the
                // column and Value.Type the match kind. An unknown key or match type leaves the
                // list unchanged.
                switch (inTableSetup.Key)
                {
                    case "Permission":
                        // Text filters compare both sides after ToUpper, so matching ignores case.
                        // A null filter value becomes "", so "contains", "starts_with" and
                        // "ends_with" then keep every row, while "equals" keeps only rows whose
                        // field is empty.
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Permission filters match against the same localized label that
                                // is shown and sorted, so the filter text must be in the user's
                                // language, not the enum name.
                                inList = inList.Where(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value.ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value.ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value.ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => _sharedLocalizer[$"perm_pub_{x.Permission}"].Value.ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "User.UserName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Null user fields are treated as "" here too. For example,
                                // "equals" with an empty filter keeps exactly the users whose
                                // UserName is null or empty.
                                inList = inList.Where(x => (x.User.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.User.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.User.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.User.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "User.FirstName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.User.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.User.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.User.FirstName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.User.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "User.SurName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.User.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.User.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.User.SurName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.User.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "User.Email":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.User.Email ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.User.Email ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.User.Email ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.User.Email ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "User.Department":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.User.Department ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.User.Department ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.User.Department ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.User.Department ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "HasAccess":
                        // HasAccess filters use only Value.Type and ignore Value.Value: "checked"
                        // keeps rows with access and "unchecked" keeps rows without.
                        switch (inTableSetup.Value.Type)
                        {
                            case "checked":
                                inList = inList.Where(x => x.HasAccess).ToList();
                                break;
                            case "unchecked":
                                inList = inList.Where(x => !x.HasAccess).ToList();
                                break;
                        }
                        break;
                }
                return inList;
            });
            
            // Only the filtered rows are paged, using the page number and size held in the
            // returned tableSetup. InPermission passes the requested claim filter on, and
            // ReturnBackLink names this action.
            PublicationSectionPermissionViewModel publicationSectionPermissionViewModel = new()
            {
                SectionViewModel = publicationSectionViewModel,
                InPermission = permission,
                PermissionSummary = filteredRow.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink = "SectionPermissions"
            };
            // The message is shown as given, and an empty string is the default when none is
            // passed.
            ViewData["Message"] = message;
            return View(publicationSectionPermissionViewModel);
        }
    }
}
