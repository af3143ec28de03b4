/*
 * Diagram-editing actions of the model controller. Each async action loads the signed-in user and
 * that user's repository, returning Unauthorized or NotFound when either is missing, then resolves
 * the tree nodes it needs through _treeManager. It applies the change through _modelManager, then
 * calls RefreshParentChilds on the resolved node so the repository tree reflects the change. It
 * answers with a redirect to the repository index, a view or a JSON flag. The Select actions only
 * render a view whose model is the pair of GUIDs. CreateHyperlink adds a new "Text" element that
 * carries a link, creating it first, then writing its properties, then placing it on the diagram.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EaInfoportT3.Controllers
{
    public partial class ModelController : CalvoviaController
    {
        /// <summary>
        /// Returns the diagram view model from GetDiagramData with the requested view index copied
        /// onto it; when no view is given the index stays 0.
        /// </summary>
        public async Task<IActionResult> GetDiagramForUpdate(string guid, int view = 0)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            #endregion Initialization

            ModelDiagramMV diagram = await GetDiagramData(user, repository, guid);

            diagram.View = view;

            return View(diagram);
        }

        /// <summary>
        /// Builds a label-to-key map over sixteen entity tables, one loop per table, then joins it
        /// into text held in the local tmp. Dictionary.Add throws ArgumentException when a
        /// TranslateLabel repeats, in the same table or across tables, and ArgumentNullException
        /// when a label is null, so labels must be unique and non-null across all sixteen tables.
        /// </summary>
        public void GetTranslateStrings()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Keys of the map are the translate labels and values are the entity keys, which
            // inverts each table's own key-to-entity direction.
            foreach (var item in ModelObjectDiagram.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectElement.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectPackage.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectAttribute.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectOperation.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectTaggedValue.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectTest.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectScenario.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectRisk.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectResource.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectRequirement.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectMetric.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectIssue.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectFile.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectEffort.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            foreach (var item in ModelObjectConstraint.Entity)
            {
                dic.Add(item.Value.TranslateLabel, item.Key);
            }
            // Each entry becomes one "label;key" line, so a label "Name" with key "name" gives
            // "Name;name" followed by Environment.NewLine.
            string tmp = "";

            foreach (var line in dic)
            {
                tmp = tmp + line.Key + ";" + line.Value + System.Environment.NewLine;
            }
        }

        /// <summary>
        /// Checks that diagramGuid resolves to a tree node, then calls SetCompositeDiagram with
        /// null where EditCompositeDiagram passes a classifier GUID. It refreshes that node's
        /// parent children and answers with JSON.
        /// </summary>
        public async Task<IActionResult> SetCompositeDiagram(string diagramGuid, string elementGuid)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            // Resolving the node here matters because RefreshParentChilds needs it after the
            // update; an unknown GUID ends the request before the model is touched.
            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, diagramGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            #endregion Initialization

            await _modelManager.SetCompositeDiagram(repository.Id, null, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, artefact);

            // The success flag reflects only ModelState.IsValid after the update, not a result
            // returned by the model manager.
            if (ControllerContext.ModelState.IsValid)
            {
                return Json(new { success = true });
            }
            return Json(new { success = false });

        }

        /// <summary>
        /// Model is a Tuple&lt;string,string&gt;: Item1 is the diagram GUID and Item2 the element
        /// GUID.
        /// </summary>
        public IActionResult SelectCompositeDiagram(string diagramGuid, string elementGuid)
        {
            return View("SelectCompositeDiagram", System.Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Calls SetCompositeDiagram with classificatorGuid for the element, refreshes the children
        /// of the parent node's parent and returns to the repository index for parentGuid.
        /// </summary>
        public async Task<IActionResult> EditCompositeDiagram(string parentGuid, string elementGuid, string classificatorGuid)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            // parentGuid must resolve to a node, otherwise NotFound is returned and no change is
            // made.
            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, parentGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            #endregion Initialization

            await _modelManager.SetCompositeDiagram(repository.Id, classificatorGuid, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, artefact);

            return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = parentGuid });
        }

        public IActionResult SelectActivityElementForCallBehaviour(string diagramGuid, string elementGuid)
        {
            return View("SelectActivityElementForCallBehaviour", System.Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Resolves both the parent node and the classifier node. It passes the classifier node's
        /// ID, not its GUID, to EditActionForBehaviour, so an unknown classificatorGuid yields
        /// NotFound before any change.
        /// </summary>
        public async Task<IActionResult> EditActionForCallBehaviour(string parentGuid, string elementGuid, string classificatorGuid)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, parentGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            RepoTreeBranch classificator = _treeManager.GetDetail(repository.Id, classificatorGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (classificator == null) return NotFound();

            #endregion Initialization

            await _modelManager.EditActionForBehaviour(repository.Id, classificator.ID, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, artefact);

            return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = parentGuid });
        }



        /// <summary>
        /// Model is a Tuple&lt;string,string&gt; of diagram GUID and element GUID.
        /// </summary>
        public IActionResult SelectClassifierForElement(string diagramGuid, string elementGuid)
        {
            return View("SelectClassifierForElement", System.Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Makes the same EditActionForBehaviour call with the classifier node's ID as
        /// EditActionForCallBehaviour, after the same two lookups.
        /// </summary>
        public async Task<IActionResult> SetClassifierForElement(string parentGuid, string elementGuid, string classificatorGuid)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, parentGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            RepoTreeBranch classificator = _treeManager.GetDetail(repository.Id, classificatorGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (classificator == null) return NotFound();

            #endregion Initialization

            await _modelManager.EditActionForBehaviour(repository.Id, classificator.ID, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, artefact);

            return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = parentGuid });
        }



        /// <summary>
        /// Model is a Tuple&lt;string,string&gt; of diagram GUID and element GUID.
        /// </summary>
        public IActionResult SelectOperationForCallOperation(string diagramGuid, string elementGuid)
        {
            return View("SelectOperationForCallOperation", System.Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Unlike the behaviour action, the operation is not looked up in the tree. Only a null
        /// classificatorGuid is rejected, and the GUID goes straight to EditActionForOperation
        /// together with ControllerContext.
        /// </summary>
        public async Task<IActionResult> EditActionForCallOperation(string parentGuid, string elementGuid, string classificatorGuid)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, parentGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            if (classificatorGuid == null)
                return NotFound();

            #endregion Initialization

            await _modelManager.EditActionForOperation(repository.Id, classificatorGuid, elementGuid, ControllerContext);

            _treeManager.RefreshParentChilds(repository.Id, artefact);

            return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = parentGuid });
        }

        /// <summary>
        /// Carries the clicked diagram position, still as strings, into the form model so the POST
        /// action receives it back.
        /// </summary>
        [HttpGet]
        public IActionResult CreateHyperlink(string DiagramGuid, string left, string top)
        {
            return View("CreateHyperlink", new HyperlinkModel() { DiagramGuid = DiagramGuid, LeftPosition = left, TopPosition = top });
        }

        /// <summary>
        /// Creates a hyperlink element beside the diagram, writes its link properties and places it
        /// on the diagram at the posted position. A lock or permission failure on the diagram or
        /// its package answers with JSON locked=true before anything is created.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> CreateHyperlink(HyperlinkModel hyperlinkModel)
        {
            #region Initialization

            var user = await _userManager.GetUserAsync(User);
            if (user == null) return Unauthorized();

            var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null) return NotFound();

            RepoTreeBranch artefact = _treeManager.GetDetail(repository.Id, hyperlinkModel.DiagramGuid, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
            if (artefact == null) return NotFound();

            // Walks up from the diagram until a node whose runtime type name is exactly
            // "RepoTreeBranchPackage" is found. The comparison is by name, so only that exact type
            // stops the loop, and the walk relies on such an ancestor existing. This guarantee is
            // what makes the cast at the permission check valid.
            RepoTreeBranch packageTVParent = _treeManager.GetParent(repository.Id, artefact);
            while (packageTVParent.GetType().Name != "RepoTreeBranchPackage")
            {
                packageTVParent = _treeManager.GetParent(repository.Id, packageTVParent);
            }

            #endregion Initialization

            #region GetLock

            // The diagram and its enclosing package are both locked for the user. A Close result
            // on either stops the request with locked=true.
            if (TreeManager.GetLock(repository.Id, artefact, user, true) == NodeLock.Close)
            {
                return Json(new { locked = true });
            }

            if (TreeManager.GetLock(repository.Id, packageTVParent, user, true) == NodeLock.Close)
            {
                return Json(new { locked = true });
            }

            #endregion GetLock

            #region Permission

            // The package claim decides access: either Edit or Review is enough, and lacking both
            // is reported with the same locked=true answer as a held lock.
            var permissionFlag = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id, user, (RepoTreeBranchPackage)packageTVParent, _treeManager);
            if (!permissionFlag.HasFlag(ModelAccessFlag.Edit) && !permissionFlag.HasFlag(ModelAccessFlag.Review)) return Json(new { locked = true });

            #endregion Permission

            // The new element is created under the diagram's own parent, so the kind passed must
            // match that parent: Element when it is an element node, Package otherwise.
            DetailKind parentKind = (artefact.Parent is RepoTreeBranchElement) ? DetailKind.Element : DetailKind.Package;

            // Defaults used when no case matches: empty name, Ntype "0", Pdata1 "0" and no
            // hyperlink style.
            string nameOfElement = "";
            string ntype = "0";
            string pdata1 = "0";
            string hyperlinkStyle = string.Empty;

            switch (hyperlinkModel.HyperlinkType)
            {
                case HyperlinkType.Attribute:
                    nameOfElement = "$feature://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
                case HyperlinkType.Diagram:
                    nameOfElement = "$diagram://" + hyperlinkModel.Link;

                    // With no notes supplied, the caption is built from the linked diagram and its
                    // parent, e.g. package "Sales" and diagram "Overview" give "Sales : Overview".
                    // Pdata1 is "2" in both branches.
                    if (string.IsNullOrEmpty(hyperlinkModel.Notes))
                    {
                        RepoTreeBranch diagram = _treeManager.GetDetail(repository.Id, hyperlinkModel.Link, EaInfoportT3.Models.RepositoryViewModels.DetailProperty.Basic, true);
                        RepoTreeBranch package = _treeManager.GetParent(repository.Id, diagram);
                        hyperlinkModel.Notes = package.Name + " : " + diagram.Name;
                        pdata1 = "2";
                    }
                    else
                    {
                        pdata1 = "2";
                    }
                    break;
                case HyperlinkType.Element:
                    nameOfElement = "$element://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
                case HyperlinkType.Operation:
                    nameOfElement = "$feature://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
                case HyperlinkType.Package:
                    nameOfElement = "$package://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
                case HyperlinkType.File:
                    nameOfElement = hyperlinkModel.Link;
                    ntype = "19";
                    // Any SelectedAction other than exactly "Open" yields the edit style.
                    hyperlinkStyle = hyperlinkModel.SelectedAction== "Open" ? "LinkOpen=open;": "LinkOpen=edit;";
                    break;
                case HyperlinkType.WebSite:
                    nameOfElement = "$inet://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
                default:
                    break;
            }

            // The element is first created with only its name and the "Text" type. The returned
            // keys supply the GUID under ModelEntity.GUID that every later call uses.
            IDictionary<string, string> createdKeys = await _modelManager.CreateArtifactAsync(repository.Id,
                                                                                               ((RepoTreeBranch)artefact.Parent)
                                                                                               .Guid,
                                                                                               parentKind,
                                                                                               DetailKind.Element,
                                                                                               new Dictionary<string, string>()
                                                                                               {
                                                                                                    { "Name", nameOfElement},
                                                                                                    { "Type", "Text"},
                                                                                                    { "MDGTechnologyType", null},
                                                                                                    { "MDGTechnologyName", null}
                                                                                               },
                                                                                               user, ObjectValidator, ControllerContext);

            // The second call writes the complete property set. Null Notes and Alias become empty
            // strings, and Ntype, Pdata1 and StyleHyperlink come from the switch above.
            await _modelManager.UpdateArtifactAsync(repository.Id,
                                                    createdKeys[ModelEntity.GUID],
                                                    new Dictionary<string, string>(),
                                                    DetailKind.Element,
                                                    new Dictionary<string, string>()
                                                    {
                                                        {"Name", nameOfElement},
                                                        {"Type", "Text"},
                                                        {"Notes", hyperlinkModel.Notes??""},
                                                        {"Alias", hyperlinkModel.Alias??""},
                                                        {"Ntype", ntype},
                                                        {"Pdata1", pdata1},
                                                        {"StyleHyperlink", hyperlinkStyle}
                                                    },
                                                    ObjectValidator, ControllerContext);

            // int.Parse throws on a missing or non-numeric position, by which point the element
            // already exists in the model.
            int left = int.Parse(hyperlinkModel.LeftPosition);
            int top = int.Parse(hyperlinkModel.TopPosition);
            // Width and height come from the default size for the "Text" type, so the posted
            // values only set the corner.
            EaInfoportT3.EAInfoport.SizedObject.SizedObject sizedObject = EaInfoportT3.EAInfoport.SizedObject.SizedObject.GetSizedObjectByEaType("Text", null);
         
            // A negative left is clamped to 0, so -15 becomes 0 while 120 stays 120.
            IdentityResult result = await _modelManager.AddElementOnDiagram(repository.Id, hyperlinkModel.DiagramGuid,
                                                                            createdKeys[ModelEntity.GUID],
                                                                            new System.Drawing.Rectangle(left < 0 ? 0 : left,
                                                                                                         top > 0 ? 0 : top,
                                                                                                         sizedObject.Width,
                                                                                                         sizedObject.Height),
                                                                            ObjectValidator, ControllerContext);

            // The hide-icon flag is applied before the placement result is inspected, so it runs
            // even when placement reported errors.
            IdentityResult addHideIconResult = await _modelManager.AddHideIconIntoDiagramObjectByBool(repository.Id, hyperlinkModel.DiagramGuid, 
                                                       createdKeys[ModelEntity.GUID], hyperlinkModel.HideIcon, ControllerContext);

            // A lock during placement is detected only by an error whose description is exactly
            // "Locked".
            if (result.Errors.Any(e => e.Description == "Locked")) return Json(new { locked = true });

            // Three outcomes follow. A valid ModelState with a successful hide-icon step redirects
            // to the repository index for the diagram. A valid state with a failed hide-icon step
            // returns View() without a model. An invalid state returns success=false, and the
            // created element is not removed in any of these cases.
            if (ControllerContext.ModelState.IsValid)
            {
                if (addHideIconResult.Succeeded)
                {
                    return RedirectToAction(nameof(RepositoryController.Index), "Repository", new { guid = hyperlinkModel.DiagramGuid });
                }
                else
                {
                    return View();
                }
            }
            return Json(new { success = false });
        }



    }
}
