/*
 * Lets a caller remove users from a package permission, and list or add groups for one. Each
 * action starts with the same gate: it resolves the caller from guid, key and view, loads that
 * caller's repository and the package with that guid, and needs the ModelAccessFlag.Permission bit
 * on the package before it goes on. The POST actions first send an empty selection back to the
 * form with the message "SelectedRequired". They then call the model manager with a callback that
 * writes each audit object it is given to the package-access audit service. On success they
 * redirect to the returnBack action; on failure they add the result's errors and show the form
 * again. The GET groups action builds a sortable, filterable, paged table of candidate groups,
 * along with view models for the package and the nodes on its path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.Models.Audit;
using Calvovia.EA.Models;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Authorization.Policy;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Handles...
    ///     Permission to a package
    /// </summary>
    public partial class RepositoryController : CalvoviaController
    {
        #region POST Users

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> x_PackagePermissions_UsersRemove(
            string guid,
            string key,
            ModelClaimFlag permissionTo,
            string returnBack,
            string[] users,
            int view = 0,
            ModelClaimFlag? permissionIn = null)
        {
            // Only the first item of the tuple from GetUser is used; a null user means guid, key
            // and view did not resolve to a caller, so the request gets 401 before any repository
            // lookup.
            var user = GetUser(guid, key, view).Item1;
            if (user == null)
            {
                return Unauthorized();
            }

            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            // A null detail stays null through the cast and leads to 404; the permission check
            // below needs the package object, so it must come after this lookup.
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid);
            if (package == null)
            {
                return NotFound();
            }
            
            // The caller's effective flags on this package are worked out, and HasFlag tests only
            // the Permission bit, so other bits such as read access alone are not enough.
            var relationToSectionPermission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager);
            if (!relationToSectionPermission.HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }

            // The route value is named permission rather than permissionTo so that the GET form
            // binds it to its own permission parameter.
            if (users.Length == 0)
            {
                return RedirectToAction(
                    "x_PackagePermissions_UsersRemove",
                    new
                    {
                        guid,
                        key,
                        permission = permissionTo,
                        view,
                        message = "SelectedRequired",
                        returnBack
                    });
            }
            
            // The success redirect uses permissionIn when the form
            // supplies it. This lets the caller return to the permission list it came from, even
            // when the edited permission differs.
            var returnPermission = permissionIn ?? permissionTo;

            // The selected ids are resolved to user objects before removal, and each audit object
            // the manager passes back is logged with request details taken from HttpContext.
            var result = await _modelManager.RemoveFromPermissionUsersInPackageAsync(
                await _userManager.FindByIdsAsync(users), 
                repo.Id,
                package, 
                permissionTo,
                audit =>
                {
                    _auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit);
                });

            if (result.Succeeded)
            {
                // returnBack is used as an action name on this controller, so the caller decides
                // which list page it lands on.
                return RedirectToAction(returnBack, new { guid = guid, key = key, view, permission = returnPermission, message = "SuccessRemove" });
            }

            // The errors are added before the form is shown again, so the page can display why the
            // removal failed.
            AddErrors(result);

            // The GET form is called directly with a fresh TableSetupData and an empty message, so
            // it shows the errors instead of redirecting.
            var viewResult = await x_PackagePermissions_UsersRemove(new TableSetupData(), guid, key, permissionTo, returnBack, view, "");
            return viewResult;
        }

        #endregion

        #region Groups

        #region View

        /// <summary>
        /// Lists the groups that can be given the chosen permission on the package, using the same
        /// caller and permission checks as the POST actions.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissions_GroupsAdd(
            TableSetupData tableSetupData,
            string guid,
            string key = "",
            int view = 0,
            ModelClaimFlag permission = ModelClaimFlag.None,
            string returnBack = "", string message = "")
        {
            var user = GetUser(guid, key, view).Item1;
            if (user == null)
            {
                return Unauthorized();
            }

            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;     
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid);
            if (package == null)
            {
                return NotFound();
            }

            var relationToSectionPermission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager);
            if (!relationToSectionPermission.HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }
            
            // The message comes from the query string, for example "SelectedRequired" or
            // "SuccessAdd" set by the redirects in this controller.
            ViewData["Message"] = message;
            // Candidate group ids are filtered by repository, package and permission through the
            // model manager, then loaded as group objects in one call.
            IList<ApplicationGroup> groups = await _groupManager.FindByIdsAsync(await _modelManager.GetFilteredGroupIdsInRepositoryByPermissionForAddAsync(repo, package, permission, _treeManager));
            // The permission is added to the table name, so each permission keeps its own saved
            // sort, filter and paging state, and the view reads the same name from ViewData.
            ViewData["TableSetupName"] = "Repository_PackagePermissions_GroupsAdd" + permission;
            // NewGetTableSetup is given one callback for sorting and one for filtering, and
            // returns the table state together with the processed list.
            var (tableSetup, returnData) = this.NewGetTableSetup("Repository_PackagePermissions_GroupsAdd" + permission, groups.ToList(), tableSetupData, 
                (inTableSetup, inList, tableName) =>
                {
                    // Only Name and Description can be sorted. A Type of exactly "ASC" sorts
                    // ascending, any other value sorts descending, and an unknown column leaves
                    // the order unchanged.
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
                    // Matching ignores case because both sides are upper-cased, and a null value
                    // on either side counts as empty. For example, "contains" with "adm" matches a
                    // group named "Admins". An empty filter value with contains, starts_with or
                    // ends_with matches every row, and an unknown key or type filters nothing.
                    switch (inTableSetup.Key)
                    {
                        case "Name":
                        {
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
                        } 
                        case "Description":
                        {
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
                    }
                    
                    return inList;
                });

            // The package view model carries the caller's effective flags so the view can decide
            // which controls to show.
            var packageViewModel = new RepositoryPackageViewModel
            {
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager),
                Repository = repo,
                Key = key,
                ViewId = view
            };

            // The first node of the path is dropped. Each remaining node is cast to a package and
            // gets its own view model with the caller's flags for that node.
            var packagePath = _treeManager.PathNode(repo.Id, package, "", false);
            packagePath.RemoveAt(0);
            foreach (RepoTreeBranchPackage branchPackage in packagePath)
            {
                packageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = branchPackage,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, branchPackage, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            // Paging uses the page number and size held in the table state, and is applied to the
            // list after sorting and filtering.
            var model = new RepositoryPackageGroupViewModel
            {
                PackageViewModel = packageViewModel,
                InPermission = permission,
                Groups = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize), 
                ReturnBackLink = returnBack,
                ViewId = view
            };
            return View(model);
        }

        #endregion

        #region Action

        /// <summary>
        /// Adds the selected groups to permissionTo on the package, with the same gate,
        /// empty-selection redirect and audit logging as the user removal.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> x_PackagePermissions_GroupsAdd(
            string guid,
            string key,
            ModelClaimFlag permissionTo,
            string returnBack,
            string[] groups,
            int view = 0,
            ModelClaimFlag? permissionIn = null)
        {
            var user = GetUser(guid, key, view).Item1;
            if (user == null)
            {
                return Unauthorized();
            }

            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid);
            if (package == null)
            {
                return NotFound();
            }

            var relationToSectionPermission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager);
            if (!relationToSectionPermission.HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }

            // An empty selection goes back to the GET form with the chosen permission and
            // returnBack kept, so the user can pick groups again.
            if (groups.Length == 0)
            {
                return RedirectToAction(
                    "x_PackagePermissions_GroupsAdd",
                    new
                    {
                        guid,
                        key,
                        permission = permissionTo,
                        message = "SelectedRequired",
                        returnBack,
                        view
                    });
            }
            
            var returnPermission = permissionIn ?? permissionTo;

            // Unlike the user removal, this call is given the package but not the repository id.
            var result = await _modelManager.AddToPermissionGroupsInSectionAsync(
                await _groupManager.FindByIdsAsync(groups), 
                package, 
                permissionTo,
                audit =>
                {
                    _auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit);
                });

            if (result.Succeeded)
            {
                // permission carries returnPermission, so the target list opens on the permission
                // the user came from.
                return RedirectToAction(returnBack, new { guid = guid, key = key, permission = returnPermission, message = "SuccessAdd", view = view });
            }

            AddErrors(result);

            // On failure the form is shown again with a fresh table state and no message, so the
            // errors added just before are what the user sees.
            var viewResult = await x_PackagePermissions_GroupsAdd(new TableSetupData(), guid, key, view, permissionTo, returnBack, "");
            return viewResult;
        }

        #endregion

        #endregion
    }
}
