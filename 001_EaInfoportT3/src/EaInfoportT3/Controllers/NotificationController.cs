/*
 * Serves the notification-subscription pages: three table views list subscriptions for the
 * signed-in user's repository, for the user alone, or for the whole portal, and action methods
 * change a subscription's interval. Every listing loads subscriptions from NotificationManager and
 * passes them through CshtmlTable with the static sort and filter helpers at the bottom. It then
 * pages the result into a NotificationOverviewMV. Interval changes for another user's subscription
 * go through RefusalOfSubscriptionChangeAsync first and then redirect to the diagram detail page.
 * Changes to the caller's own subscription redirect back to the repository view. The diagram
 * detail page resolves the subscribed element through TreeManager and deletes the subscription
 * when that lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Drawing;
using System.IO;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.WebUtilities;
using EaInfoportT3.Controllers;
using EaInfoportT3.Models.RepositoryViewModels;
using MailKit;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Repository;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.NotificationModels;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Configuration = Microsoft.Extensions.Configuration;
using EaInfoportT3.Helpers;
using EaInfoportT3.Models.NotificationModels;

namespace EaInfoportT3.Controllers
{
	/// <summary>
	/// Applies to every action, so an anonymous request is turned away before any action runs; the
	/// actions still return Unauthorized when the principal maps to no stored user.
	/// </summary>
	[Authorize]
	public class NotificationController : CalvoviaController
	{
		/// <summary>
		/// Resolves the signed-in user from the request principal and answers the role checks for
		/// AdminRepository and AdminPortal.
		/// </summary>
		private readonly UserManager<ApplicationUser> UserManager;
		/// <summary>
		/// Reads subscriptions by repository, by user, by id or all of them, and writes interval
		/// changes; a change to Deleted is also how a subscription is switched off.
		/// </summary>
		private readonly NotificationManager NotificationManager;
		private readonly Configuration.IConfiguration Configuration;
		/// <summary>
		/// Resolves a subscribed GUID to its repository tree element, its ancestor path and its
		/// diagram image on the detail page.
		/// </summary>
		private readonly TreeManager TreeManager;

		/// <summary>
		/// All four dependencies come from dependency injection and are kept for the controller's
		/// lifetime.
		/// </summary>
		public NotificationController(UserManager<ApplicationUser> userManager, NotificationManager notificationManager, Configuration.IConfiguration configuration, TreeManager treeManager)
		{
			UserManager = userManager;
			NotificationManager = notificationManager;
            Configuration = configuration;
			TreeManager = treeManager;
		}

        /// <summary>
        /// Lists the subscriptions of the signed-in user's repository, so a user sees other users'
        /// subscriptions there too.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Overview(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            // A principal with no matching stored user gets 401 before any subscription is read.
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();
            // The repository comes from the user record, not from the request, so this page cannot
            // be pointed at another repository.
            IList<NotificationSubscribe> subscribes = await NotificationManager.GetSubscribesByRepoAsync(user.RepositoryId);

            (CshtmlTableSetup tableSetup, IList<NotificationSubscribe> subscribesFilteredAndSorted) = CshtmlTable("NotificationOverview", subscribes, TableSetupData,
                    (inTableSetup, inList, tableName) => 
                    {
                        // The tableName argument is ignored; sorting depends only on the Sorting
                        // part of the setup.
                        return NotificationSubscribeDataSort(inTableSetup, inList);
                    }, 
                    (inTableSetup, inList, tableName) => 
                    {
                        // In this callback inTableSetup is one column key with its search setting,
                        // matching the KeyValuePair parameter of NotificationSubscribeDataFilter,
                        // rather than the whole table setup.
                        return NotificationSubscribeDataFilter(inTableSetup, inList);
                    }
            );

            // Paging runs last, on the already filtered and sorted list, using the page number and
            // size from the setup that CshtmlTable returned, not the raw request data.
            var result = new NotificationOverviewMV
            {
                DataSubcribes = subscribesFilteredAndSorted.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            // Renders the Overview view, which UserOverview and PortalOverview reuse by name.
            return View(result);
        }

        /// <summary>
        /// Same table as Overview, but the rows are the signed-in user's own subscriptions, looked
        /// up by user id.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserOverview(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();
            IList<NotificationSubscribe> subscribes = await NotificationManager.GetSubscribesByUserAsync(user.Id);

            (CshtmlTableSetup tableSetup, IList<NotificationSubscribe> subscribesFilteredAndSorted) = CshtmlTable("NotificationOverview", subscribes, TableSetupData,
                    (inTableSetup, inList, tableName) => 
                    {
                        return NotificationSubscribeDataSort(inTableSetup, inList);
                    }, 
                    (inTableSetup, inList, tableName) => 
                    {
                        return NotificationSubscribeDataFilter(inTableSetup, inList);
                    }
            );

            var result = new NotificationOverviewMV
            {
                DataSubcribes = subscribesFilteredAndSorted.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            // The view name is given explicitly because the action name differs from the shared
            // Overview view.
            return View("Overview", result);
        }

        /// <summary>
        /// Portal-wide listing of every subscription, open only to the AdminPortal role.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> PortalOverview(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();
            // A known user without AdminPortal gets 403; an unknown principal has already received
            // 401 on the line above.
            if (!await UserManager.IsInRoleAsync(user, "AdminPortal")) return Forbid();
            // Loads every stored subscription before filtering and paging happen in memory, so the
            // cost grows with the whole table.
            IList<NotificationSubscribe> subscribes = await NotificationManager.GetAllSubscribesAsync();

            (CshtmlTableSetup tableSetup, IList<NotificationSubscribe> subscribesFilteredAndSorted) = CshtmlTable("NotificationOverview", subscribes, TableSetupData,
                    (inTableSetup, inList, tableName) => 
                    {
                        return NotificationSubscribeDataSort(inTableSetup, inList);
                    }, 
                    (inTableSetup, inList, tableName) => 
                    {
                        return NotificationSubscribeDataFilter(inTableSetup, inList);
                    }
            );

            var result = new NotificationOverviewMV
            {
                DataSubcribes = subscribesFilteredAndSorted.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View("Overview", result);
        }

        // A subscription is changed by its owner, or by an admin of its repository (of the portal,
        // for another repository than the admin's own); null when the signed-in user may.
        private async Task<IActionResult> RefusalOfSubscriptionChangeAsync(string userId, int repoId)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User);
            if (user is null) return Unauthorized();
            // The owner check compares user ids. A non-owner needs a role chosen by repository:
            // for a user whose RepositoryId is 5, a subscription in repository 5 needs
            // AdminRepository, one in repository 7 needs AdminPortal.
            if (userId != user.Id && !await UserManager.IsInRoleAsync(user, repoId == user.RepositoryId ? "AdminRepository" : "AdminPortal")) return Forbid();
            // Callers treat null as permission granted; they test the result with an "is
            // IActionResult" pattern, which a null never matches.
            return null;
        }

        /// <summary>
        /// Switches a diagram subscription off by setting its interval to Deleted for the given
        /// repository, user and GUID, then returns to the detail page.
        /// </summary>
        public async Task<IActionResult> DiagramNotificationOff(int id, string GUID, int repoId, string userId, string backpath)
        {
            // The check uses the userId and repoId taken from the request, and the change below is
            // keyed by the same values, so the check and the change always concern the same
            // subscription.
            if (await RefusalOfSubscriptionChangeAsync(userId, repoId) is IActionResult refused) return refused;
            // The change is keyed by repository, user and GUID; the id parameter plays no part in
            // it and is only passed on to the redirect.
            await NotificationManager.ChangeNotificationIntervalAsync(repoId, userId, GUID, NotificationInterval.Deleted, ArtefactType.Diagram);

            // The id names the subscription record that the detail page looks up again; backpath
            // is handed on unchanged so that page can offer the way back.
            return RedirectToAction("ChangeNotificationTypeForDiagram", "Notification", new { id = id, backpath = backpath });
        }

        /// <summary>
        /// Same flow as DiagramNotificationOff, with an hourly interval.
        /// </summary>
        public async Task<IActionResult> DiagramNotificationEveryHour(int id, string GUID, int repoId, string userId, string backpath)
        {
            if (await RefusalOfSubscriptionChangeAsync(userId, repoId) is IActionResult refused) return refused;
            await NotificationManager.ChangeNotificationIntervalAsync(repoId, userId, GUID, NotificationInterval.Hour, ArtefactType.Diagram);

            return RedirectToAction("ChangeNotificationTypeForDiagram", "Notification", new { id = id, backpath = backpath });
        }

        /// <summary>
        /// Same flow as DiagramNotificationOff, with a daily interval.
        /// </summary>
        public async Task<IActionResult> DiagramNotificationEveryDay(int id, string GUID, int repoId, string userId, string backpath)
        {
            if (await RefusalOfSubscriptionChangeAsync(userId, repoId) is IActionResult refused) return refused;
            await NotificationManager.ChangeNotificationIntervalAsync(repoId, userId, GUID, NotificationInterval.Day, ArtefactType.Diagram);
            
            return RedirectToAction("ChangeNotificationTypeForDiagram", "Notification", new { id = id, backpath = backpath });
        }

        /// <summary>
        /// Same flow as DiagramNotificationOff, with a weekly interval.
        /// </summary>
        public async Task<IActionResult> DiagramNotificationEveryWeek(int id, string GUID, int repoId, string userId, string backpath)
        {
            if (await RefusalOfSubscriptionChangeAsync(userId, repoId) is IActionResult refused) return refused;
            await NotificationManager.ChangeNotificationIntervalAsync(repoId, userId, GUID, NotificationInterval.Week, ArtefactType.Diagram);

            return RedirectToAction("ChangeNotificationTypeForDiagram", "Notification", new { id = id, backpath = backpath });
        }

        /// <summary>
        /// Detail page for one diagram subscription, looked up by its id, showing the diagram image
        /// and its place in the repository tree.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> ChangeNotificationTypeForDiagram(int id, string backpath)
        {
            // An unknown id returns 404 before any permission check, so the check below always has
            // an owner and a repository to test.
            var subscribe = await NotificationManager.FindNotificationSubscribeAsync(id);
            if (subscribe is null) return NotFound();
            // Permission is judged from the stored subscription, not from request values, so only
            // its owner or a matching admin sees the page.
            if (await RefusalOfSubscriptionChangeAsync(subscribe.UserId, subscribe.RepositoryId) is IActionResult refused) return refused;

            try
            {
                // Loads the subscriber, who may differ from the signed-in user when an admin views
                // someone else's subscription.
                var user = await UserManager.FindByIdAsync(subscribe.UserId);

                // Gets the data to final element
                RepoTreeBranch objectNeeded = TreeManager.GetDetail<string>(subscribe.RepositoryId, subscribe.GUID, DetailProperty.Basic, true);

                // Gets the path to final element
                List<RepoTreeBranch> path = TreeManager.PathNode(user.RepositoryId, objectNeeded);

                // Adding the element and then dropping the first entry yields the trail below the
                // first node down to the element. For example, [root, A, B] becomes [A, B,
                // element]. An empty path becomes [element] and then empty, so RemoveAt never
                // throws here.
                path.Add(objectNeeded);
                path.RemoveAt(0);

                // Only elements that carry an image get the full model; any other element type
                // falls through to the model-less View at the end.
                if (objectNeeded is IRepoTreeBranchIncludeImage withImageURL)
                {
                    (withImageURL.Image, withImageURL.ImageSize, Size bounds) = 
                        TreeManager.GetDiagramImage(subscribe.RepositoryId, withImageURL.Guid, 0, withImageURL.ModifiedDate, true, null);

                    // The image lookup has already written Image and ImageSize back onto the
                    // branch; the bounds value is discarded.
                    return View(
                    new NotificationSubscribeDiagramItemMV
                    {
                        ImgPath = withImageURL.Image,
                        RepoTreeBranch = objectNeeded,
                        NotificationSubscribe = subscribe,
                        User = user,
                        Path = path,
                        BackPath = backpath
                    });
                }
            }
            catch(Exception)
            {
                // Any exception from the lookups above deletes the subscription before the
                // redirect, so a vanished artefact does not linger in the overview.
                await NotificationManager.ChangeNotificationIntervalAsync(subscribe.RepositoryId, subscribe.UserId, subscribe.GUID, NotificationInterval.Deleted, ArtefactType.Diagram);
                // The message value tells the Overview page why the user was sent back there.
                return RedirectToAction("Overview", new { Message = CshtmlMessages.ArtefactDoesntExist });
            }

            // Reached only for elements without an image; the view then gets no model.
            return View();
            
        }

        /// <summary>
        /// Switches off the signed-in user's own subscription in their own repository; no refusal
        /// check is needed because user and repository come from the signed-in user.
        /// </summary>
        public async Task<IActionResult> NotificationOff(string GUID, int view)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();

            // Always records the change as a Diagram subscription, whatever kind of element the
            // GUID names.
            await NotificationManager.ChangeNotificationIntervalAsync(user.RepositoryId, user.Id, GUID, NotificationInterval.Deleted, ArtefactType.Diagram);

            // Returns to the repository page of the same element, keeping the view selection that
            // the caller passed in.
            return RedirectToAction("Index", "Repository", new { guid = GUID, view = view });
        }

        /// <summary>
        /// Same flow as NotificationOff, with an hourly interval.
        /// </summary>
        public async Task<IActionResult> NotificationEveryHour(string GUID, int view)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();

            await NotificationManager.ChangeNotificationIntervalAsync(user.RepositoryId, user.Id, GUID, NotificationInterval.Hour, ArtefactType.Diagram);

            return RedirectToAction("Index", "Repository", new { guid = GUID, view = view });
        }

        /// <summary>
        /// Same flow as NotificationOff, with a daily interval.
        /// </summary>
        public async Task<IActionResult> NotificationEveryDay(string GUID, int view)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();

            await NotificationManager.ChangeNotificationIntervalAsync(user.RepositoryId, user.Id, GUID, NotificationInterval.Day, ArtefactType.Diagram);

            return RedirectToAction("Index", "Repository", new { guid = GUID, view = view });
        }

        /// <summary>
        /// Same flow as NotificationOff, with a weekly interval.
        /// </summary>
        public async Task<IActionResult> NotificationEveryWeek(string GUID, int view)
        {
            ApplicationUser user = await UserManager.GetUserAsync(User); if (user is null) return Unauthorized();

            await NotificationManager.ChangeNotificationIntervalAsync(user.RepositoryId, user.Id, GUID, NotificationInterval.Week, ArtefactType.Diagram);

            return RedirectToAction("Index", "Repository", new { guid = GUID, view = view });
        }
        /// <summary>
        /// Used for sorting the subscribes list before showing it in the NotificationOverview View
        /// </summary>
        /// <param name="InTableSetup"></param>
        /// <param name="InList"></param>
        /// <returns>List of NotificationSubscribes</returns>
        public static IList<NotificationSubscribe> NotificationSubscribeDataSort(
            CshtmlTableSetup InTableSetup, IList<NotificationSubscribe> InList)
        {
            // Sort by User
            if (InTableSetup.Sorting.Name == "UserName")
            {
                // A null user name sorts as an empty string, so such rows come first in ascending
                // order.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.User.UserName ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.User.UserName ?? string.Empty).ToList();
            }
            // Sort by GUID
            else if (InTableSetup.Sorting.Name == "GUID")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.GUID ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.GUID ?? string.Empty).ToList();
            }
            // Sort by Interval
            else if (InTableSetup.Sorting.Name == "NotificationInterval")
            {
                // Enum values are ordered by their underlying number, not by their names as shown
                // in text.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.NotificationInterval).ToList() :
                    InList.OrderByDescending(x => x.NotificationInterval).ToList();
            }
            else if (InTableSetup.Sorting.Name == "ArtefactType")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.ArtefactType).ToList() :
                    InList.OrderByDescending(x => x.ArtefactType).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Name")
            {
                // The repository name is used as is, with no empty-string substitute for null.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.Repository.Name).ToList() :
                    InList.OrderByDescending(x => x.Repository.Name).ToList();
            }

            // An unknown or empty sort name returns the input list unchanged; otherwise a new
            // sorted list is returned.
            return InList;
        }

        /// <summary>
        /// Used for filtering the subscribes list before showing it in the NotificationOverview View
        /// </summary>
        /// <param name="InTableSetup"></param>
        /// <param name="InList"></param>
        /// <returns>List of NotificationSubscribes</returns>
        public static IList<NotificationSubscribe> NotificationSubscribeDataFilter(
            KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<NotificationSubscribe> InList)
        {
            // Filter by User
            if (InTableSetup.Key == "UserName")
            {
                // Each comparison upper-cases both sides, so matching ignores case. A null search
                // value counts as empty: "equals" then keeps only empty names, and "contains"
                // keeps every row. A filter type outside these six cases leaves the list
                // unchanged.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.User.UserName ?? string.Empty).ToString()
                            .ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;

                }
            }
            // Filter by GUID
            else if (InTableSetup.Key == "GUID")
            {
                // Same six comparisons as for UserName, applied to the GUID text with null treated
                // as empty.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.GUID ?? string.Empty).ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.GUID ?? string.Empty).ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.GUID ?? string.Empty).ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.GUID ?? string.Empty).ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.GUID ?? string.Empty).ToString()
                            .ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.GUID ?? string.Empty).ToString()
                            .ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            // Filter by Interval
            else if (InTableSetup.Key == "NotificationInterval")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // The enum is compared by its name. For example, the search "day" with
                        // "equals" becomes "DAY" and keeps rows whose interval name upper-cases to
                        // "DAY"; "contains" with "e" keeps every interval whose name contains an
                        // E.
                        InList = InList.Where(x => x.NotificationInterval.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !x.NotificationInterval.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => x.NotificationInterval.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !x.NotificationInterval.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => x.NotificationInterval.ToString()
                            .ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => x.NotificationInterval.ToString()
                            .ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            else if (InTableSetup.Key == "ArtefactType")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // Same name-based comparison as for NotificationInterval, applied to the
                        // artefact type.
                        InList = InList.Where(x => x.ArtefactType.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !x.ArtefactType.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => x.ArtefactType.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !x.ArtefactType.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => x.ArtefactType.ToString()
                            .ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => x.ArtefactType.ToString()
                            .ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            else if (InTableSetup.Key == "Name")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // Same six comparisons, on the repository name with no null substitute.
                        InList = InList.Where(x => x.Repository.Name.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !x.Repository.Name.ToString()
                            .ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => x.Repository.Name.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !x.Repository.Name.ToString()
                            .ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => x.Repository.Name.ToString()
                            .ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => x.Repository.Name.ToString()
                            .ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }

            // An unknown filter key returns the list unchanged, so a filter on an unsupported
            // column has no effect.
            return InList;
        }
    }
}
