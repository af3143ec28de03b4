/*
 * Deletes one artefact or element detail from a numbered repository and writes an audit entry for
 * it. It also places existing elements on diagrams. DeleteArtefact gets the repository context by
 * number and switches on DetailKind. It finds the target through the context's async lookups,
 * blocks until the delete finishes, then writes a Delete audit tagged with the caller's
 * name-identifier claim. Sub-items of an element, such as metrics, risks or tests, are found by
 * loading the owning element by guid and matching on values from the keys dictionary; connector
 * tagged values are reached through _dcom instead. AddElementOnDiagram follows the same
 * context-then-audit pattern and records an Update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.Operation;
using Calvovia.EntArch.Repository.Entity.Package;
using Calvovia.EntArch.Repository.Entity.Attribute;
using Calvovia.EntArch.Repository.Factories;
using EaInfoportT3.AuditLog;
using EaInfoportT3.EntArch;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services.EaDcom
{
    public partial class DcomRepository
    {
        /// <summary>
        /// Used here only for the debug line written when AddElementOnDiagram starts.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        /// <summary>
        /// Indexed by repository number to reach a connector by its integer id. This is the one
        /// lookup in the file that does not go through the EntArch context.
        /// </summary>
        private readonly Dcom _dcom;
        /// <summary>
        /// Receives one WriteAudit call after each successful delete or diagram update. Some
        /// callers pass the owning element id as an extra argument.
        /// </summary>
        private readonly IAuditServiceEADbChange _auditService;
        /// <summary>
        /// Maps a repository number to the EntArch database context that every lookup and delete in
        /// this file runs against.
        /// </summary>
        private readonly InfoportEntArchDbService _infoportEntArchDbService;

        /// <summary>
        /// The work runs inside Task.Run and blocks on each async call with Result or Wait. Any
        /// exception, including a LINQ Single with no match or several matches, ends up in the
        /// returned task rather than being thrown to the caller directly. A kind with no case, or
        /// EffortCategory or RiskCategory, completes without deleting or auditing anything.
        /// </summary>
        public Task DeleteArtefact(int repo, string guid, IDictionary<string, string> keys, DetailKind kind, ControllerContext controllerContext)
        {
            return Task.Run(() =>
            {
                
                // If HttpContext.User is null, the null-conditional operator short-circuits the
                // whole chain and user becomes null. That null is then passed to every audit call.
                var user = controllerContext.HttpContext.User?.FindFirst(
                               "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")
                           .Value;

                // The context is resolved once per call, and every case below uses it.
                var entArchContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

                switch (kind)
                {
                    case DetailKind.Diagram:
                        // The diagram is deleted first and audited afterwards, so the audit entry
                        // only appears after the delete task has finished without throwing.
                        EntArchDiagram diagram = entArchContext.GetDiagramAsync(guid).Result;
                        var resultDiagram = diagram.DeleteAsync();
                        resultDiagram.Wait();
                        _auditService.WriteAudit(kind, diagram, AuditType.Delete, user, repo);
                        break;

                    case DetailKind.Element:
                        var element = entArchContext.GetElementAsync(guid).Result;
                        var result = element.DeleteAsync();
                        result.Wait();
                        _auditService.WriteAudit(kind, element, AuditType.Delete, user, repo);
                        break;

                    case DetailKind.Package:
                        var package = entArchContext.GetPackageAsync(guid).Result;
                        var resultPackage = package.DeleteAsync();
                        resultPackage.Wait();
                        _auditService.WriteAudit(kind, package, AuditType.Delete, user, repo);
                        break;

                    case DetailKind.Attribute:
                        // With an empty keys dictionary the guid argument identifies the
                        // attribute. Otherwise the dictionary's GUID entry is used, and the
                        // indexer throws KeyNotFoundException if that entry is absent.
                        var attr = entArchContext
                            .GetAttributeAsync(keys.Count == 0 ? guid : keys[ModelEntity.GUID]).Result;

                        var attrResult = attr.DeleteAsync();
                        attrResult.Wait();
                        _auditService.WriteAudit(kind, attr, AuditType.Delete, user, repo);
                        break;

                    case DetailKind.Operation:
                        // Same key choice as for attributes: guid when keys is empty, otherwise
                        // the GUID entry.
                        var oper = entArchContext.GetOperationAsync(keys.Count == 0
                            ? guid
                            : keys[ModelEntity.GUID]).Result;
                        var operResult = oper.DeleteAsync();
                        operResult.Wait();
                        _auditService.WriteAudit(kind, oper, AuditType.Delete, user, repo);
                        break;

                    // The owner of a tagged value is unknown here, so guid is tried as an element,
                    // then an attribute, then an operation, and finally as an integer connector
                    // id. The first owner found ends the case, whether or not the later kinds
                    // would also match.
                    case DetailKind.TaggedValue:

                        string keyTaggedValue;

                        // If PropertyID is missing, keyTaggedValue stays null.
                        // Convert.ToInt32(null) returns 0, so the filters below would then look
                        // for a tagged value with Id 0.
                        keys.TryGetValue("PropertyID", out keyTaggedValue);

                        var elementAsync = entArchContext.GetElementAsync(guid).Result;

                        if (elementAsync != null)
                        {
                            // Single requires exactly one tagged value with that Id on the
                            // element. Zero or several matches throw, and the exception faults the
                            // task.
                            EntArchElementTaggedValue taggedValue = elementAsync.GetTaggedValuesAsync().Result.Where(x => x.Id == Convert.ToInt32(keyTaggedValue))
                                .Single();
                            var resultTaggedValue = taggedValue.DeleteAsync();
                            resultTaggedValue.Wait();
                            _auditService.WriteAudit(kind, taggedValue, AuditType.Delete, user, repo);
                            // Leaves the switch so the attribute, operation and connector lookups
                            // below are skipped.
                            break;
                        }

                        // Reached only when no element has this guid.
                        var attributeAsync = entArchContext.GetAttributeAsync(guid).Result;

                        if (attributeAsync != null)
                        {
                            EntArchAttributeTaggedValue tv = attributeAsync
                                .GetTaggedValuesAsync().Result
                                .Where(x => x.Id == Convert.ToInt32(keyTaggedValue))
                                .Single();
                            var resultTaggedValue2 = tv.DeleteAsync();
                            resultTaggedValue2.Wait();
                            _auditService.WriteAudit(kind, tv, AuditType.Delete, user, repo);
                            break;
                        }

                        // Reached only when guid names neither an element nor an attribute.
                        var operationAsync = entArchContext.GetOperationAsync(guid).Result;

                        if (operationAsync != null)
                        {
                            EntArchOperationTaggedValue operationTv = operationAsync
                                .GetTaggedValuesAsync().Result
                                .Where(x => x.Id == Convert.ToInt32(keyTaggedValue))
                                .Single();
                            var resultTaggedValue3 = operationTv.DeleteAsync();
                            resultTaggedValue3.Wait();
                            _auditService.WriteAudit(kind, operationTv, AuditType.Delete, user, repo);
                            break;
                        }

                        int connectorId;
                        // A guid that is not an integer cannot be a connector id, so the case ends
                        // without deleting anything or writing an audit.
                        if (!int.TryParse(guid, out connectorId))
                        {
                            break;
                        }

                        // Connector tagged values are removed through the _dcom entry for this
                        // repository instead of the EntArch context.
                        EA.Connector eaConnector = _dcom[repo].GetConnectorByID(connectorId);
                        if (eaConnector == null)
                        {
                            break;
                        }

                        EA.Collection connectorTags = eaConnector.TaggedValues;
                        string keyConnectorTag;
                        keys.TryGetValue("PropertyID", out keyConnectorTag);
                        // Unlike the Convert.ToInt32 calls above, int.Parse throws on a missing or
                        // non-numeric PropertyID.
                        int tagId = int.Parse(keyConnectorTag);

                        // Linear scan by position. The loop stops at the first tag whose TagID
                        // matches, so only one tag is removed and audited. If no tag matches,
                        // nothing is written.
                        for (short i = 0; i < connectorTags.Count; i++)
                        {
                            var connectorTag = (EA.ConnectorTag)connectorTags.GetAt(i);
                            if (connectorTag.TagID == tagId)
                            {
                                // Deletes by index. The audit that follows still uses the tag
                                // object fetched before the delete.
                                connectorTags.DeleteAt(i, true);
                                _auditService.WriteAudit(kind, connectorTag, AuditType.Delete, user, repo);
                                break;
                            }
                        }
                        break;


                    case DetailKind.Metric:

                        string keyMetric;

                        // Metrics are matched by the value under the Name key.
                        keys.TryGetValue("Name", out keyMetric);

                        var elementMetric = entArchContext.GetElementAsync(guid).Result;

                        // Exactly one metric of this element must carry that name, or Single
                        // throws.
                        var metric = elementMetric.GetMetricsAsync().Result
                            .Where(x => x.Name == keyMetric).Single();

                        var resultMetricDelete = metric.DeleteAsync();
                        resultMetricDelete.Wait();
                        // For element sub-items, the owning element's id is passed as a string
                        // alongside the deleted item.
                        _auditService.WriteAudit(kind, metric, AuditType.Delete, user, repo, 
                            elementMetric.Id.ToString());
                        break;

                    case DetailKind.Risk:
                        
                        // Calvovia.AspNetCore.Model.ModelEntityRisk.Risk
                        
                        string keyRisk;
                        
                        // The risk's name is read from the entry keyed by ModelEntityRisk.Risk. A
                        // missing entry leaves keyRisk null, which matches only a risk whose Name
                        // is null.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityRisk.Risk, out keyRisk);
                        
                        var elementRisk = entArchContext.GetElementAsync(guid).Result;
                        
                        // Exactly one risk with that name must exist on the element.
                        var risk = elementRisk.GetRisksAsync().Result
                            .Where(x => x.Name == keyRisk).Single();

                        var resultRiskDelete = risk.DeleteAsync();
                        resultRiskDelete.Wait();
                        _auditService.WriteAudit(kind, risk, AuditType.Delete, user, repo, 
                            elementRisk.Id.ToString());
                        break;
                    
                    // Calvovia.AspNetCore.Model.ModelEntityEffort.Effort
                    case DetailKind.Effort:
                        
                        string keyEffort;
                        
                        // A missing Effort entry leaves keyEffort null, so the match below then
                        // needs an effort with a null name.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityEffort.Effort, out keyEffort);
                        
                        var elementEffort = entArchContext.GetElementAsync(guid).Result;
                        
                        // Efforts are matched on their name, the value stored under the Effort
                        // key.
                        var effort = elementEffort.GetEffortsAsync().Result
                            .Where(x => x.Name == keyEffort).Single();

                        var resultEffortDelete = effort.DeleteAsync();
                        resultEffortDelete.Wait();
                        _auditService.WriteAudit(kind, effort, AuditType.Delete, user, repo, 
                            elementEffort.Id.ToString());
                        break;
                    
                    // Calvovia.AspNetCore.Model.ModelEntityEffort.Effort & RequirementID
                    case DetailKind.Requirement:
                        string keyRequirement;

                        string keyDescription;
                        
                        // Only the RequirementID entry takes part in the match below.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityEffort.Effort, out keyDescription);
                        keys.TryGetValue("RequirementID", out keyRequirement);

                        var elementRequirement = entArchContext.GetElementAsync(guid).Result;

                        // A missing RequirementID gives Convert.ToInt32(null) = 0, so the filter
                        // then looks for requirement Id 0.
                        var requirement = elementRequirement.GetRequirementsAsync().Result
                            .Where(x => x.Id == Convert.ToInt32(keyRequirement))
                            .Single();

                        var resultRequirementDelete = requirement.DeleteAsync();
                        resultRequirementDelete.Wait();
                        _auditService.WriteAudit(kind, requirement, AuditType.Delete, user, repo, 
                            elementRequirement.Id.ToString());
                        
                        break;
                    
                    // Id: Calvovia.AspNetCore.Model.ModelEntityConstraint.Object_ID & Calvovia.AspNetCore.Model.ModelEntityConstraint.Constraint & Calvovia.AspNetCore.Model.ModelEntityConstraint.ConstraintType
                    case DetailKind.Constraint:
                        
                        string keyElementId;

                        string keyConstraint;
                        string keyConstraintType;

                        // Only the Constraint and ConstraintType entries are used in the match.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityConstraint.Object_ID, out keyElementId);

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityConstraint.Constraint, out keyConstraint);
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityConstraint.ConstraintType, out keyConstraintType);
                        
                        var elementConstraint = entArchContext.GetElementAsync(guid).Result;

                        // The constraint's name and type must match exactly one row.
                        var constraint = elementConstraint.GetConstraintsAsync().Result
                            .Where(x => x.Name == keyConstraint && x.Type == keyConstraintType)
                            .Single();

                        var resultRequirementConstraint = constraint.DeleteAsync();
                        resultRequirementConstraint.Wait();
                        _auditService.WriteAudit(kind, constraint, AuditType.Delete, user, repo, 
                            elementConstraint.Id.ToString());
                        break;
                    
                    // Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario
                    case DetailKind.Scenario:
                        string keyScenario;

                        // The scenario is matched on name alone, so two scenarios sharing a name
                        // on one element make Single throw.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario, out keyScenario);

                        var elementScenario = entArchContext.GetElementAsync(guid).Result;

                        var scenario = elementScenario.GetScenariosAsync().Result
                            .Where(x => x.Name == keyScenario)
                            .Single();

                        var resultScenarioDelete = scenario.DeleteAsync();
                        resultScenarioDelete.Wait();
                        _auditService.WriteAudit(kind, scenario, AuditType.Delete, user, repo, 
                            elementScenario.Id.ToString());
                        break;
                    
                
                    // Calvovia.AspNetCore.Model.ModelEntityFile.FileName
                    case DetailKind.File:
                        
                        string keyFileName;

                        // Files are matched by name, using the value under the FileName key.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityFile.FileName, out keyFileName);

                        var elementFile = entArchContext.GetElementAsync(guid).Result;

                        // Exactly one attached file with that name must exist on the element.
                        var file = elementFile.GetFilesAsync().Result
                            .Where(x => x.Name == keyFileName)
                            .Single();

                        var resultFileDelete = file.DeleteAsync();
                        resultFileDelete.Wait();
                        _auditService.WriteAudit(kind, file, AuditType.Delete, user, repo, 
                            elementFile.Id.ToString());
                        break;
                    
                    // Id: Calvovia.AspNetCore.Model.ModelEntityResource.Object_ID & Calvovia.AspNetCore.Model.ModelEntityResource.Resource & Calvovia.AspNetCore.Model.ModelEntityResource.Role
                    case DetailKind.Resource:
                        
                        string keyResourceId;

                        string keyResource;
                        string keyRole;

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityResource.Object_ID, out keyResourceId);

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityResource.Resource, out keyResource);
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityResource.Role, out keyRole);


                        // As in the other sub-item cases, guid identifies the owning element, not
                        // the resource itself.
                        var elementResource = entArchContext.GetElementAsync(guid).Result;

                        // Resource is compared with the name and Role with the role. The Object_ID
                        // key is read but plays no part in the match.
                        var resource = elementResource.GetResourcesAsync().Result
                            .Where(x => x.Name == keyResource && x.Role == keyRole)
                            .Single();

                        var resultResourceDelete = resource.DeleteAsync();
                        resultResourceDelete.Wait();
                        _auditService.WriteAudit(kind, resource, AuditType.Delete, user, repo, 
                            elementResource.Id.ToString());
                        break;

                    // Id: Calvovia.AspNetCore.Model.ModelEntityTest.Object_ID & Calvovia.AspNetCore.Model.ModelEntityTest.Test & Calvovia.AspNetCore.Model.ModelEntityTest.TestClass
                    case DetailKind.Test:
                        
                        string keyTestId;

                        string keyTest;
                        string keyTestClass;

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityTest.Object_ID, out keyTestId);

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityTest.Test, out keyTest);
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityTest.TestClass, out keyTestClass);


                        // The element is loaded by guid. Its tests are then filtered on both name
                        // and class.
                        var elementTest = entArchContext.GetElementAsync(guid).Result;

                        // Test is compared with the name and TestClass with the class.
                        var test = elementTest.GetTestsAsync().Result
                            .Where(x => x.Name == keyTest && x.Class.ToString() == keyTestClass)
                            .Single();

                        var resultTestDelete = test.DeleteAsync();
                        resultTestDelete.Wait();
                        _auditService.WriteAudit(kind, test, AuditType.Delete, user, repo, 
                            elementTest.Id.ToString());
                        break;

                    // Id: Calvovia.AspNetCore.Model.ModelEntityIssue.Object_ID & Calvovia.AspNetCore.Model.ModelEntityIssue.Problem & Calvovia.AspNetCore.Model.ModelEntityIssue.ProblemType
                    case DetailKind.Issue:
                        string keyIssueId;

                        string keyProblem;
                        string keyProblemType;

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityIssue.Object_ID, out keyIssueId);

                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityIssue.Problem, out keyProblem);
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityIssue.ProblemType, out keyProblemType);


                        var elementIssue = entArchContext.GetElementAsync(guid).Result;

                        // An issue is identified by the Problem and ProblemType pair, compared
                        // with Name and Type.
                        var issue = elementIssue.GetIssuesAsync().Result
                            .Where(x => x.Name == keyProblem && x.Type == keyProblemType)
                            .Single();

                        var resultIssueDelete = issue.DeleteAsync();
                        resultIssueDelete.Wait();
                        _auditService.WriteAudit(kind, issue, AuditType.Delete, user, repo, 
                            elementIssue.Id.ToString());
                        break;

                    // No action is taken for either category kind, and no audit is written.
                    case DetailKind.EffortCategory:
                        break;
                    case DetailKind.RiskCategory:
                        break;
                    case DetailKind.Connector:

                        string keyConnectorId;

                        // Connector_ID is parsed with int.Parse inside the filter, so a missing or
                        // non-numeric value throws.
                        keys.TryGetValue(Calvovia.AspNetCore.Model.ModelEntityConnector.Connector_ID, out keyConnectorId);

                        // Here guid names the element owning the connector; the integer id from
                        // keys selects one of its connectors.
                        var elementConnector = entArchContext.GetElementAsync(guid).Result;
                        var connector = elementConnector.GetConnectorsAsync().Result
                            .Where(x => x.Id == int.Parse(keyConnectorId)).Single();

                        var resultConnectorDelete = connector.DeleteAsync();
                        resultConnectorDelete.Wait();
                        _auditService.WriteAudit(kind, connector, AuditType.Delete, user, repo, 
                            elementConnector.Id.ToString());
                        break;

                }

            });
        }


        /// <summary>
        /// Blocks on each async call and returns true whenever it finishes. A failed lookup or
        /// insert throws instead of returning false.
        /// </summary>
        public bool AddElementOnDiagram(int repo, string diagramGuid, string elementGuid, Rectangle position, ControllerContext controllerContext)
        {
            // Logs the repository number and both guids at the start; no matching message is
            // logged at the end.
            _logger.LogDebug("AddElementOnDiagram {repo} {diagramGuid} {elementGuid} starting", repo, diagramGuid, elementGuid);

            // Same claim lookup as in DeleteArtefact; a null User yields a null user name.
            var user = controllerContext.HttpContext.User?.FindFirst(
                           "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")
                       .Value;

            var entArchContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

            // Both the diagram and the element must exist, since the insert below reads the
            // diagram's objects and attaches the element.
            var diagram = entArchContext.GetDiagramAsync(diagramGuid).Result;
            var elem = entArchContext.GetElementAsync(elementGuid).Result;

            // The third argument is the current object count plus one; with three objects already
            // on the diagram, the new one gets 4. The rectangle keeps Left and Top, uses Right −
            // Left as width and Top − Bottom as height. For example, Left 10, Top 80, Right 110,
            // Bottom 20 gives a width of 100 and a height of 60.
            var newDiagObj = EntArchFactoryDiagramLeafs.AddObjectAsync(diagram, elem,
                diagram.GetDiagramObjectsAsync().Result.Count() +1,
                new Rectangle(position.Left, position.Top,
                    position.Right - position.Left,
                    position.Top - position.Bottom)).Result;

            // The change is audited against the diagram as an Update, not as a new element.
            _auditService.WriteAudit(DetailKind.Diagram, diagram, AuditType.Update, user, repo);

            return true;
        }

        /// <summary>
        /// Create a diagram for composite elements
        /// </summary>
        /// <param name="element">element to create diagram for</param>
        /// <returns>composite diagram</returns>
        private EntArchDiagram CreateCompositeDiagram(EntArchElement element)
        {
            // The diagram goes into the element's own package and takes the element's name. The
            // call blocks until the insert finishes.
            EntArchDiagram diag = EntArchFactoryDiagrams.InsertDiagramAsync(element.Package, element.Name).Result;
            return diag;
        }
    }
}
