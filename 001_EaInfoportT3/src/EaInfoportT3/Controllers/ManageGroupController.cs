/*
 * Serves the pages through which a repository administrator lists, creates, edits and deletes
 * application groups and changes the roles and users assigned to them. Each action first resolves
 * the signed-in user and checks the RequireAdministratorRepositoryRole policy; most then load the
 * user's repository, and those given a group id confirm the group belongs to that repository
 * before doing anything else. Reads go through the group, user, role and repository managers,
 * while every change is sent through the audited group manager with audit information built from
 * the current request. List pages pass their rows through CshtmlTable with sort and filter
 * helpers, then page the result into a ManageGroupMV view model. POST actions end by redirecting
 * to a list or edit page with a message code, so the browser lands on a GET page afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Extensions.CompareExtension;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Contains all group management methods
    /// </summary>
    [Authorize]
    public class ManageGroupController : CalvoviaController
    {
        /// <summary>
        /// Read side of group handling: lists the groups of a repository, finds one by id, and
        /// returns a group's role names and its users. Every change goes through the audited
        /// manager instead.
        /// </summary>
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        
        /// <summary>
        /// Used only when a group is deleted, to read the directory links that point at that group
        /// and then remove each of them.
        /// </summary>
        private readonly ActiveDirectoryManager _activeDirectoryManager;

        /// <summary>
        /// Resolves the user record behind the request principal in every action, and loads users
        /// by id for the add and remove member actions.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        
        /// <summary>
        /// Loads the signed-in user's repository, whose id scopes every group lookup here, and
        /// lists the role names defined for that repository.
        /// </summary>
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        
        /// <summary>
        /// Turns role names into ApplicationRole objects for the role tables, and checks that
        /// posted role names exist before any change is made.
        /// </summary>
        private readonly RoleManager<ApplicationRole> _roleManager;
        
        /// <summary>
        /// Evaluates the RequireAdministratorRepositoryRole policy against the current principal at
        /// the start of every action.
        /// </summary>
        private readonly IAuthorizationService _authorizationService;
        
        /// <summary>
        /// Handed to the shared role sort and filter helpers of ManageRoleController on the three
        /// role list pages; nothing else here uses it.
        /// </summary>
        private readonly IHtmlLocalizer<ApplicationRoles> _applicationRolesLocalizer;

        /// <summary>
        /// Performs every create, update, delete and membership change; each call receives a
        /// BasicAuditInformation built from the current HttpContext together with the repository.
        /// </summary>
        private readonly AuditedFactoryApplicationGroupManager _auditedFactoryApplicationGroupManager;

        /// <summary>
        /// Constructor of the manage group controller class.
        /// </summary>
        /// <param name="groupManager"></param>
        /// <param name="userManager"></param>
        /// <param name="repositoryManager"></param>
        /// <param name="roleManager"></param>
        /// <param name="activeDirectoryManager"></param>
        /// <param name="authorizationService"></param>
        /// <param name="applicationRolesLocalizer"></param>
        /// <param name="auditedFactoryApplicationGroupManager"></param>
        public ManageGroupController(ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager, RoleManager<ApplicationRole> roleManager, ActiveDirectoryManager activeDirectoryManager, IAuthorizationService authorizationService, IHtmlLocalizer<ApplicationRoles> applicationRolesLocalizer, AuditedFactoryApplicationGroupManager auditedFactoryApplicationGroupManager)
        {
            // The constructor only stores the injected services and checks none of them, so a null
            // dependency would surface as a NullReferenceException when an action first uses it.
            _groupManager = groupManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
            _roleManager = roleManager;
            _authorizationService = authorizationService;
            _applicationRolesLocalizer = applicationRolesLocalizer;
            _activeDirectoryManager = activeDirectoryManager;
            _auditedFactoryApplicationGroupManager = auditedFactoryApplicationGroupManager;
        }
        
        /// <summary>
        /// Method to view all groups.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Message"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Groups(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            // A null user means the principal has no matching user record; the unauthorized view
            // is returned before the policy is even evaluated.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            // The same policy string is repeated in every action of this controller, so renaming
            // the policy means changing each copy.
            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            // get all groups
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            // Groups are fetched for the signed-in user's repository only. They then go to
            // CshtmlTable under the table name ManageGroupGroups, with lambdas that adapt the
            // two-argument static sort and filter helpers at the end of this class to a
            // three-argument shape and ignore the table name.
            var groups = await _groupManager.GetGroupsInRepoAsync(repository);
            
            // setup table
            var (tableSetup, groupResultList) = CshtmlTable("ManageGroupGroups", groups, TableSetupData, 
                (InTableSetup, InList, tableName) => ApplicationGroupDataSort(InTableSetup, InList), 
                (InTableSetup, InList, tableName) => ApplicationGroupDataFilter(InTableSetup, InList));
            
            // setup model objects
            var data = new ManageGroupMV
            {
                DataApplicationGroups = groupResultList.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };
            
            // The view gets one page of the sorted and filtered groups, picked by the page number
            // and page size in the returned table setup, plus the setup itself and the incoming
            // message code, for example SuccessfullyDeleted after a delete redirect.
            return View(data);
        }
        
        /// <summary>
        /// Method to get the group create view.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> GroupCreate()
        {
            // Same user and policy gate as the other actions; the create form needs no repository
            // or group lookup, so none is made.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            // An empty view model is enough here, since the form starts blank.
            var data = new ManageGroupMV();

            return View(data);
        }
        
        /// <summary>
        /// Method to create an application group
        /// </summary>
        /// <param name="ApplicationGroupData"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> GroupCreate([Bind("Name, Description, OpenIdGroupName")] ApplicationGroup ApplicationGroupData)
        {
            // The Bind list admits only Name, Description and OpenIdGroupName from the form, so
            // neither Id nor RepositoryId can be posted; RepositoryId is set below on the server
            // side.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            // Loaded before validation because the repository id is assigned to the group and the
            // repository is passed to the create call.
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            // On invalid input nothing is saved and the form is shown again with the values that
            // were entered.
            if (ModelState.IsValid)
            {
                // Ties the new group to the administrator's own repository; the form has no say in
                // which repository is used.
                ApplicationGroupData.RepositoryId = repository.Id;

                // Creation goes through the audited manager, which receives the request's audit
                // information and the repository alongside the group.
                var result = await _auditedFactoryApplicationGroupManager.CreateAsync(new BasicAuditInformation(HttpContext), ApplicationGroupData, repository);

                if (result.Succeeded)
                {
                    // Success redirects to the edit page of the new group, using the Id on the
                    // object that was passed to CreateAsync, with SuccessfullyCreated and the
                    // GroupCanBeModified info message. The redirect keeps a browser refresh from
                    // posting the form again.
                    return RedirectToAction(nameof(GroupEdit), new
                    {
                        Id = ApplicationGroupData.Id,
                        Message = CshtmlMessages.SuccessfullyCreated,
                        InfoMessage = CshtmlMessages.GroupCanBeModified
                    });
                }
                // On failure the manager's errors are added to model state under the ManageGroupMV
                // key, and the form is shown again below.
                AddErrorsOld(result, nameof(ManageGroupMV));
            }
            
            // Reached on invalid input or a failed create; the posted group goes back into the
            // view model so the entered values stay in the form.
            var data = new ManageGroupMV
            {
                ApplicationGroup = ApplicationGroupData
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to view the group edit page.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="InfoMessage"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> GroupEdit(string Id, CshtmlMessages Message = CshtmlMessages.None, CshtmlMessages InfoMessage = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            // The repository id is needed below to check that the requested group belongs to the
            // administrator's repository.
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            // Id comes from the route or query; an unknown id yields null and the not-found view.
            var data = await _groupManager.FindByIdAsync(Id);

            if (data == null) { return SharedNotFoundView(); }

            // A group that exists but belongs to another repository is refused with the forbidden
            // view rather than shown.
            if (data.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Message and InfoMessage carry codes set by redirects, for example
            // SuccessfullyCreated and GroupCanBeModified after a create or SuccessfullySaved after
            // an edit.
            var viewModel = new ManageGroupMV
            {
                ApplicationGroup = data,
                Message = Message,
                InfoMessage = InfoMessage
            };
            
            return View(viewModel);
        }

        /// <summary>
        /// Method to edit an application group.
        /// </summary>
        /// <param name="ApplicationGroupData"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> GroupEdit([Bind("Id, Name, Description, OpenIdGroupName")] ApplicationGroup ApplicationGroupData)
        {
            // Unlike create, Bind here also admits Id, because the posted Id selects which stored
            // group is changed.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            // The stored entity is reloaded by the posted Id and gets the same not-found and
            // repository checks as the GET, since the posted Id could name any group.
            var data = await _groupManager.FindByIdAsync(ApplicationGroupData.Id);

            if (data == null) { return SharedNotFoundView(); }

            if (data.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Validation runs only after the group lookup, so an unknown or foreign group is
            // refused even when the form itself is invalid.
            if (ModelState.IsValid)
            {
                // DetailedCompare takes the posted object and the stored one before the three
                // assignments below; run afterwards, the stored object would already hold the
                // posted Name, Description and OpenIdGroupName and the two would agree on those
                // fields.
                var diff = ApplicationGroupData.DetailedCompare(data);

                // Only these three fields are copied onto the stored group; everything outside the
                // Bind list, such as RepositoryId, keeps its stored value.
                data.Name = ApplicationGroupData.Name;
                data.Description = ApplicationGroupData.Description;
                data.OpenIdGroupName = ApplicationGroupData.OpenIdGroupName;
                
                // The comparison result is handed over inside a lambda, so the audited manager
                // decides when FilterVariencesInGroup is evaluated on it.
                var result = await _auditedFactoryApplicationGroupManager.UpdateAsync(new BasicAuditInformation(HttpContext), data, repository, () => diff.FilterVariencesInGroup());
                
                if (result.Succeeded)
                {
                    // On success the edit page is loaded again by redirect with SuccessfullySaved,
                    // so the form shows the stored values.
                    return RedirectToAction(nameof(GroupEdit), new
                    {
                        Id = ApplicationGroupData.Id,
                        Message = CshtmlMessages.SuccessfullySaved,
                    });
                }
                // Failure errors are added under the ManageGroupMV key and the form is shown
                // again.
                AddErrorsOld(result, nameof(ManageGroupMV));
            }
            
            // The posted values, not the stored ones, are put back into the view model so the
            // user's input stays in the form.
            var viewModel = new ManageGroupMV
            {
                ApplicationGroup = ApplicationGroupData
            };
            
            return View(viewModel);
        }
        
        /// <summary>
        /// Method to delete an application group.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> GroupDelete(string Id, int BackButton = 0)
        {
            // The GET only shows a confirmation page; nothing is deleted until the form posts
            // back.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            // Same not-found and repository checks as the edit page, so only a group of the
            // administrator's repository can be offered for deletion.
            var data = await _groupManager.FindByIdAsync(Id);

            if (data == null) { return SharedNotFoundView(); }

            if (data.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // BackButton is handed through to the view unchanged, next to the group being deleted.
            var viewModel = new ManageGroupMV
            {
                ApplicationGroup = data,
                BackButton = BackButton,
            };
            
            return View(viewModel);
        }
        
        /// <summary>
        /// Method to delete an application group.
        /// </summary>
        /// <param name="ApplicationGroupData"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> GroupDelete([Bind("Id")] ApplicationGroup ApplicationGroupData, int BackButton = 0)
        {
            // Bind admits only Id for this post, so no other group field comes from the form.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            // The group is reloaded by the posted Id and checked again, since the confirmation
            // page's Id could have been changed before posting.
            var data = await _groupManager.FindByIdAsync(ApplicationGroupData.Id);

            if (data == null) { return SharedNotFoundView(); }

            if (data.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // When the group is deleted, so should the links to it from an active directory.
            var adLinks = await _activeDirectoryManager.GetActiveDirectorieLinqsInApplicationGroupAsync(data);
            
            // The directory links were read before this call, while they can still be found
            // through the group; the delete itself goes through the audited manager with the
            // request's audit information.
            var result = await _auditedFactoryApplicationGroupManager.DeleteAsync(new BasicAuditInformation(HttpContext), data, repository);

            if (result.Succeeded)
            {
                // Links are removed only when the delete succeeded, so a failed delete leaves the
                // group and its links together.
                if (adLinks.Any())
                {
                    foreach (var adLink in adLinks)
                    {
                        // Each link is removed with its own awaited call, one after another.
                        await _activeDirectoryManager.RemoveIdentityDirectoryGroupAsync(adLink);
                    }
                }
            }
            
            // The redirect returns to the group list, where the SuccessfullyDeleted code is shown
            // through the Message parameter of Groups.
            return RedirectToAction(nameof(Groups), new
            {
                Message = CshtmlMessages.SuccessfullyDeleted,
            });
        }
        
        /// <summary>
        /// Method to get the group roles.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_Roles(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            // Every group page below repeats the same sequence: user, policy, repository, group
            // lookup by Id, not-found check, then repository ownership check.
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Getting the roles from the group
            var roles = await _groupManager.GetRolesAsync(group);
            
            // GetRolesAsync yields role names; each is looked up by name to get the full
            // ApplicationRole objects that the table helpers sort and filter, one lookup per role.
            var rolesList = new List<ApplicationRole>();
            
            foreach (var role in roles)
            {
                var applicationRole = await _roleManager.FindByNameAsync(role);
                
                rolesList.Add(applicationRole);
            }

            // Sorting and filtering reuse ManageRoleController's static role helpers with the role
            // localizer as their third argument; the table name for this list is
            // ManageGroupGroup_Roles.
            var (tableSetup, roleDataList) = CshtmlTable("ManageGroupGroup_Roles", rolesList, TableSetupData, 
                (InTableSetup, InList, tableName)  => ManageRoleController.ApplicationRoleDataSort(InTableSetup, InList, _applicationRolesLocalizer), 
                (InTableSetup, InList, tableName) => ManageRoleController.ApplicationRoleDataFilter(InTableSetup, InList, _applicationRolesLocalizer));
            
            // BackButton stays in the model so the role pages can pass it on through their links
            // and redirects.
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationRoles = roleDataList.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to get the group roles for group add view.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_RolesAdd(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Gettings all roles from the repository.
            var allRoles = await _repositoryManager.GetRolesByRepoAsync(repository);
            
            // Getting the roles from the group
            var roles = await _groupManager.GetRolesAsync(group);
            
            // Built from the roles the group does not have yet, so the add page offers only roles
            // that are still missing.
            var rolesList = new List<ApplicationRole>();
            
            // Except keeps the repository's role names that the group lacks, compared with exact,
            // case-sensitive string equality, and also drops duplicates. Example: repository roles
            // Admin, Editor, Reader with group role Editor give Admin and Reader.
            foreach (var role in allRoles.Except(roles).ToList())
            {
                var applicationRole = await _roleManager.FindByNameAsync(role);
                
                rolesList.Add(applicationRole);
            }
            
            // Same role helpers as the role list, but under the table name
            // ManageGroupGroup_RolesAdd.
            var (tableSetup, roleDataList) = CshtmlTable("ManageGroupGroup_RolesAdd", rolesList, TableSetupData, 
                (InTableSetup, InList, tableName)  => ManageRoleController.ApplicationRoleDataSort(InTableSetup, InList, _applicationRolesLocalizer), 
                (InTableSetup, InList, tableName) => ManageRoleController.ApplicationRoleDataFilter(InTableSetup, InList, _applicationRolesLocalizer));
            
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationRoles = roleDataList.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to add roles to the group.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Roles"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Group_RolesAdd(string Id, string[] Roles, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            // The group must belong to the administrator's repository before its roles are
            // touched; after this an empty selection redirects back to the add page with
            // SelectedRequired.
            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // checks if any roles are selected
            if (Roles.Length == 0) { return RedirectToAction(nameof(Group_RolesAdd), new {
                Id = Id,
                Message = CshtmlMessages.SelectedRequired,
                BackButton = BackButton
            }); }
            
            // Checks if the selected roles actually exists
            foreach (var roleName in Roles)
            {
                // Every posted name must match an existing role; the first unknown name returns
                // the not-found view before any change, so the group keeps its roles.
                var applicationRole = await _roleManager.FindByNameAsync(roleName);
                
                if(applicationRole == null) { return SharedNotFoundView(); }
            }
            
            // Reached only when at least one role was selected and all of them exist; the names go
            // to the audited manager exactly as posted.
            var result = await _auditedFactoryApplicationGroupManager.AddRolesToGroupAsync(new BasicAuditInformation(HttpContext), group, Roles, repository);
            
            // Redirects to the group's role list rather than the add page, with SuccessfullyAdded
            // and the same BackButton value.
            return RedirectToAction(nameof(Group_Roles), new {
                Id = Id,
                Message = CshtmlMessages.SuccessfullyAdded,
                BackButton = BackButton
            });
        }
        
        /// <summary>
        /// Method to get the group roles for the group remove view.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_RolesRemove(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // Getting the roles from the group
            var roles = await _groupManager.GetRolesAsync(group);
            
            // Filled from the group's current roles, because only assigned roles can be removed.
            var rolesList = new List<ApplicationRole>();
            
            foreach (var role in roles)
            {
                var applicationRole = await _roleManager.FindByNameAsync(role);
                
                rolesList.Add(applicationRole);
            }

            // Same helpers again, under the table name ManageGroupGroup_RolesRemove.
            var (tableSetup, roleDataList) = CshtmlTable("ManageGroupGroup_RolesRemove", rolesList, TableSetupData, 
                (InTableSetup, InList, tableName)  => ManageRoleController.ApplicationRoleDataSort(InTableSetup, InList, _applicationRolesLocalizer), 
                (InTableSetup, InList, tableName) => ManageRoleController.ApplicationRoleDataFilter(InTableSetup, InList, _applicationRolesLocalizer));
            
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationRoles = roleDataList.ToPagedResult(tableSetup.Paging.PageNumber,
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to remove roles from the group.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Roles"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Group_RolesRemove(string Id, string[] Roles, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            // Ownership is checked before the selection, so a foreign group is refused even when
            // no role is posted; an empty selection then redirects back to the remove page with
            // SelectedRequired.
            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // checks if any roles are selected
            if (Roles.Length == 0) { return RedirectToAction(nameof(Group_RolesRemove), new {
                Id = Id,
                Message = CshtmlMessages.SelectedRequired,
                BackButton = BackButton
            }); }
            
            // Checks if the selected roles actually exists
            foreach (var roleName in Roles)
            {
                // Each posted name must match an existing role; an unknown name returns the
                // not-found view and nothing is removed.
                var applicationRole = await _roleManager.FindByNameAsync(roleName);
                
                if(applicationRole == null) { return SharedNotFoundView(); }
            }
            
            // The names go to the audited manager as posted, with the request's audit information
            // and the repository.
            var result = await _auditedFactoryApplicationGroupManager.RemoveRolesFromGroupAsync(new BasicAuditInformation(HttpContext), group, Roles, repository);
            
            // Like the add action, this lands on the group's role list, here with
            // SuccessfullyRemoved.
            return RedirectToAction(nameof(Group_Roles), new {
                Id = Id,
                Message = CshtmlMessages.SuccessfullyRemoved,
                BackButton = BackButton
            });
        }
        
        /// <summary>
        /// Method to get the group users.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_Users(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }
            
            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Getting the users in the group
            var groupUsers = await _groupManager.GetUsersAsync(group);

            // The group's members are the rows; ManageUserController's user sort and filter
            // helpers are adapted to the three-argument shape, with null passed as the filter's
            // third argument.
            var (tableSetup, userDataList) = CshtmlTable("ManageGroupGroup_Users", groupUsers, TableSetupData, (x, y, z) => ManageUserController.ApplicationUserDataSort(x, y), (x, y, z) => ManageUserController.ApplicationUserDataFilter(x, y, null));
            
            // The page of users is cut from the filtered list with the paging values of the
            // returned table setup.
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationUsers = userDataList.ToPagedResult(tableSetup.Paging.PageNumber, 
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to get the group users which can be addad to the group.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_UsersAdd(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // Getting all users in repository
            var allUsers = await _userManager.GetUsersInRoleRepoAsync(repository, "Repository");
            
            // Getting the users in the group
            var groupUsers = await _groupManager.GetUsersAsync(group);
            
            // The users which are not in the group
            var usersNotInGroup = allUsers.Except(groupUsers).ToList();
            
            // The add list holds users not yet in the group; Except compares ApplicationUser
            // objects with their default equality and drops duplicates. Example: u1, u2, u3 in the
            // repository with u2 in the group give u1 and u3.
            var (tableSetup, userDataList) = CshtmlTable("ManageGroupGroup_UsersAdd", usersNotInGroup, TableSetupData, (x,y,z) => ManageUserController.ApplicationUserDataSort(x,y), (x,y,z) => ManageUserController.ApplicationUserDataFilter(x,y,null));
            
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationUsers = userDataList.ToPagedResult(tableSetup.Paging.PageNumber, 
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to add users to the group.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Users"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Group_UsersAdd(string Id, string[] Users, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            // Ownership is checked first; an empty Users array then redirects back to the add page
            // with SelectedRequired.
            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // checks if any users are selected
            if (Users.Length == 0) { return RedirectToAction(nameof(Group_UsersAdd), new {
                Id = Id,
                Message = CshtmlMessages.SelectedRequired,
                BackButton = BackButton
            }); }
            
            // Checks if the selected users actually exists
            foreach (var userId in Users)
            {
                // Each posted id is looked up on its own first, so a single unknown id returns the
                // not-found view before anything changes.
                var applicationUser = await _userManager.FindByIdAsync(userId);

                if (applicationUser == null) { return SharedNotFoundView(); }
            }
            
            // After every id has passed the check, the same ids are loaded together for the add
            // call.
            var applicationUsers = await _userManager.FindByIdsAsync(Users);
            
            // The loaded users go to the audited manager with the request's audit information and
            // the repository.
            var result = await _auditedFactoryApplicationGroupManager.AddUsersAsync(new BasicAuditInformation(HttpContext), group, applicationUsers, repository);
            
            // Redirects to the group's member list with SuccessfullyAdded and the same BackButton
            // value.
            return RedirectToAction(nameof(Group_Users), new {
                Id = Id,
                Message = CshtmlMessages.SuccessfullyAdded,
                BackButton = BackButton
            });
        }
        
        /// <summary>
        /// Method to get the group users for the group remove view.
        /// </summary>
        /// <param name="TableSetupData"></param>
        /// <param name="Id"></param>
        /// <param name="Message"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IActionResult> Group_UsersRemove(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }

            // Getting the users in the group
            var groupUsers = await _groupManager.GetUsersAsync(group);

            // The remove page lists the group's current members, under the table name
            // ManageGroupGroup_UsersRemove, with the same user helpers.
            var (tableSetup, userDataList) = CshtmlTable("ManageGroupGroup_UsersRemove", groupUsers, TableSetupData, (x, y, z) => ManageUserController.ApplicationUserDataSort(x, y), (x, y, z) => ManageUserController.ApplicationUserDataFilter(x, y, null));
            
            var data = new ManageGroupMV
            {
                ApplicationGroup = group,
                DataApplicationUsers = userDataList.ToPagedResult(tableSetup.Paging.PageNumber, 
                    tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message,
                BackButton = BackButton
            };
            
            return View(data);
        }
        
        /// <summary>
        /// Method to remove user/s from the group.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Users"></param>
        /// <param name="BackButton"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Group_UsersRemove(string Id, string[] Users, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) { return SharedUnauthorizedView(); }

            var isAuthorized = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole");

            if (!isAuthorized.Succeeded) { return SharedForbiddenView(); }

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);

            var group = await _groupManager.FindByIdAsync(Id);

            if (group == null) { return SharedNotFoundView(); }

            // The ownership check comes first; an empty Users array then redirects back to the
            // remove page with SelectedRequired.
            if (group.RepositoryId != repository.Id) { return SharedForbiddenView(); }
            
            // checks if any users are selected
            if (Users.Length == 0) { return RedirectToAction(nameof(Group_UsersRemove), new {
                Id = Id,
                Message = CshtmlMessages.SelectedRequired,
                BackButton = BackButton
            }); }
            
            // Checks if the selected users actually exists
            foreach (var userId in Users)
            {
                // Every posted id must belong to an existing user, otherwise the not-found view is
                // returned before any removal.
                var applicationUser = await _userManager.FindByIdAsync(userId);
                
                if (applicationUser == null) { return SharedNotFoundView(); }
            }
            
            // The validated ids are loaded together and passed on for removal.
            var applicationUsers = await _userManager.FindByIdsAsync(Users);
            
            // Removal goes through the audited manager, like every other membership change in this
            // controller.
            var result = await _auditedFactoryApplicationGroupManager.RemoveUsersAsync(new BasicAuditInformation(HttpContext), group, applicationUsers, repository);
            
            // Both member actions end on the member list; this one shows SuccessfullyRemoved.
            return RedirectToAction(nameof(Group_Users), new {
                Id = Id,
                Message = CshtmlMessages.SuccessfullyRemoved,
                BackButton = BackButton
            });
        }
        
        /// <summary>
        /// Method to sort an application group table.
        /// </summary>
        /// <param name="InTableSetup"></param>
        /// <param name="InList"></param>
        /// <returns></returns>
        public static IList<ApplicationGroup> ApplicationGroupDataSort(CshtmlTableSetup InTableSetup, IList<ApplicationGroup> InList)
        {
            // Sorting.Name picks the column, and a name not listed here leaves the list in its
            // incoming order. Null values sort as empty strings, so in ascending order groups
            // without a Name come first.
            if (InTableSetup.Sorting.Name == "Name")
            {
                // Any Type other than Asc sorts descending; ToList makes a new list rather than
                // reordering the one passed in.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.Name ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.Name ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Description")
            {
                // Same scheme for Description: nulls count as empty strings, Asc ascends and any
                // other type descends.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.Description ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.Description ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "OpenIdGroupName")
            {
                // Same scheme for OpenIdGroupName, with groups lacking one sorted as if it were
                // empty.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.OpenIdGroupName ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.OpenIdGroupName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "RepositoryName")
            {
                // The key reads Repository.Name, so each group's Repository must be loaded when
                // sorting by this column.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.Repository.Name ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.Repository.Name ?? string.Empty).ToList();
            }

            // Returns the newly sorted list when a column matched, otherwise the same list that
            // came in.
            return InList;
        }
        
        /// <summary>
        /// Method to filter an application group table.
        /// </summary>
        /// <param name="InTableSetup"></param>
        /// <param name="InList"></param>
        /// <returns></returns>
        public static IList<ApplicationGroup> ApplicationGroupDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<ApplicationGroup> InList)
        {
            // The pair's Key names the column and its Value carries the match type and text; a key
            // not listed here, or a type with no case, returns the list unchanged.
            if (InTableSetup.Key == "Name")
            {
                // Each case replaces InList with a new filtered list.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // Both sides become empty strings when null and are upper-cased with the
                        // current culture, so matching ignores case. Example: Name sales team and
                        // text Sales Team both become SALES TEAM and match.
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        // The negated test keeps every group the equals case would drop, so a null
                        // Name is kept whenever the filter text is not empty.
                        InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        // A null or empty filter text keeps every row, because every string
                        // contains the empty string.
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        // With an empty filter text this case drops every row, the reverse of
                        // contains.
                        InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        // Example: text adm keeps Admins but not Sysadmins, since only the start
                        // of the name is compared.
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        // Example: text ers keeps Editors and Readers, since only the end of the
                        // name is compared.
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            else if (InTableSetup.Key == "Description")
            {
                // Description uses the same six match types and the same null and case handling as
                // Name.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // Example: a null Description and a null filter text both become empty
                        // strings and match.
                        InList = InList.Where(x =>  (x.Description ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.Description ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x =>  (x.Description ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.Description ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x =>  (x.Description ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x =>  (x.Description ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            else if (InTableSetup.Key == "OpenIdGroupName")
            {
                // OpenIdGroupName gets the same six match types as Name.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.OpenIdGroupName ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            else if (InTableSetup.Key == "RepositoryName")
            {
                // These tests read Repository.Name, so each group's Repository must be loaded here
                // too, as in the sort.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // Example: text main equals a repository named Main, since both sides are
                        // upper-cased.
                        InList = InList.Where(x => (x.Repository.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.Repository.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.Repository.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.Repository.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.Repository.Name ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.Repository.Name ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }
            
            // Returns the filtered list, or the incoming list when the key or type matched no
            // case.
            return InList;
        }
    }
}
