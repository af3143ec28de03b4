/*
 * Manages per-package permission entries for users and groups inside the signed-in user's
 * repository. Each action first finds the PackageAccess row by package guid and the caller's
 * RepositoryId. The Detail actions load that row's user or group entries and pass them to their
 * views as tuples. The Set actions add, change or remove a single entry, save through
 * _infoportDbContext, and then evict the related _memoryCache keys. The Set actions need an
 * existing PackageAccess row and never create one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using Calvovia.EntArch.Repository;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3.Models.Infoport;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Loads the group entries for one package together with every group of the caller's
        /// repository, so the view can show which groups have entries.
        /// </summary>
        public IActionResult Detail_Permission_Group(string guid = "")
        {
            // Matching on RepositoryId as well as guid means a package guid from another
            // repository finds nothing, and FirstOrDefault gives null when no settings row exists
            // yet.
            var packageAccess = _infoportDbContext.PackageAccess.FirstOrDefault(a => a.Package == guid && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId);
            var currentRepo =
                _repositoryManager.FindByIdAsync(_userManager.GetUserAsync(this.User).Result.RepositoryId).Result;
            // Add Groups
            var groups = _groupManager.GetGroupsInRepoAsync(currentRepo).Result;
            // Starts as an empty list so the view gets a list even when the package has no
            // settings row.
            List<PackageAccess_Group> packageAccess_Groups = new List<PackageAccess_Group>();
            if (packageAccess != null)
            {
                packageAccess_Groups = _infoportDbContext.PackageAccess_Group
                    .Include(a => a.Group)
                    .Where(a => a.PackageAccess == packageAccess && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId)
                    .ToList();
            }
            

            // The view reads the tuple by position as entries, repository groups, guid and Access,
            // so the order must stay in step with the view; Access is null when no row was found.
            return View(Tuple.Create(packageAccess_Groups, groups.ToList(), guid, packageAccess?.Access));
        }
            
        /// <summary>
        /// The user variant of Detail_Permission_Group: the package's user entries, the
        /// non-deleted users of the caller's repository, the package guid, the package-level Access
        /// flag and the group entries (whose users the view marks as inheriting).
        /// </summary>
        public IActionResult Detail_Permission_User(string guid = "")
        {
            // Read once and reused, so all three queries below are scoped to the same repository.
            var repositoryId = _userManager.GetUserAsync(User).Result.RepositoryId;
            var packageAccess = _infoportDbContext.PackageAccess.FirstOrDefault(a => a.Package == guid && a.RepositoryId == repositoryId);
            // Keeps every user of the repository whose IsDeleted is not true.
            var users = _infoportDbContext.Users.Where(x => x.IsDeleted != true && x.RepositoryId == repositoryId).ToList();
            var packageAccess_Users = new List<PackageAccess_User>();
            var packageAccess_Groups = new List<PackageAccess_Group>();
            if (packageAccess != null)
            {
                packageAccess_Users = _infoportDbContext.PackageAccess_User.Include(a => a.User)
                    .Where(a => a.PackageAccess == packageAccess && a.RepositoryId == repositoryId).ToList();
                packageAccess_Groups = _infoportDbContext.PackageAccess_Group.Include(a => a.Group)
                    .Where(a => a.PackageAccess == packageAccess && a.RepositoryId == repositoryId).ToList();
            }

            // Same layout as the group view, with the group entries appended as the fifth item.
            return View(Tuple.Create(packageAccess_Users, users, guid, packageAccess?.Access, packageAccess_Groups));
        }

        /// <summary>
        /// Sets one user's entry: with status true it adds the entry or updates its Access to
        /// defaultAccess, and with status false it removes it. For example, an existing entry with
        /// Access true and a call with defaultAccess false and status true ends with Access false.
        /// With no entry and status false nothing changes, but the save and cache eviction still
        /// run.
        /// </summary>
        public IActionResult Detail_Permission_User_Set(string guid = "", string userId = "", bool defaultAccess = true, bool status = true)
        {
            var packageAccess = _infoportDbContext.PackageAccess.FirstOrDefault(a => a.Package == guid && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId);
            if (packageAccess == null)
            {
                // Entries hang off a PackageAccess row, so without one the request ends with a 409
                // Conflict.
                return Conflict("Nastavení ještě nebylo nastaveno.");
            }
            // The target user must exist, must not be flagged deleted and must belong to the
            // caller's repository.
            var applicationUser = _infoportDbContext.Users.Where(x => x.Id == userId).Where(x => x.IsDeleted != true)
                .Where(x => x.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId).FirstOrDefault();
            if (applicationUser == null)
            {
                return Conflict("Uživatel neexistuje");
            }
            if (packageAccess != null)
            {
                var package01 = _infoportDbContext.PackageAccess_User
                    .Include(a => a.User)
                    .Where(a => a.PackageAccess == packageAccess && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId)
                    .Where(a => a.User == applicationUser)
                    .FirstOrDefault();
                // add connection
                if (package01 == null && status)
                {
                    _infoportDbContext.PackageAccess_User.Add(new PackageAccess_User()
                    {
                        User = applicationUser, PackageAccess = packageAccess, Access = defaultAccess, RepositoryId = _userManager.GetUserAsync(User).Result.RepositoryId
                    });
                }
                // Change connection
                if (package01 != null && status && package01.Access != defaultAccess)
                {
                    package01.Access = defaultAccess;
                }
                // remove connection
                if (package01 != null && !status)
                {
                    _infoportDbContext.PackageAccess_User.Remove(package01);
                }

                // One SaveChanges commits whichever branch ran, and the cache keys are dropped
                // only afterwards, so the next read reloads the saved state.
                _infoportDbContext.SaveChanges();
                _memoryCache.Remove("PackageAccess");
                _memoryCache.Remove("PackageAccessUser");
            }

            return Ok();
        }
        
        /// <summary>
        /// Group counterpart of Detail_Permission_User_Set with the same add, change and remove
        /// rules, keyed by groupId.
        /// </summary>
        public IActionResult Detail_Permission_Group_Set(string guid = "", string groupId = "", bool defaultAccess = true, bool status = true)
        {
            var packageAccess = _infoportDbContext.PackageAccess.FirstOrDefault(a => a.Package == guid && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId);
            if (packageAccess == null)
            {
                return Conflict("Nastavení ještě nebylo nastaveno.");
            }
            var appGroup = _groupManager.FindByIdAsync(groupId).Result;
            var currentRepo =
                _repositoryManager.FindByIdAsync(_userManager.GetUserAsync(this.User).Result.RepositoryId).Result;
            // Rejects a group id that is unknown or belongs to a group outside the caller's
            // repository.
            if (appGroup == null || !_groupManager.GetGroupsInRepoAsync(currentRepo).Result.Any(g => g.Id == appGroup.Id))
            {
                return Conflict("Skupina neexistuje");
            }
            if (packageAccess != null)
            {
                var package01 = _infoportDbContext.PackageAccess_Group
                    .Include(a => a.Group)
                    .Where(a => a.PackageAccess == packageAccess && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId)
                    .Where(a => a.Group == appGroup)
                    .FirstOrDefault();
                // add connection
                if (package01 == null && status)
                {
                    // Links the group through GroupId rather than the Group navigation property.
                    _infoportDbContext.PackageAccess_Group.Add(new PackageAccess_Group()
                    {
                        GroupId = appGroup.Id, PackageAccess = packageAccess, Access = defaultAccess, RepositoryId = _userManager.GetUserAsync(User).Result.RepositoryId
                    });
                }
                // Change connection
                if (package01 != null && status && package01.Access != defaultAccess)
                {
                    package01.Access = defaultAccess;
                }
                // remove connection
                if (package01 != null && !status)
                {
                    _infoportDbContext.PackageAccess_Group.Remove(package01);
                }

                _infoportDbContext.SaveChanges();
                // Evicts the shared PackageAccess key along with the group-specific key.
                _memoryCache.Remove("PackageAccess");
                _memoryCache.Remove("PackageAccessGroup");
            }

            return Ok();
        }
    }
}
