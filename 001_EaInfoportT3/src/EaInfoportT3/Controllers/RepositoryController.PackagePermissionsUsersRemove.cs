/*
 * Renders a paged, sortable and filterable table of the users that the model manager selects for
 * removal from one permission on a package. The caller is resolved from guid, key and view, then
 * the package is loaded from the caller's repository, and the caller must hold the Permission
 * access flag on it. The candidate user ids are loaded as user records and handed to
 * NewGetTableSetup together with a sort lambda and a filter lambda. The resulting rows are then
 * paged into a view model with the package, its permission and the path of packages above it.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// GET action whose permission argument picks the permission that users are listed against,
        /// and whose returnBack is passed through unchanged as the view's back link.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissions_UsersRemove(TableSetupData tableSetupData, string guid, string key, ModelClaimFlag permission, string returnBack, int view = 0, string message = "")
        {
            // The second tuple element from GetUser is discarded, and a null user ends the request
            // with 401 before any repository lookup.
            var (applicationUser, _) = GetUser(guid, key, view);

            if (applicationUser == null)
                return Unauthorized();
            
            // Blocks on the task with .Result to load the repository named by the caller's
            // RepositoryId.
            var repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;
            // A null detail passes the cast and is turned into a 404 below, but a non-null detail
            // of another type makes the cast throw.
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None);

            if (package == null)
                return NotFound();

            // The package claim flags are converted into access flags for this caller, and the
            // caller is refused unless the Permission bit is set, so viewing the user list needs
            // the right to manage permissions.
            if(!(await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager)).HasFlag(ModelAccessFlag.Permission))
                return Unauthorized();

            // An optional status text for the view, which is empty by default.
            ViewData["Message"] = message;
            // Only the ids chosen by the model manager for this repository, package and permission
            // are listed, and they are then resolved to full user records.
            var usersIdsNotInPermission = await _modelManager.GetFilteredUserIdsInRepositoryByPermissionForRemoveAsync(repo, package, permission, _treeManager);
            var usersNotInPermission = await _userManager.FindByIdsAsync(usersIdsNotInPermission);

            // The permission's string form is appended to the name, so each permission keeps its
            // own table setup, and the same name is passed to NewGetTableSetup.
            ViewData["TableSetupName"] = $"Repository_PackagePermissions_UsersRemove{permission}";
            // NewGetTableSetup receives the user list, the incoming table data and two callbacks,
            // the first sorting and the second filtering, and it returns the setup used for paging
            // plus the rows to show.
            var (tableSetup, returnData) = this.NewGetTableSetup("Repository_PackagePermissions_UsersRemove" + permission, usersNotInPermission.ToList(), tableSetupData,
                (inTableSetup, inList, tableName) =>
                {
                    // Sorting
                    switch (inTableSetup.Sorting.Name)
                    {
                        // Any sort type other than exactly "ASC" sorts descending, and null fields
                        // sort as empty strings, so they come first in ascending order. An unknown
                        // column name leaves the list in its current order.
                        case "UserName":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.UserName ?? "").ToList() : inList.OrderByDescending(x => x.UserName ?? "").ToList();
                            break;
                        case "FirstName":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.FirstName ?? "").ToList() : inList.OrderByDescending(x => x.FirstName ?? "").ToList();
                            break;
                        case "SurName":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.SurName ?? "").ToList() : inList.OrderByDescending(x => x.SurName ?? "").ToList();
                            break;
                        case "Email":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Email ?? "").ToList() : inList.OrderByDescending(x => x.Email ?? "").ToList();
                            break;
                        case "Department":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Department ?? "").ToList() : inList.OrderByDescending(x => x.Department ?? "").ToList();
                            break;
                    }

                    // The callback hands back its reordered list, and the reassignments above only
                    // replace the local reference, so the caller sees the sort only through this
                    // return value.
                    return inList;
                },
                (inTableSetup, inList, tableName) =>
                {
                    // Key names the column, Value.Type the match kind and Value.Value the search
                    // text. An unknown column or match kind leaves the list unfiltered.
                    switch (inTableSetup.Key)
                    {
                        case "UserName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    // With null or empty search text, contains, starts_with and
                                    // ends_with all match every user, while equals keeps only
                                    // users whose field is null or empty.
                                    inList = inList.Where(x => (x.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                        case "FirstName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.FirstName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                        case "SurName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.SurName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                        case "Email":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.Email ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.Email ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.Email ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.Email ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }

                            break;
                        case "Department":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    inList = inList.Where(x => (x.Department ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
                                    inList = inList.Where(x => (x.Department ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "starts_with":
                                    inList = inList.Where(x => (x.Department ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "ends_with":
                                    inList = inList.Where(x => (x.Department ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                            }
                            break;
                    }

                    // Returns the filtered list so the table setup can continue with it.
                    return inList;
                });

            // The caller's permission on the package is converted a second time here, so the view
            // model carries the full flag set and not just the Permission bit checked above.
            var repositoryPackageViewModel = new RepositoryPackageViewModel()
            {
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager),
                Repository = repo,
                Key = key,
                ViewId = view
            };

            // PathNode returns the chain of nodes for the package, and the first entry is dropped
            // before the remaining nodes are added as path items. An empty chain would make
            // RemoveAt throw.
            var packagePath = _treeManager.PathNode(repo.Id, package);
            packagePath.RemoveAt(0);
            // The foreach casts each remaining node to RepoTreeBranchPackage, which throws for any
            // other node type, and each path item gets its own permission conversion.
            foreach (RepoTreeBranchPackage pnode in packagePath)
                repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = pnode,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, pnode, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });

            // Only one page of the sorted and filtered rows is passed on, using the page number
            // and size from the table setup.
            var repositoryPackageUserViewModel = new RepositoryPackageUserViewModel
            {
                PackageViewModel = repositoryPackageViewModel,
                InPermission = permission,
                Users = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink = returnBack,
                ViewId = view
            };
            
            // Renders the default view for this action with the assembled model.
            return View(repositoryPackageUserViewModel);
        }
    }
}
