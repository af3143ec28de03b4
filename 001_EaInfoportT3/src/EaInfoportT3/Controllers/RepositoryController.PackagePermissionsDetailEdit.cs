/*
 * Three actions of the repository controller show and edit permissions for a single package. Each
 * one first resolves the caller from guid and key, loads that caller's repository and the package,
 * and requires ModelAccessFlag.Permission on the package. The detail action builds one row for
 * each package on the tree path plus the target package. Each row records where the first grepped
 * claim comes from and whether the inspected user's solved claims contain the requested flag. The
 * edit pair shows and saves the two default flags of a PackageAccess, calls ResetParentPackage
 * when either flag changed, and redirects on success or rebuilds the edit view with errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3;
using EaInfoportT3.Services.Repository;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.AspNetCore.ModelViewModels;
using Microsoft.Extensions.Configuration;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Calvovia.AspNetCore;
using EaInfoportT3.AuditLog;
using Microsoft.AspNetCore.Http;
using EaInfoportT3.Identity.Audited;
using ModelClaimFlag = Calvovia.AspNetCore.Model.ModelClaimFlag;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Shows the user given by userId, claim by claim, along the package path. Access to this
        /// page is decided for the caller from guid and key, not for that user.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackagePermissionsDetail(string guid, string key, string userId, ModelClaimFlag permission, ModelClaimFlag inPermission, int view = 0)
        {
            // Only Item1 of the GetUser tuple is used; a null user ends the request with 401
            // before anything is loaded.
            ApplicationUser applicationUser = GetUser(guid, key, 0).Item1;

            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;

            // An explicit cast lets a null detail through to the check below; a node of another
            // type would throw InvalidCastException here.
            RepoTreeBranchPackage package =
                (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None, true);

            if (package == null)
            {
                return NotFound();
            }
            // The caller needs the Permission access flag on the target package itself; a lack of
            // it gives 401 rather than 404.
            if (!(await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager)).HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }

            // actualUser is the user whose rights are inspected, and all row values below are
            // computed for this user.
            ApplicationUser actualUser = await _userManager.FindByIdAsync(userId);

            List<RepositoryPermissionDetailRow> repositoryPermissionRowDetail = new List<RepositoryPermissionDetailRow>();

            List<RepoTreeBranch> packageTree = _treeManager.PathNode(repo.Id, package, "", false);

            foreach (RepoTreeBranchPackage artefactForPath in packageTree)
            {
                // The result maps claim flags to lists of (package, (claim type, claim name)).
                // Only the first item of the first entry is read, so an empty dictionary or list
                // makes First throw InvalidOperationException.
                Dictionary<ModelClaimFlag, List<KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>>> packageClaims = await _modelManager.GrepPackageClaims(repo.Id, actualUser, artefactForPath,
                    permission, _treeManager);

                // Package holds the path entry with actualUser's access flags, and
                // PackagePermission holds the package that carries the first grepped claim.
                // HasAccess is true only if the solved claims include every bit of the requested
                // permission flag. Spaces are removed from the claim type before Enum.Parse, so a
                // key "A B" parses as member AB. A name with no matching member throws
                // ArgumentException.
                repositoryPermissionRowDetail.Add(new RepositoryPermissionDetailRow()
                {
                    Package = new RepositoryPackageViewModel()
                    {
                        Package = artefactForPath,
                        Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, actualUser, artefactForPath, _treeManager),
                        Repository = repo,
                        Key = key,
                        ViewId = view

                    },
                    PackagePermission = new RepositoryPackageViewModel()
                    {
                        Package = packageClaims.First().Value.First().Key,
                        Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, actualUser, packageClaims.First().Value.First().Key, _treeManager),
                        Repository = repo,
                        Key = key,
                        ViewId = view
                    },
                    HasAccess = (await _modelManager.SolvePackageClaims<ApplicationUser>(repo.Id, actualUser, artefactForPath, _treeManager, true, null)).HasFlag(permission),
                    ClaimType = (RepositoryClaimType)Enum.Parse(typeof(RepositoryClaimType), packageClaims.First().Value.First().Value.Key.Replace(" ", "")),
                    ClaimName = (RepositoryClaimName)Enum.Parse(typeof(RepositoryClaimName), packageClaims.First().Value.First().Value.Value)
                });
            }
            // The target package gets a row built the same way, appended after all the path rows,
            // so the last row always describes the target.
            Dictionary<ModelClaimFlag, List<KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>>> packageClaimsRoot = await _modelManager.GrepPackageClaims(repo.Id, actualUser, package,
                permission, _treeManager);

            repositoryPermissionRowDetail.Add(new RepositoryPermissionDetailRow()
            {
                Package = new RepositoryPackageViewModel()
                {
                    Package = package,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, actualUser, package, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view

                },
                PackagePermission = new RepositoryPackageViewModel()
                {
                    Package = packageClaimsRoot.First().Value.First().Key,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, actualUser, packageClaimsRoot.First().Value.First().Key, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                },
                HasAccess = (await _modelManager.SolvePackageClaims<ApplicationUser>(repo.Id, actualUser, package, _treeManager, true, null)).HasFlag(permission),
                        ClaimType = (RepositoryClaimType)Enum.Parse(typeof(RepositoryClaimType), packageClaimsRoot.First().Value.First().Value.Key.Replace(" ", "")),
                        ClaimName = (RepositoryClaimName)Enum.Parse(typeof(RepositoryClaimName), packageClaimsRoot.First().Value.First().Value.Value)
            });



            // From here on the breadcrumb path uses the caller's access flags, not actualUser's,
            // so it shows what the caller may open.
            RepositoryPermissionDetail repositoryPermissionDetail = new RepositoryPermissionDetail { Rows = repositoryPermissionRowDetail };
            packageTree = _treeManager.PathNode(repo.Id, package, "", false);
            // The first path entry is dropped from the breadcrumb; on an empty path RemoveAt(0)
            // throws ArgumentOutOfRangeException.
            packageTree.RemoveAt(0);
            foreach (RepoTreeBranchPackage artefactForPath in packageTree)
            {
                repositoryPermissionDetail.Package.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = artefactForPath,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, artefactForPath, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            return View(repositoryPermissionDetail);
        }

        /// <summary>
        /// The incoming permission is passed to the view only as InPermission, so the form can send
        /// it back and the POST can redirect with it.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> x_PackageEditPermissions(string guid, string key = "", int view = 0, ModelClaimFlag permission = ModelClaimFlag.None)
        {
            ApplicationUser applicationUser = GetUser(guid, key, 0).Item1;

            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;

            RepoTreeBranchPackage package =
                (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None, true);

            if (package == null)
            {
                return NotFound();
            }
            if (!(await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager))
                .HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }

            // The top-level model gets no ViewId; only the path entries and the edit model carry
            // view.
            RepositoryPackageViewModel repositoryPackageViewModel = new RepositoryPackageViewModel()
            {
                Key = key,
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager),
                Repository = repo
            };

            List<RepoTreeBranch> packageTree = _treeManager.PathNode(repo.Id, package, "", false);
            packageTree.RemoveAt(0);
            foreach (RepoTreeBranchPackage artefactForPath in packageTree)
            {
                repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = artefactForPath,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, artefactForPath, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            RepositoryPackageEditViewModel repositoryPackageEditViewModel = new RepositoryPackageEditViewModel()
            {
                PackageViewModel = repositoryPackageViewModel,
                InPermission = permission,
                PackageAccesss = await _modelManager.GetPackageAccessAsync(repo.Id, guid),
                ViewId = view
            };

            return View(repositoryPackageEditViewModel);
        }

        /// <summary>
        /// Bind limits model binding to the listed properties. Even so, RepositoryId, Package and
        /// ID are overwritten below, so posted values never choose which record is written.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> x_PackageEditPermissions(
            string guid,
            string key,
            ModelClaimFlag permission,
            [Bind("ID,RepositoryId,Package,DefaultReadAllowed,DefaultBaselineAllowed")] PackageAccess packageAccess,
            int view = 0)
        {
            ApplicationUser applicationUser = GetUser(guid, key, 0).Item1;

            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repo = _repositoryManager.FindByIdAsync(applicationUser.RepositoryId).Result;

            RepoTreeBranchPackage package =
                (RepoTreeBranchPackage)_treeManager.GetDetail<string>(repo.Id, guid, DetailProperty.None, true);

            if (package == null)
            {
                return NotFound();
            }
            if (!(await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager))
                .HasFlag(ModelAccessFlag.Permission))
            {
                return Unauthorized();
            }
            // Repository and package come from the resolved caller and the route guid, so the
            // stored record and the package that was checked are the same one.
            packageAccess.RepositoryId = repo.Id;
            packageAccess.Package = guid;
            PackageAccess packageAccessDbValue = await _modelManager.GetPackageAccessAsync(packageAccess.RepositoryId, packageAccess.Package);
            // Copying the stored ID makes the save target the existing row; a null stored value
            // makes this line throw NullReferenceException.
            packageAccess.ID = packageAccessDbValue.ID;
            // Both flags are nullable, so null compares equal only to null, and null against false
            // counts as a change.
            bool? dbPackageAccessRead = packageAccessDbValue.DefaultReadAllowed;
            bool? dbPackageAccessBaseline = packageAccessDbValue.DefaultBaselineAllowed;

            // The Failed placeholder is always replaced in one of the two branches below.
            IdentityResult result = IdentityResult.Failed();
            // The reset runs only if at least one default flag differs. Example: stored read true,
            // posted read false, baseline unchanged, so ResetParentPackage gets read changed true
            // and baseline changed false.
            if (!(dbPackageAccessRead == packageAccess.DefaultReadAllowed &&
                dbPackageAccessBaseline == packageAccess.DefaultBaselineAllowed))
            {
                result = await _modelManager.SetPackageAccessAsync(packageAccess,
                    audit => _auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit));

                if (result.Succeeded)
                {
                    // ResetParentPackage runs only after a successful save and gets one changed
                    // boolean per flag. Its result replaces the save result, so a reset failure
                    // shows errors even though the flags were already stored.
                    result = await _modelManager.ResetParentPackage(packageAccess.RepositoryId,
                        package.Guid, false,
                        dbPackageAccessRead != packageAccess.DefaultReadAllowed,
                        dbPackageAccessBaseline != packageAccess.DefaultBaselineAllowed,
                        audit => _auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit));
                }
            }
            else
            {
                // With unchanged flags the record is still saved through the same audited call,
                // but no reset follows.
                result = await _modelManager.SetPackageAccessAsync(packageAccess,
                    audit => _auditServicePackageAccess.ParseAuditObjectToAuditLog(new BasicAuditInformation(HttpContext), audit));
            }


            // On success the client is redirected to the permissions page with typeMessage
            // SuccessSave, carrying guid, key, permission and view.
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(x_PackagePermissions), new { guid, key, permission, view, typeMessage = "SuccessSave" });
            }

            // On failure the errors are recorded and the edit view is rebuilt exactly as in the
            // GET action.
            AddErrors(result);

            RepositoryPackageViewModel repositoryPackageViewModel = new RepositoryPackageViewModel()
            {
                Key = key,
                Package = package,
                Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, package, _treeManager),
                Repository = repo
            };

            List<RepoTreeBranch> packageTree = _treeManager.PathNode(repo.Id, package, "", false);
            packageTree.RemoveAt(0);
            foreach (RepoTreeBranchPackage artefactForPath in packageTree)
            {
                repositoryPackageViewModel.PackagePath.Add(new RepositoryPackageViewModel
                {
                    Package = artefactForPath,
                    Permission = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repo.Id, applicationUser, artefactForPath, _treeManager),
                    Repository = repo,
                    Key = key,
                    ViewId = view
                });
            }

            RepositoryPackageEditViewModel repositoryPackageEditViewModel = new RepositoryPackageEditViewModel()
            {
                PackageViewModel = repositoryPackageViewModel,
                InPermission = permission,
                PackageAccesss = await _modelManager.GetPackageAccessAsync(repo.Id, guid),
                ViewId = view
            };

            return View(repositoryPackageEditViewModel);
        }
    }
}
