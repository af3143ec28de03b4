/*
 * Adds an item under a repository-tree node. Add shows the form and AddData creates the item from
 * the posted fields. AddElementFile and AddElementFilePost create an Artifact element named after
 * an uploaded file and then attach that file as its document. Each action first calls
 * GetParentForCreateAsync, which resolves the user, the repository and the parent node and returns
 * a refusal unless the node exists and grants Create. A successful create refreshes the parent's
 * children in _treeManager and redirects to the repository page of the new item.
 */
using System;
using System.Collections.Generic;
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
    /// Adding a model item under a node: the form (Model/Add, reached from the repository tree
    /// and the detail pages) and its post (Model/AddData), and an element from a file
    /// (Model/AddElementFile). Creating needs the Create right on the package that holds the node.
    /// </summary>
    public partial class ModelController
    {
        [HttpGet]
        public async Task<IActionResult> Add(ModelMV modelData)
        {
            // Any exception is logged with the controller and action names and answered with a
            // bare 500.
            try
            {
                var (user, repository, parent, refusal) = await GetParentForCreateAsync(modelData.Guid);
                // The refusal is returned unchanged: the Unauthorized view when there is no user
                // or no Create right, and 404 when there is no node.
                if (refusal != null)
                {
                    return refusal;
                }

                return View("/Views/Model/Add.cshtml", await NewAddModelAsync(modelData, repository, parent));
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, "Add");
                return StatusCode(500);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> AddData(ModelMV modelData)
        {
            try
            {
                var (user, repository, parent, refusal) = await GetParentForCreateAsync(modelData.Guid);
                if (refusal != null)
                {
                    return refusal;
                }

                // Type is converted to a DetailKind by its name, so every value of Type needs a
                // DetailKind member of the same name. Otherwise Enum.Parse throws, and the catch
                // turns that into a 500.
                var createKind = Enum.Parse<DetailKind>(modelData.Type.ToString());
                // ControllerContext gives the manager access to ModelState, whose error count is
                // checked next. The kind of the parent node and the kind of the new item are
                // passed separately.
                var createdKeys = await _modelManager.CreateArtifactAsync(repository.Id, modelData.Guid, KindOf(parent), createKind,
                    modelData.OutputData, user, ObjectValidator, ControllerContext);

                // A refused or failed create shows the form again with what was entered and the
                // messages the model manager recorded.
                if (createdKeys == null || ModelState.ErrorCount > 0)
                {
                    // The form is rebuilt from scratch, and then every posted value is copied into
                    // InputData so it is shown again. A key that is already there is overwritten.
                    var modelMV = await NewAddModelAsync(modelData, repository, parent);
                    foreach (var item in modelData.OutputData)
                    {
                        modelMV.InputData[item.Key] = item.Value;
                    }

                    return View("/Views/Model/Add.cshtml", modelMV);
                }

                _treeManager.RefreshArtefactChilds(repository.Id, parent);

                // The redirect goes to the created item when the manager returned its GUID, and
                // otherwise to the parent's GUID from the request.
                var guid = createdKeys.TryGetValue(ModelEntity.GUID, out var createdGuid) ? createdGuid : modelData.Guid;
                // A View of 0 is left out of the route values, which gives a URL with guid alone.
                return modelData.View == 0
                    ? RedirectToAction("Index", "Repository", new { guid })
                    : RedirectToAction("Index", "Repository", new { guid, view = modelData.View });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: POST", GetType().Name, "AddData");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// The element files page (Model/AddElementFile, from the package menu of the repository
        /// tree): the uploaded file becomes an Artifact element of the package, named after the
        /// file and holding it as its document.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> AddElementFile(string parentGuid)
        {
            // The GET needs only the access check; any refusal replaces the page.
            var (_, _, _, refusal) = await GetParentForCreateAsync(parentGuid);
            return refusal ?? View("/Views/Model/AddElementFile.cshtml", new ElementFileModel { ParentGuid = parentGuid });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> AddElementFilePost(ElementFileModel elementFile)
        {
            var (user, repository, parent, refusal) = await GetParentForCreateAsync(elementFile.ParentGuid);
            if (refusal != null)
            {
                return refusal;
            }

            // A missing or empty upload is answered with plain text, not with the form again.
            if (elementFile.File == null || elementFile.File.Length == 0)
            {
                return Content("file not selected");
            }

            // GetFileName keeps only the last path segment of the client's file name, so
            // docs/spec.pdf names the element spec.pdf.
            var createdKeys = await _modelManager.CreateArtifactAsync(repository.Id, elementFile.ParentGuid, KindOf(parent), DetailKind.Element,
                new Dictionary<string, string> { { ModelEntity.Name, System.IO.Path.GetFileName(elementFile.File.FileName) }, { ModelEntityArtefact.Type, "Artifact" } },
                user, ObjectValidator, ControllerContext);
            if (createdKeys == null)
            {
                return View("/Views/Model/AddElementFile.cshtml", elementFile);
            }

            // createdKeys is indexed by GUID directly, so on success the manager's result must
            // contain the GUID or this line throws.
            await _modelManager.UploadDocument(repository.Id, createdKeys[ModelEntity.GUID], elementFile.File, false, false);
            _treeManager.RefreshArtefactChilds(repository.Id, parent);
            return RedirectToAction("Index", "Repository", new { guid = createdKeys[ModelEntity.GUID] });
        }

        /// <summary>
        /// The signed-in user, the repository, and the node to add under; or the result that
        /// refuses the request.
        /// </summary>
        private async Task<(ApplicationUser, Repository, RepoTreeBranch, IActionResult)> GetParentForCreateAsync(string guid)
        {
            var (user, repository, parent, permission) = await GetNodeAccessAsync(guid);
            if (user == null)
            {
                // Without a signed-in user all three values are null, so callers must use them
                // only when the refusal is null.
                return (null, null, null, View(GlobalCshtmlCodes.Unauthorized));
            }

            if (parent == null)
            {
                return (user, repository, null, NotFound());
            }

            // HasFlag tests the Create bit of the node's permission. When it is missing, the same
            // Unauthorized view as for a missing user is returned, while the user and node still
            // come back.
            return permission.HasFlag(ModelAccessFlag.Create)
                ? (user, repository, parent, null)
                : (user, repository, parent, View(GlobalCshtmlCodes.Unauthorized));
        }

        /// <summary>
        /// Builds a new form model that carries over the routing fields and Message and loads the
        /// select lists for the repository and type. InputData is not set here; AddData fills it
        /// afterwards.
        /// </summary>
        private async Task<ModelMV> NewAddModelAsync(ModelMV modelData, Repository repository, RepoTreeBranch parent)
        {
            return new ModelMV
            {
                Guid = modelData.Guid,
                Type = modelData.Type,
                Kind = KindOf(parent),
                View = modelData.View,
                Keys = modelData.Keys,
                Message = modelData.Message,
                SelectList = await _modelManager.GetAllLists(repository.Id, modelData.Type)
            };
        }

        /// <summary>
        /// Maps the runtime type of the node to a DetailKind. Any other branch type gives Unknown,
        /// and so does null, because type patterns never match null.
        /// </summary>
        private static DetailKind KindOf(RepoTreeBranch node) => node switch
        {
            RepoTreeBranchDiagram => DetailKind.Diagram,
            RepoTreeBranchElement => DetailKind.Element,
            RepoTreeBranchPackage => DetailKind.Package,
            RepoTreeBranchAttribute => DetailKind.Attribute,
            RepoTreeBranchOperation => DetailKind.Operation,
            _ => DetailKind.Unknown
        };
    }
}
