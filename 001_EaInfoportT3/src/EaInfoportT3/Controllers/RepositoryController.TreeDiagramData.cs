/*
 * Serves the repository tree screens: JSON tree and list data, diagram element and connector
 * views, dotted path display and lookup, per-tab content flags, and access-key publishing and
 * removal. Most actions resolve the signed-in user through the user manager, take that user's
 * RepositoryId and pass it with the request guid to the tree manager, which does the lookup.
 * Edit-related actions build the node's ancestor path with PathNode and ask the infoport manager
 * whether the package claims grant the edit flag. Actions marked with the URLKEY scheme resolve
 * the user through GetUser from guid and key instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Models.RepositoryViewModels7;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.DynamicDetailDynamicItems;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Returns, as JSON, the authorize key the infoport manager produces for the node guid. Two
        /// gates apply in order: the licence flag Features:LinkWithKey, which counts as false when
        /// missing, and then either the PublicKeys role or CanPublishKey for that guid. Failing
        /// either gate returns the forbidden message page.
        /// </summary>
        public IActionResult GetUserAuthorizeKey(string guid = "")
        {
            if (!_licence.GetSection("Features").GetValue<bool>("LinkWithKey", false))
            {
                return InfoportController.ForbiddenView(this, InfoportController.View.Message,
                    InfoportController.Access.Page);
            }

            var userTask = _userManager.GetUserAsync(User);
            var userA = userTask.Result;

            var inRole = _userManager.IsInRoleAsync(userA, "PublicKeys").Result;

            // The role check short-circuits, so CanPublishKey only runs its tree lookup for users
            // outside PublicKeys.
            if (!inRole && !CanPublishKey(guid))
            {
                return InfoportController.ForbiddenView(this, InfoportController.View.Message,
                    InfoportController.Access.Page);
            }

            var ret = _infoportManager.GetUserAuthorizeKey(guid, _userManager.GetUserAsync(User).Result, new BasicAuditInformation(HttpContext));
            
            return Json(ret);
        }

        /// <summary>
        /// Decides key publishing from the package claims along the node's path. An unknown guid
        /// gives false; otherwise claims are gathered for the path and publishing is allowed only
        /// when neither editLevels nor allGroups is set.
        /// </summary>
        private bool CanPublishKey(string guid)
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;

            var nodesel = _treeManager.GetDetail(user.RepositoryId, guid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.All, true);
            if (nodesel == null) return false;

            var path = _treeManager.PathNode(user.RepositoryId, nodesel, "");
            // The node is added to the path only when it is a package, so a package's own claims
            // count, while other nodes are judged by the packages above them.
            if (nodesel is RepoTreeBranchPackage)
            {
                path.Add(nodesel);
            }

            (var allRoles, var allGroups, var allTrees, var allLevels, var editLevels, var discussionLevels, var workflowmanager) = _infoportManager.GetPackageClaims(path, user, _treeManager);
            // Of the seven returned claim values, only these two decide the result; for example
            // editLevels false and allGroups false gives true.
            return !editLevels && !allGroups;
        }

        /// <summary>
        /// Checks, for a caller authenticated by URL key, whether the stored diagram image for guid
        /// is valid. A null user from GetUser ends in the logged forbidden message.
        /// </summary>
        [Authorize(AuthenticationSchemes = "URLKEY")]
        public IActionResult IsDiagramImageValid(string guid = "", string key = "", int view = 0)
        {
            _logger.LogTrace("RepositoryController.IsDiagramValid ({guid}) start", guid);
            var (user, userkind) = GetUser(guid, key, view);
            if (user == null) return this.ForbiddenViewMessageShowWithLog();
            var result = Json(_treeManager.IsDiagramImageValid(user.RepositoryId, guid));
            _logger.LogTrace("RepositoryController.IsDiagramValid ({guid}) completed", guid);

            return result;
        }

        /// <summary>
        /// Locks are loaded before the tree view is built, with force passed to both calls. deep
        /// defaults to int.MaxValue, so the whole subtree below guid is returned unless the caller
        /// limits depth.
        /// </summary>
        public IActionResult TreeData(string guid = "", int deep = int.MaxValue, bool force = false, int view = 0)
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;
            _treeManager.LoadLocks(user.RepositoryId, force);

            var conf = _treeManager.GetRepositoryTreeView(user.RepositoryId, guid, deep, force, view, user, User);
            return Json(conf);
        }

        /// <summary>
        /// Runs the same lock load and tree build as TreeData, but discards the built view and
        /// redirects to the repository index.
        /// </summary>
        public IActionResult TreeDataRefresh(string guid = "", int deep = int.MaxValue, bool force = false, int view = 0)
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;
            _treeManager.LoadLocks(user.RepositoryId, force);

            _treeManager.GetRepositoryTreeView(user.RepositoryId, guid, deep, force, view, user, User);

            return RedirectToAction("Index", "Repository");
        }

        /// <summary>
        /// The new id is set on the user object before the infoport manager switches the
        /// repository. The sign-in is then refreshed for the changed user.
        /// </summary>
        public IActionResult SwitchRepository(int repo)
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;

            user.RepositoryId = repo;
            _infoportManager.SwitchRepository(user, repo);
            _signInManager.RefreshSignInAsync(user).Wait();
            return Redirect("Index");
        }

        /// <summary>
        /// Returns the list view as JSON, passing root along with guid and depth. Unlike TreeData,
        /// no locks are loaded first.
        /// </summary>
        public IActionResult ListData(string guid = "", string root = "", int deep = int.MaxValue, bool force = false, int view = 0)
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;
            var model = _treeManager.GetRepositoryListView(user.RepositoryId, guid, root, deep, force, view, user, User);
            var result = Json(model);
            return result;
        }

        /// <summary>
        /// Builds the connector view for the diagram guid. Editable, Creatable and Deletable each
        /// need the matching per-guid access flag and canChange, which requires the edit claim on
        /// the package path and a node type other than Sequence. For example, Edit without Delete
        /// on an ordinary diagram in an editable package gives Editable true and Deletable false;
        /// on a Sequence node all three are false.
        /// </summary>
        public IActionResult DiagramConnectors(string guid = "")
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;
            var access = GetpermissionByGuid(user, guid).Result;

            var model = _treeManager.Detail_Leaf(user.RepositoryId,
                EaInfoportT3.Models.RepositoryViewModels.DetailProperty.ConnectorsDiagram, guid, user, User);

            var node = _treeManager.GetDetail(user.RepositoryId, guid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.None, true);
            var path = _treeManager.PathNode(user.RepositoryId, node, "");
            bool canChange = false;

            if (_infoportManager.IsPackageByFlag(ModelClaimFlag.Edit, path, user, User, _treeManager) && node.Type != "Sequence")
            {
                canChange = true;
            }

            model.Guid = guid;
            model.Editable = (access.HasFlag(ModelAccessFlag.Edit) && canChange);
            model.Creatable = (access.HasFlag(ModelAccessFlag.Create) && canChange);
            model.Deletable = (access.HasFlag(ModelAccessFlag.Delete) && canChange);
            model.Diagramable = true;
            return View(model);
        }

        

        /// <summary>
        /// Sets the hidden status of connectorId from isChecked, but only under the same edit-claim
        /// and non-Sequence rule as DiagramConnectors. The response is Ok whether or not the change
        /// was made.
        /// </summary>
        public IActionResult HideConnectorOnDiagram(int id, string elementGuid, bool isChecked, int connectorId)
        {

            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;

            
            var node = _treeManager.GetDetail(user.RepositoryId, elementGuid,
                EaInfoportT3.Models.RepositoryViewModels.DetailProperty.None, true);

            var path = _treeManager.PathNode(user.RepositoryId, node, "");

            if (_infoportManager.IsPackageByFlag(ModelClaimFlag.Edit, path, user, User, _treeManager) && node.Type != "Sequence")
            {
                _treeManager.SetConnectorHiddenStatus(user.RepositoryId, elementGuid, id, connectorId, isChecked, ControllerContext);
            }
            else
            {
                return Ok();
            }

            return Ok();
        }

        /// <summary>
        /// Lists the diagram's elements and decorates each with its icon. Each element is mapped to
        /// a view model holding its properties, with null values replaced by empty strings, and the
        /// element detail bundles chosen by its Type and Stereotype.
        /// </summary>
        public IActionResult DiagramElements(string guid = "")
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;

            var results = _treeManager.DiagramElements(user.RepositoryId, guid).ToList();
            results.ForEach(e => _treeManager.DecorateIcon(e));
            if (results != null)
            {
                // Type and Stereotype are read from each element's properties; a null value for
                // either falls back to an empty string when the bundles are chosen.
                List<DiagramViewModel> list = results.Select(e => new DiagramViewModel()
                {
                    Element = new RepoDetailElement(e.Guid)
                    {
                        Dict = e.Properties.ToDictionary(x => x.Key, x => x.Value == null ? (object)"" : x.Value)
                    },
                    RepoDetailBundle = _infoportManager.GetDetailBundlesWithItemsWithoutHeaderDefault(DetailKind.Element, e.Properties["Type"]?.ToString() ?? "", e.Properties["Stereotype"]?.ToString() ?? ""),
                    Icon = e.IconName
                }).ToList();
                return View(list);
            }

            return null;
        }

        /// <summary>
        /// Wraps each diagram the tree manager returns for the element guid in a RepoDetailDiagram
        /// carrying its property dictionary, and renders them as an ElementViewModel list.
        /// </summary>
        public IActionResult ElementDiagrams(string guid = "")
        {
            var userTask = _userManager.GetUserAsync(User);
            var user = userTask.Result;

            // Get repository
            var repositoryTask = _repositoryManager.FindByIdAsync(user.RepositoryId);
            var repo = repositoryTask.Result;

            // Reads the scale factor from the current user's registry options, trying
            // IMG_SCALE_FACTOR3, then IMG_SCALE_FACTOR2, then IMG_SCALE_FACTOR. If none of them
            // exist, it falls back to 137.
            var temp = Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR3");
            if (temp == null)
                temp = Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR2")
                       ?? Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR")
                       ?? 137;

            // Convert.ToInt32 accepts the registry value whether it is stored as a number or as a
            // numeric string.
            var scaleFactor = Convert.ToInt32(temp);
            // The configuration value Preferences:DiagramZoomX overrides the registry result when
            // present. For example, registry 150 with DiagramZoomX 200 gives a 200 by 200 Size;
            // without that key the size stays 150 by 150.
            scaleFactor = _configuration.GetSection("Preferences").GetValue<int>("DiagramZoomX", scaleFactor);
            var scale = new Size(scaleFactor, scaleFactor);
                
            var results = _treeManager.ElementDiagrams(user.RepositoryId, guid);
            if (results != null)
            {
                List<RepoDetailDiagram> temps = new List<RepoDetailDiagram>();
                foreach (var diagram in results)
                {
                    temps.Add(new RepoDetailDiagram(diagram.Guid)
                    {
                        Dict = diagram.Properties.ToDictionary(x => x.Key, x => x.Value)
                    });
                }

                var list = new List<ElementViewModel>();
                // Each RepoDetailDiagram is added directly to a list typed as ElementViewModel, so
                // the type must be assignable to it.
                temps.ForEach(x => list.Add(x));
                return View(list);
            }

            return null;
        }

        

        /// <summary>
        /// Builds the displayed dotted path from the ancestors plus the node itself, with index 0
        /// dropped. Any name containing a dot is wrapped in double quotes so it reads as one
        /// segment. For example, root, Model, Pkg.A, Class1 becomes Model, "Pkg.A", Class1.
        /// </summary>
        public IActionResult GetEaPath(string guid = "")
        {
            var user = _userManager.GetUserAsync(User).Result;

            var node = _treeManager.GetDetail(user.RepositoryId, guid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.None, true);
            var path = _treeManager.PathNode(user.RepositoryId, node, null);
            path.Add(node);
            path.RemoveAt(0);
            return PartialView(path.Select(s => s.Name.Contains('.') ? "\"" + s.Name + "\"" : s.Name).ToArray());
        }

        [HttpGet]
        public IActionResult SearchByEaPath()
        {
            return View();
        }

        /// <summary>
        /// Splits the typed path at every dot and searches from the repository root. A null guid
        /// re-shows the form with the localized WrongPath error; otherwise the action redirects to
        /// the repository index opened at the found guid.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult SearchByEaPath([Bind("Path")] SearchByEaPath modelPath)
        {

            if (ModelState.IsValid)
            {
                var user = _userManager.GetUserAsync(User).Result;

                var path = modelPath.Path.Split(@".");

                var root = _treeManager.GetRepository(user.RepositoryId, "");

                var guid = _treeManager.FindByEaPath(user.RepositoryId, root, path);

                if(guid == null)
                {
                    ModelState.AddModelError("", _localizer["WrongPath"].Value);
                    return View(modelPath);
                }
                else
                {
                    return RedirectToAction("Index", "Repository", new { guid });
                }
                
            }
            return View(modelPath);
        }

        /// <summary>
        /// Returns one boolean per property bundle the user sees for the node, in bundle order,
        /// marking which tabs have content. An empty guid or an unknown node yields an empty list.
        /// An unresolved key yields 401 and an audit entry.
        /// </summary>
        [Authorize(AuthenticationSchemes = "URLKEY")]
        public IActionResult IsTabEmpty(string guid, string key, int view)
        {
            // GetUser is called with view 0 here, whatever view the request carries.
            var (user, userkind) = GetUser(guid, key, 0);
            if (user == null)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized("unidentified", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }

            if (string.IsNullOrEmpty(guid))
            {
                return Json(new List<bool>());
            }

            var item = _treeManager.GetDetail(user.RepositoryId, guid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.All, false);
            if (item == null)
            {
                return Json(new List<bool>());
            }

            IDictionary<EaInfoportT3.Models.RepositoryViewModels.DetailProperty, bool> list = _treeManager.HasNodeAnyLeafs(item);
            // The kind is chosen by runtime type, with packages checked first. A package with
            // ParentID 0 is the model root, other packages are Package, then Diagram, Element,
            // Attribute and Operation follow, and any other type maps to 0.
            var node = (DetailKind)(item is RepoTreeBranchPackage && item.ParentID == 0
                             ? DetailKind.Model
                             : item is RepoTreeBranchPackage
                                 ? DetailKind.Package
                                 : item is RepoTreeBranchDiagram
                                     ? DetailKind.Diagram
                                     : item is RepoTreeBranchElement
                                         ? DetailKind.Element
                                         : item is RepoTreeBranchAttribute
                                             ? DetailKind.Attribute
                                             : item is RepoTreeBranchOperation
                                                 ? DetailKind.Operation : 0);


            var bundles = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, node, item.Type, item.Stereotype);

            var isTabs = new List<bool>();

            foreach (var bundle in bundles)
            {
                // A Permission tab always counts as having content. A Discussion tab counts only
                // when discussion entries exist for the guid.
                if (bundle.Key == "Permission")
                {
                    isTabs.Add(true);
                }
                else if (bundle.Key == "Discussion")
                {
                    isTabs.Add(_treeManager.GetDiscussion(user.RepositoryId, guid).Any());
                }
                else
                {
                    // Other bundle keys map to a DetailProperty by appending s; for example, key
                    // Attribute parses to Attributes. Enum.Parse throws for a key with no such
                    // member. A member absent from the HasNodeAnyLeafs result leaves b at false.
                    EaInfoportT3.Models.RepositoryViewModels.DetailProperty e = Enum.Parse<EaInfoportT3.Models.RepositoryViewModels.DetailProperty>(bundle.Key + "s");
                    bool b;
                    list.TryGetValue(e, out b);
                    isTabs.Add(b);
                }
            }

            return Json(isTabs);
        }  

        /// <summary>
        /// Removes the posted access keys after confirming a signed-in user and the
        /// RequireRepositoryTreeRole policy. Each failed check is audited with the caller's remote
        /// address, or the local address when that is absent, and answered with 401. On success it
        /// redirects to the list with result SuccessRemove.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<IActionResult> GetAccessKeysList(string[] keys)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized("unidentified", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }

            AuthorizationResult authorized = await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole");
            if (!authorized.Succeeded)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }
            _treeManager.RemoveAccessKeys(keys, new BasicAuditInformation(HttpContext));
            return RedirectToAction("GetAccessKeysList", new { result = "SuccessRemove" });
        }

        /// <summary>
        /// Performs the same checks and key removal as GetAccessKeysList; the only difference is
        /// that it redirects with result SuccessAdd.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<IActionResult> GetAccessKeysListThatBelongsDeletedUsers(string[] keys)
        {
            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized("unidentified", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }

            AuthorizationResult authorized = await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole");
            if (!authorized.Succeeded)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }
            _treeManager.RemoveAccessKeys(keys, new BasicAuditInformation(HttpContext));

            return RedirectToAction("GetAccessKeysList", new { result = "SuccessAdd" });
        }
    }
}
