/*
 * Grants one package permission to a set of selected users from a posted form. It resolves the
 * caller, loads the repository and package, and requires the caller's package rights to include
 * the Permission flag. The chosen users are passed to the model manager, which reports audit
 * records through a callback. On success it redirects to the action named by returnBack, and
 * otherwise it shows the add page again with errors.
 */
using System;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.LanguageString.Resources;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> x_PackagePermissions_UsersAdd(string guid, string key, ModelClaimFlag permissionTo, string returnBack, string[] users, int view = 0, ModelClaimFlag? permissionIn = null)
        {
            // A null user means guid, key and view did not resolve to a caller, so the request
            // stops before any repository lookup.
            var (user, accessFlag) = GetUser(guid, key, view);
            if (user == null)
            {
                return Unauthorized();
            }

            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            // The cast assumes the node at guid is a package, and a null detail ends in NotFound
            // below.
            var package = (RepoTreeBranchPackage) _treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None, true, false, false);
            if (package == null)
            {
                return NotFound();
            }

            // Only callers whose converted package rights include Permission may change permission
            // lists.
            var permissionTest = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, user, package, _treeManager);
            if (!permissionTest.HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }

            // An empty selection is not treated as a failure; the user is sent back with the
            // SelectedRequired message.
            if (users.Length == 0)
            {
                return RedirectToAction(nameof(x_PackagePermissions_UsersAdd), new
                {
                    guid,
                    key,
                    permission = permissionTo,
                    message = nameof(UserMessages.SelectedRequired),
                    returnBack,
                    view
                });
            }

            // When permissionIn is given, the redirect goes to that permission rather than the one
            // written; with permissionIn null it returns to permissionTo.
            var returnPermission = permissionIn ?? permissionTo;
            var result = await _modelManager.AddToPermissionUsersInPackageAsync(await _userManager.FindByIdsAsync(users),
                repo.Id, package, permissionTo, audit =>
                {
                    // Called by the model manager for each audit object, adding request details
                    // taken from HttpContext.
                    _auditServicePackageAccess.ParseAuditObjectToAuditLog(
                        new BasicAuditInformation(HttpContext), audit);
                });
            if (result.Succeeded)
            {
                return RedirectToAction(returnBack, new
                {
                    guid,
                    key,
                    permission = returnPermission,
                    view,
                    message = nameof(UserMessages.SuccessAdd)
                });
            }

            AddErrors(result);

            // On failure the page is rebuilt in place with the recorded errors, using default
            // table setup and an empty message.
            return await x_PackagePermissions_UsersAdd(new TableSetupData(),
                guid, view, key, permissionTo, returnBack, "");

        }
    }
}
