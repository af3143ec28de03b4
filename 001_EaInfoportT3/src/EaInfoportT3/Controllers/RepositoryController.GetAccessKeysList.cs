/*
 * Builds a paged table of access keys for the signed-in user's repository, which can be sorted and
 * filtered. Access checks run in a fixed order: the user must be identified, the user's repository
 * must exist, and the "RequireRepositoryTreeRole" policy must pass. The first and third failures
 * are written to the audit log. The keys, newest first, go to NewGetTableSetup together with a
 * sort callback, which orders rows by a named column, and a filter callback, which narrows rows by
 * a column key and a match type. The resulting list is paged into a
 * RepositoryAuthorizeKeyViewModel for the view, along with an optional message and an optional
 * other user.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Controllers;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Helpers;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Models;
using Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using EaInfoportT3.Models.ManageUserModels;
using Path = System.IO.Path;

public partial class RepositoryController : CalvoviaController
{
    /// <summary>
    /// When non-empty, userId picks the user placed on the view model instead of the caller;
    /// message is passed straight through to the view.
    /// </summary>
    public async Task<IActionResult> GetAccessKeysList(TableSetupData tableSetupData, string message = "", string userId = "")
    {
        var applicationUser = await _userManager.GetUserAsync(User);
        if (applicationUser == null)
        {
            // No user could be resolved, so the audit entry is recorded under the literal name
            // "unidentified". The client address uses the local address when the remote one is
            // null.
            _auditServiceHTTPStatusCode.LogUnauthorized("unidentified",
                (HttpContext.Connection.RemoteIpAddress?.ToString() ??
                 HttpContext.Connection.LocalIpAddress?.ToString()),
                HttpContext.Request.Path);
            return Unauthorized();
        }
        // The repository comes from the caller's own RepositoryId. A missing repository yields a
        // forbidden response rather than an unauthorized one.
        var repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
        if (repository == null)
        {
            return ForbiddenViewMessageShowWithLog();
        }
        // Check User in Identity Role
        var authorizationResult = await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole");

        // Policy failure is audited under the caller's user name and returns the same unauthorized
        // result as an unidentified caller.
        if (!authorizationResult.Succeeded)
        {
            _auditServiceHTTPStatusCode.LogUnauthorized(applicationUser.UserName,
                (HttpContext.Connection.RemoteIpAddress?.ToString() ??
                 HttpContext.Connection.LocalIpAddress?.ToString()),
                HttpContext.Request.Path);
            return Unauthorized();
        }
        // The starting order is newest AuthorizeTimestamp first. The sort callback below returns
        // the list unchanged for an unknown column name, so that input keeps this order.
        var list = _treeManager.GetAccessKeysListIDUsernameGuidNameofdiagram((applicationUser).RepositoryId).OrderByDescending(x => x.AuthorizeTimestamp).ToList();
        
        // This name matches the table key passed to NewGetTableSetup on the next line.
        ViewData["TableSetupName"] = "Repository_GetAccessKeysList";
        (TableSetup tableSetup, IList<DetailAuthorizeKey> viewPermissionsOfRole) = NewGetTableSetup("Repository_GetAccessKeysList", list, tableSetupData,
            (inTableSetup, inList, tableName) =>
            {
                // A Sorting.Type of exactly "ASC" sorts ascending, and any other value, including
                // null, sorts descending. Null text columns sort as empty strings, so those rows
                // come first in ascending order.
                switch (inTableSetup.Sorting.Name)
                {
                    case "UserName":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.UserName ?? "").ToList()
                            : inList.OrderByDescending(x => x.UserName ?? "").ToList();
                        break;
                    case "ArtefactName":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.ArtefactName ?? "").ToList()
                            : inList.OrderByDescending(x => x.ArtefactName ?? "").ToList();
                        break;
                    case "Guid":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.Guid ?? "").ToList()
                            : inList.OrderByDescending(x => x.Guid ?? "").ToList();
                        break;
                    case "AuthorizeTimestamp":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.AuthorizeTimestamp).ToList()
                            : inList.OrderByDescending(x => x.AuthorizeTimestamp).ToList();
                        break;
                }

                return inList;
            }, (inTableSetup, inList, tableName) =>
            {
                // Here inTableSetup is a key/value pair. Key names the column, Value.Type the
                // match kind and Value.Value the search text. Both sides are upper-cased, so
                // matching ignores case. Null search text counts as empty: "contains" with empty
                // text keeps every row, while "equals" keeps only rows whose column is null or
                // empty. An unknown key or match type leaves the list as it is.
                switch (inTableSetup.Key)
                {
                    case "UserName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // A null search value becomes "" after ToUpper is skipped, so this
                                // has the same effect as the (Value ?? "") form used in the other
                                // branches.
                                inList = inList.Where(x => (x.UserName ?? "").ToUpper().Equals(inTableSetup.Value.Value?.ToUpper() ?? "")).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value??"").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value??"").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value??"").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "ArtefactName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().Equals(inTableSetup.Value.Value?.ToUpper() ?? "")).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ArtefactName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "Guid":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList.Where(x => (x.Guid ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.Guid ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.Guid ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.Guid ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                    case "AuthorizeTimestamp":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // The timestamp is compared as text, formatted with the localized
                                // "DateTimeFormat" pattern that is looked up for each row. Filter
                                // text therefore has to match that rendered form, not the stored
                                // value; for example, "starts_with" is tested against the first
                                // characters the pattern produces.
                                inList = inList.Where(x => x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals(inTableSetup.Value.Value?.ToUpper() ?? "")).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => x.AuthorizeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                        break;
                }

                return inList;
            });

        // viewPermissionsOfRole is the list returned by NewGetTableSetup, and the page is cut from
        // it using the page number and size held in tableSetup.Paging.
        var viewModel = new RepositoryAuthorizeKeyViewModel()
        {
            DetailAuthorizeKeyList = viewPermissionsOfRole.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
            ApplicationUser = string.IsNullOrEmpty(userId) ? applicationUser : _userManager.FindByIdAsync(userId,repository).Result,
            IsDeleted = false,
        };
        // The message reaches the view only through ViewData, not through the view model.
        ViewData["Message"] = message;
        return View(viewModel);
    }
}
