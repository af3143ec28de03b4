/*
 * Loads one repository node, or one sub-item inside it, and shows it in the edit form of the
 * signed-in user's repository. The node is looked up by the request's Guid, with the leaf
 * collection matching the requested model type loaded alongside it. A nested switch on node kind
 * and requested type then picks the exact properties to edit. Those properties go into a ModelMV
 * with Type and Kind set. Before any view is returned, the owning package's claim flag must grant
 * Edit and the node lock must not be Close. The form layout rows and select lists are then added
 * and the tagged-value or general edit view is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Helpers;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Controllers;

public partial class ModelController : CalvoviaController
{
    #region ACTION

    #region GET

    #region Edit

    /// <summary>
    /// Edit on artefact.
    /// Url: /model/Edit/guid
    /// </summary>
    /// <param name="modelData"></param>
    /// <returns>View with ModelMV.</returns>
    [HttpGet]
    public async Task<IActionResult> Edit(ModelMV modelData)
    {
        // Every step below runs inside this try, so any exception ends in the logged 500 at the
        // bottom rather than a partial view. That includes a failed int.Parse of a key value or a
        // missing key in modelData.Keys.
        try
        {
            // A request without a resolvable user gets the Unauthorized view with a normal status,
            // not a challenge or redirect.
            var applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null)
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            //Check Repository for permission
            var repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            // The user's RepositoryId scopes every later tree, model and lock lookup, so a user
            // can only reach nodes in their own repository.
            if (repository == null)
            {
                return NotFound();
            }

            // Without a Guid there is no node to look up, so the request is treated as not found
            // before the tree is touched.
            if (string.IsNullOrEmpty(modelData.Guid))
            {
                return NotFound();
            }

            // Picks which leaf collection is loaded together with the node; the switch below then
            // reads that collection. For example Type Risk maps to DetailProperty.Risks, so the
            // node comes back with its risk leafs. Types not listed here, such as Element, Package
            // or Diagram, keep Basic.
            var detailProperty = DetailProperty.Basic;
            switch (modelData.Type)
            {
                case ModelType.Attribute:
                    detailProperty = DetailProperty.Attributes;
                    break;
                case ModelType.Operation:
                    detailProperty = DetailProperty.Operations;
                    break;
                case ModelType.TaggedValue:
                    detailProperty = DetailProperty.TaggedValues;
                    break;
                case ModelType.Test:
                    detailProperty = DetailProperty.Tests;
                    break;
                case ModelType.Scenario:
                    detailProperty = DetailProperty.Scenarios;
                    break;
                case ModelType.Risk:
                    detailProperty = DetailProperty.Risks;
                    break;
                case ModelType.Resource:
                    detailProperty = DetailProperty.Resources;
                    break;
                case ModelType.Requirement:
                    detailProperty = DetailProperty.Requirements;
                    break;
                case ModelType.Metric:
                    detailProperty = DetailProperty.Metrics;
                    break;
                case ModelType.Issue:
                    detailProperty = DetailProperty.Issues;
                    break;
                case ModelType.File:
                    detailProperty = DetailProperty.Files;
                    break;
                case ModelType.Effort:
                    detailProperty = DetailProperty.Efforts;
                    break;
                case ModelType.Constraint:
                    detailProperty = DetailProperty.Constraints;
                    break;
                case ModelType.Connector:
                    detailProperty = DetailProperty.Connectors;
                    break;
            }

            // The repository id and Guid identify the node. The boolean arguments are passed as
            // they stand.
            var artefact = _treeManager.GetDetail<string>(repository.Id, modelData.Guid, detailProperty, true, true, false);
            if (artefact == null)
            {
                return NotFound();
            }

            // Tagged values are only converted when the node carries a leaf map holding a
            // non-empty TaggedValues list. Other leafs and leafless nodes skip the extra
            // property-type load.
            if (artefact is IRepoTreeNodeContainsLeafs leafContainer)
            {
                if (leafContainer.Leafs.ContainsKey(DetailProperty.TaggedValues))
                {
                    var tags = leafContainer.Leafs[DetailProperty.TaggedValues];
                    if (tags.Count > 0)
                    {

                        // The repository's property types are loaded once and handed to the
                        // converter together with the raw tag list.
                        var propertyTypes = await _modelManager.LoadAllPropertyTypesListAsync(repository.Id);
                        tags = LeafsConvertor.ConvertListTags(repository.Id, tags, propertyTypes);

                        // The converted tag list, not the original, is what the tree manager is
                        // given here.
                        LeafsConvertor.ConvertTagTypesGet(repository.Id, tags, _treeManager);
                    }
                }
            }

            // Only fields passed through from the request are copied here. Type, Kind and
            // InputData are filled by the switch that follows, according to what was actually
            // found.
            var modelMV = new ModelMV
            {
                Message = modelData.Message,
                Guid = modelData.Guid,
                OutputData = modelData.OutputData,
                Keys = modelData.Keys,
                View = modelData.View
            };
            // Stays null unless the package branch below takes its default case. Otherwise it is
            // filled by the parent walk further down.
            RepoTreeBranchPackage? parentPackage = null;

            // A type pattern switch takes the first case that matches, so Diagram is tested before
            // Element. If the node is none of these four types, Type, Kind and InputData keep
            // whatever a new ModelMV starts with.
            switch (artefact)
            {
                // A diagram is always edited as a whole; the requested type is not consulted.
                case RepoTreeBranchDiagram element:
                    modelMV.Type = ModelType.Diagram;
                    modelMV.Kind = DetailKind.Diagram;
                    modelMV.InputData = element.Properties;
                    break;
                // The requested type decides whether the element itself or one of its leafs is
                // edited. Each leaf case reads the collection loaded through detailProperty and
                // takes the first leaf whose Properties contain every given key/value pair. For
                // example, Type Risk with Keys Object_ID "42" and Risk "Late delivery" selects the
                // first risk leaf with Object_ID 42 and that exact Risk text.
                case RepoTreeBranchElement element:
                    switch (modelData.Type)
                    {
                        case ModelType.Attribute:
                            // TryGetValue leaves attKey null when the key is absent, and the
                            // lookup then searches for a GUID pair with a null value.
                            modelData.Keys.TryGetValue(ModelEntity.GUID, out string attKey);
                            modelMV.Type = ModelType.Attribute;
                            modelMV.Kind = DetailKind.Attribute;
                            // A pair matches only when key and value are both equal, types
                            // included. Here the GUID is compared as a string.
                            modelMV.InputData = element.Leafs[DetailProperty.Attributes].FirstOrDefault(x => x.Properties.Contains(new KeyValuePair<string, object>("GUID", attKey)))?.Properties;
                            break;
                        case ModelType.Operation:
                            modelData.Keys.TryGetValue(ModelEntity.GUID, out string opKey);
                            modelMV.Type = ModelType.Operation;
                            modelMV.Kind = DetailKind.Operation;
                            modelMV.InputData = element.Leafs[DetailProperty.Operations].FirstOrDefault(x => x.Properties.Contains(new KeyValuePair<string, object>("GUID", opKey))).Properties;
                            break;
                        case ModelType.TaggedValue:
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out string tagKey);
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;
                            // The PropertyID arrives as a string and is stored as an int, so it is
                            // parsed first, as under attributes and operations.
                            modelMV.InputData = element.Leafs[DetailProperty.TaggedValues].FirstOrDefault(x => x.Properties.Contains(new KeyValuePair<string, object>("PropertyID", int.Parse(tagKey))))
                                .Properties;
                            break;
                        // These filters read modelData.Keys by indexer, so the request has to
                        // carry Object_ID, Test and TestClass. Object_ID and TestClass are parsed
                        // to int because a stored int 7 matches int.Parse("7") but not the string
                        // "7". The Test name is compared as text.
                        case ModelType.Test:
                            modelMV.Type = ModelType.Test;
                            modelMV.Kind = DetailKind.Test;
                            modelMV.InputData = element.Leafs[DetailProperty.Tests].Where(tv =>
                            tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.Object_ID, int.Parse(modelData.Keys[ModelEntityTest.Object_ID]))))
                            .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.Test, modelData.Keys[ModelEntityTest.Test])))
                            .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.TestClass, int.Parse(modelData.Keys[ModelEntityTest.TestClass]))))
                                .FirstOrDefault().Properties;
                            break;
                        // A scenario is identified by its owning Object_ID (as int) together with
                        // the scenario text.
                        case ModelType.Scenario:
                            modelMV.Type = ModelType.Scenario;
                            modelMV.Kind = DetailKind.Scenario;
                            modelMV.InputData = element.Leafs[DetailProperty.Scenarios]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityScenario.Object_ID, int.Parse(modelData.Keys[ModelEntityScenario.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityScenario.Scenario, modelData.Keys[ModelEntityScenario.Scenario])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.Risk:
                            modelMV.Type = ModelType.Risk;
                            modelMV.Kind = DetailKind.Risk;
                            modelMV.InputData = element.Leafs[DetailProperty.Risks]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRisk.Object_ID, int.Parse(modelData.Keys[ModelEntityRisk.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRisk.Risk, modelData.Keys[ModelEntityRisk.Risk])))
                                .FirstOrDefault().Properties;
                            break;
                        // A resource needs three keys to be singled out: Object_ID, the resource
                        // name and the role.
                        case ModelType.Resource:
                            modelMV.Type = ModelType.Resource;
                            modelMV.Kind = DetailKind.Resource;
                            modelMV.InputData = element.Leafs[DetailProperty.Resources]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Object_ID, int.Parse(modelData.Keys[ModelEntityResource.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Resource, modelData.Keys[ModelEntityResource.Resource])))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Role, modelData.Keys[ModelEntityResource.Role])))
                                .FirstOrDefault().Properties;
                            break;
                        // A requirement is found by ReqID alone, parsed to int; no Object_ID
                        // filter is applied.
                        case ModelType.Requirement:
                            modelMV.Type = ModelType.Requirement;
                            modelMV.Kind = DetailKind.Requirement;
                            modelMV.InputData = element.Leafs[DetailProperty.Requirements]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRequirement.ReqID, int.Parse(modelData.Keys[ModelEntityRequirement.ReqID]))))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.Metric:
                            modelMV.Type = ModelType.Metric;
                            modelMV.Kind = DetailKind.Metric;
                            modelMV.InputData = element.Leafs[DetailProperty.Metrics]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityMetric.Object_ID, int.Parse(modelData.Keys[ModelEntityMetric.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityMetric.Metric, modelData.Keys[ModelEntityMetric.Metric])))
                                .FirstOrDefault().Properties;
                            break;
                        // An issue is matched on Object_ID, Problem and ProblemType. The last two
                        // are compared as the strings sent in the request.
                        case ModelType.Issue:
                            modelMV.Type = ModelType.Issue;
                            modelMV.Kind = DetailKind.Issue;
                            modelMV.InputData = element.Leafs[DetailProperty.Issues]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.Object_ID, int.Parse(modelData.Keys[ModelEntityIssue.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.Problem, modelData.Keys[ModelEntityIssue.Problem])))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.ProblemType, modelData.Keys[ModelEntityIssue.ProblemType])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.File:
                            modelMV.Type = ModelType.File;
                            modelMV.Kind = DetailKind.File;
                            modelMV.InputData = element.Leafs[DetailProperty.Files]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.Object_ID, int.Parse(modelData.Keys[ModelEntityFile.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.FileName, modelData.Keys[ModelEntityFile.FileName])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.Effort:
                            modelMV.Type = ModelType.Effort;
                            modelMV.Kind = DetailKind.Effort;
                            modelMV.InputData = element.Leafs[DetailProperty.Efforts]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityEffort.Object_ID, int.Parse(modelData.Keys[ModelEntityEffort.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityEffort.Effort, modelData.Keys[ModelEntityEffort.Effort])))
                                .FirstOrDefault().Properties;
                            break;
                        // A constraint is matched on Object_ID, the constraint text and its
                        // ConstraintType. The same three keys are used for package constraints
                        // below.
                        case ModelType.Constraint:
                            modelMV.Type = ModelType.Constraint;
                            modelMV.Kind = DetailKind.Constraint;
                            modelMV.InputData = element.Leafs[DetailProperty.Constraints]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Object_ID, int.Parse(modelData.Keys[ModelEntityConstraint.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Constraint, modelData.Keys[ModelEntityConstraint.Constraint])))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.ConstraintType, modelData.Keys[ModelEntityConstraint.ConstraintType])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.Connector:
                            modelMV.Type = ModelType.Connector;
                            modelMV.Kind = DetailKind.Connector;
                            // The request sends the connector id under Connector_ID, but it is
                            // compared with the leaf's ID property after parsing to int.
                            modelMV.InputData = element.Leafs[DetailProperty.Connectors]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntity.ID, int.Parse(modelData.Keys[ModelEntityConnector.Connector_ID]))))
                                .FirstOrDefault().Properties;
                            break;
                        // Any other requested type, including Element, edits the element's own
                        // properties.
                        default:
                            modelMV.Type = ModelType.Element;
                            modelMV.Kind = DetailKind.Element;
                            modelMV.InputData = element.Properties;
                            break;
                    }
                    break;
                // A package offers only constraints, requirements, files, tagged values and
                // connectors as editable leafs. The matching rules are the same as for elements.
                case RepoTreeBranchPackage package:
                    switch (modelData.Type)
                    {
                        case ModelType.Constraint:
                            modelMV.Type = ModelType.Constraint;
                            modelMV.Kind = DetailKind.Constraint;
                            modelMV.InputData = package.Leafs[DetailProperty.Constraints]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Object_ID, int.Parse(modelData.Keys[ModelEntityConstraint.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Constraint, modelData.Keys[ModelEntityConstraint.Constraint])))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.ConstraintType, modelData.Keys[ModelEntityConstraint.ConstraintType])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.Requirement:
                            modelMV.Type = ModelType.Requirement;
                            modelMV.Kind = DetailKind.Requirement;
                            modelMV.InputData = package.Leafs[DetailProperty.Requirements]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRequirement.ReqID, int.Parse(modelData.Keys[ModelEntityRequirement.ReqID]))))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.File:
                            modelMV.Type = ModelType.File;
                            modelMV.Kind = DetailKind.File;
                            modelMV.InputData = package.Leafs[DetailProperty.Files]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.Object_ID, int.Parse(modelData.Keys[ModelEntityFile.Object_ID]))))
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.FileName, modelData.Keys[ModelEntityFile.FileName])))
                                .FirstOrDefault().Properties;
                            break;
                        case ModelType.TaggedValue:
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out string tagKey);
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;
                            modelMV.InputData = package.Leafs[DetailProperty.TaggedValues].FirstOrDefault(x => x.Properties.Contains(new KeyValuePair<string, object>("PropertyID", int.Parse(tagKey))))
                                .Properties;
                            break;
                        case ModelType.Connector:
                            modelMV.Type = ModelType.Connector;
                            modelMV.Kind = DetailKind.Connector;
                            modelMV.InputData = package.Leafs[DetailProperty.Connectors]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntity.ID, int.Parse(modelData.Keys[ModelEntityConnector.Connector_ID]))))
                                .FirstOrDefault().Properties;
                            break;
                        // Editing the package itself makes the package its own permission source
                        // for the claim-flag check.
                        default:
                            modelMV.Type = ModelType.Package;
                            modelMV.Kind = DetailKind.Package;
                            modelMV.InputData = package.Properties;
                            parentPackage = (RepoTreeBranchPackage)artefact;
                            break;
                    }
                    break;
                // An attribute node reached by its own Guid can edit either one of its tagged
                // values or itself.
                case RepoTreeBranchAttribute attribute:
                    switch (modelData.Type)
                    {
                        case ModelType.TaggedValue:
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out string atagKey);
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;
                            // The tag is found by PropertyID, parsed to int in the same way as for
                            // elements.
                            modelMV.InputData = attribute.Leafs[DetailProperty.TaggedValues].Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTaggedValue.PropertyID, int.Parse(atagKey)))).FirstOrDefault().Properties;
                            break;
                        default:
                            modelMV.Type = ModelType.Attribute;
                            modelMV.Kind = DetailKind.Attribute;
                            modelMV.InputData = attribute.Properties;
                            break;
                    }
                    break;
                // Operation nodes follow the same pattern as attributes: one tagged value by
                // PropertyID, or the operation itself.
                case RepoTreeBranchOperation operation:
                    switch (modelData.Type)
                    {
                        case ModelType.TaggedValue:
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out string atagKey);
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;
                            modelMV.InputData = operation.Leafs[DetailProperty.TaggedValues].Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTaggedValue.PropertyID, int.Parse(atagKey)))).FirstOrDefault().Properties;
                            break;
                        default:
                            modelMV.Type = ModelType.Operation;
                            modelMV.Kind = DetailKind.Operation;
                            modelMV.InputData = operation.Properties;
                            break;
                    }
                    break;
            }

            // Get the parent of the parent to get the PackageClaimFlag of the package. 
            if (modelData.Type != ModelType.Package)
            {
                // Walks up from the node until it reaches a package, whose claim flag decides
                // permission. A package node stops the walk at once, and an attribute climbs
                // through its element to the enclosing package.
                var parent = artefact;

                // The test compares the exact runtime type name, so only a node whose concrete
                // type is named RepoTreeBranchPackage ends the walk.
                while (nameof(RepoTreeBranchPackage) != parent.GetType().Name)
                {
                    parent = _treeManager.GetParent(repository.Id, parent);
                }

                // This overwrites any package set in the default case above with the nearest
                // package found by the walk.
                parentPackage = (RepoTreeBranchPackage)parent;
            }

            // Lock check
            var modelAccessFlag =
                await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id, applicationUser,
                    parentPackage, _treeManager);
            // Check if user has the "Basic Edit" permission
            if (!modelAccessFlag.HasFlag(ModelAccessFlag.Edit))
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            // The lock is checked after the permission flag. A Close lock on this node refuses the
            // edit even when the package grants Edit.
            if (TreeManager.GetLock(repository.Id, artefact, applicationUser) == Calvovia.EA.Models.RepositoryNode.NodeLock.Close)
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            // Builds the form layout from the user's detail page for this Kind, node type and
            // stereotype. Each bundle becomes a row numbered from 0, and each item within it a
            // column numbered from 0. For example, bundles of 3 and 2 items give rows {0:{0,1,2},
            // 1:{0,1}}.
            var iRow = 0;
            foreach (var bundle in (await _dynamicDetailManager.GetValidDetailPageForUser(applicationUser, modelMV.Kind, artefact.Type, artefact.Stereotype)).DetailBundles)
            {
                var dict = new Dictionary<int, DynamicDetailItem>();
                var iColumn = 0;
                foreach (var itemRow in bundle.DetailBundle_DetailItems)
                {
                    // Only the item's ID, Name and the bundle-specific Size are copied into the
                    // layout entry.
                    dict.Add(iColumn++, new DynamicDetailItem { ID = itemRow.DetailItem.ID, Name = itemRow.DetailItem.Name, Size = itemRow.Size });
                }
                modelMV.DetailBundleItems.Add(iRow++, dict);
            }
            // Select lists depend on the resolved Type, so this runs after the switch has set it.
            modelMV.SelectList = await _modelManager.GetAllLists(repository.Id, modelMV.Type);
            // Tagged values have their own view. Every other resolved type, including a diagram,
            // uses the general edit view with the same model.
            if (modelMV.Type == ModelType.TaggedValue)
            {
                return View("/Views/Model/TaggedValueEdit.cshtml", modelMV);
            }
            else
            {
                return View("/Views/Model/Edit.cshtml", modelMV);
            }
        }
        catch (Exception exception)
        {
            // The controller name and a fixed action label are logged as structured values along
            // with the exception, and the client receives only a bare 500.
            Logger.LogError(exception, "Controller: {Name}, Action: {EdiData}, Type: GET", GetType().Name, "EditData");
            return StatusCode(500);
        }
    }
    #endregion

    #endregion

    #endregion
}
