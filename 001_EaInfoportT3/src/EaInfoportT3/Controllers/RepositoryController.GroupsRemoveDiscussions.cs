using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.ModelViewModels;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.Paging;

using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Mvc;


using EaInfoportT3.AuditLog;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Calvovia.Models.Infoport;
using EaInfoportT3.Identity.Audited;
using Calvovia.Models.Audit;
using Microsoft.AspNetCore.Http;

namespace EaInfoportT3.Controllers;

/// <inheritdoc />
public partial class RepositoryController : CalvoviaController
{
    /// <summary>
    /// get group to remove
    /// </summary>
    /// <param name="tableSetupData"></param>
    /// <param name="guid"></param>
    /// <param name="key"></param>
    /// <param name="permission"></param>
    /// <param name="returnBack"></param>
    /// <param name="view"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [HttpGet]
    public async Task<IActionResult> x_PackagePermissions_GroupsRemove(TableSetupData tableSetupData, string guid, string key, ModelClaimFlag permission, string returnBack, int view = 0, string message = "")
    {
        var user = GetUser(guid, key, view);

        if (user.user == null)
        {
            return Unauthorized();
        }

        var repo = _repositoryManager.FindByIdAsync(user.user.RepositoryId).Result;
        var package = (RepoTreeBranchPackage)_treeManager.GetDetail(repo.Id, guid);

        if (package == null)
        {
            return NotFound();
        }

        // Check permission
        var userPermissionFlag = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user.user, package, _treeManager);
        if (!userPermissionFlag.HasFlag(ModelAccessFlag.Permission))
        {
            return Unauthorized();
        }
        ViewData["Message"] = message;

