/*
 * Builds a paged, sortable, filterable table that shows, for one publication section, whether each
 * group in the signed-in user's repository "Publication" role holds the Read, Owner and Approver
 * claims on that section. The GET action checks the user, loads the section and requires the
 * Permission flag. It then gathers the parent path the user may see and builds one summary row per
 * group and claim kind. Those rows go through NewGetTableSetup with a sort callback and a filter
 * callback, and the result is paged into the view model handed to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.Models.Publication;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.PublicationViewModels;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Controllers
{
	[Authorize]
	public partial class PublicationController : Controller
	{
        [HttpGet]
        public async Task<IActionResult> SectionPermissionsGroups(Models.ManageUserModels.TableSetupData tableSetupData, int id, SectionClaimFlag permission = SectionClaimFlag.None, string message = "")
		{
			// This name is both the key passed to NewGetTableSetup and the TableSetupName value
			// the view receives, so the two must stay identical.
			var dicTableName = "Publication_PackagePermissionsGroups";

            var user = await _userManager.GetUserAsync(this.User);
            // A request whose principal maps to no stored user gets 401 before any section lookup
            // happens.
            if (user == null)
            {
                return Unauthorized();
            }

            var section = await _publicationManager.FindSectionByIdAsync(id);
	        if (section == default)
	        {
		        return NotFound();
	        }

            // The user's claims on this section are turned into permission flags, and without the
            // Permission flag the page is refused with 401 rather than 404.
            var permissionFlag = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!permissionFlag.HasFlag(PublicationSectionPermissionFlag.Permission))
            {
                return Unauthorized();
            }

            var sectionViewModel = new PublicationSectionViewModel()
			{
				Section = section,
				Permission = permissionFlag | PublicationSectionPermissionFlag.PermissionUsers,
				Sections = null,
                Envelopes = null
			};
			// Only ancestors where the user holds Structure are added, so the breadcrumb path can
			// skip sections the user cannot see structurally.
			foreach (var sectionForPath in await _publicationManager.GetParentPathAsync(section))
			{
                var permissionFlagPath = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);
                if (permissionFlagPath.HasFlag(PublicationSectionPermissionFlag.Structure))
				{
					sectionViewModel.SectionPath.Add(new PublicationSectionViewModel()
					{
						Section = sectionForPath,
						Permission = permissionFlagPath,
                        Envelopes = null,
                        Sections = null
					});
				}
			}
			var publicationPermissionRowSummaries = new List<PublicationPermissionSummary>();
			// Groups are taken from the user's own repository and its "Publication" role, so
			// groups of other repositories never appear.
			var groups = await _groupManager.GetGroupsInRepoRoleAsync(await _repoManager.FindByIdAsync(user.RepositoryId), "Publication");
			foreach (var group in groups)
			{
				var claim = await _publicationManager.SolveSectionClaims(group, section, null);
				// A permission of None yields all three rows per group; otherwise each set flag
				// picks a row, e.g. Read|Approver with 4 groups gives 8 rows, with HasAccess
				// always reflecting the group's actual claim.
				if (permission.HasFlag(SectionClaimFlag.Read) || permission.Equals(SectionClaimFlag.None))
				{
					publicationPermissionRowSummaries.Add(new PublicationPermissionSummary()
					{
						Group = group,
						HasAccess = claim.HasFlag(SectionClaimFlag.Read),
						Permission = SectionClaimFlag.Read
					});
				}
				if (permission.HasFlag(SectionClaimFlag.Owner) || permission.Equals(SectionClaimFlag.None))
				{
					publicationPermissionRowSummaries.Add(new PublicationPermissionSummary()
					{
						Group = group,
						HasAccess = claim.HasFlag(SectionClaimFlag.Owner),
						Permission = SectionClaimFlag.Owner
					});
				}
                if (permission.HasFlag(SectionClaimFlag.Approver) || permission.Equals(SectionClaimFlag.None))
                {
                    publicationPermissionRowSummaries.Add(new PublicationPermissionSummary()
                    {
                        Group = group,
                        HasAccess = claim.HasFlag(SectionClaimFlag.Approver),
                        Permission = SectionClaimFlag.Approver
                    });
                }
            }

            ViewData["TableSetupName"] = dicTableName;
			// NewGetTableSetup takes the table name, the full row list and the request's table
			// settings, and returns the table setup plus the processed list; the first callback
			// sorts, the second filters.
			var (tableSetup, publicationPermissionSummaries) = this.NewGetTableSetup(dicTableName, publicationPermissionRowSummaries, tableSetupData, (inTableSetup, inList, tableName) =>
				{
					// A sort column that matches no case leaves the list in its built order; Type
					// "ASC" sorts ascending and any other value descending.
					switch (inTableSetup.Sorting.Name)
					{
						case "Permission":
							// Rows are ordered by the localized label looked up as "perm_model_"
							// plus the enum name, so the order follows the display language, not
							// the enum value.
							inList = inTableSetup.Sorting.Type == "ASC"
								? inList.OrderBy(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value)
									.ToList()
								: inList.OrderByDescending(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value)
									.ToList();
							break;
						case "Group.Name":
                            inList = inTableSetup.Sorting.Type == "ASC"
	                            ? inList.OrderBy(x => x.Group.Name)
		                            .ToList()
	                            : inList.OrderByDescending(x => x.Group.Name)
		                            .ToList();
                            break;
						case "Group.Description":
                            inList = inTableSetup.Sorting.Type == "ASC"
	                            ? inList.OrderBy(x => x.Group.Description)
		                            .ToList()
	                            : inList.OrderByDescending(x => x.Group.Description)
		                            .ToList();
                            break;
                        // Sorting a bool ascending puts rows without access (false) before rows
                        // with access.
                        case "HasAccess":
                            inList = inTableSetup.Sorting.Type == "ASC"
	                            ? inList.OrderBy(x => x.HasAccess)
		                            .ToList()
	                            : inList.OrderByDescending(x => x.HasAccess)
		                            .ToList();
                            break;
					}
					return inList;
				}
			, (inTableSetup, inList, tableName) =>
				{
					// Each call gets one column filter: Key names the column, Value.Type the match
					// kind and Value.Value the text; an unknown key or type leaves the list
					// unchanged.
					switch (inTableSetup.Key)
					{
						case "Permission":
							switch (inTableSetup.Value.Type)
							{
								case "equals":
									// Matching is against the same localized label the user sees,
									// compared case-insensitively by upper-casing both sides; null
									// filter text becomes empty, which keeps every row for
									// contains, starts_with and ends_with.
									inList = inList
										.Where(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value.ToUpper()
											.Equals((inTableSetup.Value.Value ?? "").ToUpper()))
										.ToList();
									break;
								case "contains":
									inList = inList
										.Where(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value.ToUpper()
											.Contains((inTableSetup.Value.Value ?? "").ToUpper()))
										.ToList();
									break;
								case "starts_with":
									inList = inList
										.Where(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value.ToUpper()
											.StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
										.ToList();
									break;
								case "ends_with":
									inList = inList
										.Where(x => _sharedLocalizer["perm_model_" + x.Permission.ToString()].Value.ToUpper()
											.EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
										.ToList();
									break;
							}
							break;
						case "Group.Name":
							switch (inTableSetup.Value.Type)
							{
								case "equals":
									// A null group name is treated as empty, so an "equals" filter
									// with empty text matches groups without a name.
									inList = inList.Where(x => (x.Group.Name ?? "")
										.ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "contains":
									inList = inList.Where(x => (x.Group.Name ?? "")
										.ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "starts_with":
									inList = inList.Where(x => (x.Group.Name ?? "")
										.ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "ends_with":
									inList = inList.Where(x => (x.Group.Name ?? "")
										.ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
							}
							break;
						case "Group.Description":
							switch (inTableSetup.Value.Type)
							{
								case "equals":
									inList = inList.Where(x => (x.Group.Description ?? "")
										.ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "contains":
									inList = inList.Where(x => (x.Group.Description ?? "")
										.ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "starts_with":
									inList = inList.Where(x => (x.Group.Description ?? "")
										.ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
								case "ends_with":
									inList = inList.Where(x => (x.Group.Description ?? "")
										.ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
									break;
							}
							break;
                        case "HasAccess":
                            switch (inTableSetup.Value.Type)
                            {
                                // The access column filters by the "checked" and "unchecked" types
                                // alone and ignores any filter text.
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

			var publicationSectionPermissionViewModel =
				new PublicationSectionPermissionViewModel()
				{
					SectionViewModel = sectionViewModel,
					InPermission = permission,
					PermissionSummary = publicationPermissionSummaries.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
					ReturnBackLink = "SectionPermissionsGroups"
                };

			// The message argument, empty by default, goes to the view unchanged.
			ViewData["Message"] = message;
			ViewData["ReturnBack"] = "SectionPermissionsGroups";

			return View(publicationSectionPermissionViewModel);
		}
	}
}
