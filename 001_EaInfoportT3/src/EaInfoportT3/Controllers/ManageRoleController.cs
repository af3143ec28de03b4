/*
 * Serves admin pages for the roles of the signed-in user's current repository, and for one role,
 * the groups and users that hold it in that repository. Each action first loads the signed-in
 * user, then checks a named policy, then loads the repository from user.RepositoryId and, where
 * needed, the role by Id, returning the shared unauthorized, forbidden or not-found view at the
 * first failure. GET actions build a list, pass it through CshtmlTable with sort and filter
 * delegates, page it, and hand it to a ManageRoleMV view model. POST actions check every submitted
 * id, make the change through an audited manager, and then either redirect to the list page with a
 * message or render the add or remove page again in the same request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Localization;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Identity;
using EaInfoportT3.Models.Paging;
using static Calvovia.AspNetCore.Enumeration.ApplicationRoles;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Anonymous requests are rejected before any action runs, but each action still loads the user
    /// record and checks its own policy, because being signed in alone grants nothing here.
    /// </summary>
    [Authorize]
    public class ManageRoleController : CalvoviaController
    {
        /// <summary>
        /// Reads groups by id and lists the groups of a repository, optionally only those that hold
        /// a given role name.
        /// </summary>
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>
            _groupManager;

        /// <summary>
        /// Resolves the signed-in user and lists users, either globally, per repository, or per
        /// repository and role.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>
            _userManager;

        /// <summary>
        /// Loads the user's current repository and gives the role names that belong to it.
        /// </summary>
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup>
            _repositoryManager;

        /// <summary>
        /// Maps a role id from the route or form to an ApplicationRole, and on the Roles page maps
        /// role names to roles.
        /// </summary>
        private readonly RoleManager<ApplicationRole> _roleManager;
        /// <summary>
        /// Evaluates the named policies each action checks; the Succeeded flag alone decides
        /// between continuing and the forbidden view.
        /// </summary>
        private readonly IAuthorizationService _authorizationService;

        /// <summary>
        /// Translates role names; the Roles table sorts and filters on this translated text, so its
        /// results follow the request's culture.
        /// </summary>
        private readonly IHtmlLocalizer<ApplicationRoles> _applicationRolesLocalizer;

        /// <summary>
        /// Performs role changes on groups; every call gets a BasicAuditInformation built from the
        /// current HttpContext.
        /// </summary>
        private readonly Identity.Audited.AuditedFactoryApplicationGroupManager _auditedFactoryApplicationGroupManager;
        /// <summary>
        /// Performs role changes on users within a repository, with the same audit information as
        /// the group manager.
        /// </summary>
        private readonly Identity.Audited.AuditedFactoryRepositoryManager _auditedFactoryRepositoryManager;

        public ManageRoleController(
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
            RoleManager<ApplicationRole> roleManager,
            IAuthorizationService authorizationService,
            IHtmlLocalizer<ApplicationRoles> applicationRolesLocalizer,
            Identity.Audited.AuditedFactoryApplicationGroupManager auditedFactoryApplicationGroupManager,
            Identity.Audited.AuditedFactoryRepositoryManager auditedFactoryRepositoryManager
        )
        {
            _groupManager = groupManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
            _roleManager = roleManager;
            _authorizationService = authorizationService;

            _applicationRolesLocalizer = applicationRolesLocalizer;
            
            _auditedFactoryApplicationGroupManager = auditedFactoryApplicationGroupManager;
            _auditedFactoryRepositoryManager = auditedFactoryRepositoryManager;
        }

        /// <summary>
        /// Runs the same user and policy checks as Roles, then redirects to
        /// AccountController.SwitchRepository with RepositoryMVHelper.PortalId as id and Roles on
        /// this controller as the return target.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> RoleFromRepository()
        {
            // A signed-in principal whose user record is not found gets the unauthorized view, not
            // the forbidden one.
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            // The role list and every user page check RequireAdministratorRole; the group pages
            // check RequireAdministratorRepositoryRole instead.
            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            return RedirectToAction(nameof(AccountController.SwitchRepository), "Account",
                new { id = RepositoryMVHelper.PortalId, returnAction = nameof(Roles), returnController = "ManageRole" });
        }

        [HttpGet]
        public async Task<IActionResult> Roles(CshtmlTableSetupData TableSetupData)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            // The repository is the one currently stored on the user, so the same URL lists
            // different roles after the user switches repository.
            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            // This yields role names only; each is turned into an ApplicationRole in the loop
            // below, one lookup at a time, keeping the order of the names.
            var roles = await _repositoryManager.GetRolesByRepoAsync(actualRepo);
            var rolesList = new List<ApplicationRole>();
            foreach (var role in roles)
            {
                var rol = await _roleManager.FindByNameAsync(role);
                rolesList.Add(rol);
            }

            // The first argument is the table's key, and each page here uses its own key. The
            // returned setup, not the incoming TableSetupData, supplies the page number and size
            // below. The third lambda argument is ignored because both helpers need only the
            // setup, the list and the localizer.
            var (tableSetup, lsApplicationRole) = CshtmlTable("ManageRoleRoles",
                rolesList, TableSetupData,
                (inTableSetup, inList, _) => ApplicationRoleDataSort(inTableSetup, inList, _applicationRolesLocalizer),
                (inTableSetup, inList, _) => ApplicationRoleDataFilter(inTableSetup, inList, _applicationRolesLocalizer)
            );

            // ActualRepository is set only on this page, so the view can show which repository the
            // listed roles belong to.
            var vm = new ManageRoleMV
            {
                DataApplicationRoles =
                    lsApplicationRole.ToPagedResult(tableSetup.Paging.PageNumber,
                        tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                ActualRepository = actualRepo
            };

            return View(vm);
        }

        /// <summary>
        /// Lists the groups that hold the role within the current repository. Message carries the
        /// outcome text after a redirect from the add or remove POST.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_Groups(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            // Group pages use the repository-level administrator policy, unlike the role and user
            // pages.
            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            // An unknown role id stops the action before any group query runs.
            if (role == null) return SharedNotFoundView();

            // Matching uses role.Name, not the id, so the id only serves to find the role.
            var lsApplicationGroup = await _groupManager.GetGroupsInRepoRoleAsync(actualRepo, role.Name);

            // Group sorting and filtering reuse ManageGroupController's static helpers, so the
            // columns behave as on the group management pages.
            var (tableSetup, lsApplicationGroups) = CshtmlTable("ManageRoleRole_Groups",
                lsApplicationGroup, TableSetupData,
                (inTableSetup, inList, _) => ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationGroups =
                    lsApplicationGroups.ToPagedResult(tableSetup.Paging.PageNumber,
                        tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Shows the groups of the current repository that do not yet hold the role, as candidates
        /// to add.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_GroupsAdd(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            var allGroups = await _groupManager.GetGroupsInRepoAsync(actualRepo);
            var allGroupsInRole = await _groupManager.GetGroupsInRepoRoleAsync(actualRepo, role.Name);

            // Set difference: with groups A, B and C in the repository and the role already on B,
            // the table offers A and C. Except also drops duplicates and keeps first-seen order.
            var lsApplicationGroup = allGroups.Except(allGroupsInRole).ToList();

            // This key differs from the Role_Groups one, so each table is set up on its own even
            // though both show groups.
            var (tableSetup, lsApplicationGroups) = CshtmlTable("ManageRoleRole_GroupsAdd",
                lsApplicationGroup, TableSetupData,
                (inTableSetup, inList, _) => ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationGroups =
                    lsApplicationGroups.ToPagedResult(tableSetup.Paging.PageNumber,
                        tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Adds the role to the selected groups within the current repository. Groups holds the
        /// group ids posted from the add page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Role_GroupsAdd(string Id, string[] Groups)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            // With nothing selected, redirects back to the add page with SelectedRequired, and
            // nothing is changed.
            if (Groups.Length == 0)
                return RedirectToAction(nameof(Role_GroupsAdd), new { Id, Message = CshtmlMessages.SelectedRequired });

            // Every id is checked before any write, so one unknown id returns not-found and leaves
            // all the groups unchanged.
            foreach (var Item in Groups)
            {
                var applicationGroup = await _groupManager.FindByIdAsync(Item);
                if (applicationGroup == null) return SharedNotFoundView();
            }

            // The groups are then loaded in a single call and passed on as one batch with the role
            // name and repository.
            var lsApplicationGroup = await _groupManager.FindByIdsAsync(Groups);
            var result = await _auditedFactoryApplicationGroupManager.AddRoleToGroupsAsync(
                new Identity.Audited.BasicAuditInformation(HttpContext), role.Name, lsApplicationGroup, actualRepo);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(Role_Groups), new { Id, Message = CshtmlMessages.SuccessfullyAdded });
            }
            // On failure the result's errors go to AddErrorsOld under the ManageRoleMV prefix.
            AddErrorsOld(result, "ManageRoleMV");

            // Renders the add page again in this request instead of redirecting. It uses a fresh
            // CshtmlTableSetupData, so paging, sorting and filtering go back to the table
            // defaults.
            return await Role_GroupsAdd(new CshtmlTableSetupData(), Id, CshtmlMessages.None);
        }

        /// <summary>
        /// Lists the groups that currently hold the role, the same query as Role_Groups, as
        /// candidates to remove. Its own table key keeps its table apart.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_GroupsRemove(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            // Only groups that hold the role are offered, so the POST normally receives ids of
            // groups that have it.
            var lsApplicationGroup = await _groupManager.GetGroupsInRepoRoleAsync(actualRepo, role.Name);

            var (tableSetup, lsApplicationGroups) = CshtmlTable("ManageRoleRole_GroupsRemove",
                lsApplicationGroup, TableSetupData,
                (inTableSetup, inList, _) => ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationGroups =
                    lsApplicationGroups.ToPagedResult(tableSetup.Paging.PageNumber,
                        tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Removes the role from the selected groups within the current repository, with the same
        /// empty check, per-id check and failure handling as the add POST.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Role_GroupsRemove(string Id, string[] Groups)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            // An empty selection redirects to the remove page, not the add page, with
            // SelectedRequired.
            if (Groups.Length == 0)
                return RedirectToAction(nameof(Role_GroupsRemove), new
                    { Id, Message = CshtmlMessages.SelectedRequired });

            // All ids are checked before the removal starts, so a bad id never leaves a partial
            // change behind.
            foreach (var Item in Groups)
            {
                var applicationGroup = await _groupManager.FindByIdAsync(Item);
                if (applicationGroup == null) return SharedNotFoundView();
            }

            var lsApplicationGroup = await _groupManager.FindByIdsAsync(Groups);
            var result = await _auditedFactoryApplicationGroupManager.RemoveRoleFromGroupsAsync(
                new Identity.Audited.BasicAuditInformation(HttpContext), role.Name, lsApplicationGroup, actualRepo);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(Role_Groups),
                    new { Id, Message = CshtmlMessages.SuccessfullyRemoved });
            }
            AddErrorsOld(result, "ManageRoleMV");

            // Re-renders the remove page with default table settings after a failed result.
            return await Role_GroupsRemove(new CshtmlTableSetupData(), Id, CshtmlMessages.None);
        }

        /// <summary>
        /// Lists the users that hold the role within the current repository, paged like the group
        /// pages.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_Users(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            // User membership pages go back to RequireAdministratorRole, the same policy as the
            // role list.
            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            var lsApplicationUser = await _userManager.GetUsersInRoleRepoAsync(actualRepo, role.Name);

            var (tableSetup, lsApplicationUsers) = CshtmlTable("ManageRoleRole_Users",
                lsApplicationUser, TableSetupData,
                (inTableSetup, inList, _) => ManageUserController.ApplicationUserDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageUserController.ApplicationUserDataFilter(inTableSetup, inList, null)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationUsers = lsApplicationUsers.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Shows users who could receive the role, which means candidates minus users who already
        /// hold it in this repository.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_UsersAdd(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            // A repository whose Kind equals RepositoryKind.Portal offers every user in the
            // system; any other repository offers only its own users. If a portal has users U1 to
            // U5 and U2 holds the role, U1, U3, U4 and U5 are offered.
            var allUsers = actualRepo.Kind == (int)RepositoryKind.Portal
                ? await _userManager.GetUsersAsync()
                : await _userManager.GetUsersInRepoAsync(actualRepo);
            var allUsersInRole = await _userManager.GetUsersInRoleRepoAsync(actualRepo, role.Name);

            // Except removes the users who already hold the role and any duplicate users from the
            // candidate list.
            var lsApplicationUser = allUsers.Except(allUsersInRole).ToList();

            var (tableSetup, lsApplicationUsers) = CshtmlTable("ManageRoleRole_UsersAdd",
                lsApplicationUser, TableSetupData,
                (inTableSetup, inList, _) => ManageUserController.ApplicationUserDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageUserController.ApplicationUserDataFilter(inTableSetup, inList, null)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationUsers = lsApplicationUsers.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Gives the role to the selected users within the current repository. Users holds the
        /// posted user ids.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Role_UsersAdd(string Id, string[] Users)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            if (Users.Length == 0)
                return RedirectToAction(nameof(Role_UsersAdd), new
                    { Id, Message = CshtmlMessages.SelectedRequired });

            // Each id must resolve to a user before anything is written; the first unknown one
            // returns not-found.
            foreach (var Item in Users)
            {
                var applicationUser = await _userManager.FindByIdAsync(Item);
                if (applicationUser == null) return SharedNotFoundView();
            }

            var lsApplicationUser = await _userManager.FindByIdsAsync(Users);
            // This manager takes the repository first and the role name last, the opposite order
            // from the group manager's calls.
            var result = await _auditedFactoryRepositoryManager.AddToRoleUsersAsync(
                new Identity.Audited.BasicAuditInformation(HttpContext),
                actualRepo, lsApplicationUser, role.Name);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(Role_Users), new { Id, Message = CshtmlMessages.SuccessfullyAdded });
            }
            AddErrorsOld(result, "ManageRoleMV");

            // Shows the add page again in this request with default table settings when the change
            // fails.
            return await Role_UsersAdd(new CshtmlTableSetupData(), Id, CshtmlMessages.None);
        }

        /// <summary>
        /// Lists the role's current holders in the repository as candidates for removal, with its
        /// own table key.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Role_UsersRemove(CshtmlTableSetupData TableSetupData, string Id,
            CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            var lsApplicationUser = await _userManager.GetUsersInRoleRepoAsync(actualRepo, role.Name);

            var (tableSetup, lsApplicationUsers) = CshtmlTable("ManageRoleRole_UsersRemove",
                lsApplicationUser, TableSetupData,
                (inTableSetup, inList, _) => ManageUserController.ApplicationUserDataSort(inTableSetup, inList),
                (inTableSetup, inList, _) =>
                    ManageUserController.ApplicationUserDataFilter(inTableSetup, inList, null)
            );

            var vm = new ManageRoleMV
            {
                ApplicationRole = role,
                DataApplicationUsers = lsApplicationUsers.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(vm);
        }

        /// <summary>
        /// Takes the role away from the selected users in the current repository, checking every id
        /// first as the other POST actions do.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Role_UsersRemove(string Id, string[] Users)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();

            var canAdmin = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole"))
                .Succeeded;
            if (canAdmin == false) return SharedForbiddenView();

            var actualRepo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var role = await _roleManager.FindByIdAsync(Id);
            if (role == null) return SharedNotFoundView();

            if (Users.Length == 0)
                return RedirectToAction(nameof(Role_UsersRemove), new
                    { Id, Message = CshtmlMessages.SelectedRequired });

            foreach (var Item in Users)
            {
                var applicationUser = await _userManager.FindByIdAsync(Item);
                if (applicationUser == null) return SharedNotFoundView();
            }

            var lsApplicationUser = await _userManager.FindByIdsAsync(Users);
            var result = await _auditedFactoryRepositoryManager.RemoveFromRoleUsersAsync(
                new Identity.Audited.BasicAuditInformation(HttpContext),
                actualRepo, lsApplicationUser, role.Name);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(Role_Users),
                    new
                    {
                        Id, Message = CshtmlMessages.SuccessfullyRemoved
                    });
            }
            AddErrorsOld(result, "ManageRoleMV");

            // Re-renders the remove page with a fresh table setup when the removal result fails.
            return await Role_UsersRemove(new CshtmlTableSetupData(), Id, CshtmlMessages.None);
        }

        /// <summary>
        /// Used as the sort delegate for the Roles table. Only the Name column is handled, and it
        /// sorts by translated text rather than the stored role name. Any other column returns the
        /// list unchanged.
        /// </summary>
        public static IList<ApplicationRole> ApplicationRoleDataSort(CshtmlTableSetup InTableSetup,
            IList<ApplicationRole> InList,
            IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer)
        {
            if (InTableSetup.Sorting.Name == "Name")
            {
                // Any sort type other than Asc sorts descending. A new list is built, so the
                // caller's list order is untouched.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => ApplicationRolesLocalizer[x.Name].Value).ToList()
                    : InList.OrderByDescending(x => ApplicationRolesLocalizer[x.Name].Value).ToList();
            }

            return InList;
        }

        /// <summary>
        /// Used as the filter delegate for the Roles table. It gets one column's search as a key
        /// and value pair and handles only the Name column.
        /// </summary>
        public static IList<ApplicationRole> ApplicationRoleDataFilter(KeyValuePair<string, CshtmlTableSearching>
                InTableSetup,
            IList<ApplicationRole> InList,
            IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer)
        {
            if (InTableSetup.Key == "Name")
            {
                // Both sides are upper-cased with the current culture, so matching ignores case: a
                // contains search for "adm" finds a role whose translation is "Administrator". A
                // null search value counts as empty, so contains, starts_with and ends_with keep
                // every role, not_contains keeps none, and equals keeps only roles whose
                // translation is empty. Any filter type not listed returns the list unchanged.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => ApplicationRolesLocalizer[x.Name].Value.ToUpper()
                                .Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !ApplicationRolesLocalizer[x.Name].Value.ToString().ToUpper()
                                .Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => ApplicationRolesLocalizer[x.Name].Value.ToString().ToUpper()
                                .Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !ApplicationRolesLocalizer[x.Name].Value.ToString().ToUpper()
                                .Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => ApplicationRolesLocalizer[x.Name].Value.ToString().ToUpper()
                                .StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => ApplicationRolesLocalizer[x.Name].Value.ToString().ToUpper()
                                .EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                            .ToList();
                        break;
                }
            }

            // Returns the filtered list, or the input unchanged when the key is not Name.
            return InList;
        }
    }
}
