/*
 * Serves the GET form for editing one item of a model repository: a diagram, element, package,
 * attribute or operation node, or one sub-record (tagged value, test, risk, requirement, connector
 * and so on) kept in a node's leaf collections. The action resolves the signed-in user and that
 * user's repository, then asks the tree manager for the node by GUID along with the leaf
 * collection the requested ModelType needs. It picks the property bag to edit by the node's
 * runtime type and, for sub-records, by matching key values sent in the request. It then walks up
 * to the owning package to check the user's Edit permission and the node's lock, builds the user's
 * dynamic field layout and select lists, and renders either the tagged-value view or the general
 * edit view. Any exception is logged and answered with status 500.
 */
using EaInfoportT3.Models.RepositoryViewModels;

namespace EaInfoportT3.Controllers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Messages;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryModels;
using Calvovia.EA.Models.RepositoryNode;
using Externals.Texting.Constants;
using Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Models;
using Models.Users;
using Models.Validators;
using SGrapher.Objects.Ma;
using SGrapher.Objects.Ma.Option;
using SGrapher.Objects.System;
using SGrapher.Objects.Total;
using SGrapher.Objects.Total.Option;
using SlowMail.Models;
using Calvovia.EA.Models.Attribute;
using Calvovia.EA.Models.Diagram;
using Calvovia.EA.Models.DiagramObject;
using Calvovia.EA.Models.Element;
using Calvovia.EA.Models.Issue;
using Calvovia.EA.Models.Method;
using Calvovia.EA.Models.Metric;
using Calvovia.EA.Models.Package;
using Calvovia.EA.Models.Primitives;
using Calvovia.EA.Models.Repository;
using Calvovia.EA.Models.Risk;
using Calvovia.EA.Models.Resource;
using Calvovia.EA.Models.Scenario;
using Calvovia.EA.Models.Test;
using Calvovia.EA.Models.TestClass;
using Calvovia.EA.Models.Constraint;
using Calvovia.EA.Models.Effort;
using Calvovia.EA.Models.File;
using Calvovia.EA.Models.Requirement;
using Calvovia.EA.Models.TaggedValue;
using Calvovia.Helpers;
using Calvovia.Models.Infoport;
using EaInfoportT3.Helpers.Graph;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using SGrapher.Objects.Total.Common;
using static System.Collections.Specialized.BitVector32;
using static EaInfoportT3.Models.RepositoryViewModels.DetailProperty;

