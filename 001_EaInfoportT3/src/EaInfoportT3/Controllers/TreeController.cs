/*
 * Serves a repository tree to the browser: one action returns the page view, one returns tree data
 * as JSON, and two report whether an element guid is an Activity or an Operation. The tree actions
 * take the repository and user from model state entries. The two type checks instead look up the
 * signed-in user and that user's repository through the injected managers. Every action carries
 * the same role header attribute for the Tree role.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Models.RepositoryViewModels7;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    public class TreeController : CalvoviaController
    {
        private readonly TreeManager _treeManager;
        private readonly ApplicationUserManager _userManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;

        public TreeController(TreeManager treeManager, ApplicationUserManager userManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager)
        {
            _treeManager = treeManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public ActionResult Index(int selectType)
        {
            var repository = (Repository) ModelState["_RepositoryParam"].RawValue;
            var applicationUser = (ApplicationUser) ModelState["_ApplicationUserParam"].RawValue;
            // The view model is a one-item tuple holding only selectType.
            return View(Tuple.Create(selectType));
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public IActionResult TreeData(string guid = "", int deep = int.MaxValue, int selectType = 1)
        {
            // These entries must already be in model state under exactly these keys when the
            // action runs, since the values are cast directly.
            var repository = (Repository) ModelState["_RepositoryParam"].RawValue;
            var applicationUser = (ApplicationUser) ModelState["_ApplicationUserParam"].RawValue;
            // Locks are loaded first, then the tree is built for the same repository id.
            _treeManager.LoadLocks(repository.Id, false);
            // guid defaults to the empty string and deep to int.MaxValue, and both pass through
            // unchanged, along with the user entity and the claims principal.
            var tree = _treeManager.GetRepositoryTreeView(repository.Id, guid, deep, false, 0, applicationUser,
                User);
            return Json(tree);
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public async Task<IActionResult> IsActivity(string guid)
        {
            // Unlike the tree actions, this resolves the user from the claims principal: no user
            // gives 401, and a RepositoryId that matches no repository gives 404.
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }
            var elementModel =
                _treeManager.GetDetail<string>(repository.Id, guid, DetailProperty.Basic, true, false, false);
            // The null-conditional makes a missing element answer false instead of throwing. The
            // match is case-sensitive, so a type of "activity" also yields false.
            if (elementModel?.Type == "Activity")
            {
                return Json(true);
            }
            return Json(false);
        }
        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public async Task<IActionResult> IsOperation(string guid)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }
            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }
            var elementModel =
                _treeManager.GetDetail<string>(repository.Id, guid, DetailProperty.Basic, true, false, false);
            // Same checks and order as IsActivity, differing only in the type string compared.
            if (elementModel?.Type == "Operation")
            {
                return Json(true);
            }
            return Json(false);
        }
    }
}
