/*
 * Creates and clones modelling artefacts in a numbered repository and returns identifiers the
 * caller can use to find the new item. CreateArtefact first chooses a branch by the kind of the
 * parent (package, element, attribute, operation or connector). It then chooses by the kind of the
 * child to create, calls the matching repository factory, and writes one audit record per created
 * item. CloneArtefact deep-copies an element or package branch, renames the copy and audits it.
 * Both methods open the repository context for the given repo number through
 * _infoportEntArchDbService and run their blocking calls inside Task.Run.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EntArch.Reconciliation.Clonners;
using Calvovia.EntArch.Repository;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Factories;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using EaInfoportT3.AuditLog;
using EaInfoportT3.EntArch;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore.Storage;
using Microting.EntityFrameworkCore.MySql;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.EaDcom;

public partial class DcomRepository
{
    /// <summary>
    /// The returned dictionary's keys depend on what was created. Diagrams, elements, packages,
    /// attributes and operations return ModelEntity.GUID. Connectors return Connector_ID, tagged
    /// values return PropertyID, and requirements return ReqID. The other element leaves return the
    /// parent element id plus their name and some type fields. startObject and endObject are read
    /// only when createKind is Connector. Any parent/child combination not listed in the switches
    /// creates nothing and returns an empty dictionary.
    /// </summary>
    public async Task<IDictionary<string, string>> CreateArtefact(int repo, string parentGuid, 
        DetailKind parentKind, DetailKind createKind, string name, string type, ApplicationUser createdUser, 
        int startObject = 0, int endObject = 0, string diagramGuid = null)
    {
        // Every repository and factory call below is awaited synchronously with .Result. The whole
        // body therefore runs on a thread-pool thread, and only the outer await is asynchronous.
        var result = await Task.Run(() =>
        {
            var properties = new Dictionary<string, string>();
            // The context is resolved per call from the repo number, so every lookup below reads
            // from that repository only.
            var repoContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

            // The first switch selects how parentGuid is resolved. For most kinds it is a GUID.
            // For a Connector parent it is parsed as an integer connector id.
            switch (parentKind)
            {
                case DetailKind.Package:
                    // The parent is first looked up as a package. If that returns null, it falls
                    // back to the top-level models, comparing GUIDs case-insensitively, so "{ABC}"
                    // matches "{abc}". If neither source yields a match, the call throws before
                    // anything is created.
                    var parentPackage = repoContext.GetPackageAsync(parentGuid).Result ??
                                        repoContext.GetModelsAsync().Result.FirstOrDefault(m =>
                                            string.Equals(m.Guid, parentGuid, StringComparison.OrdinalIgnoreCase))
                        ?? throw new InvalidOperationException($"Package {parentGuid} was not found!");

                    switch (createKind)
                    {
                        case DetailKind.Diagram:
                            // The factory inserts the diagram with empty strings for its last two
                            // arguments. Version and author are set afterwards and persisted by
                            // UpdateAsync.
                            var diagram = EntArchFactoryDiagrams.InsertDiagramAsync(parentPackage, name, type, "", "").Result;
                            diagram.Version = ARTEFACT_DEFAULT_VERSION;
                            diagram.Author = createdUser.GetFullName();
                            diagram.UpdateAsync();
                            _auditService.WriteAudit(createKind, diagram, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, diagram.Guid);
                            break;
                        case DetailKind.Element:
                            // Elements follow the same insert-then-update pattern as diagrams.
                            // They also call SetTrackedElementAuthor before the update, so its
                            // changes go out with the same UpdateAsync call.
                            var element = EntArchFactoryElements.InsertElementAsync(parentPackage, name, type, "", "").Result;
                            element.Version = ARTEFACT_DEFAULT_VERSION;
                            element.Author = createdUser.GetFullName();
                            // Version and Author are assigned before this call, so
                            // SetTrackedElementAuthor sees the element with its author already
                            // filled in.
                            SetTrackedElementAuthor(element);
                            element.UpdateAsync();
                            _auditService.WriteAudit(createKind, element, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, element.Guid);
                            break;
                        case DetailKind.Package:
                            // For a package, the author is stored on its AssociatedElement rather
                            // than on the package object itself.
                            var package = EntArchFactoryPackages.InsertPackageAsync(parentPackage, name, "").Result;
                            package.Version = ARTEFACT_DEFAULT_VERSION;
                            package.AssociatedElement.Author = createdUser.GetFullName();
                            SetTrackedElementAuthor(package.AssociatedElement);
                            package.UpdateAsync(); // Also updates annotated element
                            _auditService.WriteAudit(createKind, package, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, package.Guid);
                            break;
                        case DetailKind.Connector:
                            // Under a package parent, the connector's ends come from the integer
                            // ids startObject and endObject, not from parentGuid. The parent
                            // package is resolved but not passed to the connector factory.
                            var startElement = repoContext.GetElementAsync(startObject).Result;
                            var endElement = repoContext.GetElementAsync(endObject).Result;
                            // Connectors receive no version or author, and no UpdateAsync follows.
                            // The result reports the numeric connector id instead of a GUID.
                            var connector = EntArchFactoryConnectors.ConnectElementAsync(startElement, endElement, type, "", "", "", "Source -> Destination").Result;
                            _auditService.WriteAudit(createKind, connector, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntityConnector.Connector_ID, connector.Id.ToString());
                            break;
                    }

                    break;


                // parentGuid is looked up as an element here, with no fallback of the kind the
                // package branch has.
                case DetailKind.Element:
                    var parentElement = repoContext.GetElementAsync(parentGuid).Result;

                    switch (createKind)
                    {
                        case DetailKind.Diagram:
                            var diagram = EntArchFactoryDiagrams.InsertDiagramAsync(parentElement, name, type, "", "").Result;
                            diagram.Version = ARTEFACT_DEFAULT_VERSION;
                            diagram.Author = createdUser.GetFullName();
                            diagram.UpdateAsync();
                            _auditService.WriteAudit(createKind, diagram, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, diagram.Guid);
                            break;
                        case DetailKind.Element:
                            var element = EntArchFactoryElements.InsertElementAsync(parentElement, name, type, "", "").Result;
                            element.Version = ARTEFACT_DEFAULT_VERSION;
                            element.Author = createdUser.GetFullName();
                            SetTrackedElementAuthor(element);
                            element.UpdateAsync();
                            _auditService.WriteAudit(createKind, element, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, element.Guid);
                            break;

                        case DetailKind.Attribute:
                            // Attributes and operations are inserted with private visibility and
                            // empty strings for the remaining text arguments. Unlike elements,
                            // they get no version or author before UpdateAsync.
                            var attribute = EntArchFactoryElementLeafs.InsertAttributeAsync(parentElement, name, type, "", "", "",
                                    Calvovia.EntArch.Repository.Entity._Extensions.Visibility.VisibilityPrivate)
                                .Result;
                            attribute.UpdateAsync();
                            _auditService.WriteAudit(createKind, attribute, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, attribute.Guid);
                            break;
                        case DetailKind.Operation:
                            var operation = EntArchFactoryElementLeafs.InsertOperationAsync(parentElement, name, type, "", "", "",
                                    Calvovia.EntArch.Repository.Entity._Extensions.Visibility.VisibilityPrivate)
                                .Result;
                            operation.UpdateAsync();
                            _auditService.WriteAudit(createKind, operation, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntity.GUID, operation.Guid);
                            break;

                        // A tagged value on an element may come back from the factory without a
                        // database id. The block below recovers that id before it is audited and
                        // returned.
                        case DetailKind.TaggedValue:
                            var createdTv = EntArchFactoryTaggedValues.InsertTagAsync(parentElement, name, type, "")
                                .Result;

                            // An Id of 0 is treated as "inserted but id not populated", so the id
                            // is looked up again by name.
                            if (createdTv.Id == 0)
                            {
                                // The element's tagged values are re-read (passing false), keeping
                                // those with the same name and a positive id.
                                var matchingTaggedValues = parentElement.GetTaggedValuesAsync(false).Result
                                    .Where(tag => tag.Name == name && tag.Id > 0)
                                    .ToList();

                                // The recovered id is accepted only if exactly one tag matches.
                                // For example, if two tags named "Owner" already exist, the count
                                // is 2 and the call throws; with no match, the count is 0 and it
                                // also throws.
                                if (matchingTaggedValues.Count != 1)
                                {
                                    throw new InvalidOperationException(
                                        $"TGV '{name}' byla založena, ale její ID nelze jednoznačně určit. " +
                                        $"Počet nalezených záznamů: {matchingTaggedValues.Count}.");
                                }

                                // The single matching row's id is copied onto the created object,
                                // so the audit entry and the returned PropertyID both carry the
                                // real id.
                                createdTv.Id = matchingTaggedValues[0].Id;
                            }

                            _auditService.WriteAudit(createKind, createdTv, AuditType.Create, createdUser.Id, repo);
                            // The id is returned as a string. After the block above, it is the
                            // recovered id whenever the factory had returned 0.
                            properties.Add(ModelEntityTaggedValue.PropertyID, createdTv.Id.ToString());
                            break;

                        // The test-class and test-result values are fixed here. Only the test type
                        // comes from the type string, converted by TestTypeConvertor.FromName.
                        case DetailKind.Test:
                            var test = EntArchFactoryElementLeafs.InsertTestAsync(parentElement, name, 
                                Calvovia.EntArch.Repository.Entity._Extensions.TestClass.TestClassBlackbox,
                                Calvovia.EntArch.Repository.Entity._Extensions.TestResult.TestResultPass,
                                Calvovia.EntArch.Repository.Entity._Extensions.TestTypeConvertor.FromName(type),
                                "", "").Result;
                            _auditService.WriteAudit(createKind, test, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            // No GUID is returned for a test. The caller gets the parent element
                            // id, the test name and its class.
                            properties.Add(ModelEntityTest.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityTest.Test, test.Name);
                            properties.Add(ModelEntityTest.TestClass, test.Class.ToString());
                            break;

                        case DetailKind.Scenario:
                            var scenario = EntArchFactoryElementLeafs.InsertScenarioAsync(parentElement, name,
                                Calvovia.EntArch.Repository.Entity._Extensions.ScenarioTypeConvertor.FromName(type), "").Result;
                            _auditService.WriteAudit(createKind, scenario, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityScenario.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityScenario.Scenario, scenario.Name);
                            break;

                        case DetailKind.Risk:
                            // Risks are inserted with 0 for the numeric argument. The audit call
                            // also receives the parent element id as an extra argument, as the
                            // other leaves do.
                            var risk = EntArchFactoryElementLeafs.InsertRiskAsync(parentElement, name, type, 0, "").Result;
                            _auditService.WriteAudit(createKind, risk, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityRisk.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityRisk.Risk, risk.Name);
                            break;
                        case DetailKind.Resource:
                            // Both date arguments are DateOnly.MinValue, so a new resource starts
                            // with no meaningful dates. The returned Role is read from the created
                            // resource, not from the type argument.
                            var resource = EntArchFactoryElementLeafs.InsertResourceAsync(parentElement, name, type, DateOnly.MinValue, DateOnly.MinValue).Result;
                            _auditService.WriteAudit(createKind, resource, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityResource.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityResource.Resource, resource.Name);
                            properties.Add(ModelEntityResource.Role, resource.Role);
                            break;
                        // Requirements start with fixed defaults for status, difficulty, priority,
                        // stability and requirement type. The type string is passed through
                        // unchanged as the third argument.
                        case DetailKind.Requirement:
                            var requirement = EntArchFactoryElementLeafs.InsertRequirementAsync(parentElement, name,
                                type, Calvovia.EntArch.Repository.Entity._Extensions.RequirementStatus.RequirementStatusValid,
                                Calvovia.EntArch.Repository.Entity._Extensions.RequirementDifficulty.RequirementDifficultyEasy,
                                Calvovia.EntArch.Repository.Entity._Extensions.Priority.PriorityMedium,
                                Calvovia.EntArch.Repository.Entity._Extensions.RequirementStability.RequirementStabilityStable,
                                Calvovia.EntArch.Repository.Entity._Extensions.RequirementType.RequirementTypeFunctional).Result;
                            _auditService.WriteAudit(createKind, requirement, AuditType.Create, createdUser.Id, repo);
                            // Requirements return their numeric id under ReqID. Their audit call,
                            // unlike the other leaves, carries no parent id.
                            properties.Add(ModelEntityRequirement.ReqID, requirement.Id.ToString());
                            break;

                        case DetailKind.Metric:
                            // Metric and effort both convert type through their own FromName
                            // converters and pass 1 as the numeric argument.
                            var metric = EntArchFactoryElementLeafs.InsertMetricAsync(parentElement, name,
                                Calvovia.EntArch.Repository.Entity._Extensions.MetricTypeConvertor.FromName(type), 1, "").Result;
                            _auditService.WriteAudit(createKind, metric, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityMetric.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityMetric.Metric, metric.Name);
                            break;
                        case DetailKind.Issue:
                            var issue = EntArchFactoryElementLeafs.InsertIssueAsync(parentElement, name, type, "").Result;
                            _auditService.WriteAudit(createKind, issue, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityIssue.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityIssue.Problem, issue.Name);
                            properties.Add(ModelEntityIssue.ProblemType, issue.Type);
                            break;
                        case DetailKind.File:
                            var file = EntArchFactoryElementLeafs.InsertFileAsync(parentElement, name,
                                Calvovia.EntArch.Repository.Entity._Extensions.FileTypeConvertor.FromName(type), "").Result;
                            _auditService.WriteAudit(createKind, file, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityFile.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityFile.FileName, file.Name);
                            break;
                        case DetailKind.Effort:
                            var effort = EntArchFactoryElementLeafs.InsertEffortAsync(parentElement, name,
                                Calvovia.EntArch.Repository.Entity._Extensions.EffortTypeConvertor.FromName(type), 1, "").Result;
                            _auditService.WriteAudit(createKind, effort, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityEffort.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityEffort.Effort, effort.Name);
                            break;
                        case DetailKind.Constraint:
                            // Constraint status is fixed to valid, and the constraint type comes
                            // from ConstraintTypeConvertor.FromName(type).
                            var constraint = EntArchFactoryElementLeafs.InsertConstraintAsync(parentElement, name, Calvovia.EntArch.Repository.Entity._Extensions.ConstraintTypeConvertor.FromName(type), Calvovia.EntArch.Repository.Entity._Extensions.ElementConstraintStatus.ElementConstraintStatusValid, "").Result;
                            _auditService.WriteAudit(createKind, constraint, AuditType.Create, createdUser.Id, repo, parentElement.Id.ToString());
                            properties.Add(ModelEntityConstraint.Object_ID, parentElement.Id.ToString());
                            properties.Add(ModelEntityConstraint.Constraint, constraint.Name);
                            properties.Add(ModelEntityConstraint.ConstraintType, constraint.Type);
                            break;

                        // Under an element parent, connectors use the same start and end lookup as
                        // under a package parent. The parent element itself is not used.
                        case DetailKind.Connector:
                            var startElement = repoContext.GetElementAsync(startObject).Result;
                            var endElement = repoContext.GetElementAsync(endObject).Result;
                            var connector = EntArchFactoryConnectors.ConnectElementAsync(startElement, endElement, type, "", "", "", "Source -> Destination").Result;
                            _auditService.WriteAudit(createKind, connector, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntityConnector.Connector_ID, connector.Id.ToString());
                            break;
                    }

                    break;

                // Attribute and operation parents support only tagged-value children. Any other
                // createKind leaves the dictionary empty.
                case DetailKind.Attribute:
                    var parentAttribute = repoContext.GetAttributeAsync(parentGuid).Result;

                    switch (createKind)
                    {
                        case DetailKind.TaggedValue:
                            // Unlike the element branch, these tagged values get no id recovery.
                            // If the factory returns Id 0, "0" is what gets audited and returned.
                            var createTvTask =
                                EntArchFactoryTaggedValues.InsertTagAsync(parentAttribute, name, type, "");
                            var createdTv = createTvTask.Result;
                            _auditService.WriteAudit(createKind, createdTv, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntityTaggedValue.PropertyID, createdTv.Id.ToString());
                            break;
                    }

                    break;

                case DetailKind.Operation:
                    var parentOperation = repoContext.GetOperationAsync(parentGuid).Result;

                    switch (createKind)
                    {
                        case DetailKind.TaggedValue:
                            var createTvTask =
                                EntArchFactoryTaggedValues.InsertTagAsync(parentOperation, name, type, "");
                            var createdTv = createTvTask.Result;
                            _auditService.WriteAudit(createKind, createdTv, AuditType.Create, createdUser.Id, repo);
                            properties.Add(ModelEntityTaggedValue.PropertyID, createdTv.Id.ToString());
                            break;
                    }

                    break;

                // Connector tagged values are written through the _dcom project object for this
                // repo, not through the repository context used by the other branches.
                case DetailKind.Connector:
                    var project = _dcom[repo];

                    // parentGuid must hold a decimal connector id here. int.Parse throws on any
                    // non-numeric text, including an actual GUID.
                    var parentConnector = project.GetConnectorByID(int.Parse(parentGuid));

                    switch (createKind)
                    {
                        case DetailKind.TaggedValue:
                            // AddNew only creates the tag in the collection. Update persists it,
                            // and the TagID read afterwards is the one reported.
                            var newDcomTg = (EA.ConnectorTag)parentConnector.TaggedValues.AddNew(name, type);
                            newDcomTg.Update();
                            // Refresh reloads the connector's tag collection after the new tag is
                            // saved.
                            parentConnector.TaggedValues.Refresh();
                            _auditService.WriteAudit(createKind, newDcomTg, AuditType.Create, createdUser.Id, repo);
                            // The returned PropertyID is the TagID of the new connector tag.
                            properties.Add(ModelEntityTaggedValue.PropertyID, newDcomTg.TagID.ToString());
                            break;
                    }

                    break;
            }

            // The dictionary holds only the entries added by the case that ran. For an unmatched
            // combination, it is returned empty.
            return properties;
        });

        return result;
    }

    /// <summary>
    /// Clones an element or package together with its children and returns the GUID of the copy.
    /// Any other eaKind returns null without touching the repository.
    /// </summary>
    public async Task<string> CloneArtefact(int repo, string eaGuid, ModelType eaKind, ControllerContext controllerContext)
    {
        var result = await Task.Run(() =>
        {
            // The auditing user is taken from the request's NameIdentifier claim. The result is
            // null when HttpContext.User itself is null.
            var userId = controllerContext.HttpContext.User?.FindFirst(ClaimTypes.NameIdentifier).Value;
            var repoContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

            switch (eaKind)
            {
                case ModelType.Element:
                    // The source element is loaded by GUID from the repository chosen by repo.
                    var element = repoContext.GetElementAsync(eaGuid).Result;
                    // Cloner.CloneBranchChildren is called with EntityKind.All, int.MaxValue and
                    // null. The returned object is the new copy, not the source.
                    var clonedElement = Cloner.CloneBranchChildren(element, EntityKind.All, int.MaxValue, null);
                    // The suffix marks the copy in the model, so an element named "Order" becomes
                    // "Order (Clone)".
                    clonedElement.Name = clonedElement.Name + " (Clone)";
                    // Wait blocks until the renamed copy is saved. The audit entry and the
                    // returned GUID therefore refer to a stored item.
                    clonedElement.UpdateAsync().Wait();
                    _auditService.WriteAudit(DetailKind.Element, clonedElement, AuditType.Create, userId, repo);
                    return clonedElement.Guid;

                case ModelType.Package:
                    var package = repoContext.GetPackageAsync(eaGuid).Result;
                    var clonedPackage = Cloner.CloneBranchChildren(package, EntityKind.All, int.MaxValue, null);
                    clonedPackage.Name = clonedPackage.Name + " (Clone)";
                    clonedPackage.UpdateAsync().Wait();
                    _auditService.WriteAudit(DetailKind.Package, clonedPackage, AuditType.Create, userId, repo);
                    return clonedPackage.Guid;
            }

            // Reached for any eaKind other than Element or Package; the caller receives null.
            return null;
        });

        return result;
    }
}
