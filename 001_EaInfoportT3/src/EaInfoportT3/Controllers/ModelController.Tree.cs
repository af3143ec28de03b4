using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Repository = Calvovia.AspNetCore.Identity.Repository;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// What the repository page and its detail tabs change in the model: deleting an item or a row
    /// of one of its tabs (Model/Delete asks, Model/DeleteData deletes), copying an element or a
    /// package (Model/CloneArtefact), moving a node in the tree (Model/Tree_Move,
    /// Model/Tree_ChangePosition) and placing an element dropped on a diagram
    /// (Model/AddElementOnDiagram). Each needs its right on the package that holds the node.
    /// </summary>
    public partial class ModelController
    {
        [HttpGet]
        public async Task<IActionResult> Delete(ModelMV modelData)
        {
            try
            {
                var (user, repository, node, permission) = await GetNodeAccessAsync(modelData.Guid);
                if (user == null || (node != null && !permission.HasFlag(ModelAccessFlag.Delete)))
                {
                    return View(GlobalCshtmlCodes.Unauthorized);
                }

                if (node == null)
                {
                    return NotFound();
                }

                return View("/Views/Model/Delete.cshtml", new ModelMV
                {
                    Guid = modelData.Guid,
                    Type = modelData.Type,
                    Kind = DeleteKindOf(modelData.Type, node),
                    Keys = modelData.Keys,
                    View = modelData.View,
                    InputData = new Dictionary<string, object> { { ModelEntity.Name, node.Name } }
                });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "Delete");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Deletes the node itself (no Type given: the tree's menu) and shows its parent, or the row
        /// of the node's tab that Type and Keys pick and shows the node.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteData(ModelMV modelData)
        {
            try
            {
                var (user, repository, node, permission) = await GetNodeAccessAsync(modelData.Guid);
                if (user == null || (node != null && !permission.HasFlag(ModelAccessFlag.Delete)))
                {
                    return View(GlobalCshtmlCodes.Unauthorized);
                }

                if (node == null)
                {
                    return NotFound();
                }

                var parent = _treeManager.GetParent(repository.Id, node);
                await _modelManager.DeleteArtifactAsync(repository.Id, modelData.Guid, modelData.Keys, DeleteKindOf(modelData.Type, node),
                    ObjectValidator, ControllerContext);

                var shown = modelData.Type == ModelType.None ? parent : node;
                _treeManager.RefreshArtefactChilds(repository.Id, shown);
                return modelData.View == 0
                    ? RedirectToAction("Index", "Repository", new { guid = shown.Guid })
                    : RedirectToAction("Index", "Repository", new { guid = shown.Guid, view = modelData.View });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: POST", GetType().Name, "DeleteData");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Copies the element or the package beside itself, which needs the Create right where the
        /// copy goes; answers the copy's GUID.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> CloneArtefact(string eaGuid, ModelType modelType)
        {
            try
            {
                var (user, repository, node, _) = await GetNodeAccessAsync(eaGuid);
                if (node == null)
                {
                    return NotFound();
                }

                var parent = _treeManager.GetParent(repository.Id, node);
                var (_, _, _, refusal) = await GetParentForCreateAsync(parent?.Guid);
                if (refusal != null)
                {
                    return refusal;
                }

                var guid = await _modelManager.CloneArtifactAsync(repository.Id, eaGuid, modelType, ControllerContext);
                if (guid == null)
                {
                    return NotFound();
                }

                _treeManager.RefreshArtefactChilds(repository.Id, parent);
                return Json(new { guid });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "CloneArtefact");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Moves the node dropped in the tree under parent_guid, first among the siblings of its
        /// kind there, as the tree shows it: Edit on the node's package and Create on the new
        /// parent's. Answers status, or perm when a right is missing, or error.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Tree_Move(string guid, string parent_guid, int position)
        {
            try
            {
                var (user, repository, node, permission) = await GetNodeAccessAsync(guid);
                var (_, _, parent, targetPermission) = await GetNodeAccessAsync(parent_guid);
                if (node == null || parent == null)
                {
                    return Json(new { error = true });
                }

                if (!permission.HasFlag(ModelAccessFlag.Edit) || !targetPermission.HasFlag(ModelAccessFlag.Create))
                {
                    return Json(new { perm = true });
                }

                // A node cannot go under itself or under what it holds.
                var oldParent = _treeManager.GetParent(repository.Id, node);
                if ((_treeManager.PathNode(repository.Id, parent, "") ?? new List<RepoTreeBranch>()).Append(parent).Any(n => n.Guid == node.Guid)
                    || !await _modelManager.MoveArtifactAsync(repository.Id, node, parent, ObjectValidator, ControllerContext))
                {
                    return Json(new { status = false });
                }

                _treeManager.RefreshArtefactChilds(repository.Id, oldParent);
                var siblings = SiblingsOf(repository, node, parent);
                await _modelManager.ReorderArtifactsAsync(repository.Id, node,
                    siblings.Where(s => s == node.Guid).Concat(siblings.Where(s => s != node.Guid)).ToList(), ControllerContext);
                _treeManager.RefreshArtefactChilds(repository.Id, parent);
                return Json(new { status = true });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "Tree_Move");
                return Json(new { error = true });
            }
        }

        /// <summary>
        /// Moves the node among the siblings of its kind: position 0 first, 1 one up, 2 one down,
        /// 3 last. Edit on its package; status false when it is there already.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Tree_ChangePosition(string guid, int position)
        {
            try
            {
                var (user, repository, node, permission) = await GetNodeAccessAsync(guid);
                if (node == null)
                {
                    return Json(new { error = true });
                }

                if (!permission.HasFlag(ModelAccessFlag.Edit))
                {
                    return Json(new { perm = true });
                }

                var parent = _treeManager.GetParent(repository.Id, node);
                var siblings = SiblingsOf(repository, node, parent);
                var from = siblings.IndexOf(node.Guid);
                var to = position switch { 0 => 0, 1 => from - 1, 2 => from + 1, _ => siblings.Count - 1 };
                if (to < 0 || to >= siblings.Count || to == from)
                {
                    return Json(new { status = false });
                }

                siblings.RemoveAt(from);
                siblings.Insert(to, node.Guid);
                await _modelManager.ReorderArtifactsAsync(repository.Id, node, siblings, ControllerContext);
                _treeManager.RefreshArtefactChilds(repository.Id, parent);
                return Json(new { status = true });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "Tree_ChangePosition");
                return Json(new { error = true });
            }
        }

        /// <summary>
        /// Places the element dropped from the tree on the diagram at left, top (diagram
        /// coordinates, top below 0), in the size of its type: Edit on the diagram's package.
        /// Answers status, or duplicate when the element is on the diagram already.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> AddElementOnDiagram(string elementGuid, string diagramGuid, int left, int top)
        {
            try
            {
                var (user, repository, diagram, permission) = await GetNodeAccessAsync(diagramGuid);
                var element = diagram == null ? null : _treeManager.GetDetail(repository.Id, elementGuid, DetailProperty.Basic);
                if (diagram is not RepoTreeBranchDiagram || element is not RepoTreeBranchElement)
                {
                    return Json(new { error = true });
                }

                if (!permission.HasFlag(ModelAccessFlag.Edit))
                {
                    return Json(new { perm = true });
                }

                if ((await _modelManager.GetDiagramPositionsAsync(repository.Id, diagramGuid)).Any(p => p.ObjectGUID == elementGuid))
                {
                    return Json(new { duplicate = true });
                }

                var size = EaInfoportT3.EAInfoport.SizedObject.SizedObject.GetSizedObjectByEaType(element.Type, element.Stereotype);
                var result = await _modelManager.AddElementOnDiagram(repository.Id, diagramGuid, elementGuid,
                    new System.Drawing.Rectangle(left < 0 ? 0 : left, top > 0 ? 0 : top, size.Width, size.Height), ObjectValidator, ControllerContext);
                return Json(new { status = result.Succeeded });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "AddElementOnDiagram");
                return Json(new { error = true });
            }
        }

        /// <summary>
        /// The signed-in user, the repository, the node and the user's rights on the package that
        /// holds it (a package's own); no node when there is none.
        /// </summary>
        private async Task<(ApplicationUser, Repository, RepoTreeBranch, ModelAccessFlag)> GetNodeAccessAsync(string guid)
        {
            var user = await _userManager.GetUserAsync(User);
            var repository = user == null ? null : await _repositoryManager.FindByIdAsync(user.RepositoryId);
            var node = repository == null || string.IsNullOrEmpty(guid) ? null : _treeManager.GetDetail(repository.Id, guid, DetailProperty.Basic);
            if (node == null)
            {
                return (user, repository, null, ModelAccessFlag.None);
            }

            var package = node;
            while (package is not RepoTreeBranchPackage)
            {
                package = _treeManager.GetParent(repository.Id, package);
            }

            return (user, repository, node,
                await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id, user, (RepoTreeBranchPackage)package, _treeManager));
        }

        /// <summary>
        /// The GUIDs of the parent's children of the node's kind, freshly read, in their order.
        /// </summary>
        private List<string> SiblingsOf(Repository repository, RepoTreeBranch node, RepoTreeBranch parent)
        {
            _treeManager.RefreshArtefactChilds(repository.Id, parent);
            IEnumerable<RepoTreeBranch> siblings = node switch
            {
                RepoTreeBranchPackage => ((IRepoTreeBranchContainsPackages)parent).Packages,
                RepoTreeBranchElement => ((IRepoTreeBranchContainsElements)parent).Elements,
                RepoTreeBranchDiagram => ((IRepoTreeBranchContainsDiagrams)parent).Diagrams,
                RepoTreeBranchAttribute => ((IRepoTreeBranchContainsAttributes)parent).Attributes,
                _ => ((IRepoTreeBranchContainsOperations)parent).Operations
            };
            return (siblings ?? Enumerable.Empty<RepoTreeBranch>()).Select(s => s.Guid).ToList();
        }

        /// <summary>
        /// What a delete takes away: the node itself when no Type is given, else the tab row of Type.
        /// </summary>
        private static DetailKind DeleteKindOf(ModelType type, RepoTreeBranch node) =>
            type == ModelType.None ? KindOf(node) : Enum.Parse<DetailKind>(type.ToString());
    }
}
