/*
 * Creates a child artefact of a chosen kind under a parent in a repository, after checking the
 * fields that kind needs. It takes the submitted field map, adds errors to the controller's
 * ModelState when a required value is null or blank, and stops early with null if any error is
 * present. Otherwise it calls the repository's CreateArtefact with the name-like and type-like
 * values for that kind and returns the key map it produces. Attributes and tagged values get a
 * second step: the store resolved for the repository saves extra properties against the newly
 * created item. A COMException is turned into a ModelState error and a null result.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;

namespace Calvovia.AspNetCore.Model
{
    public partial class ModelManager
    {
        /// <summary>
        /// Returns the keys produced by CreateArtefact, or null. Null can mean failed validation, a
        /// caught COMException, or a createKind with no case. Only the first two add a ModelState
        /// entry, so callers should read ModelState to tell them apart. Most branches read required
        /// fields with the indexer, not TryGetValue, so those keys are expected to be present in
        /// updateData.
        /// </summary>
        public async Task<IDictionary<string, string>> CreateArtifactAsync(
            int repoId, string parentGuid, DetailKind parentKind, DetailKind createKind,
            IDictionary<string, string> updateData, ApplicationUser createdUser, IObjectModelValidator objectValidator, ControllerContext controllerContext)
        {
            // The localizer comes from the request's service provider. If there is no HttpContext,
            // no RequestServices or no registered localizer, this is null.
            var localizer = controllerContext.HttpContext?.RequestServices?
                                 .GetService<IStringLocalizer<ModelManager>>();

            // Returns the localized message when a localizer exists. With no localizer, the
            // English key text itself is used, so error messages are never null.
            string Localize(string text) => localizer?[text].Value ?? text;

            try
            {
                // This store is resolved once, before the switch. It is used only for the extra
                // saves after an attribute or tagged value has been created.
                var eaStoreForPostCreate = EnterpriseArchitectStoreFactory.Resolve(repoId);
                switch (createKind)
                {
                    // A diagram can be created in two ways. If an explicit Type is supplied, Name
                    // and Type are used. If not, the MDG technology fields are required.
                    case DetailKind.Diagram:
                        if (updateData[ModelEntityArtefact.Type] != null)
                        {
                            if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                            if (updateData[ModelEntityArtefact.Type] == null) { controllerContext.ModelState.AddModelError("Type", Localize("Type can not be empty!")); }
                            // ErrorCount covers the whole ModelState, including errors added
                            // before this method ran. Any earlier binding error therefore also
                            // stops creation here.
                            if (controllerContext.ModelState.ErrorCount > 0)
                            {
                                return null;
                            }
                            // The two trailing zeros fill the start and end object ID slots. Only
                            // the connector branches put real IDs there.
                            var createdKeys3 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                                updateData[ModelEntity.Name], updateData[ModelEntityArtefact.Type], createdUser, 0, 0);
                            return createdKeys3;
                        }
                        // No explicit Type was given, so Name, MDGTechnologyType and
                        // MDGTechnologyName must all be non-null. Only the technology type is
                        // passed on as the type argument; the technology name is checked but not
                        // sent.
                        if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                        if (updateData[ModelEntityDiagram.MDGTechnologyType] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyType", Localize("MDGTechnologyType can not be empty!")); }
                        if (updateData[ModelEntityDiagram.MDGTechnologyName] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyName", Localize("MDGTechnologyName can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var createdKeys = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityDiagram.MDGTechnologyType], createdUser, 0, 0);
                        return createdKeys;
                    // Elements follow the same two paths as diagrams. An explicit Type is used if
                    // present; otherwise the element's MDG technology fields must be supplied.
                    case DetailKind.Element:
                        if (updateData[ModelEntityArtefact.Type] != null)
                        {
                            if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                            if (updateData[ModelEntityArtefact.Type] == null) { controllerContext.ModelState.AddModelError("Type", Localize("Type can not be empty!")); }
                            if (controllerContext.ModelState.ErrorCount > 0)
                            {
                                return null ;
                            }

                            var createdKeysE = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                                                        updateData[ModelEntity.Name], updateData[ModelEntityArtefact.Type], createdUser, 0, 0);

                            return createdKeysE;
                        }

                        // Without a Type, all three fields below must be non-null.
                        // MDGTechnologyType then takes the type slot in the create call.
                        if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                        if (updateData[ModelEntityElement.MDGTechnologyType] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyType", Localize("MDGTechnologyType can not be empty!")); }
                        if (updateData[ModelEntityElement.MDGTechnologyName] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyName", Localize("MDGTechnologyName can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var createdKeys2 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name], updateData[ModelEntityElement.MDGTechnologyType], createdUser, 0, 0);
                        return createdKeys2;
                    // A package needs only a Name. The artefact Type value is passed through as
                    // given and may be null.
                    case DetailKind.Package:
                        if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var createdKeys1 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name], updateData[ModelEntityArtefact.Type], createdUser, 0, 0);

                        return createdKeys1;
                    // For an attribute, Name is required. A missing type is not an error: it is
                    // set to "text" before the create call.
                    case DetailKind.Attribute:
                        if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                        // This writes the default into the caller's updateData dictionary. The
                        // caller will see "text" afterwards.
                        if (updateData[ModelEntityAttribute.Type] == null) { updateData[ModelEntityAttribute.Type] = "text"; }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var createdKeys0 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name], updateData[ModelEntityAttribute.Type], createdUser, 0, 0);
                        // The follow-up property save runs only when the create call returned a
                        // GUID for the new attribute. Otherwise the keys, possibly null, are
                        // returned with no further save.
                        if (createdKeys0 != null && createdKeys0.TryGetValue(ModelEntity.GUID, out var attrGuid))
                        {
                            // The fields are copied into a new object-valued dictionary. The
                            // defaults below go into this copy and do not change updateData.
                            var updateDataObj = updateData.Select(kvp => new { key = kvp.Key, val = (object)kvp.Value })
                                .ToDictionary(item => item.key, item => item.val);

                            // Each of the checks below fills in a value when the key is missing,
                            // null, or only whitespace. For example, Scope "  " becomes "Public",
                            // while Scope "Private" is kept.
                            if (!updateDataObj.TryGetValue(ModelEntityAttribute.Scope, out var currentAttrScope) ||
                                string.IsNullOrWhiteSpace(currentAttrScope?.ToString()))
                            {
                                updateDataObj[ModelEntityAttribute.Scope] = "Public";
                            }

                            if (!updateDataObj.TryGetValue(ModelEntityAttribute.Containment, out var currentAttrContainment) ||
                                string.IsNullOrWhiteSpace(currentAttrContainment?.ToString()))
                            {
                                updateDataObj[ModelEntityAttribute.Containment] = "Not Specified";
                            }

                            if (!updateDataObj.TryGetValue(ModelEntityAttribute.ContainerType, out var currentAttrContainerType) ||
                                string.IsNullOrWhiteSpace(currentAttrContainerType?.ToString()))
                            {
                                updateDataObj[ModelEntityAttribute.ContainerType] = "Not Specified";
                            }

                            // LowerBound and UpperBound are looked up by literal key names, not
                            // ModelEntityAttribute constants. Each defaults to "1", so an
                            // attribute with neither bound set gets multiplicity 1..1.
                            if (!updateDataObj.TryGetValue("LowerBound", out var currentAttrLowerBound) ||
                                string.IsNullOrWhiteSpace(currentAttrLowerBound?.ToString()))
                            {
                                updateDataObj["LowerBound"] = "1";
                            }

                            if (!updateDataObj.TryGetValue("UpperBound", out var currentAttrUpperBound) ||
                                string.IsNullOrWhiteSpace(currentAttrUpperBound?.ToString()))
                            {
                                updateDataObj["UpperBound"] = "1";
                            }

                            // The filled-in copy is saved against the new attribute's GUID. The
                            // same validator and controller context are passed along, so any
                            // errors from this save also land in ModelState.
                            await eaStoreForPostCreate.SaveAttributePropAsync(attrGuid, updateDataObj, objectValidator, controllerContext);
                        }
                        return createdKeys0;
                    // An operation needs only a Name. The Return value is passed in the type slot.
                    case DetailKind.Operation:
                        if (updateData[ModelEntity.Name] == null) { controllerContext.ModelState.AddModelError("Name", Localize("Name can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var createdKeys8 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name], updateData[ModelEntityOperation.Return], createdUser, 0, 0);
                        return createdKeys8;
                    // A tagged value takes its name from the Property field. That field is read
                    // with TryGetValue, so a missing key is reported the same way as an empty or
                    // whitespace value.
                    case DetailKind.TaggedValue:

                        if (!updateData.TryGetValue(ModelEntityTaggedValue.Property, out var taggedValueProperty) || string.IsNullOrWhiteSpace(taggedValueProperty))
                        {
                            // The error is added under the key "ModelMV", not under a field name.
                            // It will not show next to a specific input.
                            controllerContext.ModelState.AddModelError("ModelMV", Localize("Name can not be empty!"));
                        }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }

                        // Property goes in the name slot and Value in the type slot. Value is read
                        // with the indexer, so that key must be present.
                        var createdTaggedKeys = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityTaggedValue.Property], updateData[ModelEntityTaggedValue.Value], createdUser, 0, 0);
                        // The follow-up save runs only when the returned keys contain a PropertyID
                        // that parses as an integer. For example, "42" gives 42, while a missing
                        // or non-numeric PropertyID skips the save.
                        if (createdTaggedKeys != null &&
                            createdTaggedKeys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var createdPropertyIdValue) &&
                            int.TryParse(createdPropertyIdValue, out var createdPropertyId))
                        {
                            // StructuralValue and Value both receive the submitted Value. Notes
                            // defaults to an empty string, not null, when absent.
                            var taggedValueUpdateDataObj = new Dictionary<string, object>
                            {
                                [ModelEntityTaggedValue.Property] = updateData.TryGetValue(ModelEntityTaggedValue.Property, out var property) ? property : null,
                                ["StructuralValue"] = updateData.TryGetValue(ModelEntityTaggedValue.Value, out var vProp) ? vProp : null,
                                ["Value"] = updateData.TryGetValue(ModelEntityTaggedValue.Value, out var value) ? value : null,
                                [ModelEntityTaggedValue.Notes] = updateData.TryGetValue(ModelEntityTaggedValue.Notes, out var notes) ? notes : string.Empty
                            };

                            // Which store method saves the tagged value depends on the parent's
                            // kind. For any parentKind other than these four, no save happens, but
                            // the created keys are still returned.
                            switch (parentKind)
                            {
                                case DetailKind.Element:
                                    {
                                        await eaStoreForPostCreate.SaveObjectTaggedValuePropAsync(parentGuid, createdPropertyId, taggedValueUpdateDataObj, objectValidator, controllerContext);
                                        break;
                                    }
                                case DetailKind.Attribute:
                                    {
                                        await eaStoreForPostCreate.SaveAttributeTaggedValuePropAsync(parentGuid, createdPropertyId, taggedValueUpdateDataObj, objectValidator, controllerContext);
                                        break;
                                    }
                                case DetailKind.Connector:
                                    {
                                        await eaStoreForPostCreate.SaveConnectorTaggedValuePropAsync(parentGuid, createdPropertyId, taggedValueUpdateDataObj, objectValidator, controllerContext);
                                        break;
                                    }
                                case DetailKind.Operation:
                                    {
                                        await eaStoreForPostCreate.SaveOperationTaggedValuePropAsync(parentGuid, createdPropertyId, taggedValueUpdateDataObj, objectValidator, controllerContext);
                                        break;
                                    }
                            }
                        }


                        return createdTaggedKeys;
                    // Test, Scenario, Risk, Requirement, Issue, File, Effort and Constraint are
                    // created with no validation. Each passes its own name field and type field
                    // straight to CreateArtefact, even if they are null.
                    case DetailKind.Test:
                        var Keys = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityTest.Test],updateData[ModelEntityTest.TestType], createdUser, 0, 0);
                        return Keys;
                    
                    case DetailKind.Scenario:
                        var Keys2 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityScenario.Scenario],updateData[ModelEntityScenario.ScenarioType], createdUser, 0, 0);
                        return Keys2;
                    case DetailKind.Risk:
                       var Keys3 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityRisk.Risk],updateData[ModelEntityRisk.RiskType], createdUser, 0, 0);
                        return Keys3;
                    
                    // A resource must have a Role. The Resource field is passed as the name
                    // without any check.
                    case DetailKind.Resource:
                        if (updateData[ModelEntityResource.Role] == null) { controllerContext.ModelState.AddModelError("Role", Localize("Role can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var Keys4 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityResource.Resource],updateData[ModelEntityResource.Role], createdUser, 0, 0);
                        return Keys4;
                    
                    case DetailKind.Requirement:
                        var Keys5 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityRequirement.Requirement],updateData[ModelEntityRequirement.ReqType], createdUser, 0, 0);
                        return Keys5;
                    
                    // A metric needs a MetricType, reported under the "Type" key. The Metric name
                    // itself is not checked.
                    case DetailKind.Metric:
                        if (updateData[ModelEntityMetric.MetricType] == null) { controllerContext.ModelState.AddModelError("Type", Localize("Type can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        var Keys6 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityMetric.Metric],updateData[ModelEntityMetric.MetricType], createdUser, 0, 0);
                        return Keys6;
                    
                    case DetailKind.Issue:
                        var Keys7 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityIssue.Problem],updateData[ModelEntityIssue.ProblemType], createdUser, 0, 0);
                        return Keys7;
                    
                    case DetailKind.File:
                        var Keys8 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityFile.FileName],updateData[ModelEntityFile.Type], createdUser, 0, 0);
                        return Keys8;
                    
                    case DetailKind.Effort:
                        var Keys9 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityEffort.Effort],updateData[ModelEntityEffort.EffortType], createdUser, 0, 0);
                        return Keys9;
                    
                    case DetailKind.Constraint:
                        var Keys10 = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind,
                            updateData[ModelEntityConstraint.Constraint],updateData[ModelEntityConstraint.ConstraintType], createdUser, 0, 0);
                        return Keys10;
                    
                    // A connector with an explicit Type needs both end object IDs. Without a Type,
                    // the MDG technology fields are required as well as the end IDs.
                    case DetailKind.Connector:
                        if (updateData[ModelEntityConnector.Type] != null)
                        {
                            if (updateData[ModelEntityConnector.Type] == null) { controllerContext.ModelState.AddModelError("Type", Localize("Type can not be empty!")); }
                            if (updateData[ModelEntityConnector.StartObjectID] == null) { controllerContext.ModelState.AddModelError("StartObject", Localize("StartObject can not be empty!")); }
                            if (updateData[ModelEntityConnector.EndObjectID] == null) { controllerContext.ModelState.AddModelError("EndObject", Localize("EndObject can not be empty!")); }
                            if (controllerContext.ModelState.ErrorCount > 0)
                            {
                                return null;
                            }
                            // The connector is created from its start element, not from
                            // parentGuid. The start element is loaded by its integer ID to get its
                            // GUID.
                            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
                            // int.Parse throws FormatException for a non-numeric ID. Only
                            // COMException is caught below, so that exception reaches the caller.
                            var startElement = await eaStore.LoadElementItemAsync<int>(int.Parse(updateData[ModelEntityConnector.StartObjectID]), null);
                            var element = startElement as RepoTreeBranchElement;
                            // The start element's GUID acts as the parent, with kind Element. The
                            // real start and end IDs replace the zeros used elsewhere, and
                            // parentGuid is passed as an extra trailing argument.
                            var Keys12 = await _dcomRepository.CreateArtefact(repoId, element.Guid, DetailKind.Element, createKind,
                                "", updateData[ModelEntityConnector.Type], createdUser, int.Parse(updateData[ModelEntityConnector.StartObjectID]), int.Parse(updateData[ModelEntityConnector.EndObjectID]), parentGuid);
                            return Keys12;
                        }
                        // Without an explicit Type, four fields must be non-null. All errors are
                        // collected before the count is checked, so the user sees every missing
                        // field at once.
                        if (updateData[ModelEntityConnector.MDGTechnologyType] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyType", Localize("MDGTechnologyType can not be empty!")); }
                        if (updateData[ModelEntityConnector.MDGTechnologyName] == null) { controllerContext.ModelState.AddModelError("MDGTechnologyName", Localize("MDGTechnologyName can not be empty!")); }
                        if (updateData[ModelEntityConnector.StartObjectID] == null) { controllerContext.ModelState.AddModelError("StartObject", Localize("StartObject can not be empty!")); }
                        if (updateData[ModelEntityConnector.EndObjectID] == null) { controllerContext.ModelState.AddModelError("EndObject", Localize("EndObject can not be empty!")); }
                        if (controllerContext.ModelState.ErrorCount > 0)
                        {
                            return null;
                        }
                        // This repeats the explicit-Type path, but MDGTechnologyType takes the
                        // type slot. MDGTechnologyName is checked but not sent.
                        var easStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
                        var startElement2 = await easStore.LoadElementItemAsync<int>(int.Parse(updateData[ModelEntityConnector.StartObjectID]), null);
                        var element2 = startElement2 as RepoTreeBranchElement;
                        var Keys13 = await _dcomRepository.CreateArtefact(repoId, element2.Guid, DetailKind.Element, createKind, "",
                            updateData[ModelEntityConnector.MDGTechnologyType], createdUser, int.Parse(updateData[ModelEntityConnector.StartObjectID]), int.Parse(updateData[ModelEntityConnector.EndObjectID]), parentGuid);
                        return Keys13;
                    
                    // A createKind with no case returns null and adds no ModelState error.
                    default:
                        return null;
                }
            }
            catch (COMException ex)
            {
                // COM failures from the repository or store calls are turned into a user-facing
                // message under "ModelMV" by ModelDcomErrorVocabulary. The method then returns
                // null, as it does for validation failures.
                controllerContext.ModelState.AddModelError("ModelMV", ModelDcomErrorVocabulary.TranslateError(ex));
                return null;

            }
        }
    }
}
