/*
 * Applies an edit from a client to the detail records of one kind (constraints, connectors,
 * scenarios, files, risks, efforts, resources, issues, tests or metrics) attached to a single
 * element in a numbered repository. The caller's identifier comes from the request's user claims,
 * and the repository context comes from the Infoport database service. One switch branch per kind
 * follows the same path: read the match key from keys, load the element by guid, fetch that kind's
 * records, filter them, and copy each field from properties with the record's current value as the
 * default. Each matching record is saved and then audited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Services.EaDcom;

public partial class DcomRepository
{
	/// <summary>
	/// Updates the detail records of one kind on the element with the given guid, then writes one
	/// audit entry per updated record. Records are selected by Name (connectors by their id), using
	/// the value under the kind's key in keys, and their fields are read from properties. Kinds
	/// without a case here return without changes or audit entries. The work runs inside Task.Run
	/// and blocks on the repository's async calls with Result and Wait.
	/// </summary>
	public async Task UpdateArtefact(int repo, string guid, IDictionary<string, string> keys, IDictionary<string, object> properties, DetailKind kind, ControllerContext controllerContext)
	{
		await Task.Run(() =>
		{
			// The NameIdentifier claim value is the actor recorded in every audit entry this call
			// writes, so one user identity covers all records changed in one request.
			string azure = controllerContext.HttpContext.User?.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier").Value;
			// The repository context is fetched before the switch for every kind, including the
			// kinds that only return.
			var entArchRepo = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;
			switch(kind)
			{
				case DetailKind.Constraint:
					// If a key is absent, TryGetValue sets the out variable to null. The Where
					// filter then matches only records whose Name is also null.
					keys.TryGetValue(ModelEntityConstraint.Constraint, out var keyConstraint);
					keys.TryGetValue(ModelEntityConstraint.ConstraintType, out var keyConstraintType);
					var elementForConstraintUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Where is lazy, so the predicate runs on each record as the loop reaches it.
					// A record renamed inside the loop has already passed the filter and is still
					// updated.
					var constraintsToUpdate = elementForConstraintUpdate.GetConstraintsAsync(false).Result.Where(x => x.Name == keyConstraint);
					foreach (var constraint in constraintsToUpdate)
					{
						constraint.Name = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Constraint, constraint.Name);
						constraint.Type = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.ConstraintType, constraint.Type);
						// Numeric fields go through text. The current Weight is turned into a
						// string as the default and parsed back. For example, if Weight is 3 and
						// properties holds "7", the result is 7. If properties holds "abc",
						// TryParse fails and Weight becomes 1, not 3.
						constraint.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Weight, constraint.Weight.ToString()), out int tempEValueConstraint) ? tempEValueConstraint : 1;
						constraint.Notes = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Notes, constraint.Notes);
						constraint.Status = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Status, constraint.Status);
						// The save is awaited before the audit entry is written. If UpdateAsync
						// faults, Wait throws an AggregateException, this record gets no audit
						// entry and the loop stops. Records saved earlier in the loop stay saved.
						constraint.UpdateAsync().Wait();
						// The element's Id is passed as the final audit argument, which ties the
						// entry to the owning element.
						_auditService.WriteAudit(kind, constraint, AuditType.Update, azure, repo, elementForConstraintUpdate.Id.ToString());
					}
					break;
				case DetailKind.Connector:
					// Connectors are keyed by their numeric id sent as a string, not by Name.
					keys.TryGetValue(ModelEntityConnector.Connector_ID, out string keyConnector);
					var elementForConnectorUpdate = entArchRepo.GetElementAsync(guid).Result;
					// The match compares Id.ToString() with the key text. A key such as "042" or "
					// 42" therefore matches no connector with Id 42.
					var connectorsToUpdate = elementForConnectorUpdate.GetConnectorsAsync(false).Result.Where(x => x.Id.ToString() == keyConnector);
					foreach (var connectorit in connectorsToUpdate)
					{
						connectorit.Name = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Name, connectorit.Name);
						connectorit.Type = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Type, connectorit.Type);
						connectorit.Alias = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Alias, connectorit.Alias);
						connectorit.Stereotype = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Stereotype, connectorit.Stereotype);
						connectorit.Notes = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Notes, connectorit.Notes);
						connectorit.UpdateAsync().Wait();
						// Unlike the other kinds, the connector audit passes null instead of the
						// element Id as its final argument.
						_auditService.WriteAudit(kind, connectorit, AuditType.Update, azure, repo, null);
					}
					break;
				case DetailKind.Scenario:
					keys.TryGetValue(ModelEntityScenario.Scenario, out var keyScenario);
					var elementForScenarioUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Scenarios are matched by Name alone, so every scenario on the element
					// sharing that name receives the same field values.
					var scenariosToUpdate = elementForScenarioUpdate.GetScenariosAsync(false).Result.Where(x => x.Name == keyScenario);
					
					foreach (var scenario in scenariosToUpdate)
					{
						scenario.Name = properties.GetValueOrDefaultInfoport(ModelEntityScenario.Scenario, scenario.Name);
						scenario.Type = properties.GetValueOrDefaultInfoport(ModelEntityScenario.ScenarioType, scenario.Type);
						scenario.Notes = properties.GetValueOrDefaultInfoport(ModelEntityScenario.Notes, scenario.Notes);
						scenario.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, scenario, AuditType.Update, azure, repo, elementForScenarioUpdate.Id.ToString());
					}
					break;
				case DetailKind.File:
					keys.TryGetValue(ModelEntityFile.FileName, out var keyFileName);
					var elementForFileUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Files are matched by FileName. Several files with the same name on one
					// element are all updated together.
					var filesToUpdate = elementForFileUpdate.GetFilesAsync(false).Result.Where(x => x.Name == keyFileName);
					
					foreach (var file in filesToUpdate)
					{
						file.Name = properties.GetValueOrDefaultInfoport(ModelEntityFile.FileName, file.Name);
						file.Type = properties.GetValueOrDefaultInfoport(ModelEntityFile.Type, file.Type);
						file.Notes = properties.GetValueOrDefaultInfoport(ModelEntityFile.Notes, file.Notes);
						file.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, file, AuditType.Update, azure, repo, elementForFileUpdate.Id.ToString());
					}
					break;
				case DetailKind.Risk:
					keys.TryGetValue(ModelEntityRisk.Risk, out var keyName);
					var elementForRiskUpdate = entArchRepo.GetElementAsync(guid).Result;
					var risksToUpdate = elementForRiskUpdate.GetRisksAsync(false).Result.Where(x => x.Name == keyName);
					foreach (var risk in risksToUpdate)
					{
						risk.Name = properties.GetValueOrDefaultInfoport(ModelEntityRisk.Risk, risk.Name);
						risk.Type = properties.GetValueOrDefaultInfoport(ModelEntityRisk.RiskType, risk.Type);
						// The risk's EValue property is stored in Weight. The fallback on
						// unparsable input is 1, the same as for constraints.
						risk.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityRisk.EValue, risk.Weight.ToString()), out int tempEValueRisk) ? tempEValueRisk : 1;
						risk.Notes = properties.GetValueOrDefaultInfoport(ModelEntityRisk.Notes, risk.Notes);
						risk.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, risk, AuditType.Update, azure, repo, elementForRiskUpdate.Id.ToString());
					}
					break;
				case DetailKind.Effort:
					keys.TryGetValue(ModelEntityEffort.Effort, out var keyEffortName);
					var elementForEffortUpdate = entArchRepo.GetElementAsync(guid).Result;
					var effortsToUpdate = elementForEffortUpdate.GetEffortsAsync(false).Result.Where(x => x.Name == keyEffortName);
					foreach (var effort in effortsToUpdate)
					{
						effort.Name = properties.GetValueOrDefaultInfoport(ModelEntityEffort.Effort, effort.Name);
						effort.Type = properties.GetValueOrDefaultInfoport(ModelEntityEffort.EffortType, effort.Type);
						// For efforts, EValue maps to Time rather than Weight. Unparsable text
						// again gives 1.
						effort.Time = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityEffort.EValue, effort.Time.ToString()), out int tempEValueEffort) ? tempEValueEffort : 1;
						effort.Notes = properties.GetValueOrDefaultInfoport(ModelEntityEffort.Notes, effort.Notes);
						effort.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, effort, AuditType.Update, azure, repo, elementForEffortUpdate.Id.ToString());
					}
					break;
				case DetailKind.Resource:
					keys.TryGetValue(ModelEntityResource.Resource, out var keyResource);
					keys.TryGetValue(ModelEntityResource.Role, out var keyRole);
					var elementForResourceUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Resources are the only kind matched on two keys. A record must equal both
					// the Resource name and the Role, so a missing Role key matches only resources
					// whose Role is null.
					var resourcesToUpdate = elementForResourceUpdate.GetResourcesAsync(false).Result.Where(x => x.Name == keyResource && x.Role == keyRole);
					foreach (var resource in resourcesToUpdate)
					{
						resource.Name = properties.GetValueOrDefaultInfoport(ModelEntityResource.Resource, resource.Name);
						resource.Role = properties.GetValueOrDefaultInfoport(ModelEntityResource.Role, resource.Role);
						// For resources, every unparsable number falls back to 0 rather than 1.
						// This applies to Time here and to ExpectedHours and ActualHours below.
						resource.Time = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.Time, resource.Time.ToString()), out int tempTime) ? tempTime : 0;
						resource.Notes = properties.GetValueOrDefaultInfoport(ModelEntityResource.Notes, resource.Notes);
						// PercentComplete is parsed as a short. Text outside the short range, such
						// as "40000", fails TryParse and yields 0, just as non-numeric text does.
						resource.PercentComplete = short.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.PercentComplete, resource.PercentComplete.ToString()), out short tempPercentage) ? tempPercentage : (short)0;
						// Dates and History are passed straight through the helper with the
						// current value as the default, with no parsing step in this method.
						resource.DateStart = properties.GetValueOrDefaultInfoport(ModelEntityResource.DateStart, resource.DateStart);
						resource.DateEnd = properties.GetValueOrDefaultInfoport(ModelEntityResource.DateEnd, resource.DateEnd);
						resource.History = properties.GetValueOrDefaultInfoport(ModelEntityResource.History, resource.History);
						resource.ExpectedHours = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.ExpectedHours, resource.ExpectedHours.ToString()), out int tempExpectedHours) ? tempExpectedHours : 0;
						resource.ActualHours = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.ActualHours, resource.ActualHours.ToString()), out int tempActualHours) ? tempActualHours : 0;
						resource.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, resource, AuditType.Update, azure, repo, elementForResourceUpdate.Id.ToString());
					}
					break;
				case DetailKind.Issue:
					keys.TryGetValue(ModelEntityIssue.Problem, out var keyProblem);
					keys.TryGetValue(ModelEntityIssue.ProblemType, out var keyProblemType);
					
					var elementForIssueUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Issues are matched only on the Problem name.
					var issuesToUpdate = elementForIssueUpdate.GetIssuesAsync(false).Result.Where(x => x.Name == keyProblem);
					foreach (var issue in issuesToUpdate)
					{
						// The issue's Notes field is read from the ProblemNotes property, and
						// Reporter and Resolver come from the ReporterBy and ResolverBy
						// properties.
						issue.Name = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Problem, issue.Name);
						issue.DateReported = properties.GetValueOrDefaultInfoport(ModelEntityIssue.DateReported, issue.DateReported);
						issue.DateResolved = properties.GetValueOrDefaultInfoport(ModelEntityIssue.DateResolved, issue.DateResolved);
						issue.Status = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Status, issue.Status);
						issue.Notes = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ProblemNotes, issue.Notes);
						issue.Reporter = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ReporterBy, issue.Reporter);
						issue.Resolver = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ResolverBy, issue.Resolver);
						issue.ResolverNotes = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ResolverNotes, issue.ResolverNotes);
						issue.Version = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Version, issue.Version);
						issue.Priority = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Priority, issue.Priority);
						issue.Severity = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Severity, issue.Severity);
						issue.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, issue, AuditType.Update, azure, repo, elementForIssueUpdate.Id.ToString());
					}
					break;
				case DetailKind.Test:
					keys.TryGetValue(ModelEntityTest.Test, out var keyTest);
					keys.TryGetValue(ModelEntityTest.TestClass, out var keyTestClass);
					var elementForTestUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Tests are selected only by Name.
					var testsToUpdate = elementForTestUpdate.GetTestsAsync(false).Result.Where(x => x.Name == keyTest);
					foreach (var test in testsToUpdate)
					{
						test.Name = properties.GetValueOrDefaultInfoport(ModelEntityTest.Test, test.Name);
						// Test Class is held as an int and parsed from text. Unparsable text sets
						// it to 1.
						test.Class = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityTest.TestClass, test.Class.ToString()), out int tempTestClass) ? tempTestClass : 1;
						test.Type = properties.GetValueOrDefaultInfoport(ModelEntityTest.TestType, test.Type);
						test.Notes = properties.GetValueOrDefaultInfoport(ModelEntityTest.Notes, test.Notes);
						// InputData and AcceptanceCriteria are looked up under literal property
						// names rather than constants from ModelEntityTest. A caller must send
						// exactly these names for the fields to change.
						test.Input = properties.GetValueOrDefaultInfoport("InputData", test.Input);
						test.AcceptanceCriteria = properties.GetValueOrDefaultInfoport("AcceptanceCriteria", test.AcceptanceCriteria);
						test.Status = properties.GetValueOrDefaultInfoport(ModelEntityTest.Status, test.Status);
						// DateRun, TestResults, CheckedBy and RunBy follow the same pattern: the
						// current value is the default and the field is assigned before the single
						// UpdateAsync call for the test.
						test.DateRun = properties.GetValueOrDefaultInfoport(ModelEntityTest.DateRun, test.DateRun);
						test.TestResults = properties.GetValueOrDefaultInfoport(ModelEntityTest.Results, test.TestResults);
						test.CheckedBy = properties.GetValueOrDefaultInfoport(ModelEntityTest.CheckedBy, test.CheckedBy);
						test.RunBy = properties.GetValueOrDefaultInfoport(ModelEntityTest.RunBy, test.RunBy);
						test.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, test, AuditType.Update, azure, repo, elementForTestUpdate.Id.ToString());
					}
					break;
				case DetailKind.Metric:
					keys.TryGetValue(ModelEntityMetric.Metric, out var keyName2);
					var elementForMetricUpdate = entArchRepo.GetElementAsync(guid).Result;
					// Metrics are matched by Name.
					var metricsToUpdate = elementForMetricUpdate.GetMetricsAsync(false).Result.Where(x => x.Name == keyName2);
					foreach (var metric in metricsToUpdate)
					{
						metric.Name = properties.GetValueOrDefaultInfoport(ModelEntityMetric.Metric, metric.Name);
						metric.Type = properties.GetValueOrDefaultInfoport(ModelEntityMetric.MetricType, metric.Type);
						// Metric Weight takes the EValue property, and unparsable text again gives
						// 1.
						metric.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityMetric.EValue, metric.Weight.ToString()), out int tempEValueMetric) ? tempEValueMetric : 1;
						metric.Notes = properties.GetValueOrDefaultInfoport(ModelEntityMetric.Notes, metric.Notes);
						metric.UpdateAsync().Wait();
						_auditService.WriteAudit(kind, metric, AuditType.Update, azure, repo, elementForMetricUpdate.Id.ToString());
					}
					break;
				// These kinds share the default label. The lambda ends at once without loading the
				// element, saving anything or writing audit entries, and the awaited task
				// completes normally.
				case DetailKind.Diagram:
				case DetailKind.Element:
				case DetailKind.Package:
				case DetailKind.Attribute:
				case DetailKind.Operation:
				case DetailKind.Requirement:
				case DetailKind.TaggedValue:
				default:
					return;
			}
		});
	}
}
