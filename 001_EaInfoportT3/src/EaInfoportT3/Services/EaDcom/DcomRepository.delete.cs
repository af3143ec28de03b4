/*
 * Deletes repository artefacts and places elements on diagrams for a numbered repository,
 * recording each change with the audit service. DeleteArtefact gets the database context for the
 * repository and branches on the detail kind. It finds the target by GUID, by values from the keys
 * dictionary, or by both, then deletes it and writes a Delete audit entry. AddElementOnDiagram
 * loads a diagram and an element from the same kind of context, adds a diagram object for the
 * element, and audits the diagram as updated. CreateCompositeDiagram inserts a diagram named after
 * an element into that element's package. Every asynchronous call is blocked on with Result or
 * Wait, so the steps in each method run strictly in sequence.
 */
using MailKit.Net.Smtp;
using MailKit;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calvovia.AspNetCore.Model;
using Calvovia.EntArch.Repository.Model.Expression;
using Calvovia.Models.Audit;
using Calvovia.Models.Git;
using Calvovia.Models.Infoport;
using Calvovia.Models.Report;
using EaInfoportT3.ApiModels;
using EaInfoportT3.Data;
using EaInfoportT3.FeatureToggle;
using EaInfoportT3.Infoport;
using EaInfoportT3.ReportEngine;
using EaInfoportT3.ReportEngine.Exceptions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileSystemGlobbing;
using Microsoft.Extensions.Options;
using Microting.EntityFrameworkCore.MySql.Migrations;
using Version = Calvovia.Models.Infoport.Version;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.EntEffectiveEntities;
using Calvovia.EntArch.Repository.Entity.EntGitRepo;
using Calvovia.EntArch.Repository.Entity.EntUsageEntities;
using Calvovia.EntArch.Repository.Entity.Enum;
using Calvovia.EntArch.Repository.Entity.Meta;
using Calvovia.EntArch.Repository.Entity.Package;
using Calvovia.EntArch.Repository.Entity.Property;
using Calvovia.EntArch.Repository.Entity.User;
using Calvovia.EntArch.Repository.Enumerators;
using Calvovia.EntArch.Repository.Enumerators.UsageEnums;
using Calvovia.EntArch.Repository.Factories;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using Calvovia.EntArch.Repository.Model.Meta;
using EaInfoportT3.EntArch;
using EaInfoportT3.Features;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Extensions.Logging;
using EA;
using File = Calvovia.EntArch.Repository.Entity.Element.File;
using TaggedValue = Calvovia.EntArch.Repository.Entity.Property.TaggedValue;

