/*
 * Renders, for one package, a table showing which of the repository's groups hold each package
 * permission. The action resolves the caller from the guid and key, loads the repository and the
 * package detail, and answers Unauthorized unless the caller's converted flags include Permission.
 * It then builds the breadcrumb entries from the tree path, one summary row per group and
 * permission kind, and passes those rows to NewGetTableSetup with a sort callback and a filter
 * callback. The sorted and filtered list comes back and is paged into the view model.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.EA;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Calvovia.EA.Models.RepositoryNode;

namespace EaInfoportT3.Controllers
{
    [Authorize(Policy = "RequireRepositoryTreeRole")]
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// The permission argument narrows which permission kinds get rows, and None means every
        /// kind. Key and view are copied into every package view model so links built by the view
        /// keep them.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissionsGroups(TableSetupData tableSetupData, string guid, string key = "", int view = 0, ModelClaimFlag permission = ModelClaimFlag.None, string message = "")
        {
            _logger.LogInformation("PackagePermissionsGroup starting");
            var stopWatch = Stopwatch.StartNew();
            // Only the first item of the tuple from GetUser is used, and a null user stops the
            // request before any repository or tree lookup.
            var user = GetUser(guid, key, 0).Item1;
            if (user == null)
                return Unauthorized();
            // The repository found for the user's RepositoryId supplies the Id that every later
            // manager call is keyed on.
            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            // The detail is cast to RepoTreeBranchPackage, and a null result gives NotFound before
            // any permission check.
            var package = (RepoTreeBranchPackage)_treeManager.GetDetail<string>(user.RepositoryId, guid, DetailProperty.None, true, false, false);
            if (package == null)
                return NotFound();

            // Seeing this page requires the Permission flag among the caller's converted flags for
            // this package, not just Read.
            if (!(await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager))
                .HasFlag(ModelAccessFlag.Permission))
                return Unauthorized();

            // The flags are converted a second time and OR'd with PermissionUsers, so the view
            // model always carries PermissionUsers on top of the caller's own flags.
            var repositoryPackageViewModel = new RepositoryPackageViewModel
            {
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager) | ModelAccessFlag.PermissionUsers,
                Repository = repo,
                Key = key
            };

            // RemoveAt(0) drops the first node returned by PathNode, and an empty list would throw
            // ArgumentOutOfRangeException here.
            var path = _treeManager.PathNode(repo.Id, package, "", false);
            path.RemoveAt(0);
            _logger.LogDebug("PackagePermissionsGroup Path length {path}", path.Count);
            // The foreach casts each remaining node to RepoTreeBranchPackage and works out the
            // caller's flags for each node separately, so every breadcrumb entry shows its own
            // access.
            foreach (RepoTreeBranchPackage model in path)
                //skipping first
                repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = model,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, model,
                        _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });

            var repositoryPermissionRowSummaries = new List<RepositoryPermissionSummary>();
            // Each group returned for the repository yields up to five rows below.
            var groups = await _groupManager.GetGroupsInRepoAsync(repo);
            _logger.LogDebug("PackagePermissionsGroup Groups count {count}", groups.Count);
            foreach (var group in groups)
            {
                _logger.LogInformation("PackagePermissionsGroup solving claims for group {group}", group.Name);
                // permission1 holds this group's resolved claim flags on the package, and each
                // row's HasAccess reads one flag from it.
                var permission1 = await _modelManager.SolvePackageClaims(repo.Id,
                    group, package, _treeManager);


                // A kind gets a row when its flag is set in the permission argument, or when the
                // argument is None. For example, Read|Edit gives two rows per group, while None
                // gives five, so three groups with None give fifteen rows.
                if (permission.HasFlag(ModelClaimFlag.Read) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        Group = group,
                        HasAccess = permission1.HasFlag(ModelClaimFlag.Read),
                        Permission = ModelClaimFlag.Read
                    });

                if (permission.HasFlag(ModelClaimFlag.Edit) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        Group = group,
                        HasAccess = permission1.HasFlag(ModelClaimFlag.Edit),
                        Permission = ModelClaimFlag.Edit
                    });

                if (permission.HasFlag(ModelClaimFlag.Delete) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        Group = group,
                        HasAccess = permission1.HasFlag(ModelClaimFlag.Delete),
                        Permission = ModelClaimFlag.Delete
                    });

                if (permission.HasFlag(ModelClaimFlag.Review) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        Group = group,
                        HasAccess = permission1.HasFlag(ModelClaimFlag.Review),
                        Permission = ModelClaimFlag.Review
                    });

                // The kinds are added in the order Read, Edit, Delete, Review, Owner, so that
                // order stands within each group unless a sort is applied.
                if (permission.HasFlag(ModelClaimFlag.Owner) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        Group = group,
                        HasAccess = permission1.HasFlag(ModelClaimFlag.Owner),
                        Permission = ModelClaimFlag.Owner
                    });
            }

            _logger.LogDebug("PackagePermissionsGroup translate starting");
            // The setup name has the permission value appended, so each permission selection keeps
            // its own saved setup; Read, for example, gives
            // "Repository_PackagePermissionsGroupsRead".
            ViewData["TableSetupName"] = "Repository_PackagePermissionsGroups" + permission;
            // The same name is passed again here so it matches ViewData. The callbacks run with
            // the sort callback first and the filter callback second in the argument list.
            var (models, converted) = NewGetTableSetup("Repository_PackagePermissionsGroups" + permission,
                repositoryPermissionRowSummaries, tableSetupData, (inTableSetup, inList, tableName) =>
                {
                    // Sorting.Name picks the column. A Type of exactly "ASC" sorts ascending, and
                    // any other value sorts descending.
                    switch (inTableSetup.Sorting.Name)
                    {
                        // Rows sort by the localized label looked up under "perm_model_" plus the
                        // flag name, so the order follows the displayed text rather than the enum
                        // value.
                        case "Permission":
                            if (inTableSetup.Sorting.Type == "ASC")
                                return inList.OrderBy(
                                        y => _sharedLocalizer["perm_model_" + y.Permission].Value)
                                    .ToList();

                            return inList.OrderByDescending(
                                    y => _sharedLocalizer["perm_model_" + y.Permission].Value)
                                .ToList();
                        case "Group.Name":
                            if (inTableSetup.Sorting.Type == "ASC")
                                return inList.OrderBy(y => y.Group.Name ?? "").ToList();
                            return inList.OrderByDescending(y => y.Group.Name ?? "").ToList();
                        case "Group.Description":
                            if (inTableSetup.Sorting.Type == "ASC")
                                return inList.OrderBy(y => y.Group.Description ?? "").ToList();
                            return inList.OrderByDescending(y => y.Group.Description ?? "").ToList();
                        case "HasAccess":
                            if (inTableSetup.Sorting.Type == "ASC")
                                return inList.OrderBy(y => y.HasAccess).ToList();
                            return inList.OrderByDescending(y => y.HasAccess).ToList();
                        // An unknown column name returns the list in its built order.
                        default:
                            return inList;
                    }
                }, (inTableSetup, inList, tableName) =>
                {
                    // Key names the column and Value.Type names the operator. The text operators
                    // upper-case both sides, so matching ignores case.
                    switch (inTableSetup.Key)
                    {
                        case "Permission":
                            switch (inTableSetup.Value.Type)
                            {
                                // A null filter value becomes "". Contains, starts_with and
                                // ends_with then match every row, while equals matches only empty
                                // labels.
                                case "equals":
                                    return inList.Where(y =>
                                            _sharedLocalizer["perm_model_" + y.Permission].Value.ToUpper()
                                                .Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(y =>
                                            _sharedLocalizer["perm_model_" + y.Permission].Value.ToUpper()
                                                .Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                case "starts_with":
                                    return inList.Where(y =>
                                            _sharedLocalizer["perm_model_" + y.Permission].Value.ToUpper().StartsWith(
                                                (inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                case "ends_with":
                                    return inList.Where(y =>
                                            _sharedLocalizer["perm_model_" + y.Permission].Value.ToUpper().EndsWith(
                                                (inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                            }
                            // An unrecognised operator breaks out here and reaches the final
                            // return, which leaves the list unfiltered.
                            break;
                        case "Group.Name":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    return inList.Where(y =>
                                        (y.Group.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(y =>
                                        (y.Group.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "starts_with":
                                    return inList.Where(y =>
                                        (y.Group.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(y =>
                                        (y.Group.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }
                            break;
                        case "Group.Description":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    return inList.Where(y =>
                                        (y.Group.Description ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(y =>
                                        (y.Group.Description ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "starts_with":
                                    return inList.Where(y =>
                                        (y.Group.Description ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(y =>
                                        (y.Group.Description ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }
                            break;
                        case "HasAccess":
                            switch (inTableSetup.Value.Type)
                            {
                                // HasAccess takes checked or unchecked instead of the text
                                // operators, and any other Type falls through unfiltered.
                                case "checked":
                                    return inList.Where(y => y.HasAccess).ToList();
                                case "unchecked":
                                    return inList.Where(y => !y.HasAccess).ToList();
                            }
                            break;
                    }

                    // The list comes back unchanged for a key that matches no case or an operator
                    // that no case handles.
                    return inList;
                });

            // Only the converted list is paged, with the page number and size taken from the
            // models returned by the table setup.
            var viewModel = new RepositoryPackagePermissionViewModel
            {
                PackageViewModel = repositoryPackageViewModel,
                InPermission = permission,
                PermissionSummary = converted.ToPagedResult(models.Paging.PageNumber, models.Paging.PageSize),
                ReturnBackLink = "x_PackagePermissionsGroups",
                ViewId = view
            };
            // Message is passed through as given, and ReturnBack names this action so later pages
            // can link back to it.
            ViewData["Message"] = message;
            ViewData["ReturnBack"] = "x_PackagePermissionsGroups";
            // The logged time runs from the start of the action and covers the tree lookups, the
            // per-group claim solving and the table setup.
            _logger.LogInformation("PackagePermissionsGroup finished at {ms}", stopWatch.Elapsed.TotalMilliseconds);
            return View(viewModel);
        }
    }
}
