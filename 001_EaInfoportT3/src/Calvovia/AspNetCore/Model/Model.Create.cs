/*
 * Creates a new model artefact under a parent in the repository chosen by repoId, with validation
 * and argument mapping picked by the kind being created. Each branch checks required entries in
 * the string map and records failures in the controller's ModelState. When ModelState holds any
 * error the branch returns null; otherwise it passes a name and a type-like value to
 * _dcomRepository.CreateArtefact and returns the key map that call yields. For attributes and
 * tagged values, a second step writes the remaining properties through the store from
 * EnterpriseArchitectStoreFactory, using the key returned by creation. COM failures become a
 * ModelState error and a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;

namespace Calvovia.AspNetCore.Model
{
    public partial class ModelManager
    {
        /// <summary>
        /// Returns created branch
        /// </summary>
        public async Task<IDictionary<string, string>> CreateArtifactAsync(
            int repoId,
            string parentGuid,
            DetailKind parentKind,
            DetailKind createKind,
            IDictionary<string, string> updateData,
            ApplicationUser createdUser,
            IObjectModelValidator objectValidator,
            ControllerContext controllerContext)
        {
            // The localizer comes from the request's service provider and supplies the user-facing
            // validation messages added below. The null-conditional chain yields null when there
            // is no HttpContext or no registered service.
            var localizer = controllerContext.HttpContext?.RequestServices
                ?.GetService<IStringLocalizer<ModelManager>>();
            // Only COMException is caught below, where it is translated into a ModelState error;
            // any other exception leaves the method.
            try
            {
                // Resolved once up front and used after creation by the Attribute and TaggedValue
                // branches, to write properties that CreateArtefact does not take.
                IEnterpriseArchitectStore eaStoreForPostCreate = EnterpriseArchitectStoreFactory.Resolve(repoId);

                // Each case maps the kind-specific entries of updateData onto the two string
                // arguments of CreateArtefact, usually a name followed by a type. Kinds without a
                // case fall through to the final return null.
                switch (createKind)
                {
                    case DetailKind.Diagram:
                        // A Diagram is created either from an explicit Type or, when Type is null,
                        // from an MDG technology; the Type path requires only a Name.
                        if (updateData[ModelEntityArtefact.Type] != null)
                        {
                            if (updateData[ModelEntity.Name] == null)
                            {
                                controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                            }
                            if (updateData[ModelEntityArtefact.Type] == null)
                            {
                                controllerContext.ModelState.AddModelError("Type", localizer["Type can not be empty!"]);
                            }

                            // ErrorCount counts every error in ModelState, including any added
                            // before this method ran, so earlier binding errors also stop creation
                            // here.
                            if (controllerContext.ModelState.ErrorCount != 0)
                            {
                                return null;
                            }

                            // Type goes in the second value position, so a map holding a Name and
                            // a Type creates a diagram with that name and type.
                            return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                                updateData[ModelEntityArtefact.Type], createdUser);
                        }

                        // MDG path: Name, MDGTechnologyType and MDGTechnologyName are all
                        // required, and every missing one is reported before the method returns.
                        if (updateData[ModelEntity.Name] == null)
                        {
                            controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                        }
                        if (updateData[ModelEntityDiagram.MDGTechnologyType] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyType", localizer["MDGTechnologyType can not be empty!"]);
                        }
                        if (updateData[ModelEntityDiagram.MDGTechnologyName] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyName", localizer["MDGTechnologyName can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        // Only MDGTechnologyType is sent as the type value; MDGTechnologyName is
                        // checked above but not passed on.
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityDiagram.MDGTechnologyType], createdUser);

                    // An Element follows the same two paths as a Diagram, with the MDG keys read
                    // from ModelEntityElement instead.
                    case DetailKind.Element:
                        if (updateData[ModelEntityArtefact.Type] != null)
                        {
                            if (updateData[ModelEntity.Name] == null)
                            {
                                controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                            }
                            if (updateData[ModelEntityArtefact.Type] == null)
                            {
                                controllerContext.ModelState.AddModelError("Type", localizer["Type can not be empty!"]);
                            }

                            if (controllerContext.ModelState.ErrorCount != 0)
                            {
                                return null;
                            }

                            return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                                updateData[ModelEntityArtefact.Type], createdUser);
                        }

                        if (updateData[ModelEntity.Name] == null)
                        {
                            controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                        }
                        if (updateData[ModelEntityElement.MDGTechnologyType] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyType", localizer["MDGTechnologyType can not be empty!"]);
                        }
                        if (updateData[ModelEntityElement.MDGTechnologyName] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyName", localizer["MDGTechnologyName can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        // As with diagrams, only MDGTechnologyType reaches CreateArtefact on the
                        // MDG path.
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityElement.MDGTechnologyType], createdUser);

                    // A Package requires only a Name; ModelEntityArtefact.Type is forwarded as is
                    // and may be null.
                    case DetailKind.Package:
                        if (updateData[ModelEntity.Name] == null)
                        {
                            controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityArtefact.Type], createdUser);

                    // An Attribute gets a default type rather than a validation error when Type is
                    // null.
                    case DetailKind.Attribute:
                        if (updateData[ModelEntity.Name] == null)
                        {
                            controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                        }
                        if (updateData[ModelEntityAttribute.Type] == null)
                        {
                            // The default is written back into updateData, so the caller's
                            // dictionary changes and the later property save also carries Type
                            // "text".
                            updateData[ModelEntityAttribute.Type] = "text";
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        // Creation only sets up the attribute with a name and a type; its other
                        // properties are saved in a second call once the new GUID is known.
                        IDictionary<string, string> createdKeys = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind,
                            createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityAttribute.Type], createdUser);

                        // The follow-up save runs only when creation returned a map containing the
                        // new attribute's GUID; otherwise createdKeys is returned without it.
                        if (createdKeys != null && createdKeys.TryGetValue(ModelEntity.GUID, out var createdAttributeGuid))
                        {
                            // Copies every entry of updateData into an object-valued map, the
                            // shape SaveAttributePropAsync takes, so defaults can be added without
                            // changing updateData further.
                            Dictionary<string, object> modelAttrPropsToSave = updateData
                                .Select(kvp => new { key = kvp.Key, val = (object)kvp.Value })
                                .ToDictionary(item => item.key, item => (object)item.val);

                            // Each block below fills in a default when its key is absent or its
                            // value is null, empty or whitespace. For example, updateData {Name:
                            // "Id"} ends up with Type "text", Scope "Public", Containment and
                            // ContainerType "Not Specified", LowerBound "1" and UpperBound "1".
                            if (!modelAttrPropsToSave.TryGetValue(ModelEntityAttribute.Scope, out var scopeObj) || string.IsNullOrWhiteSpace(scopeObj?.ToString()))
                            {
                                modelAttrPropsToSave[ModelEntityAttribute.Scope] = "Public";
                            }

                            if (!modelAttrPropsToSave.TryGetValue(ModelEntityAttribute.Containment, out var containmentObj) || string.IsNullOrWhiteSpace(containmentObj?.ToString()))
                            {
                                modelAttrPropsToSave[ModelEntityAttribute.Containment] = "Not Specified";
                            }

                            if (!modelAttrPropsToSave.TryGetValue(ModelEntityAttribute.ContainerType, out var containerTypeObj) || string.IsNullOrWhiteSpace(containerTypeObj?.ToString()))
                            {
                                modelAttrPropsToSave[ModelEntityAttribute.ContainerType] = "Not Specified";
                            }

                            // The bounds use literal keys rather than ModelEntityAttribute
                            // constants; defaulting both to "1" gives a multiplicity of exactly
                            // one.
                            if (!modelAttrPropsToSave.TryGetValue("LowerBound", out var lowerBoundObj) || string.IsNullOrWhiteSpace(lowerBoundObj?.ToString()))
                            {
                                modelAttrPropsToSave["LowerBound"] = "1";
                            }

                            if (!modelAttrPropsToSave.TryGetValue("UpperBound", out var upperBoundObj) || string.IsNullOrWhiteSpace(upperBoundObj?.ToString()))
                            {
                                modelAttrPropsToSave["UpperBound"] = "1";
                            }

                            // Validation for this save goes through objectValidator and
                            // controllerContext. Unless the call throws, createdKeys is returned
                            // whatever it reports.
                            await eaStoreForPostCreate.SaveAttributePropAsync(
                                createdAttributeGuid,
                                modelAttrPropsToSave,
                                objectValidator,
                                controllerContext);
                        }

                        return createdKeys;

                    // An Operation requires a Name; its return type from
                    // ModelEntityOperation.Return fills the type position and may be null.
                    case DetailKind.Operation:
                        if (updateData[ModelEntity.Name] == null)
                        {
                            controllerContext.ModelState.AddModelError("Name", localizer["Name can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntity.Name],
                            updateData[ModelEntityOperation.Return], createdUser);

                    case DetailKind.TaggedValue:
                        // A tagged value is named by its Property entry. Unlike the other kinds,
                        // both a missing key and a blank or whitespace-only name are rejected, and
                        // the error is filed under "ModelMV".
                        if (!updateData.TryGetValue(ModelEntityTaggedValue.Property, out var newTagName) ||
                            string.IsNullOrWhiteSpace(newTagName))
                        {
                            controllerContext.ModelState.AddModelError("ModelMV", localizer["Name can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        // Property and Value are passed as the name and type arguments. The
                        // returned map is expected to carry the new tag's numeric PropertyID.
                        IDictionary<string, string> createdTaggedValueKeys = await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind,
                            createKind, updateData[ModelEntityTaggedValue.Property],
                            updateData[ModelEntityTaggedValue.Value], createdUser);

                        // The follow-up save needs an integer id. It is skipped when the map is
                        // null, lacks PropertyID or holds a non-numeric value, and the keys are
                        // still returned.
                        if (createdTaggedValueKeys != null &&
                            createdTaggedValueKeys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var createdTaggedValueKey) &&
                            int.TryParse(createdTaggedValueKey, out int createdTaggedValue))
                        {
                            // Value is stored under both "StructuralValue" and "Value". Absent
                            // entries become null, except Notes, which defaults to an empty
                            // string. For example, {Property: "Owner", Value: "Team A"} yields
                            // Owner, Team A, Team A and "".
                            Dictionary<string, object> modelTvPropsToSave = new Dictionary<string, object>
                            {
                                [ModelEntityTaggedValue.Property] = updateData.TryGetValue(ModelEntityTaggedValue.Property, out var tvProperty) ? tvProperty : null,
                                ["StructuralValue"] = updateData.TryGetValue(ModelEntityTaggedValue.Value, out var tvValue) ? tvValue : null,
                                ["Value"] = updateData.TryGetValue(ModelEntityTaggedValue.Value, out var tvValueAlt) ? tvValueAlt : null,
                                [ModelEntityTaggedValue.Notes] = updateData.TryGetValue(ModelEntityTaggedValue.Notes, out var tvNotes) ? tvNotes : string.Empty
                            };

                            // The save method depends on what the tag is attached to, and it is
                            // keyed by the parent's GUID and the new id. A parent kind other than
                            // the four listed gets no follow-up save.
                            switch (parentKind)
                            {
                                case DetailKind.Element:
                                    await eaStoreForPostCreate.SaveObjectTaggedValuePropAsync(parentGuid, createdTaggedValue, modelTvPropsToSave,
                                        objectValidator, controllerContext);
                                    break;
                                case DetailKind.Attribute:
                                    await eaStoreForPostCreate.SaveAttributeTaggedValuePropAsync(parentGuid, createdTaggedValue, modelTvPropsToSave,
                                        objectValidator, controllerContext);
                                    break;
                                case DetailKind.Operation:
                                    await eaStoreForPostCreate.SaveOperationTaggedValuePropAsync(parentGuid, createdTaggedValue, modelTvPropsToSave,
                                        objectValidator, controllerContext);
                                    break;
                                case DetailKind.Connector:
                                    await eaStoreForPostCreate.SaveConnectorTaggedValuePropAsync(parentGuid, createdTaggedValue, modelTvPropsToSave,
                                        objectValidator, controllerContext);
                                    break;
                            }
                        }

                        return createdTaggedValueKeys;

                    // Test, Scenario, Risk, Requirement, Issue, File, Effort and Constraint are
                    // forwarded without validation, each passing its own name and type entries.
                    case DetailKind.Test:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityTest.Test],
                            updateData[ModelEntityTest.TestType], createdUser);
                    case DetailKind.Scenario:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityScenario.Scenario],
                            updateData[ModelEntityScenario.ScenarioType], createdUser);
                    case DetailKind.Risk:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityRisk.Risk],
                            updateData[ModelEntityRisk.RiskType], createdUser);
                    // A Resource requires a Role; the Resource entry itself is forwarded unchecked
                    // as the name.
                    case DetailKind.Resource:
                        if (updateData[ModelEntityResource.Role] == null)
                        {
                            controllerContext.ModelState.AddModelError("Role", localizer["Role can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityResource.Resource],
                            updateData[ModelEntityResource.Role], createdUser);
                    case DetailKind.Requirement:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityRequirement.Requirement],
                            updateData[ModelEntityRequirement.ReqType], createdUser);
                    // A Metric requires a MetricType, reported under "Type"; the Metric entry is
                    // forwarded unchecked as the name.
                    case DetailKind.Metric:
                        if (updateData[ModelEntityMetric.MetricType] == null)
                        {
                            controllerContext.ModelState.AddModelError("Type", localizer["Type can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityMetric.Metric],
                            updateData[ModelEntityMetric.MetricType], createdUser);
                    case DetailKind.Issue:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityIssue.Problem],
                            updateData[ModelEntityIssue.ProblemType], createdUser);
                    case DetailKind.File:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityFile.FileName],
                            updateData[ModelEntityFile.Type], createdUser);
                    case DetailKind.Effort:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityEffort.Effort],
                            updateData[ModelEntityEffort.EffortType], createdUser);
                    case DetailKind.Constraint:
                        return await _dcomRepository.CreateArtefact(repoId, parentGuid, parentKind, createKind, updateData[ModelEntityConstraint.Constraint],
                            updateData[ModelEntityConstraint.ConstraintType], createdUser);
                    case DetailKind.Connector:
                        // Connectors also have two paths: an explicit Type, or an MDG technology
                        // when Type is null. Both require StartObjectID and EndObjectID.
                        if (updateData[ModelEntityConnector.Type] != null)
                        {
                            if (updateData[ModelEntityConnector.Type] == null)
                            {
                                controllerContext.ModelState.AddModelError("Type", localizer["Type can not be empty!"]);
                            }

                            if (updateData[ModelEntityConnector.StartObjectID] == null)
                            {
                                controllerContext.ModelState.AddModelError("StartObject", localizer["StartObject can not be empty!"]);
                            }


                            if (updateData[ModelEntityConnector.EndObjectID] == null)
                            {
                                controllerContext.ModelState.AddModelError("EndObject", localizer["EndObject can not be empty!"]);
                            }

                            if (controllerContext.ModelState.ErrorCount != 0)
                            {
                                return null;
                            }

                            // A store for the same repoId is resolved here to look up the start
                            // element.
                            IEnterpriseArchitectStore eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);

                            // StartObjectID holds an integer element id; loading it gives the
                            // element whose GUID becomes the creation parent.
                            var elementRef = (await eaStore.LoadElementItemAsync<int>(int.Parse(updateData[ModelEntityConnector.StartObjectID]))); //get guid from the element id to call on the correct function.
                            // Assigning to RepoTreeBranchElement exposes the Guid used as the
                            // parent below.
                            RepositoryNode.RepoTreeBranchElement item = elementRef;
                            // The connector is created under the start element, as an Element
                            // parent with an empty name. The numeric start and end ids and the
                            // original parentGuid follow as trailing arguments. For example,
                            // StartObjectID "12" and EndObjectID "34" give a connector of the
                            // given Type from element 12 to element 34.
                            return await _dcomRepository.CreateArtefact(repoId, item.Guid, DetailKind.Element, createKind, "",
                                updateData[ModelEntityConnector.Type], createdUser, int.Parse(updateData[ModelEntityConnector.StartObjectID]),
                                int.Parse(updateData[ModelEntityConnector.EndObjectID]), parentGuid);
                        }

                        // MDG path: the technology type and name and both end ids are checked, and
                        // every missing one is reported before the method returns.
                        if (updateData[ModelEntityConnector.MDGTechnologyType] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyType", localizer["MDGTechnologyType can not be empty!"]);
                        }
                        if (updateData[ModelEntityConnector.MDGTechnologyName] == null)
                        {
                            controllerContext.ModelState.AddModelError("MDGTechnologyName", localizer["MDGTechnologyName can not be empty!"]);
                        }

                        if (updateData[ModelEntityConnector.StartObjectID] == null)
                        {
                            controllerContext.ModelState.AddModelError("StartObject", localizer["StartObject can not be empty!"]);
                        }


                        if (updateData[ModelEntityConnector.EndObjectID] == null)
                        {
                            controllerContext.ModelState.AddModelError("EndObject", localizer["EndObject can not be empty!"]);
                        }

                        if (controllerContext.ModelState.ErrorCount != 0)
                        {
                            return null;
                        }

                        IEnterpriseArchitectStore enterpriseArchitectStore = EnterpriseArchitectStoreFactory.Resolve(repoId);

                        var elementRef2 = (await enterpriseArchitectStore.LoadElementItemAsync<int>(int.Parse(updateData[ModelEntityConnector.StartObjectID]))); //get guid from the element id to call on the correct function.
                        RepositoryNode.RepoTreeBranchElement item2 = elementRef2;
                        // Same call shape as the Type path, with MDGTechnologyType as the type
                        // value; MDGTechnologyName is validated but not passed.
                        return await _dcomRepository.CreateArtefact(repoId, item2.Guid, DetailKind.Element, createKind, "",
                            updateData[ModelEntityConnector.MDGTechnologyType], createdUser, int.Parse(updateData[ModelEntityConnector.StartObjectID]),
                            int.Parse(updateData[ModelEntityConnector.EndObjectID]), parentGuid);
                }
            }

            catch (System.Runtime.InteropServices.COMException comEx)
            {
                // TranslateError turns the COM exception into a message stored under "ModelMV", so
                // the caller sees a null result alongside a model error.
                controllerContext.ModelState.AddModelError("ModelMV", ModelDcomErrorVocabulary.TranslateError(comEx));
                return null;
            }

            // Reached only when createKind has no case in the switch; no ModelState error is added
            // for that case.
            return null;
        }
    }
}
