/*
 * Serves the administration pages for user accounts. It lists, creates, edits, deletes, restores
 * and removes users, and assigns them roles, groups and repositories. Each action first loads the
 * signed-in user, checks an authorization policy, and loads that user's current repository from
 * its RepositoryId; the repository's Kind (admin or standard) then decides whether the action may
 * run and how the target user is looked up. List pages pass their rows to the CshtmlTable
 * extension with sort and filter delegates, then page the filtered result into a ManageUserMV.
 * Changes go through the audited user manager with a BasicAuditInformation built from the
 * HttpContext. POST actions then either redirect with a CshtmlMessages value or render the page
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Extensions.CompareExtension;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The attribute only requires an authenticated principal. Each action still resolves the
    /// principal to an ApplicationUser and checks a named policy, because GetUserAsync can return
    /// null and the policies differ from action to action.
    /// </summary>
    [Authorize]
    public class ManageUserController : CalvoviaController
    {
        /// <summary>
        /// Group manager, used to read a user's groups inside a repository, the roles those groups
        /// carry, all groups of a repository, and groups by id.
        /// </summary>
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        /// <summary>
        /// Non-audited user manager, used for every read: the signed-in user, lookups by id, name
        /// or email (optionally scoped to a repository), role checks and role lists, and the
        /// password steps in UserEdit.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        /// <summary>
        /// Resolves repositories by id or ids, lists the repositories a user is or is not assigned
        /// to, and gives the role names a repository offers.
        /// </summary>
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        /// <summary>
        /// Turns role names, as returned by the managers, into ApplicationRole objects; an unknown
        /// name ends most actions with the not-found view.
        /// </summary>
        private readonly RoleManager<ApplicationRole> _roleManager;

        /// <summary>
        /// Run in the UserEdit POST on the posted user data before any field is copied onto the
        /// stored user.
        /// </summary>
        private readonly IApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository> _userValidator;
        private readonly IAuthorizationService _authorizationService;
        /// <summary>
        /// Localizes role names; the RepositoryPermissions filter and the role tables compare
        /// search text against these localized names rather than the raw role names.
        /// </summary>
        private readonly IHtmlLocalizer<ApplicationRoles> _applicationRolesLocalizer;
        /// <summary>
        /// Passed to the repository sort and filter helpers of ManageRepoController for the
        /// repository tables.
        /// </summary>
        private readonly IHtmlLocalizer<ManageRepoController> _manageRepoControllerLocalizer;
        /// <summary>
        /// Read only for the Licence:MultiCompanyMode flag, which makes the e-mail address double
        /// as the user name.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Write path for every change (create, update, delete, restore, role and group changes);
        /// each call receives a fresh BasicAuditInformation built from the current HttpContext.
        /// </summary>
        private readonly Identity.Audited.AuditedFactoryApplicationUserManager _auditedFactoryApplicationUserManager;

        /// <summary>
        /// Receives all collaborators from dependency injection and stores them unchanged; no
        /// argument is checked here.
        /// </summary>
        public ManageUserController(
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
            RoleManager<ApplicationRole> roleManager, IConfiguration configuration, 
            IApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository> userValidator,
            IAuthorizationService authorizationService, 
            IHtmlLocalizer<ApplicationRoles> applicationRolesLocalizer,
            IHtmlLocalizer<ManageRepoController> manageRepoControllerLocalizer,
            Identity.Audited.AuditedFactoryApplicationUserManager auditedFactoryApplicationUserManager)
        {
            _groupManager = groupManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
            _roleManager = roleManager;
            _configuration = configuration;
            _userValidator = userValidator;
            _authorizationService = authorizationService;
            _applicationRolesLocalizer = applicationRolesLocalizer;
            _manageRepoControllerLocalizer = manageRepoControllerLocalizer;
            _auditedFactoryApplicationUserManager = auditedFactoryApplicationUserManager;
        }

        #region Code

        /// <summary>
        /// Runs the usual user, policy and repository checks, then hands off to
        /// Account/SwitchRepository instead of rendering anything itself.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UsersFromRepository()//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            // The loaded repository is only tested for existence; nothing else reads it.
            var repositoryLog = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (repositoryLog == null) return SharedNotFoundView();

            // Requests a switch to the repository with id RepositoryMVHelper.PortalId and passes
            // returnAction and returnController so the flow can come back to the Users list of
            // this controller.
            return RedirectToAction("SwitchRepository", "Account", new { id = RepositoryMVHelper.PortalId, returnAction = "Users", returnController = "ManageUser" });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sorts the user list by the column named in InTableSetup.Sorting.Name. Asc sorts
        /// ascending and any other sort type sorts descending. Null text values sort as empty
        /// strings, so they come first in ascending order. A column name that matches no branch
        /// returns the list untouched. Each branch builds a new list with ToList, so the caller's
        /// list is never reordered in place.
        /// </summary>
        public static IList<ApplicationUser> ApplicationUserDataSort(CshtmlTableSetup InTableSetup, IList<ApplicationUser> InList)//R02036_DataSort
        {
            if (InTableSetup.Sorting.Name == "UserName")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.UserName ?? string.Empty).ToList() : InList.OrderByDescending(x => x.UserName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "FirstName")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.FirstName ?? string.Empty).ToList() : InList.OrderByDescending(x => x.FirstName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "SurName")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.SurName ?? string.Empty).ToList() : InList.OrderByDescending(x => x.SurName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Email")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Email ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Email ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Department")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Department ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Department ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "IsRepositoryAdministrator")
            {
                // The boolean column orders false before true when ascending.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.IsRepositoryAdministrator).ToList() : InList.OrderByDescending(x => x.IsRepositoryAdministrator).ToList();
            }
            else if (InTableSetup.Sorting.Name == "RepositoryPermissions")
            {
                // Sorts by a score equal to the number of repositories times 10 plus the total
                // number of roles across those repositories. For example, two repositories holding
                // 3 and 1 roles score 2*10+4 = 24, and one repository with 5 roles scores 15. One
                // repository with 15 roles would score 25 and outrank the first user. The column
                // depends on RepositoryPermissions already being filled, which Users does before
                // it calls CshtmlTable whenever this column is searched or sorted.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.RepositoryPermissions.Count() * 10 + x.RepositoryPermissions.Values.Sum(y => y.Count())).ToList() : InList.OrderByDescending(x => x.RepositoryPermissions.Count() * 10 + x.RepositoryPermissions.Values.Sum(y => y.Count())).ToList();
            }

            // Returns either the reordered copy or, for an unknown column, the same list instance
            // that came in.
            return InList;
        }

        /// <summary>
        /// Filters the user list on one column. The pair's Key names the column, Value.Type picks
        /// the comparison, and Value.Value is the search text. Both sides are upper-cased, so
        /// matching ignores case, and null on either side counts as an empty string. With empty
        /// search text, equals keeps only empty fields, contains, starts_with and ends_with keep
        /// every row, and not_contains keeps none. An unknown column or comparison type returns the
        /// list as it came in.
        /// </summary>
        public static IList<ApplicationUser> ApplicationUserDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<ApplicationUser> InList, IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer = null)//R02036_DataFilter
        {

            if (InTableSetup.Key == "UserName")
            {
                switch (InTableSetup.Value.Type)
                {
                    // The ToString on an already-string value changes nothing. Upper-casing
                    // follows the current culture, because ToUpper is called without an argument.
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.UserName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.UserName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "FirstName")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.FirstName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.FirstName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.FirstName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.FirstName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.FirstName ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.FirstName ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "SurName")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.SurName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.SurName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.SurName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.SurName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.SurName ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.SurName ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "Email")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.Email ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.Email ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.Email ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.Email ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.Email ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.Email ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "Department")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.Department ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.Department ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.Department ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.Department ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.Department ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.Department ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "IsRepositoryAdministrator")
            {
                switch (InTableSetup.Value.Type)
                {
                    // The boolean becomes "True" or "False" before the comparison, so it is
                    // compared as "TRUE" or "FALSE". Searching equals "true" keeps repository
                    // administrators. Contains "u" also keeps only them, because "FALSE" has no U,
                    // while contains "e" keeps everybody.
                    case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.IsRepositoryAdministrator).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.IsRepositoryAdministrator).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.contains: InList = InList.Where(x => (x.IsRepositoryAdministrator).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.not_contains: InList = InList.Where(x => !(x.IsRepositoryAdministrator).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.starts_with: InList = InList.Where(x => (x.IsRepositoryAdministrator).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                    case CshtmlTableFilteringType.ends_with: InList = InList.Where(x => (x.IsRepositoryAdministrator).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
                }
            }
            else if (InTableSetup.Key == "RepositoryPermissions")
            {
                // Collects matches into a new list. A user matches when the search text hits the
                // name of any of its repositories or the localized name of any role held in any of
                // them. ApplicationRolesLocalizer is read for each role key, so callers filtering
                // on this column pass one; Users passes _applicationRolesLocalizer.
                IList<ApplicationUser> search = new List<ApplicationUser>();
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        foreach (ApplicationUser au in InList)
                        {
                            // For the positive comparisons a single hit is enough. The flag is
                            // never reset inside the loops, so a later non-matching repository or
                            // role cannot undo it.
                            bool found = false;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = true;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    // Roles are matched by their localized display name, not by
                                    // ApplicationRole.Name. A search for the stored role name
                                    // therefore matches only where the translation equals it.
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = true;
                                    }
                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        // The caller receives the new list; the input list itself is not modified.
                        InList = search;

                        break;
                    case CshtmlTableFilteringType.not_equals:
                        foreach (ApplicationUser au in InList)
                        {
                            // The negated comparisons start from "keep" and drop the user on any
                            // hit. A user with no repository permissions is therefore kept by
                            // not_equals and not_contains, and dropped by every positive
                            // comparison.
                            bool found = true;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = false;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = false;
                                    }

                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        InList = search;

                        break;
                    // Example: the search text "adm" keeps a user with repository "Sales" whose
                    // role localizes to "Administrator", because "ADMINISTRATOR" contains "ADM".
                    case CshtmlTableFilteringType.contains:
                        foreach (ApplicationUser au in InList)
                        {
                            bool found = false;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = true;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = true;
                                    }
                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        InList = search;

                        break;
                    // Drops a user as soon as any repository name or localized role name contains
                    // the text, so only users with no hit anywhere remain.
                    case CshtmlTableFilteringType.not_contains:
                        foreach (ApplicationUser au in InList)
                        {
                            bool found = true;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = false;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = false;
                                    }
                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        InList = search;

                        break;

                    // Case-insensitive prefix match against each repository name and each
                    // localized role name; one hit is enough to keep the user.
                    case CshtmlTableFilteringType.starts_with:
                        foreach (ApplicationUser au in InList)
                        {
                            bool found = false;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = true;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = true;
                                    }
                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        InList = search;

                        break;

                    // Case-insensitive suffix match, with the same rule as the other positive
                    // comparisons: any hit among repository names or localized role names keeps
                    // the user.
                    case CshtmlTableFilteringType.ends_with:
                        foreach (ApplicationUser au in InList)
                        {
                            bool found = false;
                            foreach (KeyValuePair<Repository, IDictionary<ApplicationRole, IList<string>>> pair in au.RepositoryPermissions)
                            {
                                if (pair.Key.Name.ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                {
                                    found = true;
                                }

                                foreach (KeyValuePair<ApplicationRole, IList<string>> position in pair.Value)
                                {
                                    if (ApplicationRolesLocalizer[position.Key.Name].Value.ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper()))
                                    {
                                        found = true;
                                    }
                                }
                            }

                            if (found)
                            {
                                search.Add(au);
                            }
                        }

                        InList = search;

                        break;
                }
            }

            // For columns other than RepositoryPermissions this is a new list built by ToList; for
            // an unmatched key or type it is the original list.
            return InList;
        }


        /// <summary>
        /// Lists users for the current repository and builds, for each listed user, a map from
        /// repository to role to the sources of that role. The map is built for the whole list
        /// before filtering when the sort or filter needs it, and again afterwards for the users on
        /// the rendered page.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Users(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)//R02323_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null)
                return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            // Reads the text stored in TempData under the same key that is later passed to
            // CshtmlTable, so that a table setup remembered from an earlier request can be checked
            // for the RepositoryPermissions column.
            var tempUsers = TempData["ManageUserUsers"]?.ToString();

            // An admin-kind repository lists every user; any other repository lists only the users
            // holding its "Repository" role.
            IList<ApplicationUser> usersList = actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin ?
                await _userManager.GetUsersAsync() : await _userManager.GetUsersInRoleRepoAsync(actualRepository, "Repository");

            // Because && binds tighter than ||, the last part means: stored setup present and
            // mentioning RepositoryPermissions. The permission map must exist before CshtmlTable
            // runs, because ApplicationUserDataSort and ApplicationUserDataFilter read it for that
            // column.
            if (TableSetupData.Searching_name == "RepositoryPermissions" || TableSetupData.Sorting_name == "RepositoryPermissions" || tempUsers != null && tempUsers.Contains("RepositoryPermissions"))
            {
                foreach (ApplicationUser au in usersList)
                {
                    var actualUser = au;
                    var repositoryPermissions = new Dictionary<Repository, IDictionary<ApplicationRole, IList<string>>>();

                    // Takes the repositories where the user holds the "Repository" role, leaves
                    // out admin-kind repositories, and orders them by name, so the map lists them
                    // alphabetically.
                    var repositorys = (from x in await _repositoryManager.GetReposWhereUserHasRoleAsync(actualUser, "Repository") where x.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin select x).OrderBy(x => x.Name); 

                    // Distinct is applied before the loop because Dictionary.Add throws on a key
                    // that is already present.
                    foreach (var actualRepository2 in repositorys.Distinct().ToList())
                    {
                        repositoryPermissions.Add(actualRepository2, new Dictionary<ApplicationRole, IList<string>>());

                        // rolesUser holds the roles assigned to the user in this repository. The
                        // loop below merges the roles of every group the user belongs to there
                        // into rolesGroup, dropping duplicates on each step.
                        var rolesUser = (await _userManager.GetRolesFromRepoAsync(actualUser, actualRepository2)).Distinct().ToList();
                        var rolesGroup = new List<string>();
                        var groupsUser = await _groupManager.GetGroupsInUserRepoAsync(actualUser, actualRepository2);

                        foreach (var ag in groupsUser)
                        {
                            rolesGroup = rolesGroup.Concat(await _groupManager.GetRolesAsync(ag)).Distinct().ToList();
                        }

                        // Works through the union of direct and group roles. "Repository" is left
                        // out because it marks membership rather than a permission. Each role gets
                        // a list of its sources: a role held directly and through a group gets
                        // ["ApplicationUser", "ApplicationGroup"].
                        foreach (string r in rolesUser.Concat(rolesGroup).Distinct().Where(x => x != "Repository").ToList())
                        {
                            var role = await _roleManager.FindByNameAsync(r);
                            // A role name that the role manager does not know aborts the whole
                            // page with the not-found view, not just this row.
                            if (role == null)
                                return SharedNotFoundView();

                            repositoryPermissions[actualRepository2].Add(role, new List<string>());
                            if (rolesUser.Contains(r))
                            {
                                repositoryPermissions[actualRepository2][role].Add("ApplicationUser");
                            }

                            if (rolesGroup.Contains(r))
                            {
                                repositoryPermissions[actualRepository2][role].Add("ApplicationGroup");
                            }
                        }
                    }

                    // Stores the map on the user object that is in the list, which is what the
                    // sort, the filter and the view read.
                    actualUser.RepositoryPermissions = repositoryPermissions;
                }
            }

            // The third lambda argument is ignored by both delegates. The filter receives the role
            // localizer so that role names can be matched in their displayed form.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUsers", usersList, TableSetupData, (o, list, _) => ApplicationUserDataSort(o, list), (kvp, list, _) => ApplicationUserDataFilter(kvp, list, _applicationRolesLocalizer));

            // Pages the filtered list with the page number and size that CshtmlTable settled on.
            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                DataApplicationUsers = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            // This runs unless the search name and the sort name are both RepositoryPermissions
            // and the stored setup also mentions it. In most requests the users on the page are
            // therefore rebuilt even if the first pass already filled them.
            if (TableSetupData.Searching_name != "RepositoryPermissions" || TableSetupData.Sorting_name != "RepositoryPermissions" || tempUsers == null || !tempUsers.Contains("RepositoryPermissions"))
            {
                foreach (ApplicationUser au in modelMv.DataApplicationUsers)
                {
                    var actualUser = au;
                    var repositoryPermissions = new Dictionary<Repository, IDictionary<ApplicationRole, IList<string>>>();

                    var repositorys = (from x in await _repositoryManager.GetReposWhereUserHasRoleAsync(actualUser, "Repository") where x.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin select x).OrderBy(x => x.Name);

                    foreach (var actualRepository2 in repositorys.Distinct().ToList())
                    {
                        repositoryPermissions.Add(actualRepository2, new Dictionary<ApplicationRole, IList<string>>());

                        // In this pass rolesGroup holds the roles assigned to the user in the
                        // repository and rolesUser gathers the roles from the user's groups. The
                        // labels added below follow that: rolesGroup entries get "ApplicationUser"
                        // and rolesUser entries get "ApplicationGroup".
                        var rolesGroup = (await _userManager.GetRolesFromRepoAsync(actualUser, actualRepository2)).Distinct().ToList();
                        var rolesUser = new List<string>();
                        var groupsUser = await _groupManager.GetGroupsInUserRepoAsync(actualUser, actualRepository2);

                        foreach (var ag in groupsUser)
                        {
                            rolesUser = rolesUser.Concat(await _groupManager.GetRolesAsync(ag)).Distinct().ToList();
                        }

                        foreach (string r in rolesGroup.Concat(rolesUser).Distinct().Where(x => x != "Repository"))
                        {
                            var role = await _roleManager.FindByNameAsync(r);
                            // As in the first pass, one unknown role name replaces the whole list
                            // page with the not-found view.
                            if (role == null)
                                return SharedNotFoundView();

                            repositoryPermissions[actualRepository2].Add(role, new List<string>());
                            if (rolesGroup.Contains(r))
                            {
                                repositoryPermissions[actualRepository2][role].Add("ApplicationUser");
                            }

                            if (rolesUser.Contains(r))
                            {
                                repositoryPermissions[actualRepository2][role].Add("ApplicationGroup");
                            }
                        }
                    }

                    // Only users on the current page get the map in this pass, which bounds the
                    // repository and role lookups to the page size.
                    actualUser.RepositoryPermissions = repositoryPermissions;
                }
            }

            return View(modelMv);
        }

        /// <summary>
        /// Shows an empty create form once the user, the administrator policy and the current
        /// repository have been checked; the repository is loaded only to confirm it exists.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserCreate()//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            var modelMv = new ManageUserMV();

            return View(modelMv);
        }

        /// <summary>
        /// Creates a user in the current repository. Only the bound fields in the Bind list are
        /// accepted from the form. On a duplicate or previously deleted account, it can send the
        /// administrator to assign or restore the existing account instead of showing an error.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserCreate([Bind("UserName, Email, FirstName, SurName, Department, Password")] ApplicationUser ApplicationUserData)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            // With Licence:MultiCompanyMode set (default false), the e-mail address overwrites the
            // user name. ModelState was filled during binding, so the check below reflects the
            // posted values, not this assignment.
            if (_configuration.GetSection("Licence").GetValue<bool>("MultiCompanyMode", false))
            {
                ApplicationUserData.UserName = ApplicationUserData.Email;
            }

            if (ModelState.IsValid)
            {
                // A blank or whitespace password selects the overload without a password;
                // otherwise the password is passed along to the create call.
                var result = !string.IsNullOrWhiteSpace(ApplicationUserData.Password) ? await _auditedFactoryApplicationUserManager.CreateUserInRepoAsync(new BasicAuditInformation(HttpContext), ApplicationUserData, actualRepository, ApplicationUserData.Password) : await _auditedFactoryApplicationUserManager.CreateUserInRepoAsync(new BasicAuditInformation(HttpContext), ApplicationUserData, actualRepository);

                if (result.Succeeded)
                {
                    // Redirects to the edit page using the Id found on the bound object after the
                    // create call, together with the SuccessfullyCreated message.
                    return RedirectToAction(nameof(UserEdit), new
                    {
                        Id = ApplicationUserData.Id,
                        Message = CshtmlMessages.SuccessfullyCreated
                    });
                }

                // Looks through the create errors for the codes that can be resolved by
                // redirecting. The first error that leads to a redirect ends the request; if none
                // does, all errors are shown on the form.
                foreach (var error in result.Errors)
                {
                    if (error.Code == "DuplicateUserName")
                    {
                        // Only a repository administrator working in a standard repository is
                        // offered to attach the existing account. Otherwise this error simply
                        // joins the others.
                        var authorizedByPolicyDuplicateMessage = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;

                        if (authorizedByPolicyDuplicateMessage && actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)
                        {
                            var userForRestore = await _userManager.FindByNameAsync(ApplicationUserData.UserName);

                            if (userForRestore == null)
                                return SharedNotFoundView();

                            // If the existing account already belongs to this repository, directly
                            // or through a group, attaching makes no sense, so the loop moves on
                            // to the next error.
                            if (await _userManager.IsInRoleRepoWithGroupsAsync(userForRestore, actualRepository, "Repository"))
                                continue;

                            // Sends the administrator to the confirmation page that adds the
                            // existing account to the current repository.
                            return RedirectToAction(nameof(UserAssignToRepo), new
                            {
                                Id = userForRestore.Id
                            });
                        }
                    }
                    else if (error.Code == "DuplicateEmail")
                    {
                        var authorizedByPolicyDuplicateMessage = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;

                        if (authorizedByPolicyDuplicateMessage && actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)
                        {
                            var userForRestore = await _userManager.FindByEmailAsync(ApplicationUserData.Email);

                            if (userForRestore == null)
                                return SharedNotFoundView();

                            if (await _userManager.IsInRoleRepoWithGroupsAsync(userForRestore, actualRepository, "Repository"))
                                continue;

                            return RedirectToAction(nameof(UserAssignToRepo), new
                            {
                                Id = userForRestore.Id
                            });
                        }
                    }
                    else if (error.Code == "UserHasDeleted")
                    {
                        // Deleted accounts can be restored only by a portal administrator, so the
                        // redirect to UserRestore is offered only when that policy passes.
                        var authorizedByPolicyDuplicateMessage = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;

                        if (authorizedByPolicyDuplicateMessage)
                        {

                            var userForRestore = await _userManager.FindByNameAsync(ApplicationUserData.UserName);
                            if (userForRestore == null)
                                return SharedNotFoundView();

                            // BackButton carries CshtmlBackButton.UserCreate so the restore page
                            // can lead back to the create form.
                            return RedirectToAction(nameof(UserRestore), new
                            {
                                Id = userForRestore.Id,
                                BackButton = (int)CshtmlBackButton.UserCreate
                            });
                        }
                    }
                    else if (error.Code == "UserHasDeletedEmail")
                    {
                        var authorizedByPolicyDuplicateMessage = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;

                        if (authorizedByPolicyDuplicateMessage)
                        {

                            // Same restore offer as above, but the deleted account is found by the
                            // posted e-mail address.
                            var userForRestore = await _userManager.FindByEmailAsync(ApplicationUserData.Email);
                            if (userForRestore == null)
                                return SharedNotFoundView();

                            return RedirectToAction(nameof(UserRestore), new
                            {
                                Id = userForRestore.Id,
                                BackButton = (int)CshtmlBackButton.UserCreate
                            });
                        }
                    }
                }

                // Hands the failed result, with the ManageUserMV name, to AddErrorsOld before the
                // form is shown again.
                AddErrorsOld(result, nameof(ManageUserMV));
            }

            // Renders the form again with the posted data, including the e-mail copied into
            // UserName in multi-company mode. ActualRepository is not set on this model.
            var modelMv = new ManageUserMV
            {
                ApplicationUser = ApplicationUserData
            };

            return View(modelMv);
        }

        /// <summary>
        /// Loads any user by id, without scoping to the current repository, and decides through
        /// IsEditable whether the form may be saved.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserEdit(string Id, CshtmlMessages Message = CshtmlMessages.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            // CanEditPassword comes from IsEditable. The POST action applies the same flag to the
            // whole save, not only to the password.
            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                CanEditPassword = await IsEditable(selectedApplicationUser),
                Message = Message

            };

            return View(modelMv);
        }

        /// <summary>
        /// Returns true when the signed-in user holds the AdminPortal role or is editing their own
        /// account. Otherwise it returns true only if the signed-in user is AdminRepository,
        /// directly or through groups, in every repository assigned to the target, and the target
        /// has at least one. Example: a target in repositories A and B with an editor who is admin
        /// only in A gives false; a target with no repositories gives false.
        /// </summary>
        private async Task<bool> IsEditable(ApplicationUser selectedApplicationUser)
        {
            // The target's repositories are fetched before the early returns, so this lookup runs
            // even when AdminPortal or self-editing settles the answer.
            var repos = await _repositoryManager.GetAssignedReposInUserAsync(selectedApplicationUser);
            var loggedUser = await _userManager.GetUserAsync(User);

            var adminPortal = await _userManager.IsInRoleAsync(loggedUser, "AdminPortal");
            if (adminPortal)
                return true;

            if (Equals(selectedApplicationUser.Id, loggedUser.Id))
                return true;

            // Starts at true and ANDs in each repository's check. One repository where the editor
            // is not an administrator makes the result false.
            var isAdmin = true;
            foreach (var r in repos)
            {
                isAdmin &= await _userManager.IsInRoleRepoWithGroupsAsync(loggedUser, r, "AdminRepository");
            }
            
            // The Any() check keeps an empty repository list from passing on the starting value of
            // true.
            return isAdmin && repos.Any();
        }

        /// <summary>
        /// Saves profile fields and, optionally, a new password for an existing user. The profile
        /// update is audited; the password is replaced through the plain user manager afterwards.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserEdit([Bind("Id, UserName, Email, FirstName, SurName, Department, Password")] ApplicationUser ApplicationUserData)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);
            

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            // Computed from the posted object, whose Id is the only value IsEditable compares and
            // uses to look up repositories.
            var canEditPassword = await IsEditable(ApplicationUserData);

            // Same Licence:MultiCompanyMode rule as in UserCreate: the e-mail is copied over
            // UserName before the validator and the update see it.
            if (_configuration.GetSection("Licence").GetValue<bool>("MultiCompanyMode", false) )
            {
                ApplicationUserData.UserName = ApplicationUserData.Email;
            }

            if (ModelState.IsValid)
            {
                var selectedApplicationUser = await _userManager.FindByIdAsync(ApplicationUserData.Id);
                if (selectedApplicationUser == null)
                    return SharedNotFoundView();

                // Validates the posted data through the user validator before anything is changed.
                // Nothing is saved unless this succeeds and IsEditable allowed the edit.
                IdentityResult result = await _userValidator.ValidateAsync(_userManager, ApplicationUserData);
                if (result.Succeeded && canEditPassword)
                {
                    // The difference is taken before the fields are copied, so it compares the
                    // posted values with the stored ones. The audited update receives a delegate
                    // that returns only the filtered differences.
                    var diff = ApplicationUserData.DetailedCompare(selectedApplicationUser);
                    // Only these five profile fields are copied onto the loaded user; the bound Id
                    // just selects the record.
                    selectedApplicationUser.UserName = ApplicationUserData.UserName;
                    selectedApplicationUser.Email = ApplicationUserData.Email;
                    selectedApplicationUser.FirstName = ApplicationUserData.FirstName;
                    selectedApplicationUser.SurName = ApplicationUserData.SurName;
                    selectedApplicationUser.Department = ApplicationUserData.Department;

                    result = await _auditedFactoryApplicationUserManager.UpdateAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository, () => CompareExtension.FilterVariencesInUser(diff));
                    if (result.Succeeded)
                    {

                        // The password step runs only after the profile update succeeded, and the
                        // profile changes stay stored even if this step fails.
                        if (!string.IsNullOrWhiteSpace(ApplicationUserData.Password) && canEditPassword)
                        {
                            // Runs every registered password validator and stops at the first
                            // failure, so the error shown is the first rule the password breaks.
                            foreach (var passwordValidator in _userManager.PasswordValidators)
                            {
                                result = await passwordValidator.ValidateAsync(_userManager, selectedApplicationUser, ApplicationUserData.Password);
                                if (!result.Succeeded)
                                    break;
                            }

                            if (result.Succeeded)
                            {
                                // Removes the current password and then adds the new one. Each
                                // step runs only if the previous step succeeded, and any failure
                                // leaves result failed for the error display below.
                                result = await _userManager.RemovePasswordAsync(selectedApplicationUser);
                            }
                            if (result.Succeeded)
                            {
                                result = await _userManager.AddPasswordAsync(selectedApplicationUser, ApplicationUserData.Password);
                            }
                        }

                        if (result.Succeeded)
                        {
                            return RedirectToAction(nameof(UserEdit), new
                            {
                                Id = ApplicationUserData.Id,
                                Message = CshtmlMessages.SuccessfullySaved
                            });
                        }
                    }
                }

                // Reached when validation, the update or a password step failed, or when the edit
                // was not allowed; the form is shown again with the posted values.
                AddErrorsOld(result, nameof(ManageUserMV));
            }

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = ApplicationUserData,
                CanEditPassword = canEditPassword
            };

            return View(modelMv);
        }

        /// <summary>
        /// Shows the delete confirmation. This needs the portal-administrator policy and a current
        /// repository of admin kind; any other kind gets the forbidden view.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserDelete(string Id, int BackButton = (int)CshtmlBackButton.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }

        /// <summary>
        /// Deletes a user through the audited manager. On success it goes back to the Users list;
        /// on failure it shows the confirmation page again with the errors and the same BackButton.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserDelete([Bind("Id")] ApplicationUser ApplicationUserData, int BackButton = (int)CshtmlBackButton.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(ApplicationUserData.Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            // The current admin repository is passed with the user so that the audit entry can
            // record where the deletion was made.
            var result = await _auditedFactoryApplicationUserManager.DeleteAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(Users), new
                {
                    Message = CshtmlMessages.SuccessfullyDeleted
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }


        /// <summary>
        /// Shows the confirmation for removing a user from the current repository. This needs the
        /// repository-administrator policy and a standard-kind repository.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserRemove(string Id, int BackButton = (int)CshtmlBackButton.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            // The lookup is scoped to the current repository. A user outside it gets the forbidden
            // view rather than not found.
            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }

        /// <summary>
        /// Takes the user out of the current repository by removing group memberships first and
        /// then roles; the account itself is kept.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserRemove([Bind("Id")] ApplicationUser ApplicationUserData, int BackButton = (int)CshtmlBackButton.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(ApplicationUserData.Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            // The role list is read before the groups are removed, so the roles removed next are
            // the ones the user had at the start.
            var rolesList = await _userManager.GetRolesFromRepoAsync(selectedApplicationUser, actualRepository);

            var groupsRemoveList = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, actualRepository);
            // If group removal fails, the roles are left untouched and the errors are shown.
            var result = await _auditedFactoryApplicationUserManager.RemoveFromGroupsAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, groupsRemoveList, actualRepository);
            if (result.Succeeded)
            {
                // Removing every role read above takes the user out of the repository's user list,
                // since Users lists standard repositories by their "Repository" role.
                result = await _auditedFactoryApplicationUserManager.RemoveFromRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository, rolesList);
                if (result.Succeeded)
                {

                    return RedirectToAction(nameof(Users), new
                    {
                        Message = CshtmlMessages.SuccessfullyRemoved
                    });
                }
            }

            AddErrorsOld(result, nameof(ManageUserMV));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }

        /// <summary>
        /// Shows the restore confirmation for a deleted user. This needs the portal-administrator
        /// policy and an admin-kind current repository.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserRestore(string Id, int BackButton = (int)CshtmlBackButton.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }

        /// <summary>
        /// Restores a deleted user through the audited manager and, on success, opens the user's
        /// edit page with the SuccessfullyRestored message.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserRestore([Bind("Id")] ApplicationUser ApplicationUserData, int BackButton = (int)CshtmlBackButton.None )//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(ApplicationUserData.Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var result = await _auditedFactoryApplicationUserManager.RestoreAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository);
            if (result.Succeeded)
            {
                // BackButton is passed as a route value along with the Id and the message.
                return RedirectToAction(nameof(UserEdit), new
                {
                    Id = selectedApplicationUser.Id,
                    Message = CshtmlMessages.SuccessfullyRestored,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                BackButton = BackButton
            };

            return View(modelMv);
        }

        /// <summary>
        /// Shows the confirmation for adding an existing account to the current standard
        /// repository; UserCreate leads here when it finds a duplicate user name or e-mail.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UserAssignToRepo(string Id)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int) Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) 
                return SharedForbiddenView();

            // The lookup is deliberately unscoped: the user is not yet a member of this
            // repository, so a repository-scoped lookup would not find them.
            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser
            };

            return View(modelMv);
        }

        /// <summary>
        /// Adds the user to the current standard repository by granting its "Repository" role,
        /// which is what makes the user appear in this repository's Users list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> UserAssignToRepo([Bind("Id")] ApplicationUser ApplicationUserData)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)
                return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(ApplicationUserData.Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var result = await _auditedFactoryApplicationUserManager.AddToRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository, new List<string> { "Repository" });
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(UserEdit), new
                {
                    Id = ApplicationUserData.Id,
                    Message = CshtmlMessages.SuccessfullyAdded
                });
            }

            // On failure the confirmation page is shown again with the errors.
            AddErrorsOld(result, nameof(ManageUserMV));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser
            };

            return View(modelMv);
        }

        /// <summary>
        /// Lists deleted users for portal administrators working in an admin-kind repository, with
        /// its own table key so that its table setup is kept apart from the Users list.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> UsersDeleted(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)//R02324_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null) return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var usersList = await _userManager.GetDeletedUsersAsync();

            // The filter gets no localizer here; deleted users do not get the permission map that
            // Users builds.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUsersDeleted", usersList, TableSetupData, (o, list, _) => ApplicationUserDataSort(o, list), (o, list, _) => ApplicationUserDataFilter(o, list, null));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                DataApplicationUsers = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Shows the roles returned by GetSpecialListRolesAsync for a user in the current
        /// repository. The target lookup is unscoped.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_Roles(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02325_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            var rolesList = await _userManager.GetSpecialListRolesAsync(selectedApplicationUser, actualRepository);

            // Both delegates return the list unchanged, so this table pages its rows but never
            // sorts or filters them.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_Roles", rolesList, TableSetupData, (_, list, _) => list, (_, list, _) => list);

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationUserApplicationGroupRoles = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Lists the roles of the current repository that the user does not hold yet. In an
        /// admin-kind repository any user can be targeted; elsewhere the lookup is scoped to the
        /// repository, and a user outside it gets the forbidden view.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_RolesAdd(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02325_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            ApplicationUser selectedApplicationUser;
            if (actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            }
            else
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            }
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var signRoles = await _userManager.GetRolesFromRepoAsync(selectedApplicationUser, actualRepository);
            var repoRoles = await _repositoryManager.GetRolesByRepoAsync(actualRepository);
            IList<ApplicationRole> rolesList = new List<ApplicationRole>();
            // Candidate roles are the repository's role names minus the roles the user already
            // holds there. Example: repository roles {A, B, C} and user roles {B} give {A, C}.
            foreach (string r in repoRoles.Except(signRoles).ToList())
            {
                var role = await _roleManager.FindByNameAsync(r);
                // One unknown role name replaces the whole page with the not-found view.
                if (role == null)
                    return SharedNotFoundView();

                rolesList.Add(role);
            }

            // Sorting and filtering use ManageRoleController's role helpers with the role
            // localizer, so they work on the localized names.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_RolesAdd", rolesList, TableSetupData, (o, list, _) => ManageRoleController.ApplicationRoleDataSort(o, list, _applicationRolesLocalizer), ((kvp, list, _) => ManageRoleController.ApplicationRoleDataFilter(kvp, list, _applicationRolesLocalizer)));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationRoles = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Grants the selected roles in the current repository. The same repository-kind rule for
        /// finding the user applies as on the GET page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_RolesAdd(string Id, string[] Roles, int BackButton = (int)CshtmlBackButton.None)//R02325_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            ApplicationUser selectedApplicationUser;
            if (actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            }
            else
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            }

            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            // No roles selected sends the user back to the selection page with the
            // SelectedRequired message.
            if (Roles.Length == 0)
            {
                return RedirectToAction(nameof(User_RolesAdd), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            var repoRoles = await _repositoryManager.GetRolesByRepoAsync(actualRepository);
            // Every posted role must be one the repository offers. Example: repository roles {A,
            // B} and a post of {A, C} leave C after Except, so the request is forbidden and
            // nothing is granted.
            if (Roles.Except(repoRoles).Any())
                return SharedForbiddenView();

            var result = await _auditedFactoryApplicationUserManager.AddToRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository, Roles);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(User_Roles), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyAdded,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));
            // After a failure, calls the GET action directly with an empty table setup and returns
            // its view, so the errors appear on a freshly built page rather than after a redirect.
            var fromResult = await User_RolesAdd(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        /// <summary>
        /// Lists the roles the user holds in the current repository so they can be picked for
        /// removal; the "Repository" membership role is left out.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_RolesRemove(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02325_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            ApplicationUser selectedApplicationUser;

            if (actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            }
            else
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            }
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var userRoles = await _userManager.GetRolesFromRepoAsync(selectedApplicationUser, actualRepository);
            IList<ApplicationRole> rolesList = new List<ApplicationRole>();
            foreach (var item in userRoles)
            {
                var role = await _roleManager.FindByNameAsync(item);
                if (role == null)
                    return SharedNotFoundView();

                // "Repository" is still looked up before it is skipped, so a missing "Repository"
                // role record also produces the not-found view.
                if (item != "Repository") rolesList.Add(role);
            }

            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_RolesRemove", rolesList, TableSetupData, (o, list, _) => ManageRoleController.ApplicationRoleDataSort(o, list, _applicationRolesLocalizer), ((kvp, list, _) => ManageRoleController.ApplicationRoleDataFilter(kvp, list, _applicationRolesLocalizer)));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationRoles = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Removes the selected roles from the user in the current repository through the audited
        /// manager; an empty selection redirects back with SelectedRequired.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_RolesRemove(string Id, string[] Roles, int BackButton = (int)CshtmlBackButton.None)//R02325_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            ApplicationUser selectedApplicationUser;

            if (actualRepository.Kind == (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            }
            else
            {
                selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            }

            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            if (Roles.Length == 0)
            {
                return RedirectToAction(nameof(User_RolesRemove), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            // The posted role names go to the audited removal call as they are.
            var result = await _auditedFactoryApplicationUserManager.RemoveFromRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, actualRepository, Roles);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(User_Roles), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyRemoved,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));
            // On failure the GET page is rebuilt directly with an empty table setup, as in
            // User_RolesAdd.
            var fromResult = await User_RolesRemove(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        /// <summary>
        /// Lists the user's groups in the current repository. This needs the
        /// repository-administrator policy, a standard-kind repository and a target user who
        /// belongs to that repository.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_Groups(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02326_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if(actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var groupsList = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, actualRepository);

            // Sorting and filtering use ManageGroupController's group helpers.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_Groups", groupsList, TableSetupData, (o, list, _) => ManageGroupController.ApplicationGroupDataSort(o, list), (kvp, list, _) => ManageGroupController.ApplicationGroupDataFilter(kvp, list));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationGroups = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Lists the current repository's groups that the user has not joined yet.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_GroupsAdd(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02326_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var signGroups = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, actualRepository);
            var repoGroups = await _groupManager.GetGroupsInRepoAsync(actualRepository);

            // Candidate groups are all groups of the repository minus those the user already
            // belongs to there.
            var groupsList = repoGroups.Except(signGroups).ToList();

            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_GroupsAdd", groupsList, TableSetupData, (o, list, _) => ManageGroupController.ApplicationGroupDataSort(o, list), (kvp, list, _) => ManageGroupController.ApplicationGroupDataFilter(kvp, list));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationGroups = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Adds the user to the selected groups in the current standard repository; an empty
        /// selection redirects back with SelectedRequired.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_GroupsAdd(string Id, string[] Groups, int BackButton = (int)CshtmlBackButton.None)//R02326_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            if (Groups.Length == 0)
            {
                return RedirectToAction(nameof(User_GroupsAdd), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            // The posted values are group ids, and FindByIdsAsync resolves them into group
            // objects.
            var groupsList = await _groupManager.FindByIdsAsync(Groups);

            var result = await _auditedFactoryApplicationUserManager.AddToGroupsAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, groupsList, actualRepository);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(User_Groups), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyAdded,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));
            // On failure the GET page is rebuilt directly with an empty table setup and the
            // errors.
            var fromResult = await User_GroupsAdd(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        /// <summary>
        /// Lists the user's groups in the current standard repository so they can be picked for
        /// removal.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_GroupsRemove(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02326_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var groupsList = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, actualRepository);

            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_GroupsRemove", groupsList, TableSetupData, (o, list, _) => ManageGroupController.ApplicationGroupDataSort(o, list), (kvp, list, _) => ManageGroupController.ApplicationGroupDataFilter(kvp, list));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataApplicationGroups = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Removes the user from the selected groups in the current standard repository, with the
        /// same empty-selection and failure handling as User_GroupsAdd.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_GroupsRemove(string Id, string[] Groups, int BackButton = (int)CshtmlBackButton.None)//R02326_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();


            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id, actualRepository);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            if (Groups.Length == 0)
            {
                return RedirectToAction(nameof(User_GroupsRemove), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            var groupsList = await _groupManager.FindByIdsAsync(Groups);

            var result = await _auditedFactoryApplicationUserManager.RemoveFromGroupsAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, groupsList, actualRepository);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(User_Groups), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyRemoved,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));
            var fromResult = await User_GroupsRemove(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        /// <summary>
        /// Shows, for portal administrators in an admin-kind repository, each repository assigned
        /// to the user together with a yes or no for every role that repository offers.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_Repos(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            IList<Repository> repositoriesList = await _repositoryManager.GetAssignedReposInUserAsync(selectedApplicationUser);
            // Drops the first repository whose Kind is not standard, as the trailing note
            // describes; only that first match is removed.
            repositoriesList.Remove(repositoriesList.FirstOrDefault(r => r.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)); //remove admin repository from repository list in user

            foreach (Repository selectedRepository in repositoriesList)
            {
                var portalRoles = await _repositoryManager.GetRolesByRepoAsync(selectedRepository);

                foreach (var r in portalRoles)
                {
                    var role = await _roleManager.FindByNameAsync(r);
                    if (role == null)
                        return SharedNotFoundView();

                    // Records for each of the repository's roles the result of
                    // IsInRoleRepoAsyncOnlyUserClaims. The view reads these flags from
                    // Repository.IsAssignedRole.
                    selectedRepository.IsAssignedRole.Add(role, await _userManager.IsInRoleRepoAsyncOnlyUserClaims(selectedApplicationUser, selectedRepository, role.Name));
                }
            }

            // Repository sorting and filtering are delegated to ManageRepoController with its
            // localizer.
            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_Repos", repositoriesList, TableSetupData, (o, list, _) => ManageRepoController.RepositoryDataSort(o, list, _manageRepoControllerLocalizer), (o, list, _) => ManageRepoController.RepositoryDataFilter(o, list, _manageRepoControllerLocalizer));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataRepositories = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Switches one role of the user in any repository given by RepositoryId. IsAssignedRole
        /// true grants the role and false removes it. Every outcome redirects back to User_Repos
        /// with a success or error message.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]

        public async Task<IActionResult> User_RepoRole(string Id, int RepositoryId, string ApplicationRoleName, bool IsAssignedRole, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();


            // Here an unknown user id gets the forbidden view, while an unknown role or repository
            // gets not found.
            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedForbiddenView();

            var applicationRole = await _roleManager.FindByNameAsync(ApplicationRoleName);
            if (applicationRole == null)
                return SharedNotFoundView();

            var selectedRepository = await _repositoryManager.FindByIdAsync(RepositoryId);
            if (selectedRepository == null)
                return SharedNotFoundView();

            // Starts as a failed result so that the variable is set before any branch assigns it.
            IdentityResult result = IdentityResult.Failed();

            if (IsAssignedRole)
            {
                // Granting any role other than "Repository" first makes sure the user is a member
                // of that repository, directly or through a group. If not, "Repository" is added
                // before the role itself.
                if ("Repository" != applicationRole.Name)
                {
                    if (!await _userManager.IsInRoleRepoWithGroupsAsync(selectedApplicationUser, selectedRepository,
                        "Repository"))
                    {
                        result = await _auditedFactoryApplicationUserManager.AddToRoleRepoAsync(
                            new BasicAuditInformation(HttpContext), selectedApplicationUser, selectedRepository,
                            "Repository");

                        if (!result.Succeeded)
                        {
                            return RedirectToAction(nameof(User_Repos), new
                            {
                                Id,
                                Message = CshtmlMessages.ErrorAdding,
                                BackButton
                            });
                        }
                    }
                }

                // Adds the requested role. When the requested role is "Repository", this is the
                // only add.
                result = await _auditedFactoryApplicationUserManager.AddToRoleRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, selectedRepository, applicationRole.Name);

                if (!result.Succeeded)
                {
                    return RedirectToAction(nameof(User_Repos), new
                    {
                        Id,
                        Message = CshtmlMessages.ErrorAdding,
                        BackButton
                    });
                }

                return RedirectToAction(nameof(User_Repos), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyAdded,
                    BackButton
                });
            }

            //Roles
            if ("Repository" == applicationRole.Name)
            {
                // Clearing "Repository" means leaving the repository: the user's groups are
                // removed first, and then every role read here, which includes "Repository".
                var groupsRemoveList = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, selectedRepository);
                var rolesList = await _userManager.GetRolesFromRepoAsync(selectedApplicationUser, selectedRepository);

                result = await _auditedFactoryApplicationUserManager.RemoveFromGroupsAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, groupsRemoveList, selectedRepository);
                if (!result.Succeeded)
                {
                    return RedirectToAction(nameof(User_Repos), new
                    {
                        Id,
                        Message = CshtmlMessages.ErrorRemoving,
                        BackButton
                    });
                }

                result = await _auditedFactoryApplicationUserManager.RemoveFromRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, selectedRepository, rolesList);
                if (!result.Succeeded)
                {
                    return RedirectToAction(nameof(User_Repos), new
                    {
                        Id,
                        Message = CshtmlMessages.ErrorRemoving,
                        BackButton
                    });
                }
            }
            else
            {
                // Any other role is removed on its own; repository membership and the remaining
                // roles stay.
                result = await _auditedFactoryApplicationUserManager.RemoveFromRoleRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, selectedRepository, applicationRole.Name);
                if (!result.Succeeded)
                {
                    return RedirectToAction(nameof(User_Repos), new
                    {
                        Id,
                        Message = CshtmlMessages.ErrorRemoving,
                        BackButton
                    });
                }
            }

            return RedirectToAction(nameof(User_Repos), new
            {
                Id,
                Message = CshtmlMessages.SuccessfullyRemoved,
                BackButton
            });
        }

        /// <summary>
        /// Lists repositories the user is not assigned to, for portal administrators in an
        /// admin-kind repository.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> User_ReposAdd(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            IList<Repository> repositoriesList = await _repositoryManager.GetUnassignedReposInUserAsync(selectedApplicationUser);
            // The first repository whose Kind is not standard is removed from the candidate list,
            // as in User_Repos.
            repositoriesList.Remove(repositoriesList.FirstOrDefault(r => r.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)); //remove admin repository from repository list in user

            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_ReposAdd", repositoriesList, TableSetupData, (o, list, _) => ManageRepoController.RepositoryDataSort(o, list, _manageRepoControllerLocalizer), (o, list, _) => ManageRepoController.RepositoryDataFilter(o, list, _manageRepoControllerLocalizer));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataRepositories = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Adds the user to every selected repository in one audited call by granting each
        /// repository's "Repository" role.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_ReposAdd(string Id, int[] Repos, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            if (Repos.Length == 0)
            {
                return RedirectToAction(nameof(User_ReposAdd), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            // The posted values are repository ids, and FindByIdsAsync resolves them all at once.
            IList<Repository> repositoriesList = await _repositoryManager.FindByIdsAsync(Repos);
            IdentityResult result = await _auditedFactoryApplicationUserManager.AddToRoleReposAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, repositoriesList, "Repository");
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(User_Repos), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyAdded,
                    BackButton
                });
            }

            AddErrorsOld(result, nameof(ManageUserMV));
            // On failure the GET page is rebuilt directly with an empty table setup.
            var fromResult = await User_ReposAdd(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        /// <summary>
        /// Lists the repositories assigned to the user, minus the first one whose Kind is not
        /// standard, so they can be picked for removal.
        /// </summary>
        [HttpGet]

        public async Task<IActionResult> User_ReposRemove(CshtmlTableSetupData TableSetupData, string Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            IList<Repository> repositoriesList = await _repositoryManager.GetAssignedReposInUserAsync(selectedApplicationUser);
            repositoriesList.Remove(repositoriesList.FirstOrDefault(r => r.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.standard)); //remove admin repository from repository list in user

            var (tableSetup, filteredList) = this.CshtmlTable("ManageUserUser_ReposRemove", repositoriesList, TableSetupData, (o, list, _) => ManageRepoController.RepositoryDataSort(o, list, _manageRepoControllerLocalizer), (o, list, _) => ManageRepoController.RepositoryDataFilter(o, list, _manageRepoControllerLocalizer));

            var modelMv = new ManageUserMV
            {
                ActualRepository = actualRepository,
                ApplicationUser = selectedApplicationUser,
                DataRepositories = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                BackButton = BackButton,
                Message = Message
            };

            return View(modelMv);
        }

        /// <summary>
        /// Takes the user out of each selected repository in turn by removing groups and then
        /// roles. Failures are recorded and the loop goes on to the next repository.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> User_ReposRemove(string Id, int[] Repos, int BackButton = (int)CshtmlBackButton.None)//R02327_Controller
        {
            var userLog = await _userManager.GetUserAsync(User);

            if (userLog == null) return SharedUnauthorizedView();

            var authenticatedByPolicy = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
            if (!authenticatedByPolicy) return SharedForbiddenView();

            var actualRepository = await _repositoryManager.FindByIdAsync(userLog.RepositoryId);
            if (actualRepository == null)
                return SharedNotFoundView();

            if (actualRepository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin) return SharedForbiddenView();

            var selectedApplicationUser = await _userManager.FindByIdAsync(Id);
            if (selectedApplicationUser == null)
                return SharedNotFoundView();

            if (Repos.Length == 0)
            {
                return RedirectToAction(nameof(User_ReposRemove), new
                {
                    Id,
                    Message = CshtmlMessages.SelectedRequired,
                    BackButton
                });
            }

            foreach (int r in Repos)
            {
                IdentityResult result = IdentityResult.Failed();
                // An unknown repository id stops the request with not found, even if earlier
                // repositories in the array have already been processed.
                var selectedRepository = await _repositoryManager.FindByIdAsync(r);
                if (selectedRepository == null)
                    return SharedNotFoundView();

                // Roles are read before the groups are removed, so every role the user had in this
                // repository at the start is removed next.
                var rolesList = await _userManager.GetRolesFromRepoAsync(selectedApplicationUser, selectedRepository);
                var servicesList = await _groupManager.GetGroupsInUserRepoAsync(selectedApplicationUser, selectedRepository);

                // A failed group removal is recorded, but the role removal for the same repository
                // still runs.
                result = await _auditedFactoryApplicationUserManager.RemoveFromGroupsAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, servicesList, selectedRepository);
                if (!result.Succeeded)
                {
                    AddErrorsOld(result, nameof(ManageUserMV));
                }

                result = await _auditedFactoryApplicationUserManager.RemoveFromRolesRepoAsync(new BasicAuditInformation(HttpContext), selectedApplicationUser, selectedRepository, rolesList);
                if (!result.Succeeded)
                {
                    AddErrorsOld(result, nameof(ManageUserMV));
                }
            }

            // Success is judged by ModelState.ErrorCount being zero rather than by the last
            // result, so a failure in any repository keeps the user on the removal page.
            if (ModelState.ErrorCount == 0)
            {
                return RedirectToAction(nameof(User_Repos), new
                {
                    Id,
                    Message = CshtmlMessages.SuccessfullyRemoved,
                    BackButton
                });
            }

            // With errors, the GET page is rebuilt directly with an empty table setup and
            // returned.
            var fromResult = await User_ReposRemove(new CshtmlTableSetupData(), Id, CshtmlMessages.None, BackButton);
            return fromResult;
        }

        #endregion
    }
}
