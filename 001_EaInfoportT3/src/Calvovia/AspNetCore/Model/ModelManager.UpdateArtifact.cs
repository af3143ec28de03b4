/*
 * Applies a set of property edits to one artifact of an Enterprise Architect repository, choosing
 * the write path by the artifact's DetailKind. Diagrams, elements, packages, attributes,
 * operations, requirements and tagged values are written through the store resolved for the
 * repository. The other listed kinds go through _dcomRepository.UpdateArtefact with identifying
 * values copied out of keys. On every path the string edits are copied into a string-to-object
 * dictionary before writing. A COMException from any path becomes a ModelState error instead of
 * propagating.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Helpers;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

namespace Calvovia.AspNetCore.Model;

public partial class ModelManager
{
    /// <summary>
    /// Reports COM failures only through controllerContext.ModelState, so callers must inspect it
    /// after awaiting. Which entries keys must hold depends on kind. A missing entry throws
    /// KeyNotFoundException, and a null keys throws NullReferenceException wherever it is read;
    /// neither is caught here. branch is read only for TaggedValue.
    /// </summary>
    public async Task UpdateArtifactAsync(int repoId, string guid,
    IDictionary<string, string> keys, DetailKind kind, IDictionary<string, string> updateData,
    IObjectModelValidator objectValidator, ControllerContext controllerContext, RepoTreeBranch branch = null)
    {
        // Only COMException is handled here, so parse errors, missing keys and the
        // NotImplementedException from the default case still reach the caller.
        try
        {
            // The store is resolved before the switch for every kind, including those that never
            // use it and write through _dcomRepository.
            var enterpriseArchitectStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            switch (kind)
            {
                case DetailKind.Diagram:
                    // The Select/ToDictionary pair keeps each key and boxes its string value as
                    // object, so {"Name":"A"} becomes {"Name":(object)"A"}. Keys cannot collide
                    // here because they come from an existing dictionary.
                    await enterpriseArchitectStore.SaveDiagramPropAsync(guid,
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object),
                            objectValidator, controllerContext);
                    break;
                case DetailKind.Element:
                    await enterpriseArchitectStore.SaveElementPropAsync(guid,
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object),
                            objectValidator, controllerContext);
                    break;
                case DetailKind.Package:
                    await enterpriseArchitectStore.SavePackagePropAsync(guid,
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object),
                            objectValidator, controllerContext);
                    break;
                case DetailKind.Attribute:
                {
                    // An empty keys means guid itself names the attribute. Otherwise
                    // keys[ModelEntity.GUID] replaces guid, so keys {GUID:"x"} saves attribute "x"
                    // whatever guid holds. A non-empty keys without that entry throws.
                    if (keys.Count == 0)
                    {
                        await enterpriseArchitectStore.SaveAttributePropAsync(guid,
                            updateData
                                .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                                .ToDictionary(item => item.key,item => item.val as object),
                                objectValidator, controllerContext);
                        break;
                    }

                    await enterpriseArchitectStore.SaveAttributePropAsync(keys[ModelEntity.GUID],
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object),
                            objectValidator, controllerContext);
                    break;
                }
                case DetailKind.Operation:
                {
                    // Same rule as for attributes: an empty keys writes to guid, and any other
                    // keys must carry ModelEntity.GUID, which then names the operation.
                    if (keys.Count == 0)
                    {
                        await enterpriseArchitectStore.SaveOperationPropAsync(guid,
                            updateData
                                .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                                .ToDictionary(item => item.key,item => item.val as object),
                                objectValidator, controllerContext);
                        break;
                    }

                    await enterpriseArchitectStore.SaveOperationPropAsync(keys[ModelEntity.GUID],
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object),
                            objectValidator, controllerContext);
                    break;
                }
                case DetailKind.TaggedValue:
                {
                    // tmp is built first because the same instance goes to the type conversion and
                    // then to the save. Whatever the conversion leaves in it is what gets written.
                    var tmp = updateData
                        .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object);
                    LeafsConvertor.ConvertTagTypePost(repoId, tmp, enterpriseArchitectStore, controllerContext);
                    // The check counts every error already in ModelState, not only those added by
                    // the conversion. Any earlier error therefore blocks the tagged-value save.
                    if (controllerContext.ModelState.ErrorCount == 0)
                    {
                        // The runtime type of branch decides which owner's tagged value is
                        // written. A null branch, or one of any other type, writes nothing and
                        // adds no error. In each branch, PropertyID goes through int.Parse, so a
                        // non-numeric value throws FormatException.
                        if (branch is RepoTreeBranchElement)
                        {
                            await enterpriseArchitectStore.SaveObjectTaggedValuePropAsync(guid,
                                int.Parse(keys[ModelEntityTaggedValue.PropertyID]), tmp, objectValidator, controllerContext);
                        }
                        else if (branch is RepoTreeBranchAttribute)
                        {
                            await enterpriseArchitectStore.SaveAttributeTaggedValuePropAsync(guid,
                                int.Parse(keys[ModelEntityTaggedValue.PropertyID]), tmp, objectValidator, controllerContext);
                        }
                        else if (branch is Calvovia.EA.Models.RepositoryNode.RepoTreeBranchOperation)
                        {
                            await enterpriseArchitectStore.SaveOperationTaggedValuePropAsync(guid,
                                int.Parse(keys[ModelEntityTaggedValue.PropertyID]), tmp, objectValidator, controllerContext);
                        }
                    }

                    break;
                }
                case DetailKind.Test:
                    // Tests are identified by guid plus both the Test and TestClass values from
                    // keys. kind is passed through so UpdateArtefact receives the artifact type
                    // with the edits.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityTest.Test, keys[ModelEntityTest.Test]},
                        {ModelEntityTest.TestClass, keys[ModelEntityTest.TestClass]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                case DetailKind.Scenario:
                    // A scenario needs only the Scenario entry from keys beside guid.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityScenario.Scenario, keys[ModelEntityScenario.Scenario]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                case DetailKind.Risk:
                    // A risk needs only the Risk entry from keys beside guid.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityRisk.Risk, keys[ModelEntityRisk.Risk]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                case DetailKind.Resource:

                    // A resource needs both the Resource and Role entries; either one missing
                    // throws before anything is written.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityResource.Resource, keys[ModelEntityResource.Resource]},
                        {ModelEntityResource.Role, keys[ModelEntityResource.Role]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                case DetailKind.Requirement:
                    // Requirements go through the store, not _dcomRepository, and ReqID is parsed
                    // to int. A value such as "12" works, while "" or "abc" throws
                    // FormatException.
                    await enterpriseArchitectStore.SaveObjectRequirementPropAsync(guid, int.Parse(keys[ModelEntityRequirement.ReqID]),
                        updateData
                            .Select(kvp => new { key = kvp.Key, val = kvp.Value})
                            .ToDictionary(item => item.key,item => item.val as object), objectValidator, controllerContext);
                    break;
                case DetailKind.Metric:
                    // A metric needs only the Metric entry from keys beside guid.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityMetric.Metric, keys[ModelEntityMetric.Metric]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                
                case DetailKind.Issue:
                    // An issue needs both the Problem and ProblemType entries from keys.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityIssue.Problem, keys[ModelEntityIssue.Problem]},
                        {ModelEntityIssue.ProblemType, keys[ModelEntityIssue.ProblemType]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                case DetailKind.File:
                    // A file needs only the FileName entry from keys beside guid.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityFile.FileName, keys[ModelEntityFile.FileName]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                
                case DetailKind.Effort:
                    // An effort needs only the Effort entry from keys beside guid.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityEffort.Effort, keys[ModelEntityEffort.Effort]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                
                case DetailKind.Constraint:
                    // A constraint needs both the Constraint and ConstraintType entries from keys.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityConstraint.Constraint, keys[ModelEntityConstraint.Constraint]},
                        {ModelEntityConstraint.ConstraintType, keys[ModelEntityConstraint.ConstraintType]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                
                case DetailKind.Connector:
                    // Unlike ReqID and PropertyID, Connector_ID is handed over as the raw string
                    // from keys, without parsing here.
                    await _dcomRepository.UpdateArtefact(repoId, guid, new Dictionary<string, string>
                    {
                        {ModelEntityConnector.Connector_ID, keys[ModelEntityConnector.Connector_ID]}
                    }, updateData.Select(kvp => new { key = kvp.Key, val = kvp.Value})
                        .ToDictionary(item => item.key,item => item.val as object), kind, controllerContext);
                    break;
                    
                default:
                    // A kind without a case throws. The catch below handles only COMException, so
                    // this exception reaches the caller.
                    throw new System.NotImplementedException();
            }
        }
        catch (COMException x)
        {
            // The COM error is translated into a message and stored under the "ModelMV" key. The
            // method then returns normally, so the caller sees the failure only in ModelState.
            controllerContext.ModelState.AddModelError("ModelMV", ModelDcomErrorVocabulary.TranslateError(x));
        }
    }
}
