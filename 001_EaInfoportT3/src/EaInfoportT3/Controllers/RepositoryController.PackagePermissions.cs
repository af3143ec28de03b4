/*
 * Builds the page that shows which users hold each package permission (Read, Edit, Delete, Review,
 * Owner) on one repository package. The action resolves the calling user and the package, and
 * requires the caller's access flags for that package to include Permission. It then gathers the
 * package's ancestor path and every user in the "Tree" or "Views" role or groups, and solves each
 * user's claims on the package into one summary row per user and permission. The rows pass through
 * the shared table helper, which applies the sorting and filtering callbacks given here, and are
 * then paged into the view model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.RepositoryViewModels;
using MailKit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using IHtmlLocalizer = Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer;
using IStringLocalizer = Microsoft.Extensions.Localization.IStringLocalizer;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// GET action; guid identifies the package and, together with key, is handed to GetUser to
        /// resolve the caller; permission narrows which permission rows are listed, and None lists
        /// all five; message is passed to the view unchanged.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissions(TableSetupData tableSetupData, string guid, string key = "", int view = 0, ModelClaimFlag permission = ModelClaimFlag.None, string message = "")
        {
            // The log texts name the action PackagePermissionsUser; the stopwatch times the whole
            // request for the final log entry.
            _logger.LogInformation("PackagePermissionsUser starting");
            Stopwatch stopWatch = Stopwatch.StartNew();
            // GetUser returns a tuple whose first item is the user; a null user ends the request
            // with 401 before any repository work.
            ApplicationUser user = GetUser(guid, key).Item1;
            if (user == null)
                return Unauthorized();
            // Blocks on the asynchronous lookup through Result; the user's RepositoryId decides
            // which repository every later call works on.
            Repository repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;

            // The explicit cast throws if the node found for guid is not a package, while a null
            // result passes the cast and is answered with 404 below.
            RepoTreeBranchPackage package = (RepoTreeBranchPackage) _treeManager.GetDetail<string>(repo.Id, guid);

            if (package == null)
                return NotFound();

            // Only callers whose converted flags include Permission may see this page; any other
            // flag combination gets 401.
            ModelAccessFlag modelAccess = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user,
                package, _treeManager);
            if (!modelAccess.HasFlag(ModelAccessFlag.Permission))
                return Unauthorized();

            // The same conversion is run again for the view model, with PermissionGroups OR'ed
            // onto the caller's flags.
            RepositoryPackageViewModel repositoryPackageViewModel = new RepositoryPackageViewModel
            {
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager) | ModelAccessFlag.PermissionGroups,
                Repository = repo,
                Key = key,
                ViewId = view
            };

            //Add package path
            List<RepoTreeBranch> path = _treeManager.PathNode(repo.Id, package, "");
            // Drops the first node that PathNode returns, so it is left out of PackagePath; an
            // empty path would make RemoveAt throw.
            path.RemoveAt(0);
            _logger.LogDebug("PackagePermissionsUser Path length {path}", path.Count);
            // The foreach casts each RepoTreeBranch to RepoTreeBranchPackage, so a path node of
            // any other branch type throws InvalidCastException; each ancestor carries the
            // caller's own converted flags for that package.
            foreach (RepoTreeBranchPackage packagesInPath in path)
            {
                repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = packagesInPath,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user,
                        packagesInPath, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            // Holds one row per listed user and selected permission; with permission None, three
            // users yield fifteen rows.
            List<RepositoryPermissionSummary> repositoryPermissionRowSummaries =
                new List<RepositoryPermissionSummary>();
            IList<ApplicationUser> users = await _userManager.GetUsersInRoleRepoOrInGroupsAsync(repo, "Tree");
            IList<ApplicationUser> usersViews = await _userManager.GetUsersInRoleRepoOrInGroupsAsync(repo, "Views");
            // Union drops users that compare equal, so a user in both role lists is solved only
            // once.
            IEnumerable<ApplicationUser> allUsers = users.Union(usersViews);

            // The logged count is the sum of both lists before Union, so it can exceed the number
            // of users actually processed.
            _logger.LogDebug("PackagePermissionsUser Users count {count}", users.Count + usersViews.Count);
            foreach (ApplicationUser appUser in allUsers)
            {
                _logger.LogTrace("PackagePermissionsUser solving claims for user {user}", appUser.UserName);
                // Sets the current repository on each listed user, changing the user objects in
                // place, before their claims are solved against this repository.
                appUser.RepositoryId = user.RepositoryId; //Otherwise cache will have issues
                // The solved flags are the user's effective claims on this package, and each row
                // below takes its HasAccess value from one flag of them.
                ModelClaimFlag solvingclaims = _modelManager
                    .SolvePackageClaims<ApplicationUser>(repo.Id, appUser, package, _treeManager).Result;

                // A row is added when the requested filter contains that flag or is None; for
                // example, permission = Read with Edit gives two rows per user, both checked
                // against the same solved flags.
                if (permission.HasFlag(ModelClaimFlag.Read) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        User = appUser, HasAccess = solvingclaims.HasFlag(ModelClaimFlag.Read),
                        Permission = ModelClaimFlag.Read
                    });
                if (permission.HasFlag(ModelClaimFlag.Edit) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        User = appUser, HasAccess = solvingclaims.HasFlag(ModelClaimFlag.Edit),
                        Permission = ModelClaimFlag.Edit
                    });
                if (permission.HasFlag(ModelClaimFlag.Delete) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        User = appUser, HasAccess = solvingclaims.HasFlag(ModelClaimFlag.Delete),
                        Permission = ModelClaimFlag.Delete
                    });
                if (permission.HasFlag(ModelClaimFlag.Review) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        User = appUser, HasAccess = solvingclaims.HasFlag(ModelClaimFlag.Review),
                        Permission = ModelClaimFlag.Review
                    });
                if (permission.HasFlag(ModelClaimFlag.Owner) || permission.Equals(ModelClaimFlag.None))
                    repositoryPermissionRowSummaries.Add(new RepositoryPermissionSummary
                    {
                        User = appUser, HasAccess = solvingclaims.HasFlag(ModelClaimFlag.Owner),
                        Permission = ModelClaimFlag.Owner
                    });
            }

            // Calls Cancel on the memory cache for the PackageDescendants key once all claims have
            // been solved.
            _memoryCache.Cancel(CACHE_KEYS.PackageDescendants);


            _logger.LogDebug("PackagePermissionsUser translate starting");
            // The table name embeds the permission filter, e.g.
            // "Repository_PackagePermissionsNone", so each filter value uses a distinct table
            // setup name; the same string is passed to NewGetTableSetup.
            ViewData["TableSetupName"] = $"Repository_PackagePermissions{permission}";
            (TableSetup, IList<RepositoryPermissionSummary>) packagePermissionsTable = NewGetTableSetup(
                $"Repository_PackagePermissions{permission}",
                repositoryPermissionRowSummaries, tableSetupData, (inTableSetup, inList, tableName) =>
                {
                    // Sorting callback: the column name chooses the key and Type "ASC" the
                    // direction, and any other Type sorts descending; a column not listed here
                    // leaves the order unchanged.
                    switch (inTableSetup.Sorting.Name)
                    {
                        // Permission rows sort by their localized label from perm_model_{flag}, so
                        // the order follows the displayed text and not the enum value.
                        case "Permission":
                            if (inTableSetup.Sorting.Type == "ASC")
                                inList = inList.OrderBy(x => _sharedLocalizer[$"perm_model_{x.Permission}"].Value)
                                    .ToList();
                            else
                                inList = inList.OrderByDescending(x => _sharedLocalizer[$"perm_model_{x.Permission}"].Value)
                                    .ToList();

                            break;
                        // Null names are treated as empty strings, so in ascending order they sort
                        // before any named user.
                        case "User.UserName":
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
                        // Sorting by HasAccess puts false before true when ascending.
                        case "HasAccess":
                            inList = inTableSetup.Sorting.Type == "ASC"
                                ? inList.OrderBy(x => x.HasAccess).ToList()
                                : inList.OrderByDescending(x => x.HasAccess).ToList();
                            break;
                    }

                    return inList;
                }, (inTableSetup, inList, tableName) =>
                {
                    // Filtering callback: Key is the column, Value.Type the operator and
                    // Value.Value the text; both sides are upper-cased, so matching ignores case.
                    switch (inTableSetup.Key)
                    {
                        case "Permission":
                            switch (inTableSetup.Value.Type)
                            {
                                // Compares against the localized permission label, as the
                                // Permission sort does, so users filter by the text they see.
                                case "equals":
                                    return inList.Where(x =>
                                        _sharedLocalizer[$"perm_model_{x.Permission}"].Value.ToUpper().Equals(
                                            (inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                // A null filter text becomes empty, so contains, starts_with and
                                // ends_with then keep every row, while equals keeps only rows
                                // whose value is empty.
                                case "contains":
                                    return inList.Where(x =>
                                        _sharedLocalizer[$"perm_model_{x.Permission}"].Value.ToUpper().Contains(
                                            (inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "starts_with":
                                    return inList.Where(x =>
                                        _sharedLocalizer[$"perm_model_{x.Permission}"].Value.ToUpper().StartsWith(
                                            (inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(x =>
                                        _sharedLocalizer[$"perm_model_{x.Permission}"].Value.ToUpper().EndsWith(
                                            (inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }

                            // An operator not matched here falls out of the inner switch, and the
                            // list is returned unfiltered at the end.
                            break;
                        case "User.UserName":
                            switch (inTableSetup.Value.Type)
                            {
                                // Null user names are compared as empty strings, so they only
                                // match an equals filter with empty text.
                                case "equals":
                                    return inList.Where(x => (x.User.UserName ?? "").ToUpper()
                                        .Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(x => (x.User.UserName ?? "").ToUpper()
                                            .Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "starts_with":
                                    return inList.Where(x => (x.User.UserName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(x => (x.User.UserName ?? "").ToUpper()
                                        .EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }

                            break;
                        case "User.FirstName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    return inList.Where(x => (x.User.FirstName ?? "").ToUpper()
                                        .Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(x => (x.User.FirstName ?? "").ToUpper()
                                            .Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                case "starts_with":
                                    return inList.Where(x => (x.User.FirstName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(x => (x.User.FirstName ?? "").ToUpper()
                                        .EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }

                            break;
                        case "User.SurName":
                            switch (inTableSetup.Value.Type)
                            {
                                case "equals":
                                    return inList.Where(x => (x.User.SurName ?? "").ToUpper()
                                        .Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "contains":
                                    return inList.Where(x => (x.User.SurName ?? "").ToUpper()
                                            .Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                case "starts_with":
                                    return inList.Where(x => (x.User.SurName ?? "").ToUpper()
                                        .StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                case "ends_with":
                                    return inList.Where(x => (x.User.SurName ?? "").ToUpper()
                                        .EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                            }

                            break;
                        case "HasAccess":
                            switch (inTableSetup.Value.Type)
                            {
                                // HasAccess takes no text: "checked" keeps rows where the user
                                // holds the permission and "unchecked" keeps rows where they
                                // don't.
                                case "checked":
                                    return inList.Where(x => x.HasAccess).ToList();
                                case "unchecked":
                                    return inList.Where(x => !x.HasAccess).ToList();
                            }

                            break;
                    }

                    // Reached for unknown columns and unmatched operators, in which case no
                    // filtering is applied.
                    return inList;
                });
            // Item1 carries the resolved table setup, including paging; Item2 is the list after
            // the sorting and filtering callbacks.
            TableSetup tableSetup = packagePermissionsTable.Item1;
            IList<RepositoryPermissionSummary> list = packagePermissionsTable.Item2;
            // Only the requested page of rows reaches the view, cut by PageNumber and PageSize
            // from the table setup; ReturnBackLink names this action so links can return here.
            RepositoryPackagePermissionViewModel repositoryPackagePermissionViewModel =
                new RepositoryPackagePermissionViewModel
                {
                    PackageViewModel = repositoryPackageViewModel, InPermission = permission,
                    PermissionSummary = list.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                    ReturnBackLink = "x_PackagePermissions", ViewId = view
                };

            // The optional message from the query string is shown by the view as it is.
            ViewData["Message"] = message;

            // Logs the total request time in milliseconds, measured from the stopwatch started at
            // entry.
            _logger.LogInformation("PackagePermissionsUser finished at {ms}", stopWatch.Elapsed.TotalMilliseconds);
            return View(repositoryPackagePermissionViewModel);
        }
    }
}
