/*
 * Shows the archived files of one item within the signed-in user's repository. Index asks the disk
 * cache for the archive files of the given guid, and Detail passes a chosen file name to its view.
 * Both actions set the same ViewData path prefix built from the repository id. Both carry the guid
 * and the view number through to their view models unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Authorization;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    public class ArchiveController : Controller
    {
        private readonly IDiskCache _diskCache;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        public ArchiveController(IDiskCache diskCache, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager)
        {
            _diskCache = diskCache;
            _userManager = userManager;
        }

        public async Task<IActionResult> Index(string guid, int view)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            // The files are looked up only within the caller's own repository, so the same guid
            // can give different lists for users in different repositories.
            IList<FileInfo> list = _diskCache.GetArchiveFiles(user.RepositoryId, guid);

            // The prefix uses backslash separators and ends with one. For example, a repository id
            // of 7 gives archive\7\.
            ViewData["ArchiveRelativePath"] = "archive\\" + user.RepositoryId + "\\";

            return View(new ArchiveViewModel { List = list, Guid = guid, View = view});
        }

        public async Task<IActionResult> Detail(string namefile, string guid, int view)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            ViewData["ArchiveRelativePath"] = "archive\\" + user.RepositoryId + "\\";
            // namefile is passed to the view as given, without a lookup in the disk cache.
            return View(new ArchiveViewModelDetail { NameFile = namefile, Guid = guid, View = view});
        }

    }

    /// <summary>
    /// This is the model for the Index view. List holds the files returned by the disk cache, and
    /// Guid and View are echoed from the request.
    /// </summary>
    public class ArchiveViewModel
    {
        public IList<FileInfo> List { get; set; }
        public string Guid { get; set; }
        public int View { get; set; }
    }

    public class ArchiveViewModelDetail
    {
        public string NameFile { get; set; }
        public string Guid { get; set; }
        public int View { get; set; }
    }
}