namespace EaInfoportT3.Services.EaDcom
{
	public partial class DcomRepository
    {
		/// <summary>
		/// Removes one artefact or one detail row of an artefact, chosen by kind. For most detail
		/// kinds, guid names the owning element and keys picks the row inside it. The returned task
		/// completes once the deletion and its audit entry are done.
		/// </summary>
		public Task DeleteArtefact(int repo, string guid, IDictionary<string, string> keys, DetailKind kind, ControllerContext controllerContext)
		{
			// The whole body runs on a thread-pool thread. An exception from a lookup, from
			// int.Parse or from Single is captured in the returned task and is seen only when the
			// caller awaits it.
			return Task.Run(() =>
			{
				// The name-identifier claim of the calling user is passed to every audit entry
				// below. The ?. covers only a null User principal.
				var user = controllerContext.HttpContext.User?.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value;

                // One context is fetched per call, and every lookup in the switch goes through it.
                var eaDbContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

                // A kind with no case here falls through: nothing is deleted and no audit entry is
                // written.
                switch (kind)
				{
					case DetailKind.Diagram:
						var diagram = eaDbContext.GetDiagramAsync(guid).Result;
                        var diagramDeleteTask = diagram.DeleteAsync();
                        // The audit entry is written only after the delete has finished. If the
                        // delete fails, Wait throws and no audit entry is written.
                        diagramDeleteTask.Wait();
                        _auditService.WriteAudit(kind, diagram, AuditType.Delete, user, repo);
                        break;
                    case DetailKind.Element:
						var element = eaDbContext.GetElementAsync(guid).Result;
						var elementDeleteTask = element.DeleteAsync();
						elementDeleteTask.Wait();
                        _auditService.WriteAudit(kind, element, AuditType.Delete, user, repo);
                        break;
                    case DetailKind.Package:
						var package = eaDbContext.GetPackageAsync(guid).Result;
                        var packageDeleteTask = package.DeleteAsync();
                        packageDeleteTask.Wait();
                        _auditService.WriteAudit(kind, package, AuditType.Delete, user, repo);
                        break;
                    case DetailKind.Attribute:
						// If keys is empty, guid identifies the attribute itself. Otherwise keys
						// must contain ModelEntity.GUID, or the indexer throws
						// KeyNotFoundException.
						var attribute = eaDbContext.GetAttributeAsync(keys.Count == 0 ? guid : keys[ModelEntity.GUID]).Result;
                        var attributeDeleteTask = attribute.DeleteAsync();
                        attributeDeleteTask.Wait();
                        _auditService.WriteAudit(kind, attribute, AuditType.Delete, user, repo);
                        break;
                    case DetailKind.Operation:
						// Uses the same rule as for attributes: the GUID comes from keys when keys
						// is not empty, and from guid when it is.
						var operation = eaDbContext.GetOperationAsync(keys.Count == 0 ? guid : keys[ModelEntity.GUID]).Result;
                        var operationDeleteTask = operation.DeleteAsync();
                        operationDeleteTask.Wait();
                        _auditService.WriteAudit(kind, operation, AuditType.Delete, user, repo);
                        break;
                    case DetailKind.TaggedValue:
						// If PropertyID is missing, it stays null, and int.Parse throws when a
						// possible owner is found below.
						keys.TryGetValue("PropertyID", out var PropertyID);
						// Possible owners of the tagged value are tried in order: element, then
						// attribute, then operation. The first owner found by guid handles the
						// request, and break skips the rest.
						var elementTv = eaDbContext.GetElementAsync(guid).Result;
                        if (elementTv != null)
						{
							// Single requires exactly one tagged value with that Id on the owner.
							// It throws if there are none or more than one.
							var taggedValue = elementTv.GetTaggedValuesAsync().Result.Where(x => x.Id == int.Parse(PropertyID)).Single();
                            var taggedValueDeleteTask = taggedValue.DeleteAsync();
                            taggedValueDeleteTask.Wait();
                            _auditService.WriteAudit(kind, taggedValue, AuditType.Delete, user, repo);
                            break;
						}

						var attributeTv = eaDbContext.GetAttributeAsync(guid).Result;
                        if (attributeTv != null)
						{
							var taggedValue = attributeTv.GetTaggedValuesAsync().Result.Where(x => x.Id == int.Parse(PropertyID)).Single();
                            var taggedValueDeleteTask = taggedValue.DeleteAsync();
                            taggedValueDeleteTask.Wait();
                            _auditService.WriteAudit(kind, taggedValue, AuditType.Delete, user, repo);
                            break;
                        }

                        var operationTv = eaDbContext.GetOperationAsync(guid).Result;
                        if (operationTv != null)
						{
							var taggedValue = operationTv.GetTaggedValuesAsync().Result.Where(x => x.Id == int.Parse(PropertyID)).Single();
                            var taggedValueDeleteTask = taggedValue.DeleteAsync();
                            taggedValueDeleteTask.Wait();
                            _auditService.WriteAudit(kind, taggedValue, AuditType.Delete, user, repo);
                            break;
                        }

                        // If no owner was found by GUID, guid is read as a numeric connector ID
                        // and the connector is looked up through _dcom for this repo. If guid is
                        // not numeric, or no connector matches, nothing is deleted and nothing is
                        // audited.
                        if (int.TryParse(guid, out var conId))
						{
							var con = _dcom[repo].GetConnectorByID(conId);
							if (con != null)
							{
								var tvchildColl = con.TaggedValues;
                                short cctc;
                                keys.TryGetValue("PropertyID", out var conatttagPropertyID);
								var conatttagId = int.Parse(conatttagPropertyID);
                                // The tag collection is searched by position. The loop stops at
                                // the first tag whose TagID equals PropertyID, so at most one tag
                                // is removed, and it is audited as the ConnectorTag object.
                                for (cctc = 0; cctc < tvchildColl.Count; cctc++)
								{
									var t = (ConnectorTag)tvchildColl.GetAt(cctc);
									if (t.TagID == conatttagId)
									{
										tvchildColl.DeleteAt(cctc, true);
                                        _auditService.WriteAudit(kind, t, AuditType.Delete, user, repo);
                                        break;
									}
								}
							}
						}
						break;
                    case DetailKind.Metric:
						// A metric is matched by Name within the metrics of the element. The
						// parent element's Id, as text, goes to the audit as an extra argument.
						// The same pattern holds for all detail kinds below.
						keys.TryGetValue("Name", out var keyName);
                        var metricElement = eaDbContext.GetElementAsync(guid).Result;
                        var metric = metricElement.GetMetricsAsync().Result.Where(x => x.Name == keyName).Single();
                        var metricDeleteTask = metric.DeleteAsync();
                        metricDeleteTask.Wait();
                        _auditService.WriteAudit(kind, metric, AuditType.Delete, user, repo, metricElement.Id.ToString());
                        break;
                    case DetailKind.Risk:
						keys.TryGetValue(ModelEntityRisk.Risk, out var keyNameRisk);
						var riskElement = eaDbContext.GetElementAsync(guid).Result;
						// The risk name comes from the ModelEntityRisk.Risk key. Single throws if
						// the element has zero risks with that name, or more than one.
						var risk = riskElement.GetRisksAsync().Result.Where(x => x.Name == keyNameRisk).Single();
						var riskDeleteTask = risk.DeleteAsync();
						riskDeleteTask.Wait();
                        _auditService.WriteAudit(kind, risk, AuditType.Delete, user, repo, riskElement.Id.ToString());
                        break;
                    case DetailKind.Effort:
						keys.TryGetValue(ModelEntityEffort.Effort, out var effortName);
						var effortElement = eaDbContext.GetElementAsync(guid).Result;
						var effort = effortElement.GetEffortsAsync().Result.Where(x => x.Name == effortName).Single();
						var effortDeleteTask = effort.DeleteAsync();
						effortDeleteTask.Wait();
                        _auditService.WriteAudit(kind, effort, AuditType.Delete, user, repo, effortElement.Id.ToString());
                        break;
                    case DetailKind.Requirement:
						// The requirement is chosen only by the RequirementID key, parsed as an
						// integer. A missing key makes int.Parse throw.
						keys.TryGetValue(ModelEntityEffort.Effort, out var requirementName);
						keys.TryGetValue("RequirementID", out var requirementkeyId);
						var requirementElement = eaDbContext.GetElementAsync(guid).Result;
						var requirement = requirementElement.GetRequirementsAsync().Result.Where(x => x.Id == int.Parse(requirementkeyId)).Single();
						var requirementDeleteTask = requirement.DeleteAsync();
						requirementDeleteTask.Wait();
                        _auditService.WriteAudit(kind, requirement, AuditType.Delete, user, repo, requirementElement.Id.ToString());
                        break;
                    case DetailKind.Constraint:
						keys.TryGetValue(ModelEntityConstraint.Object_ID, out var constraintDetailId);
						keys.TryGetValue(ModelEntityConstraint.Constraint, out var constraintName);
						keys.TryGetValue(ModelEntityConstraint.ConstraintType, out var constraintType);
						var constraintElement = eaDbContext.GetElementAsync(guid).Result;
						// A constraint is identified by its type and name together. Exactly one
						// constraint on the element must match both.
						var constraint = constraintElement.GetConstraintsAsync()
							.Result.Where(x => x.ConstraintType == constraintType && x.Name == constraintName)
							.Single();
						var constraintDeleteTask = constraint.DeleteAsync();
						constraintDeleteTask.Wait();
                        _auditService.WriteAudit(kind, constraint, AuditType.Delete, user, repo, constraintElement.Id.ToString());
                        break;
                    case DetailKind.Scenario:
						keys.TryGetValue(ModelEntityScenario.Scenario, out var scenarioName);
						var scenarioElement = eaDbContext.GetElementAsync(guid).Result;
						// The scenario is matched only by name within the element's scenarios.
						var scenario = scenarioElement.GetScenariosAsync()
							.Result.Where(x => x.Name == scenarioName).Single();
						var scenarioDeleteTask = scenario.DeleteAsync();
						scenarioDeleteTask.Wait();
                        _auditService.WriteAudit(kind, scenario, AuditType.Delete, user, repo, scenarioElement.Id.ToString());
                        break;
                    case DetailKind.File:
						keys.TryGetValue(ModelEntityFile.FileName, out var fileName);
						var fileElement = eaDbContext.GetElementAsync(guid).Result;
						// The file is matched by FileName. Two files with the same name on one
						// element would make Single throw.
						var file = fileElement.GetFilesAsync().Result.Where(x => x.FileName == fileName).Single();
						var fileDeleteTask = file.DeleteAsync();
						fileDeleteTask.Wait();
                        _auditService.WriteAudit(kind, file, AuditType.Delete, user, repo, fileElement.Id.ToString());
                        break;
                    case DetailKind.Resource:
						keys.TryGetValue(ModelEntityResource.Object_ID, out var resourceDetailId);
						keys.TryGetValue(ModelEntityResource.Resource, out var resourceName);
						keys.TryGetValue(ModelEntityResource.Role, out var resourceRole);
						var resourceElement = eaDbContext.GetElementAsync(guid).Result;
						// A resource is identified by its role and name together.
						var resource = resourceElement.GetResourcesAsync()
							.Result.Where(x => x.Role == resourceRole && x.Name == resourceName)
							.Single();
						var resourceDeleteTask = resource.DeleteAsync();
						resourceDeleteTask.Wait();
                        _auditService.WriteAudit(kind, resource, AuditType.Delete, user, repo, resourceElement.Id.ToString());
                        break;
                    case DetailKind.Test:
						keys.TryGetValue(ModelEntityTest.Object_ID, out var testDetailId);
						keys.TryGetValue(ModelEntityTest.Test, out var testTestName);
						keys.TryGetValue(ModelEntityTest.TestClass, out var testTestclass);
						var testElement = eaDbContext.GetElementAsync(guid).Result;
						// A test is identified by its test class and name together.
						var test = testElement.GetTestsAsync()
							.Result.Where(x => x.TestClass == testTestclass && x.Name == testTestName).Single();
						var testDeleteTask = test.DeleteAsync();
						testDeleteTask.Wait();
                        _auditService.WriteAudit(kind, test, AuditType.Delete, user, repo, testElement.Id.ToString());
                        break;
                    case DetailKind.Issue:
						keys.TryGetValue(ModelEntityIssue.Object_ID, out var issueDetailId);
						keys.TryGetValue(ModelEntityIssue.Problem, out var problemname);
						keys.TryGetValue(ModelEntityIssue.ProblemType, out var problemType);
						var issueElement = eaDbContext.GetElementAsync(guid).Result;
						// An issue is identified by its problem type and problem text together.
						var issue = issueElement.GetIssuesAsync()
							.Result.Where(x => x.ProblemType == problemType && x.Problem == problemname).Single();
						var issueDeleteTask = issue.DeleteAsync();
						issueDeleteTask.Wait();
                        _auditService.WriteAudit(kind, issue, AuditType.Delete, user, repo, issueElement.Id.ToString());
                        break;
                    case DetailKind.Connector:
						{
							var key = string.Empty;
							// TryGetValue sets key to null when Connector_ID is absent, which
							// replaces the empty-string default, and int.Parse then throws.
							keys.TryGetValue(ModelEntityConnector.Connector_ID, out key);
							var connectorElement = eaDbContext.GetElementAsync(guid).Result;
							// The connector is found among the connectors attached to the element
							// given by guid, matched by its numeric Id.
							var connector =
								connectorElement.GetConnectorsAsync().Result.Where(x => x.Id == int.Parse(key))
									.Single();
							var testDeleteConnectorTask = connector.DeleteAsync();
							testDeleteConnectorTask.Wait();
                            _auditService.WriteAudit(kind, connector, AuditType.Delete, user, repo, connectorElement.Id.ToString());
                            break;
						}
				}
			});
		}
		/// <summary>
		/// Places an existing element on an existing diagram at the given position and records the
		/// diagram as updated. It returns true whenever it finishes; failures surface as exceptions
		/// instead of a false result.
		/// </summary>
		public bool AddElementOnDiagram(int repo, string diagramGuid, string elementGuid, Rectangle position, ControllerContext controllerContext)
		{
            _logger.LogDebug("AddElementOnDiagram {repo} {diagramGuid} {elementGuid} starting", repo, diagramGuid, elementGuid);

            // If the User principal is null, user is null, and the audit is still written with it.
            var user = controllerContext.HttpContext.User?.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value;

            var eaDbContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

            var diagram = eaDbContext.GetDiagramAsync(diagramGuid).Result;
            // The diagram and the element are looked up separately. Neither lookup result is
            // checked before use.
            var element = eaDbContext.GetElementAsync(elementGuid).Result;

            // The new object's sequence number is one more than the number of objects already on
            // the diagram: a diagram with 3 objects gives 4. The new rectangle keeps the given
            // left and top, with width Right minus Left and height Top minus Bottom.
            var diagramObject = EntArchFactoryDiagramLeafs.AddObjectAsync(diagram, element, diagram.GetDiagramObjectsAsync().Result.Count() + 1, new Rectangle(position.Left, position.Top, position.Right - position.Left, position.Top - position.Bottom), "").Result;

			// The audit records the diagram, not the element, with type Update, because the change
			// belongs to the diagram's contents.
			_auditService.WriteAudit(DetailKind.Diagram, diagram, AuditType.Update, user, repo);

			return true;
		}

        /// <summary>
        /// Creates a diagram in the element's package and names it after the element. The three
        /// remaining text arguments are passed as empty strings. The call blocks until the insert
        /// has finished and returns the new diagram.
        /// </summary>
        private EntArchDiagram CreateCompositeDiagram(EntArchElement element)
        {
            var diagram = EntArchFactoryDiagrams.InsertDiagramAsync(element.Package, element.Name, "", "", "").Result;
            return diagram;
        }
    }
}
