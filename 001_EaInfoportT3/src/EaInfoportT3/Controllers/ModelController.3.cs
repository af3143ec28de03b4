/*
 * Provides MVC actions that change diagrams and elements in the signed-in user's repository. Most
 * actions open the same way: they resolve the user (Unauthorized if none), load the repository by
 * the user's RepositoryId (NotFound if none), and look up a tree node by GUID. They then hand the
 * change to _modelManager and call RefreshParentChilds on _treeManager so the cached tree picks it
 * up. Each Select action only renders a picker view with a (diagramGuid, elementGuid) tuple for
 * the matching Set or Edit action. CreateHyperlink pairs a GET form, prefilled with the click
 * position, with a POST that checks locks and package rights, creates a Text element that encodes
 * the link, and places it on the diagram.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.Model.Document;
using Calvovia.EA;
using Calvovia.EA.Models.Infoport;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.EA.Query;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using InfoportObjectType = Calvovia.EA.Models.Infoport.ObjectType;
using RecordType = Calvovia.AspNetCore.Model.RecordType;
using Microsoft.Extensions.Caching.Memory;
using EaInfoportT3.Services.Repository;
using DocumentTemplate = Calvovia.AspNetCore.Model.Document.DocumentTemplate;

namespace EaInfoportT3.Controllers
{
    public partial class ModelController : CalvoviaController
    {
        /// <summary>
        /// The view index defaults to 0 when the request does not supply one.
        /// </summary>
        public async Task<IActionResult> GetDiagramForUpdate(string guid, int view = 0)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            ModelDiagramMV modelDiagramMV = await GetDiagramData(user, repository, guid);
            // The caller's view index is copied onto the model only after GetDiagramData has built
            // it.
            modelDiagramMV.View = view;

            return View(modelDiagramMV);
        }

        /// <summary>
        /// Maps each TranslateLabel to its entity key across sixteen entity tables, from diagram
        /// through constraint.
        /// </summary>
        public void GetTranslateStrings()
        {
            // The dictionary is keyed by label, so Dictionary.Add throws ArgumentException if any
            // two entries in any of the tables share a TranslateLabel; labels must be unique
            // across all sixteen tables.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (KeyValuePair<string, CshtmlInformations> value in ModelObjectDiagram.Entity)
            {
                dictionary.Add(value.Value.TranslateLabel, value.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value2 in ModelObjectElement.Entity)
            {
                dictionary.Add(value2.Value.TranslateLabel, value2.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value3 in ModelObjectPackage.Entity)
            {
                dictionary.Add(value3.Value.TranslateLabel, value3.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value4 in ModelObjectAttribute.Entity)
            {
                dictionary.Add(value4.Value.TranslateLabel, value4.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value5 in ModelObjectOperation.Entity)
            {
                dictionary.Add(value5.Value.TranslateLabel, value5.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value6 in ModelObjectTaggedValue.Entity)
            {
                dictionary.Add(value6.Value.TranslateLabel, value6.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value7 in ModelObjectTest.Entity)
            {
                dictionary.Add(value7.Value.TranslateLabel, value7.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value8 in ModelObjectScenario.Entity)
            {
                dictionary.Add(value8.Value.TranslateLabel, value8.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value9 in ModelObjectRisk.Entity)
            {
                dictionary.Add(value9.Value.TranslateLabel, value9.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value10 in ModelObjectResource.Entity)
            {
                dictionary.Add(value10.Value.TranslateLabel, value10.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value11 in ModelObjectRequirement.Entity)
            {
                dictionary.Add(value11.Value.TranslateLabel, value11.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value12 in ModelObjectMetric.Entity)
            {
                dictionary.Add(value12.Value.TranslateLabel, value12.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value13 in ModelObjectIssue.Entity)
            {
                dictionary.Add(value13.Value.TranslateLabel, value13.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value14 in ModelObjectFile.Entity)
            {
                dictionary.Add(value14.Value.TranslateLabel, value14.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value15 in ModelObjectEffort.Entity)
            {
                dictionary.Add(value15.Value.TranslateLabel, value15.Key);
            }
            foreach (KeyValuePair<string, CshtmlInformations> value16 in ModelObjectConstraint.Entity)
            {
                dictionary.Add(value16.Value.TranslateLabel, value16.Key);
            }

            // Appends one "label;key" line per entry, e.g. label "Name" with key "name" adds
            // "Name;name" and a newline; order follows dictionary enumeration.
            string text = "";
            foreach (KeyValuePair<string, string> item in dictionary)
            {
                text = text + item.Key + ";" + item.Value + Environment.NewLine;
            }
        }

        /// <summary>
        /// Unlike EditCompositeDiagram, this variant answers with JSON rather than a redirect.
        /// </summary>
        public async Task<IActionResult> SetCompositeDiagram(string diagramGuid, string elementGuid)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            // diagramGuid only identifies the node whose children are refreshed afterwards; an
            // unknown GUID stops the action before anything is changed.
            RepoTreeBranch parentIB = _treeManager.GetDetail(repository.Id, diagramGuid, DetailProperty.Basic);
            if (parentIB == null)
            {
                return NotFound();
            }

            // No classifier GUID is forwarded here, whereas EditCompositeDiagram passes the one
            // chosen in its picker.
            await _modelManager.SetCompositeDiagram(repository.Id, classificatorGuid: null, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, parentIB);
            // Success mirrors ModelState validity at this point, not a result returned by the
            // manager call.
            return Json(ControllerContext.ModelState.IsValid ? new { Success = true } : new { Success = false });
        }

        /// <summary>
        /// The tuple carries both GUIDs so the picker view can post them back to the matching Set
        /// or Edit action.
        /// </summary>
        public IActionResult SelectCompositeDiagram(string diagramGuid, string elementGuid)
        {
            return View("SelectCompositeDiagram", Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// parentGuid names the tree node that is both refreshed and returned to; classificatorGuid
        /// is the diagram picked in the picker.
        /// </summary>
        public async Task<IActionResult> EditCompositeDiagram(string parentGuid, string elementGuid,
            string classificatorGuid)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            RepoTreeBranch parent = _treeManager.GetDetail(repository.Id, parentGuid, DetailProperty.Basic);
            if (parent == null)
            {
                return NotFound();
            }

            // The parent node is checked for existence first, so a bad parentGuid returns NotFound
            // before the model is modified.
            await _modelManager.SetCompositeDiagram(repository.Id, classificatorGuid, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, parent);
            return RedirectToAction("Index", "Repository", new { parentGuid = parentGuid });
        }

        public IActionResult SelectActivityElementForCallBehaviour(string diagramGuid, string elementGuid)
        {
            return View("SelectActivityElementForCallBehaviour", Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Requires two nodes to resolve: the parent to refresh and the picked activity.
        /// </summary>
        public async Task<IActionResult> EditActionForCallBehaviour(string parentGuid, string elementGuid,
            string classificatorGuid)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            RepoTreeBranch ParentTotem = _treeManager.GetDetail(repository.Id, parentGuid, DetailProperty.Basic);
            if (ParentTotem == null)
            {
                return NotFound();
            }

            // The picked activity is resolved to a tree node because EditActionForBehaviour takes
            // its numeric ID, not its GUID.
            var activityIB = _treeManager.GetDetail(repository.Id, classificatorGuid, DetailProperty.Basic);
            if (activityIB == null)
            {
                return NotFound();
            }

            await _modelManager.EditActionForBehaviour(repository.Id, activityIB.ID, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, ParentTotem);
            return RedirectToAction("Index", "Repository", new { parentGuid = parentGuid });
        }

        public IActionResult SelectClassifierForElement(string diagramGuid, string elementGuid)
        {
            return View("SelectClassifierForElement", Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Follows the same steps as EditActionForCallBehaviour, including the same manager call
        /// with the resolved node's ID.
        /// </summary>
        public async Task<IActionResult> SetClassifierForElement(string parentGuid, string elementGuid,
            string classificatorGuid)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            RepoTreeBranch ParentTotem = _treeManager.GetDetail(repository.Id, parentGuid, DetailProperty.Basic);
            if (ParentTotem == null)
            {
                return NotFound();
            }

            // classificatorGuid must resolve to an existing node; otherwise NotFound is returned
            // and nothing is edited.
            var element = _treeManager.GetDetail(repository.Id, classificatorGuid, DetailProperty.Basic);
            if (element == null)
            {
                return NotFound();
            }

            await _modelManager.EditActionForBehaviour(repository.Id, element.ID, elementGuid);

            _treeManager.RefreshParentChilds(repository.Id, ParentTotem);
            return RedirectToAction("Index", "Repository", new { parentGuid = parentGuid });
        }

        public IActionResult SelectOperationForCallOperation(string diagramGuid, string elementGuid)
        {
            return View("SelectOperationForCallOperation", Tuple.Create(diagramGuid, elementGuid));
        }

        /// <summary>
        /// Unlike the behaviour variants, the picked operation is passed on by GUID, together with
        /// ControllerContext.
        /// </summary>
        public async Task<IActionResult> EditActionForCallOperation(string parentGuid, string elementGuid,
            string classificatorGuid)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            RepoTreeBranch ParentTotem = _treeManager.GetDetail(repository.Id, parentGuid, DetailProperty.Basic);
            if (ParentTotem == null)
            {
                return NotFound();
            }

            // A missing operation GUID is reported as NotFound rather than being passed to the
            // manager.
            if (classificatorGuid == null)
            {
                return NotFound();
            }

            await _modelManager.EditActionForOperation(repository.Id, classificatorGuid, elementGuid,
                ControllerContext);

            _treeManager.RefreshParentChilds(repository.Id, ParentTotem);
            return RedirectToAction("Index", "Repository", new { parentGuid = parentGuid });
        }

        /// <summary>
        /// The click position arrives as strings and is parsed to integers only in the POST action.
        /// </summary>
        [HttpGet]
        public IActionResult CreateHyperlink(string DiagramGuid, string left, string top)
        {
            HyperlinkModel hyperlinkModel = new()
            {
                DiagramGuid = DiagramGuid,
                LeftPosition = left,
                TopPosition = top
            };

            return View("CreateHyperlink", hyperlinkModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> CreateHyperlink(HyperlinkModel hyperlinkModel)
        {
            ApplicationUser applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return Unauthorized();
            }

            Repository repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            RepoTreeBranch currentDiagram =
                _treeManager.GetDetail(repository.Id, hyperlinkModel.DiagramGuid, DetailProperty.Basic);
            if (currentDiagram == null)
            {
                return NotFound();
            }

            // Walks up the parents until the runtime type name is exactly RepoTreeBranchPackage,
            // e.g. a diagram under an element under a package resolves to that package. A subclass
            // with another name would not stop the loop.
            var currentPackage = _treeManager.GetParent(repository.Id, currentDiagram);
            while (currentPackage.GetType().Name != nameof(RepoTreeBranchPackage))
            {
                currentPackage = _treeManager.GetParent(repository.Id, currentPackage);
            }

            // The diagram and its owning package must both be free of a Close lock; either one
            // failing returns Error JSON before anything is created.
            if (TreeManager.GetLock(repository.Id, currentDiagram, applicationUser,
                    validateCheckout: true) == NodeLock.Close)
            {
                return Json(new { Error = true });
            }

            if (TreeManager.GetLock(repository.Id, currentPackage, applicationUser, validateCheckout: true) ==
                NodeLock.Close)
            {
                return Json(new { Error = true });
            }

            // The user's package claims must grant Edit or Review; having either one is enough.
            var flag = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id,
                applicationUser, (RepoTreeBranchPackage)currentPackage, _treeManager);
            if (!flag.HasFlag(ModelAccessFlag.Edit) && !flag.HasFlag(ModelAccessFlag.Review))
            {
                return Json(new { Error = true });
            }


            // The new element goes under the diagram's parent. That parent's request kind is
            // Diagram when the parent is an element, and Element otherwise.
            DetailKind requestDetailKind = currentDiagram.Parent is RepoTreeBranchElement
                ? DetailKind.Diagram
                : DetailKind.Element;

            // Defaults are ntype "0", pdata1 "0" and an empty style; each case overrides only what
            // it needs.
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
                    // Diagram links keep ntype "0" and set pdata1 "2". Empty notes are filled with
                    // "PackageName : DiagramName", taken from the linked diagram and its parent.
                    if (string.IsNullOrEmpty(hyperlinkModel.Notes))
                    {
                        var diagram = _treeManager.GetDetail(repository.Id, hyperlinkModel.Link, DetailProperty.Basic);
                        var package = _treeManager.GetParent(repository.Id, diagram);
                        hyperlinkModel.Notes = $"{package.Name} : {diagram.Name}";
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
                    // File links store the path without a prefix. SelectedAction "Open" gives
                    // "LinkOpen=open;", and any other value, null included, gives
                    // "LinkOpen=edit;".
                    nameOfElement = hyperlinkModel.Link;
                    ntype = "19";
                    hyperlinkStyle = hyperlinkModel.SelectedAction == "Open" ? "LinkOpen=open;" : "LinkOpen=edit;";
                    break;
                case HyperlinkType.WebSite:
                    nameOfElement = "$inet://" + hyperlinkModel.Link;
                    ntype = "19";
                    break;
            }

            // Creation only sets name and type. The new element's GUID is read from the returned
            // keys under ModelEntity.GUID and reused by the three calls that follow.
            IDictionary<string, string> createdKeys = await _modelManager.CreateArtifactAsync(repository.Id,
                ((RepoTreeBranch)currentDiagram.Parent).Guid,
                requestDetailKind, DetailKind.Element,
                new Dictionary<string, string>
                {
                    { nameof(RecordElementPropertyContainer.Name), nameOfElement },
                    { nameof(RecordElementPropertyContainer.Type), RecordElementType.Text.ToString() },
                    { nameof(RecordElementPropertyContainer.MDGTechnologyType), null },
                    { nameof(RecordElementPropertyContainer.MDGTechnologyName), null }
                }, applicationUser, ObjectValidator, ControllerContext);

            // The second call sets the remaining properties. Null notes and alias become empty
            // strings, and ntype, pdata1 and style come from the switch above.
            await _modelManager.UpdateArtifactAsync(repository.Id,
                createdKeys[ModelEntity.GUID], new Dictionary<string, string>(), DetailKind.Element,
                new Dictionary<string, string>
                {
                    { nameof(RecordElementPropertyContainer.Name), nameOfElement },
                    { nameof(RecordElementPropertyContainer.Type), RecordElementType.Text.ToString() },
                    { nameof(RecordElementPropertyContainer.Notes), hyperlinkModel.Notes ?? "" },
                    { nameof(RecordElementPropertyContainer.Alias), hyperlinkModel.Alias ?? "" },
                    { nameof(RecordElementPropertyContainer.Ntype), ntype },
                    { nameof(RecordElementPropertyContainer.Pdata1), pdata1 },
                    { nameof(RecordElementPropertyContainer.StyleHyperlink), hyperlinkStyle },
                }, ObjectValidator, ControllerContext);

            // int.Parse throws if the positions are not whole numbers, e.g. "12.5" gives
            // FormatException and null gives ArgumentNullException.
            int left = int.Parse(hyperlinkModel.LeftPosition);
            int top = int.Parse(hyperlinkModel.TopPosition);
            // Width and height come from the default size registered for the Text element type.
            EAInfoport.SizedObject.SizedObject size =
                EAInfoport.SizedObject.SizedObject.GetSizedObjectByEaType(nameof(RecordElementType.Text), string.Empty);
            // Left below zero is clamped, so -5 becomes 0 and 40 stays 40. Any top value above
            // zero becomes 0 while zero or negative values pass through, e.g. 120 becomes 0 and
            // -30 stays -30.
            IdentityResult result = await _modelManager.AddElementOnDiagram(repository.Id,
                hyperlinkModel.DiagramGuid, createdKeys[ModelEntity.GUID], new Rectangle(left < 0 ? 0 : left,
                    top > 0 ? 0 : top, size.Width, size.Height), ObjectValidator, ControllerContext);

            // The HideIcon choice is stored on the diagram object that was just placed.
            IdentityResult result2 = await _modelManager.AddHideIconIntoDiagramObjectByBool(repository.Id,
                hyperlinkModel.DiagramGuid, createdKeys[ModelEntity.GUID], hyperlinkModel.HideIcon, ControllerContext);

            // A "Locked" placement error is reported with the same Error JSON as the earlier lock
            // checks, before ModelState is consulted.
            if (result.Errors.Any(e => e.Description == "Locked"))
            {
                return Json(new { Error = true });
            }

            // With valid state, success redirects to the repository index at the diagram. A failed
            // hide-icon step renders the default view, and invalid state returns Success false.
            if (ControllerContext.ModelState.IsValid)
            {
                if (result2.Succeeded)
                {
                    return RedirectToAction("Index", "Repository", new { parentGuid = hyperlinkModel.DiagramGuid });
                }

                return View();
            }

            return Json(new { Success = false });
        }
    }
}
