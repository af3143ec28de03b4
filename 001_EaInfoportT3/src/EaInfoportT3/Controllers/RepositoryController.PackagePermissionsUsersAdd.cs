/*
 * Serves the page for choosing users to add to a package's permission list. It resolves the
 * calling user from the guid, key and view values and loads that user's repository and the
 * package. It refuses with 401 unless the user holds the Permission access flag on the package.
 * Candidate users are fetched for the requested permission level and handed to NewGetTableSetup
 * with a sort callback and a filter callback. The sorted, filtered list is paged into a view
 * model, together with a breadcrumb of the package's ancestors and the access flags on each one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Controllers
{
    [Authorize(Policy = "RequireRepositoryTreeRole")]
    public partial class RepositoryController : CalvoviaController
    {
        
        #region Controller Methods - Package Permission
        
        /// <summary>
        /// Tilføjer en bruger til pakkens rettighedsliste — inkluderer en sidetabel til valg af bruger.
        /// Kun tilgængelig for brugere med Permission-rettighed på pakken.
        /// </summary>
        /// <param name="tableSetupData">Indeholder sortering og paging for brugertabellen.</param>
        /// <param name="guid">EA-repository GUID for pakken.</param>
        /// <param name="view">Viewer-type ID for sidens visning.</param>
        /// <param name="key">Nøgle der videregives til visningen.</param>
        /// <param name="permission">Den rettighed der ligger til grund for tilføjelsen (read/write/permission).</param>
        /// <param name="returnBack">Returnerings-URL til navigation efter tilføjelse.</param>
        /// <param name="message">Valgfri besked der vises i visningen.</param>
        /// <returns>View der viser brugertabellen til valg af bruger til tilføjelse.</returns>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissions_UsersAdd(TableSetupData tableSetupData, string guid, int view = 0, string key = "", ModelClaimFlag permission = ModelClaimFlag.None, string returnBack = "", string message = "")
        {
            // Only the first element of the tuple from GetUser is used here. A null user means the
            // guid, key and view could not be resolved to a caller, so the request ends with 401
            // before any repository access.
            var applicationUser = GetUser(guid, key, view).Item1;
            if (applicationUser == null)
                return Unauthorized();
            // The repository is looked up by the user's RepositoryId, and the task is waited on
            // through .Result rather than awaited.
            var repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;
            // The detail is cast directly to RepoTreeBranchPackage. A null detail stays null and
            // falls into the 404 check below, but a detail of any other runtime type throws
            // InvalidCastException.
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None);
            if (package == null)
                return NotFound();

            // The user's claims on this package are turned into access flags. Only the Permission
            // flag lets the user manage the list, so a user with only read or write access gets
            // 401.
            var modelAccess = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager);
            if (!modelAccess.HasFlag(ModelAccessFlag.Permission))
                return Unauthorized();
            ViewData["Message"] = message;
            // This runs in two steps: first the ids of users eligible for addition at the given
            // permission level are resolved, then their user records are loaded by those ids.
            var userTemplate = await _userManager.FindByIdsAsync(await _modelManager.GetFilteredUserIdsInRepositoryByPermissionForAddAsync(repo, package, permission, _treeManager));
            ViewData["TableSetupName"] = $"Repository_PackagePermissions_UsersAdd{permission}";
            // The full candidate list is passed in together with the request's sorting, paging and
            // filter data. NewGetTableSetup returns the resolved setup and the processed list,
            // which is paged further down.
            var (tableSetup, returnData) = NewGetTableSetup($"Repository_PackagePermissions_UsersAdd{permission}", userTemplate.ToList(), tableSetupData, 
                (inTableSetup, inList, tableName) =>
                {
                    // The sort column is chosen by name. The sort type "ASC" sorts ascending and
                    // any other value sorts descending. Null fields compare as empty strings, so
                    // they come first in ascending order. An unknown column name leaves the list
                    // in its incoming order.
                    switch (inTableSetup.Sorting.Name)
                    {
                        case "UserName":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.UserName ?? "").ToList()
                                : inList.OrderByDescending(x => x.UserName ?? "").ToList();
                            break;
                        case "FirstName":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.FirstName ?? "").ToList()
                                : inList.OrderByDescending(x => x.FirstName ?? "").ToList();
                            break;
                        case "SurName":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.SurName ?? "").ToList()
                                : inList.OrderByDescending(x => x.SurName ?? "").ToList();
                            break;
                        case "Email":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.Email ?? "").ToList()
                                : inList.OrderByDescending(x => x.Email ?? "").ToList();
                            break;
                        case "Department":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.Department ?? "").ToList()
                                : inList.OrderByDescending(x => x.Department ?? "").ToList();
                            break;
                    }

                    return inList;
                }, (inTableSetup, inList, tableName) =>
                {
                    // Each call applies one filter: Key names the column, and Value carries the
                    // match type and the search text. Both sides are upper-cased, so matching
                    // ignores case, and nulls become empty strings. For example, "contains" with
                    // "ann" on FirstName keeps "Hanne", because "HANNE" contains "ANN". An unknown
                    // column or match type returns the list unchanged.
                    switch (inTableSetup.Key)
                    {
                        case "UserName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    // "equals" with an empty or null search text keeps only users
                                    // whose value is null or empty. The other three match types
                                    // keep everyone when the search text is empty, because every
                                    // string contains, starts with and ends with "".
                                    inList = inList.Where(x => (x.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                    break;
                                case "contains":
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

                    return inList;
                });

            var model = new RepositoryPackageUserViewModel()
            {
                PackageViewModel = new RepositoryPackageViewModel()
                {
                    Package = package,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                },
                InPermission = permission,
                Users = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                ReturnBackLink = returnBack,
                ViewId = view
            };

            // PathNode returns the chain of nodes leading to the package. The first entry is
            // dropped before the breadcrumb is built, so it never appears in PackagePath.
            var walkDownPath = _treeManager.PathNode(repo.Id, package, "");
            walkDownPath.RemoveAt(0);
            // The foreach casts every remaining node to RepoTreeBranchPackage, so a node of
            // another type would throw. Each ancestor gets its own access flags from a separate
            // awaited call, which lets the view treat each breadcrumb level according to the
            // user's rights there.
            foreach (RepoTreeBranchPackage item in walkDownPath)
            {
                model.PackageViewModel.PackagePath.Add(new RepositoryPackageViewModel()
                {
                    Package = item,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, item, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            // The view receives the paged users, the requested permission, the return link and the
            // package context, including the breadcrumb built above.
            return View(model);
        }
        #endregion
    }
}
