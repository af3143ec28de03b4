/*
 * Handles the POST of an artefact's edit form. It resolves the signed-in user and their
 * repository, loads the artefact by Guid, and builds a view model whose input data is the stored
 * properties overlaid with the posted values. It then climbs to the owning package to check edit
 * permission, saves through the model manager, refreshes the tree, and builds the detail-bundle
 * layout and select lists. ModelState is checked only after the save: with errors the edit or
 * tagged-value form is shown again, otherwise the request redirects to the repository index. Any
 * exception is logged and answered with status 500.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Controllers
{
    public partial class ModelController : CalvoviaController
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> EditData(ModelMV modelData)
        {
            try
            {
                var modelMV = new ModelMV();
                var pkg = default(RepoTreeBranchPackage);
                // A missing user gets the Unauthorized view, not a redirect or challenge result.
                var user = await _userManager.GetUserAsync(User);
                if (user == null)
                {
                    return View(GlobalCshtmlCodes.Unauthorized);
                }

                var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
                if (repository == null)
                {
                    return NotFound();
                }

                // The Guid is checked only after the repository lookup, so a user without a
                // repository gets 404 even with a valid Guid.
                if (string.IsNullOrEmpty(modelData.Guid))
                {
                    return NotFound();
                }
                // A null result means no node exists for this Guid in the user's repository,
                // answered with 404.
                var artefact = _treeManager.GetDetail<string>(repository.Id, modelData.Guid, DetailProperty.Basic, true, true, false);
                if (artefact == null) { return NotFound(); }

                // Message, Guid, OutputData, Keys and View are carried over from the post, while
                // Type, Kind and InputData come from the loaded node.
                modelMV = new ModelMV()
                {
                    Message = modelData.Message, Guid = modelData.Guid, OutputData = modelData.OutputData,
                    Keys = modelData.Keys, View = modelData.View
                };
                // Maps the node's runtime subtype to the matching ModelType and DetailKind pair
                // and takes that node's Properties as the starting input data.
                switch (artefact)
                {
                    case RepoTreeBranchDiagram diagram:
                        modelMV.Type = ModelType.Diagram;
                        modelMV.Kind = DetailKind.Diagram;
                        modelMV.InputData = diagram.Properties;
                        break;
                    case RepoTreeBranchElement element:
                        modelMV.Type = ModelType.Element;
                        modelMV.Kind = DetailKind.Element;
                        modelMV.InputData = element.Properties;
                        break;
                    case RepoTreeBranchPackage package:
                        modelMV.Type = ModelType.Package;
                        modelMV.Kind = DetailKind.Package;
                        modelMV.InputData = package.Properties;
                        break;
                    case RepoTreeBranchAttribute attribute:
                        modelMV.Type = ModelType.Attribute;
                        modelMV.Kind = DetailKind.Attribute;
                        modelMV.InputData = attribute.Properties;
                        break;
                    case RepoTreeBranchOperation operation:
                        modelMV.Type = ModelType.Operation;
                        modelMV.Kind = DetailKind.Operation;
                        modelMV.InputData = operation.Properties;
                        break;
                }

                // Posted values overwrite a copy of the loaded properties so a re-shown form keeps
                // what the user entered. Keys not in OutputData keep their stored values.
                modelMV.InputData = new Dictionary<string, object>(modelMV.InputData);
                foreach (var item in modelData.OutputData)
                {
                    modelMV.InputData[item.Key] = item.Value;
                }

                // Branches on the posted Type, not the one derived above. For a non-package the
                // loop calls GetParent until the node's runtime type name is exactly
                // RepoTreeBranchPackage. For example, an attribute climbs to its element and then
                // to the element's package.
                if (modelData.Type != ModelType.Package)
                {
                    var temp = artefact;
                    while ("RepoTreeBranchPackage" != temp.GetType().Name)
                    {
                        temp = _treeManager.GetParent(repository.Id, temp);
                    }
                    pkg = (RepoTreeBranchPackage) temp;
                }
                else
                {
                    pkg = (RepoTreeBranchPackage) artefact;
                }

                // Edit rights come from the claims on that enclosing package. Without the Edit
                // flag the Unauthorized view returns before anything is saved.
                var flagValidate = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id, user, pkg, _treeManager);
                if (!flagValidate.HasFlag(ModelAccessFlag.Edit))
                {
                    return View(GlobalCshtmlCodes.Unauthorized);
                }

                // Uses the posted Keys, Kind and OutputData. Wait blocks on the save, and a
                // failure surfaces as an exception caught below.
                _modelManager.UpdateArtifactAsync(repository.Id, modelData.Guid, modelData.Keys, modelData.Kind,
                    modelData.OutputData, ObjectValidator, ControllerContext, artefact).Wait();
                // The parent's child list is refreshed so the tree reflects the saved artefact.
                _treeManager.RefreshParentChilds(repository.Id, artefact);
                // The node held the values loaded for editing before the save: the detail opened
                // next gets the saved ones, as the detail shows them.
                _treeManager.GetDetail<string>(repository.Id, modelData.Guid, DetailProperty.None, true);

                // Rows are numbered from 0 in bundle order, and items restart at 0 within each
                // bundle. Two bundles of 3 and 2 items give rows 0 and 1 holding items 0–2 and
                // 0–1.
                var iRow = 0;
                foreach (var detailBundle in (await _dynamicDetailManager.GetValidDetailPageForUser(user,
                             modelMV.Kind, artefact.Type, artefact.Stereotype)).DetailBundles)
                {
                    var detailItems = new Dictionary<int, DynamicDetailItem>();

                    var iDetail = 0;

                    foreach (var detailBundleDetailItem in detailBundle.DetailBundle_DetailItems)
                        detailItems.Add(iDetail++, new DynamicDetailItem
                        {
                            ID = detailBundleDetailItem.DetailItem.ID,
                            Name = detailBundleDetailItem.DetailItem.Name,
                            Size = detailBundleDetailItem.Size
                        });

                    modelMV.DetailBundleItems.Add(iRow++, detailItems);
                }

                // The select lists are loaded for the derived Type so the form can be shown again
                // if needed.
                modelMV.SelectList = await _modelManager.GetAllLists(repository.Id, modelMV.Type);

                // The save call receives ObjectValidator and ControllerContext, so this check runs
                // after it and sees any errors present at that point.
                if (ModelState.ErrorCount > 0)
                {
                    // A tagged-value post is shown with a layout built for the fixed type
                    // "TaggedValue". A new dictionary replaces the one filled above, so row
                    // numbering starts again at 0.
                    if (modelData.Kind == DetailKind.TaggedValue)
                    {
                        modelMV.DetailBundleItems =
                            new Dictionary<int, IDictionary<int, DynamicDetailItem>>();
                        modelMV.Type = ModelType.TaggedValue;
                        modelMV.Kind = DetailKind.TaggedValue;
                        iRow = 0;

                        foreach (var detailBundle in (await _dynamicDetailManager.GetValidDetailPageForUser(user,
                                     modelMV.Kind, "TaggedValue", artefact.Stereotype)).DetailBundles)
                        {
                            var detailItems = new Dictionary<int, DynamicDetailItem>();

                            var iDetail = 0;

                            foreach (var detailBundleDetailItem in detailBundle.DetailBundle_DetailItems)
                                detailItems.Add(iDetail++, new DynamicDetailItem
                                {
                                    ID = detailBundleDetailItem.DetailItem.ID,
                                    Name = detailBundleDetailItem.DetailItem.Name,
                                    Size = detailBundleDetailItem.Size
                                });

                            modelMV.DetailBundleItems.Add(iRow++, detailItems);
                        }

                        // The lists are reloaded because Type is now TaggedValue.
                        modelMV.SelectList = await _modelManager.GetAllLists(repository.Id, modelMV.Type);

                        return View("/Views/Model/TaggedValueEdit.cshtml", modelMV);
                    }

                    return View("/Views/Model/Edit.cshtml", modelMV);
                }

                // A View of 0 leaves the view parameter out of the redirect. Any other value is
                // passed through, and detailType is the posted Type as an integer.
                if (modelMV.View == 0)
                {
                    return RedirectToAction("Index", "Repository",
                        new { guid = modelMV.Guid, detailType = (int)modelData.Type });
                }

                return RedirectToAction("Index", "Repository",
                    new { guid = modelMV.Guid, detailType = (int)modelData.Type, view = modelMV.View });
            }
            catch (Exception e)
            {
                // Records the controller name and action for any failure in the action, including
                // one from the blocking save.
                Logger.LogError(e, "Controller: {Name}, Action: {EdiData}, Type: POST", GetType().Name, "EditData");
                return StatusCode(500);
            }
        }
    }
}