[Authorize]
public partial class ModelController : CalvoviaController
{
    /// <summary>
    /// Read-only GET action that fills a ModelMV for the edit page. The incoming modelData carries
    /// the target node's Guid, the requested Type and a Keys map that identifies a sub-record
    /// inside that node. Message, OutputData and View are only passed through to the result.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> Edit(ModelMV modelData)
    {
        // Everything runs inside one try so that a failed lookup, a key missing from Keys or an
        // unparsable number becomes a logged 500 rather than an unhandled error.
        try
        {
            // The user is resolved from the request's claims principal. Their RepositoryId decides
            // which repository is searched, so a caller can only reach nodes in their own
            // repository.
            var applicationUser = await _userManager.GetUserAsync(this.User);
            // No matching user record gives the Unauthorized view, not a challenge or redirect.
            if (applicationUser == null)
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            // A user whose RepositoryId points to no repository gets 404 before the Guid is even
            // checked.
            var repository = await _repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                return NotFound();
            }

            // Without a Guid there is no node to fetch, so the request is answered with 404 here.
            if (string.IsNullOrEmpty(modelData.Guid))
            {
                return NotFound();
            }

            // Chooses which leaf collection GetDetail must fill. Types with no case here (Element,
            // Diagram, Package and any other) keep Basic. For example, Type = Risk selects Risks,
            // which is the same key the Risk branch below reads from Leafs. A type mapped here but
            // not handled for the node found leaves that node's own properties as the edit target.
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

            // The repository null check above lets the null-forgiving operator on repository hold.
            // A null result means no node has this Guid in this repository, so the answer is 404.
            var artefact = _treeManager.GetDetail<string>(repository!.Id, modelData.Guid, detailProperty, true, true, false);
            if (artefact == null)
            {
                return NotFound();
            }

            // Only nodes that hold leaf collections can carry tagged values. Here the raw tag
            // leaves are converted with the repository's property-type list before any branch
            // below reads them.
            if (artefact is IRepoTreeNodeContainsLeafs containsLeafs)
            {
                if (containsLeafs.Leafs.ContainsKey(DetailProperty.TaggedValues))
                {
                    var tags = containsLeafs.Leafs[DetailProperty.TaggedValues];
                    // The property-type list is loaded only when at least one tag exists, which
                    // avoids a repository query for nodes without tags.
                    if (tags.Count != 0)
                    {
                        var tt = await _modelManager.LoadAllPropertyTypesListAsync(repository.Id);
                        // ConvertListTags runs first and its result feeds ConvertTagTypesGet, so
                        // the type conversion always sees the already-converted list.
                        tags = LeafsConvertor.ConvertListTags(repository.Id, tags, tt);
                        LeafsConvertor.ConvertTagTypesGet(repository.Id, tags, _treeManager);
                    }
                }
            }

            // Only the passthrough fields are copied here. Type, Kind and InputData are decided by
            // the switch below, and a node type the switch does not handle leaves them at their
            // defaults.
            var modelMV = new ModelMV
            {
                Message = modelData.Message,
                Guid = modelData.Guid,
                OutputData = modelData.OutputData,
                Keys = modelData.Keys,
                View = modelData.View
            };

            // The owning package is needed later for the permission check. Only the package
            // default branch sets it here; every other path fills it in the parent walk after the
            // switch.
            RepoTreeBranchPackage package = null!;

            // The outer switch is on what the node really is. The inner switches are on what the
            // request asked for, so the same Guid can open either the node itself or one of its
            // sub-records.
            switch (artefact)
            {
                // A diagram is always edited as a whole; the requested Type is ignored.
                case RepoTreeBranchDiagram branchDiagram:
                    modelMV.Type = ModelType.Diagram;
                    modelMV.Kind = DetailKind.Diagram;
                    modelMV.InputData = branchDiagram.Properties;
                    break;

                // For an element, the requested Type selects one leaf collection and the Keys map
                // picks a single entry from it.
                case RepoTreeBranchElement branchElement:
                    switch (modelData.Type)
                    {
                        case ModelType.Attribute:
                        {
                            modelMV.Type = ModelType.Attribute;
                            modelMV.Kind = DetailKind.Attribute;

                            // TryGetValue leaves key null when the GUID key is absent. Because
                            // this branch uses ?.Properties!, a missing match yields null
                            // InputData instead of an exception.
                            modelData.Keys.TryGetValue(ModelEntity.GUID, out var key);
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Attributes]
                                .FirstOrDefault(a => a.Properties[EaAttribute.iGUID]?.ToString() == key)?.Properties!;
                            break;
                        }
                        // The operation branch dereferences the match with !.Properties, so a GUID
                        // that matches no operation throws and the catch block answers 500.
                        case ModelType.Operation:
                        {
                            modelMV.Type = ModelType.Operation;
                            modelMV.Kind = DetailKind.Operation;

                            modelData.Keys.TryGetValue(ModelEntity.GUID, out var key);
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Operations]
                                .FirstOrDefault(a => a.Properties[EaOperation.iGUID]?.ToString() == key)!.Properties;
                            break;
                        }
                        case ModelType.TaggedValue:
                        {
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;

                            // Element and package tagged values are matched by comparing the
                            // stored PropertyID through ToString with the raw key string.
                            // Attribute and operation nodes instead parse the key to int.
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var key);
                            modelMV.InputData = branchElement.Leafs[DetailProperty.TaggedValues]
                                .FirstOrDefault(tv => tv.Properties[EaTaggedValue.PropertyID]?.ToString() == key)!.Properties;
                            break;
                        }
                        case ModelType.Test:
                        {
                            modelMV.Type = ModelType.Test;
                            modelMV.Kind = DetailKind.Test;

                            // The three filters are combined with AND: Object_ID and TestClass are
                            // parsed to int because the pair's value is compared as a boxed
                            // object, while Test stays a string. A missing key, a non-numeric
                            // value or no match throws and ends in a 500.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Tests]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityTest.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.Test,
                                        modelData.Keys[ModelEntityTest.Test]))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTest.TestClass,
                                        int.Parse(modelData.Keys[ModelEntityTest.TestClass]))))
                                .FirstOrDefault()!.Properties;

                            break;
                        }
                        case ModelType.Scenario:
                        {
                            modelMV.Type = ModelType.Scenario;
                            modelMV.Kind = DetailKind.Scenario;

                            // A scenario is identified by owning Object_ID plus the scenario name.
                            // The first leaf with both values is taken.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Scenarios]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityScenario.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityScenario.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityScenario.Scenario,
                                        modelData.Keys[ModelEntityScenario.Scenario]))).FirstOrDefault()!.Properties;

                            break;
                        }
                        case ModelType.Risk:
                        {
                            modelMV.Type = ModelType.Risk;
                            modelMV.Kind = DetailKind.Risk;

                            // A risk is matched by Object_ID and risk name. If several leaves
                            // share both values, FirstOrDefault takes the first.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Risks]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRisk.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityRisk.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRisk.Risk,
                                        modelData.Keys[ModelEntityRisk.Risk]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Resource:
                        {
                            modelMV.Type = ModelType.Resource;
                            modelMV.Kind = DetailKind.Resource;

                            // Role is part of the key, so the same resource assigned to one
                            // element under two roles resolves to two different records.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Resources]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityResource.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Resource,
                                        modelData.Keys[ModelEntityResource.Resource]))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityResource.Role,
                                        modelData.Keys[ModelEntityResource.Role]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Requirement:
                        {
                            modelMV.Type = ModelType.Requirement;
                            modelMV.Kind = DetailKind.Requirement;

                            // A requirement is matched by its numeric ReqID alone. The owning
                            // Object_ID is not compared.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Requirements]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRequirement.ReqID,
                                    int.Parse(modelData.Keys[ModelEntityRequirement.ReqID]))))
                                .FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Metric:
                        {
                            modelMV.Type = ModelType.Metric;
                            modelMV.Kind = DetailKind.Metric;

                            // A metric is matched by Object_ID and metric name.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Metrics]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityMetric.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityMetric.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityMetric.Metric,
                                        modelData.Keys[ModelEntityMetric.Metric]))).FirstOrDefault()!.Properties;

                            break;
                        }
                        case ModelType.Issue:
                        {
                            modelMV.Type = ModelType.Issue;
                            modelMV.Kind = DetailKind.Issue;

                            // An issue needs all three of Object_ID, Problem and ProblemType to
                            // match. For example, the same problem text filed under two problem
                            // types is kept apart by ProblemType.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Issues]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityIssue.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.Problem,
                                        modelData.Keys[ModelEntityIssue.Problem]))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityIssue.ProblemType,
                                        modelData.Keys[ModelEntityIssue.ProblemType]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.File:
                        {
                            modelMV.Type = ModelType.File;
                            modelMV.Kind = DetailKind.File;

                            // A file is matched by Object_ID and FileName.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Files]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityFile.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.FileName,
                                        modelData.Keys[ModelEntityFile.FileName]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Effort:
                        {
                            modelMV.Type = ModelType.Effort;
                            modelMV.Kind = DetailKind.Effort;

                            // An effort is matched by Object_ID and effort name.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Efforts]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityEffort.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityEffort.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityEffort.Effort,
                                        modelData.Keys[ModelEntityEffort.Effort]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Constraint:
                        {
                            modelMV.Type = ModelType.Constraint;
                            modelMV.Kind = DetailKind.Constraint;

                            // A constraint needs Object_ID, Constraint text and ConstraintType to
                            // match. The package branch below uses the same three keys.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Constraints]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityConstraint.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Constraint,
                                        modelData.Keys[ModelEntityConstraint.Constraint]))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.ConstraintType,
                                        modelData.Keys[ModelEntityConstraint.ConstraintType]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Connector:
                        {
                            modelMV.Type = ModelType.Connector;
                            modelMV.Kind = DetailKind.Connector;

                            // A connector is matched by its numeric Connector_ID only.
                            modelMV.InputData = branchElement.Leafs[DetailProperty.Connectors]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConnector.Connector_ID,
                                    int.Parse(modelData.Keys[ModelEntityConnector.Connector_ID]))))
                                .FirstOrDefault()!.Properties;
                            break;
                        }
                        // Any other requested Type, including Element itself or a type this node
                        // has no branch for, opens the element's own properties.
                        default:
                        {
                            modelMV.Type = ModelType.Element;
                            modelMV.Kind = DetailKind.Element;

                            modelMV.InputData = branchElement.Properties;
                            break;
                        }
                    }
                    break;

                // A package supports fewer sub-record kinds than an element: constraints,
                // requirements, files, tagged values and connectors.
                case RepoTreeBranchPackage branchPackage:
                    switch (modelData.Type)
                    {
                        case ModelType.Constraint:
                        {
                            modelMV.Type = ModelType.Constraint;
                            modelMV.Kind = DetailKind.Constraint;

                            modelMV.InputData = branchPackage.Leafs[DetailProperty.Constraints]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityConstraint.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.Constraint,
                                        modelData.Keys[ModelEntityConstraint.Constraint]))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConstraint.ConstraintType,
                                        modelData.Keys[ModelEntityConstraint.ConstraintType]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.Requirement:
                        {
                            modelMV.Type = ModelType.Requirement;
                            modelMV.Kind = DetailKind.Requirement;

                            modelMV.InputData = branchPackage.Leafs[DetailProperty.Requirements]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityRequirement.ReqID,
                                    int.Parse(modelData.Keys[ModelEntityRequirement.ReqID]))))
                                .FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.File:
                        {
                            modelMV.Type = ModelType.File;
                            modelMV.Kind = DetailKind.File;

                            modelMV.InputData = branchPackage.Leafs[DetailProperty.Files]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.Object_ID,
                                    int.Parse(modelData.Keys[ModelEntityFile.Object_ID])))).Where(tv =>
                                    tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityFile.FileName,
                                        modelData.Keys[ModelEntityFile.FileName]))).FirstOrDefault()!.Properties;
                            break;
                        }
                        case ModelType.TaggedValue:
                        {
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;

                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var key);
                            modelMV.InputData = branchPackage.Leafs[DetailProperty.TaggedValues]
                                .FirstOrDefault(tv => tv.Properties[EaTaggedValue.PropertyID]?.ToString() == key)!.Properties;
                            break;
                        }
                        case ModelType.Connector:
                        {
                            modelMV.Type = ModelType.Connector;
                            modelMV.Kind = DetailKind.Connector;

                            modelMV.InputData = branchPackage.Leafs[DetailProperty.Connectors]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityConnector.Connector_ID,
                                    int.Parse(modelData.Keys[ModelEntityConnector.Connector_ID]))))
                                .FirstOrDefault()!.Properties;
                            break;
                        }
                        // Editing the package itself is the only branch that records package here,
                        // because the node already is its own owning package.
                        default:
                        {
                            modelMV.Type = ModelType.Package;
                            modelMV.Kind = DetailKind.Package;

                            modelMV.InputData = branchPackage.Properties;
                            package = (RepoTreeBranchPackage)artefact;
                            break;
                        }
                    }

                    break;

                // Attribute nodes offer only their tagged values as sub-records; every other
                // requested Type opens the attribute itself.
                case RepoTreeBranchAttribute branchAttribute:

                    switch (modelData.Type)
                    {
                        case ModelType.TaggedValue:
                        {
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;

                            // Here the key is parsed with int.Parse, so an absent PropertyID key
                            // (null) or a non-numeric value throws and leads to the 500 response.
                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var key);
                            modelMV.InputData = branchAttribute.Leafs[DetailProperty.TaggedValues]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTaggedValue.PropertyID,
                                    int.Parse(key!)))).FirstOrDefault()!.Properties;
                            break;
                        }
                        default:
                        {
                            modelMV.Type = ModelType.Attribute;
                            modelMV.Kind = DetailKind.Attribute;

                            modelMV.InputData = branchAttribute.Properties;
                            break;
                        }
                    }

                    break;

                // Operation nodes mirror attribute nodes: tagged values by numeric PropertyID,
                // otherwise the operation's own properties.
                case RepoTreeBranchOperation branchOperation:
                    switch (modelData.Type)
                    {
                        case ModelType.TaggedValue:
                        {
                            modelMV.Type = ModelType.TaggedValue;
                            modelMV.Kind = DetailKind.TaggedValue;

                            modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var key);
                            modelMV.InputData = branchOperation.Leafs[DetailProperty.TaggedValues]
                                .Where(tv => tv.Properties.Contains(new KeyValuePair<string, object>(ModelEntityTaggedValue.PropertyID,
                                    int.Parse(key!)))).FirstOrDefault()!.Properties;
                            break;
                        }
                        default:
                        {
                            modelMV.Type = ModelType.Operation;
                            modelMV.Kind = DetailKind.Operation;

                            modelMV.InputData = branchOperation.Properties;
                            break;
                        }
                    }
                    break;
            }

            // When the request type is Package, package holds whatever the package default branch
            // assigned. For every other type the walk starts at the node itself, so a package node
            // stops at once without any parent call.
            if (modelData.Type != ModelType.Package)
            {
                object item = artefact;
                // The loop stops only on a node whose runtime type name is exactly
                // RepoTreeBranchPackage, one GetParent call per level. For example, an attribute
                // under an element inside a package takes two calls, provided GetParent returns
                // the element and then the package.
                while (nameof(RepoTreeBranchPackage) != item!.GetType().Name)
                {
                    item = _treeManager.GetParent(repository.Id, (RepoTreeBranch)item);
                }

                package = (RepoTreeBranchPackage)item;
            }

            // Edit rights come from the claims on the owning package, not on the node itself. So
            // every item in a package shares that package's permission.
            var flag = await _modelManager.ConvertPackageClaimFlagToPermissionFlag(repository.Id, applicationUser, package, _treeManager);
            if (!flag.HasFlag(ModelAccessFlag.Edit))
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            // An item open for editing elsewhere is reported with the same Unauthorized view as
            // missing rights. The lock check comes after the permission check, so a user without
            // rights never reaches it.
            if (TreeManager.GetLock(repository.Id, artefact, applicationUser, true) == NodeLock.Close)
            {
                return View(GlobalCshtmlCodes.Unauthorized);
            }

            // Builds the field grid from the detail page chosen for this user, the resolved Kind
            // and the node's type and stereotype. Rows and columns are numbered from 0 in the
            // order the bundles and their items arrive. For example, bundles with three and two
            // items give {0: {0, 1, 2}, 1: {0, 1}}.
            var iRow = 0;
            foreach (var detailBundle in (await _dynamicDetailManager.GetValidDetailPageForUser(applicationUser, modelMV.Kind, artefact.Type, artefact.Stereotype)).DetailBundles)
            {
                // A new column map is created for each bundle, so the columns of one row are never
                // shared with another row.
                IDictionary<int, DynamicDetailItem> tempDetailItems = new Dictionary<int, DynamicDetailItem>();
                var iColumn = 0;
                foreach (var detailBundleDetailItem in detailBundle.DetailBundle_DetailItems)
                {
                    tempDetailItems.Add(iColumn++, new DynamicDetailItem
                    {
                        ID = detailBundleDetailItem.DetailItem.ID,
                        Name = detailBundleDetailItem.DetailItem.Name,
                        Size = detailBundleDetailItem.Size
                    });
                }

                modelMV.DetailBundleItems.Add(iRow++, tempDetailItems);
            }

            // Select lists are loaded for the resolved modelMV.Type, not the requested one. For
            // example, a request typed Connector on an attribute node falls back to Attribute and
            // gets attribute lists.
            modelMV.SelectList = await _modelManager.GetAllLists(repository.Id, modelMV.Type);

            // Tagged values have their own view; all other kinds share the general edit view with
            // the same model.
            if (modelMV.Type == ModelType.TaggedValue)
            {
                return View("/Views/Model/TaggedValueEdit.cshtml", modelMV);
            }
            return View("/Views/Model/Edit.cshtml", modelMV);
        }
        catch (Exception e)
        {
            // Every exception, including KeyNotFound, Format and null-reference errors from the
            // sub-record lookups, is logged with the controller name and answered with a bare 500.
            Logger.LogError(e, "Controller: {Name}, Action: {EdiData}, Type: GET", GetType().Name, nameof(EditData));
            return StatusCode(500);
        }
    }
}