        IList<ApplicationGroup> groups = await _groupManager.FindByIdsAsync(await _modelManager
                .GetFilteredGroupIdsInRepositoryByPermissionForRemoveAsync(repo, package, permission, _treeManager));
        ViewData["TableSetupName"] = "Repository_PackagePermissions_GroupsRemove" + permission;
        var (tableSetup, returnData) = NewGetTableSetup("Repository_PackagePermissions_GroupsRemove" + permission, groups.ToList(), tableSetupData,
            (inTableSetup, inList, tableName) =>
            {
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
                switch (inTableSetup.Key)
                {
                    case "Name":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList =
                                    inList.Where(x => (x.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList =
                                    inList.Where(x => (x.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList =
                                    inList.Where(x => (x.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList =
                                    inList.Where(x => (x.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                break;
                        }

                        break;
                    case "Description":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList =
                                    inList.Where(x => (x.Description ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                break;
                            case "contains":
                                inList =
                                    inList.Where(x => (x.Description ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                break;
                            case "starts_with":
                                inList =
                                    inList.Where(x =>
                                            (x.Description ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                break;
                            case "ends_with":
                                inList =
                                    inList.Where(x => (x.Description ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                        .ToList();
                                break;
                        }

                        break;
                }

                return inList;
            });


        var repositoryPackageViewModel = new RepositoryPackageViewModel
        {
            Package = package,
            Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user.user, package, _treeManager),
            Repository = repo,
            Key = key,
            ViewId = view
        };

        var path = _treeManager.PathNode(repo.Id, package);
        path.RemoveAt(0);
        foreach (RepoTreeBranchPackage packageInPath in path)
        {
            repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
            {
                Package = packageInPath,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user.user, packageInPath, _treeManager),
                Repository = repo,
                Key = key,
                ViewId = view
            });
        }

        var model = new RepositoryPackageGroupViewModel
        {
            PackageViewModel = repositoryPackageViewModel,
            InPermission = permission,
            Groups = returnData.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
            ReturnBackLink = returnBack,
            ViewId = view
        };
        return View(model);
    }

    /// <summary>
    /// post group to remove
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="key"></param>
    /// <param name="permissionTo"></param>
    /// <param name="permissionIn"></param>
    /// <param name="returnBack"></param>
    /// <param name="groups"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> x_PackagePermissions_GroupsRemove(string guid, string key, ModelClaimFlag permissionTo, string returnBack, string[] groups, ModelClaimFlag? permissionIn = null, int view = 0)
    {
        var user = GetUser(guid, key, view);

        if (user.user == null)
        {
            return Unauthorized();
        }

        var repo = _repositoryManager.FindByIdAsync(user.user.RepositoryId).Result;
        var package = (RepoTreeBranchPackage)_treeManager.GetDetail(repo.Id, guid);

        if (package == null)
        {
            return NotFound();
        }

        // Check permission
        var userPermissionFlag = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user.user, package, _treeManager);
        if (!userPermissionFlag.HasFlag(ModelAccessFlag.Permission))
        {
            return Unauthorized();
        }

        if (groups.Length == 0)
        {
            return RedirectToAction("x_PackagePermissions_GroupsAdd", new { guid, key, permission = permissionTo, message = "SelectedRequired", returnBack, view });
        }

        ModelClaimFlag returnPermission = !permissionIn.HasValue ? permissionTo : permissionIn.GetValueOrDefault();

        var removeResult = await _modelManager
            .RemoveFromPermissionGroupsInSectionAsync(await _groupManager.FindByIdsAsync(groups), package, permissionTo,
            audit => this._auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(this.HttpContext), audit));

        if (removeResult.Succeeded)
        {
            return RedirectToAction(returnBack, new { guid, key, permission = returnPermission, message = "SuccessRemove", view });
        }
        AddErrors(removeResult);
        return await x_PackagePermissions_GroupsRemove(new EaInfoportT3.Models.ManageUserModels.TableSetupData(), guid, key, permissionTo, returnBack, view);
    }

    /// <summary>
    /// Get the list of all discussions that have been placed on a given model element (package, type, diagram or element)
    /// </summary>
    /// <param name="elementGuid">The guid of the element that the discussions have been placed on</param>
    /// <returns>The list of discussions placed on the model element</returns>
    public IActionResult DiscussionList(string elementGuid)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        return View(new DiscussionViewModel
        {
            Guid = elementGuid,

            Items = _treeManager.GetDiscussionsListWithNumberOfPosts(user.RepositoryId, elementGuid, user, _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole").Result.Succeeded)
        });
    }

    private DiscussionItemViewModel DiscussionDetailData(string discussionGuid)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        DiscussionItemViewModel discussionItemView = _treeManager.GetDiscussionDetailDataWithNumberOfPosts(user.RepositoryId, discussionGuid);

        return discussionItemView;
    }

    /// <summary>
    /// Get the workspace for a given discussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the discussion that will be gotten the workspace for the dialog of</param>
    /// <returns>The workspace for the discussion</returns>
    public IActionResult DiscussionDetail(string discussionGuid)
    {
        return View(DiscussionDetailData(discussionGuid));
    }
    /// <summary>
    /// Get the workspace for retrieving a discussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the discussion that will be gotten the workspace for the dialog of</param>
    /// <returns>The workspace for the discussion</returns>
    public IActionResult DiscussionDetailFull(string discussionGuid)
    {
        return View(DiscussionDetailData(discussionGuid));
    }

    /// <summary>
    /// Post a discussion workspace to create a discussion on a given model element (package, type, diagram or element)
    /// </summary>
    /// <param name="elementGuid">The guid of the element that the discussion will be placed on</param>
    /// <param name="context">The content of the discussion</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult DiscussionCreate(string elementGuid, string context)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        return Ok(_treeManager.DiscussionCreate(user.RepositoryId, elementGuid, context, user, ControllerContext));
    }
    /// <summary>
    /// Edit a discussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the discussion that will be edited</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult DiscussionEdit(string discussionGuid, string discussionType, string priority, string status, string context)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        _treeManager.DiscussionEdit(user.RepositoryId, discussionGuid, discussionType, priority, status, context, ControllerContext);

        return Ok();
    }

    // Discussion Post Controllers



    /// <summary>
    /// Get the list of all discussion posts that have been placed on a given diacussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the discussion that the posts have been placed on</param>
    /// <returns>The list of discussion posts placed on the discussion</returns>
    public IActionResult DiscussionPostList(string discussionGuid)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        return View(new DiscussionViewModel
        {
            Guid = discussionGuid,
            Items = _treeManager.GetDiscussionsPostList(user.RepositoryId, discussionGuid, user, _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole").Result.Succeeded)
        });
    }
    /// <summary>
    /// Get the workspace for retrieving a discussion post
    /// </summary>
    /// <param name="postGuid">The guid of the discussion post that will be gotten the workspace for the dialog of</param>
    /// <returns>The workspace for the retrieving the discussion post</returns>
    public IActionResult DiscussionPostDetail(string postGuid)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        return View(_treeManager.GetDiscussionPostDetailData(user.RepositoryId, postGuid));
    }
    /// <summary>
    /// Post a discussion post workspace to create a discussion post on a given discussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the discussion that the discussion post will be placed on</param>
    /// <param name="context">The content of the discussion post</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult DiscussionPostCreate(string discussionGuid, string context, string estatus)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;
        DiscussionItemViewModel postItem = _treeManager.GetDiscussionDetail(user.RepositoryId, discussionGuid);

        _treeManager.DiscussionPostCreate(user.RepositoryId, discussionGuid, context, user, ControllerContext);

        return Ok();
    }

    // Discussion Controllers

    /// <summary>
    /// Delete a discussion
    /// </summary>
    /// <param name="discussionGuid">The guid of the disucssion that will be deleted</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult DiscussionDelete(string discussionGuid)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        _treeManager.DiscussionDelete(user.RepositoryId, discussionGuid, ControllerContext);

        return Ok();
    }

    /// <summary>
    /// TreeMenu. Set status by drag and drop
    /// </summary>
    /// <param name="repo"></param>
    /// <param name="elementGuid"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult SetElementStatus(int repo, string elementGuid, string status)
    {
        ApplicationUser user = _userManager.GetUserAsync(User).Result;

        var element = _treeManager.GetDetail(user.RepositoryId, elementGuid);

        var path = _treeManager.PathNode(user.RepositoryId, element);

        if (element is RepoTreeBranchPackage) path.Add(element);

        if (_infoportManager.IsPackageByFlag(ModelClaimFlag.Edit, path, user, User, _treeManager) ||
            _infoportManager.IsPackageByFlag(ModelClaimFlag.Review, path, user, User, _treeManager))
        {
            var locked = TreeManager.GetLock(user.RepositoryId, element, user);
            if (locked != Calvovia.EA.Models.RepositoryNode.NodeLock.Close)
            {
                _treeManager.SetElementStatus(user.RepositoryId, elementGuid, status, ControllerContext).Wait();
            }
        }

        return Ok();
    }
}
