/*
 * Provides JSON lookups that show where a user's or group's permission on a repository package
 * comes from. Each action loads the signed-in caller's repository and finds the package by guid in
 * the tree. It then has ModelManager solve the package claims for the target user or group while
 * filling a trace list. If the trace is empty and the result is the full flag set, it reports full
 * access. Otherwise GetPackageWithChange walks the trace backwards to find the package that sets
 * the requested flag, and the answer is sent as a ClaimMV.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using System;
using System.Text.Json.Serialization;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    public class AjaxController : Controller
    {
        private readonly ModelManager _modelManager;
        private readonly UserManager<ApplicationUser> _userManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        private readonly TreeManager _treeManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;

        public AjaxController(ModelManager modelManager, UserManager<ApplicationUser> userManager, RepositoryManager<Repository,ApplicationUser,ApplicationGroup> repositoryManager, TreeManager treeManager, ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager)
        {
            _modelManager = modelManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
            _treeManager = treeManager;
            _groupManager = groupManager;
        }

        [HttpGet]
        public async Task<IActionResult> GetUserPackagePermissionDetail(string guid, string userId, string typeClaim)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            // The repository comes from the signed-in caller, not from the inspected user, so the
            // target user is evaluated inside the caller's repository. The call blocks on the task
            // instead of awaiting it.
            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            var findUser = await _userManager.FindByIdAsync(userId);

            // The cast throws InvalidCastException if the node found for guid is not a package.
            RepoTreeBranchPackage package = (RepoTreeBranchPackage)_treeManager.GetDetail(repo.Id, guid, DetailProperty.None, true);

            // The trace is read after the solve call, so the list must be created empty here and
            // passed in.
            List<ModelClaimFlagPackage> trace = new List<ModelClaimFlagPackage>();

            ModelClaimFlag modelClaimFlag = await _modelManager.SolvePackageClaims<ApplicationUser>(repo.Id, findUser, package, _treeManager, true, trace);

            // When nothing narrowed the permissions, the reply is full access and typeClaim is
            // never parsed.
            if (trace.Count == 0 && modelClaimFlag == ModelClaimFlag.All)
            {
                return Json(new ClaimMV {PackageGuid = null, PackageName = null, ModelClaimFlag = ModelClaimFlag.All.ToString(), GotIt = true});
            }

            // Enum.Parse matches member names case-sensitively and throws ArgumentException for a
            // name it does not know.
            return Json(GetPackageWithChange(trace, Enum.Parse<ModelClaimFlag>(typeClaim)));
        }

        /// <summary>
        /// Scans the trace from its last entry to its first and stops at the first entry whose
        /// personal claims contain the flag. GotIt is then true only if that entry's solved claims
        /// also contain it. For example, with a trace of [A: personal Read, solved Read; B:
        /// personal Read, solved none] and Read requested, B is checked first and returned with
        /// GotIt false. If no entry has the flag, the package fields are null and GotIt is false.
        /// </summary>
        private ClaimMV GetPackageWithChange(List<ModelClaimFlagPackage> trace, ModelClaimFlag modelClaim)
        {
            for (var i = trace.Count - 1; i >= 0; i--)
            {
                var p = trace[i];

                if (p.personalClaims.HasFlag(modelClaim) && p.solvedClaims.HasFlag(modelClaim))
                {
                    return new ClaimMV { PackageGuid = p.package.Guid, PackageName = p.package.Name, ModelClaimFlag = modelClaim.ToString(), GotIt = true};
                }

                if (p.personalClaims.HasFlag(modelClaim) && !p.solvedClaims.HasFlag(modelClaim))
                {
                    return new ClaimMV { PackageGuid = p.package.Guid, PackageName = p.package.Name, ModelClaimFlag = modelClaim.ToString(), GotIt = false};
                }
            }

            return new ClaimMV { PackageGuid = null, PackageName = null, ModelClaimFlag = modelClaim.ToString(), GotIt = false};
        }

        [HttpGet]
        public async Task<IActionResult> GetGroupPackagePermissionDetail(string guid, string groupId, string typeClaim)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            var repo = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            var group = await _groupManager.FindByIdAsync(groupId);

            RepoTreeBranchPackage package = (RepoTreeBranchPackage)_treeManager.GetDetail(repo.Id, guid, DetailProperty.None, true);

            List<ModelClaimFlagPackage> trace = new List<ModelClaimFlagPackage>();

            // This follows the same path as the user action, with the group as the claim holder.
            var modelClaimFlag = await _modelManager.SolvePackageClaims<ApplicationGroup>(repo.Id, group, package, _treeManager, true, trace);

            // An empty trace with the full flag means nothing narrowed the permissions, as for a user.
            if (trace.Count == 0 && modelClaimFlag == ModelClaimFlag.All)
            {
                return Json(new ClaimMV {PackageGuid = null, PackageName = null, ModelClaimFlag = ModelClaimFlag.All.ToString(), GotIt = true});
            }

            return Json(GetPackageWithChange(trace, Enum.Parse<ModelClaimFlag>(typeClaim)));
        }

    }

    /// <summary>
    /// This is the JSON reply shape. ModelClaimFlag holds the enum member name as text, and the
    /// package fields are null when no single package decides the result.
    /// </summary>
    public class ClaimMV
    {
        public string? PackageGuid { get; set; }
        public string? PackageName { get; set; }
        public string? ModelClaimFlag { get; set; }
        public bool GotIt { get; set; }
    }
}
