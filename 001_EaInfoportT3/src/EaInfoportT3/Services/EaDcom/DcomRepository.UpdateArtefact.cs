/*
 * Writes a caller's edits into the detail records of one repository element: constraints,
 * connectors, scenarios, files, risks, efforts, resources, issues, tests or metrics.
 * UpdateArtefact opens the database context for the repository and loads the element by its GUID.
 * It then picks the detail list named by the kind and keeps the entries whose identifying fields
 * equal the values in keys. Each kept entry takes new field values from properties, is saved, and
 * then gets an update audit entry tagged with the calling user. Every asynchronous call is blocked
 * on inside one Task.Run, so the caller awaits a single task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Audit;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Services.EaDcom
{
    public partial class DcomRepository
    {


        /// <summary>
        /// keys finds the detail entries by their current values, and properties holds the new
        /// values. Because the two dictionaries are separate, the lookup can use an old name while
        /// properties sets a new one. The body blocks on each async call with Result or Wait, so a
        /// failure in any of them faults the returned task, usually as an AggregateException.
        /// </summary>
        public Task UpdateArtefact(int repo, string guid, IDictionary<string, string> keys, IDictionary<string, object> properties, Calvovia.Models.Infoport.DetailKind kind, ControllerContext controllerContext)
        {
            return Task.Run(() =>
            {
                // The audit user is the standard name-identifier claim. The null-conditional chain
                // gives null when there is no user or no such claim, and the update then goes
                // ahead with a null audit user.
                var auditUser = controllerContext.HttpContext.User?.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.Value;
                // The database context is chosen by repository number, so the GUID is looked up
                // only within repo.
                var db = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;

                // The switch has no default branch. A kind not listed here ends the task without
                // loading the element or writing anything.
                switch (kind)
                {
                    case Calvovia.Models.Infoport.DetailKind.Constraint:
                    {
                        // A constraint is matched on both name and type. TryGetValue leaves the
                        // variable null when a key is absent, so a missing key matches only
                        // constraints whose field is itself null.
                        keys.TryGetValue(ModelEntityConstraint.Constraint, out var keyConstraint);
                        keys.TryGetValue(ModelEntityConstraint.ConstraintType, out var keyConstraintType);

                        var artefact = db.GetElementAsync(guid).Result;
                        // Every matching constraint is changed with the same properties and
                        // audited on its own. With zero matches, nothing is written and no error
                        // is raised.
                        foreach (var constraint in artefact.GetConstraintsAsync().Result.Where(s => s.Name == keyConstraint && s.Type == keyConstraintType))
                        {
                            // Each field passes its current value as the second argument to
                            // GetValueOrDefaultInfoport. That value is the fallback for a field
                            // that properties does not supply.
                            constraint.Name = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Constraint, constraint.Name);
                            constraint.Type = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.ConstraintType, constraint.Type);
                            // The weight travels as text: the current weight is turned into a
                            // string as the fallback and then parsed back. A value that is not an
                            // int, for example "high", sets the weight to 1 instead of keeping the
                            // old weight.
                            constraint.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Weight, constraint.Weight.ToString()), out int xW) ? xW : 1;
                            constraint.Notes = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Notes, constraint.Notes);
                            constraint.Status = properties.GetValueOrDefaultInfoport(ModelEntityConstraint.Status, constraint.Status);
                            constraint.UpdateAsync().Wait();
                            // The audit entry gets the parent element's id as its last argument,
                            // which links this constraint change to its element.
                            _auditService.WriteAudit(kind, constraint, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Connector:
                    {
                        // Connectors are matched by id alone, compared as text. A key of "42"
                        // matches the connector whose Id prints as 42, and a missing key matches
                        // none.
                        keys.TryGetValue(ModelEntityConnector.Connector_ID, out var keyConnector);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var connector in artefact.GetConnectorsAsync().Result.Where(s=>s.Id.ToString()==keyConnector))
                        {
                            connector.Name =properties.GetValueOrDefaultInfoport(ModelEntityConnector.Name,connector.Name);
                            connector.Type = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Type,connector.Type);
                            connector.Alias = properties.GetValueOrDefaultInfoport(ModelEntityConnector.Alias,connector.Alias);
                            connector.Stereotype =properties.GetValueOrDefaultInfoport(ModelEntityConnector.Stereotype,connector.Stereotype);
                            connector.Notes =properties.GetValueOrDefaultInfoport(ModelEntityConnector.Notes,connector.Notes);
                            connector.UpdateAsync().Wait();
                            // Unlike the other kinds, the connector audit passes null in place of
                            // the element id.
                            _auditService.WriteAudit(kind, connector, AuditType.Update, auditUser, repo, null);
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Scenario:
                    {
                        // Scenarios, files, risks, efforts and metrics are matched on name alone.
                        // Two entries with the same name on one element are therefore both updated
                        // with the same values.
                        keys.TryGetValue(ModelEntityScenario.Scenario, out var keyScenario);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var scenario in artefact.GetScenariosAsync().Result.Where(s => s.Name == keyScenario))
                        {
                            scenario.Name = properties.GetValueOrDefaultInfoport(ModelEntityScenario.Scenario, scenario.Name);
                            scenario.Type = properties.GetValueOrDefaultInfoport(ModelEntityScenario.ScenarioType, scenario.Type);
                            scenario.Notes = properties.GetValueOrDefaultInfoport(ModelEntityScenario.Notes, scenario.Notes);
                            // The write is awaited before the audit entry, so the audit follows a
                            // completed update. The same holds for files, risks, efforts,
                            // resources, issues, tests and metrics below.
                            scenario.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, scenario, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.File:
                    {
                        keys.TryGetValue(ModelEntityFile.FileName, out var keyFileName);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var file in artefact.GetFilesAsync().Result.Where(s => s.Name == keyFileName))
                        {
                            file.Name = properties.GetValueOrDefaultInfoport(ModelEntityFile.FileName, file.Name);
                            file.Type = properties.GetValueOrDefaultInfoport(ModelEntityFile.Type,  file.Type);
                            file.Notes = properties.GetValueOrDefaultInfoport(ModelEntityFile.Notes, file.Notes);
                            file.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, file, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Risk:
                    {
                        keys.TryGetValue(ModelEntityRisk.Risk, out var keyName);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var risk in artefact.GetRisksAsync().Result.Where(s => s.Name == keyName))
                        {
                            risk.Name = properties.GetValueOrDefaultInfoport(ModelEntityRisk.Risk, risk.Name);
                            risk.Type = properties.GetValueOrDefaultInfoport(ModelEntityRisk.RiskType, risk.Type);
                            // The risk's Weight is read under the EValue key. Text that does not
                            // parse as an int gives 1, as for constraints.
                            risk.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityRisk.EValue, risk.Weight.ToString()), out int xW) ? xW : 1;
                            risk.Notes = properties.GetValueOrDefaultInfoport(ModelEntityRisk.Notes, risk.Notes);
                            risk.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, risk, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Effort:
                    {
                        keys.TryGetValue(ModelEntityEffort.Effort, out var keyName);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var effort in artefact.GetEffortsAsync().Result.Where(s => s.Name == keyName))
                        {
                            effort.Name = properties.GetValueOrDefaultInfoport(ModelEntityEffort.Effort, effort.Name);
                            effort.Type = properties.GetValueOrDefaultInfoport(ModelEntityEffort.EffortType, effort.Type);
                            // For efforts, the EValue key sets Time rather than a weight. The
                            // fallback is still 1 when the text is not an integer.
                            effort.Time = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityEffort.EValue, effort.Time.ToString()), out int xW) ? xW : 1;
                            effort.Notes = properties.GetValueOrDefaultInfoport(ModelEntityEffort.Notes, effort.Notes);
                            effort.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, effort, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Resource:
                    {
                        // A resource is matched on both name and role, so one name under two roles
                        // counts as two separate entries.
                        keys.TryGetValue(ModelEntityResource.Resource, out var keyResource);
                        keys.TryGetValue(ModelEntityResource.Role, out var keyRole);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var resource in artefact.GetResourcesAsync().Result.Where(s => s.Name == keyResource && s.Role == keyRole))
                        {
                            resource.Name = properties.GetValueOrDefaultInfoport(ModelEntityResource.Resource, resource.Name);
                            resource.Role = properties.GetValueOrDefaultInfoport(ModelEntityResource.Role, resource.Role);
                            // These numeric resource fields fall back to 0, not 1, when their text
                            // fails to parse. Time, ExpectedHours and ActualHours all use this
                            // rule.
                            resource.Time = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.Time, resource.Time.ToString()), out int xW) ? xW : 0;
                            resource.Notes = properties.GetValueOrDefaultInfoport(ModelEntityResource.Notes, resource.Notes);
                            // PercentComplete is parsed as a short. Text outside -32768 to 32767,
                            // such as "40000", fails TryParse and sets the field to 0.
                            resource.PercentComplete = short.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.PercentComplete, resource.PercentComplete.ToString()), out short xSrt) ? xSrt : (short)0;
                            // DateStart, DateEnd and History are passed straight through with
                            // their current values as fallbacks. They are not parsed here.
                            resource.DateStart = properties.GetValueOrDefaultInfoport(ModelEntityResource.DateStart, resource.DateStart);
                            resource.DateEnd = properties.GetValueOrDefaultInfoport(ModelEntityResource.DateEnd, resource.DateEnd);
                            resource.History = properties.GetValueOrDefaultInfoport(ModelEntityResource.History, resource.History);
                            resource.ExpectedHours = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.ExpectedHours, resource.ExpectedHours.ToString()), out int xExpected) ? xExpected : 0;
                            resource.ActualHours = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityResource.ActualHours, resource.ActualHours.ToString()), out int xActual) ? xActual : 0;
                            resource.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, resource, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Issue:
                    {
                        keys.TryGetValue(ModelEntityIssue.Problem, out var keyProblem);
                        keys.TryGetValue(ModelEntityIssue.ProblemType, out var keyProblemType);
                        var artefact = db.GetElementAsync(guid).Result;
                        // Issues are selected by name only.
                        foreach (var issue in artefact.GetIssuesAsync().Result.Where(s => s.Name == keyProblem))
                        {
                            issue.Name = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Problem, issue.Name);
                            issue.DateReported = properties.GetValueOrDefaultInfoport(ModelEntityIssue.DateReported, issue.DateReported);
                            issue.DateResolved = properties.GetValueOrDefaultInfoport(ModelEntityIssue.DateResolved, issue.DateResolved);
                            issue.Status = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Status, issue.Status);
                            // The issue's Notes come from the ProblemNotes key, and Reporter and
                            // Resolver come from ReporterBy and ResolverBy. Callers must use these
                            // keys rather than names taken from the fields.
                            issue.Notes = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ProblemNotes, issue.Notes);
                            issue.Reporter = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ReporterBy, issue.Reporter);
                            issue.Resolver = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ResolverBy, issue.Resolver);
                            issue.ResolverNotes = properties.GetValueOrDefaultInfoport(ModelEntityIssue.ResolverNotes, issue.ResolverNotes);
                            issue.Version = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Version, issue.Version);
                            issue.Priority = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Priority, issue.Priority);
                            issue.Severity = properties.GetValueOrDefaultInfoport(ModelEntityIssue.Severity, issue.Severity);
                            issue.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, issue, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Test:
                    {
                        keys.TryGetValue(ModelEntityTest.Test, out var keyTest);
                        keys.TryGetValue(ModelEntityTest.TestClass, out var keyTestClass);
                        var artefact = db.GetElementAsync(guid).Result;
                        // Tests are selected by name only.
                        foreach (var test in artefact.GetTestsAsync().Result.Where(s => s.Name == keyTest))
                        {
                            test.Name = properties.GetValueOrDefaultInfoport(ModelEntityTest.Test, test.Name);
                            // Class is stored as an int and parsed like the weights, so text that
                            // is not a number sets it to 1.
                            test.Class = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityTest.TestClass, test.Class.ToString()), out int xT) ? xT : 1;
                            test.Type = properties.GetValueOrDefaultInfoport(ModelEntityTest.TestType, test.Type);
                            test.Notes = properties.GetValueOrDefaultInfoport(ModelEntityTest.Notes, test.Notes);
                            // Input and AcceptanceCriteria are read under literal key strings
                            // rather than ModelEntityTest constants. Callers must send exactly
                            // "InputData" and "AcceptanceCriteria".
                            test.Input = properties.GetValueOrDefaultInfoport("InputData", test.Input);
                            test.AcceptanceCriteria = properties.GetValueOrDefaultInfoport("AcceptanceCriteria", test.AcceptanceCriteria);
                            test.Status = properties.GetValueOrDefaultInfoport(ModelEntityTest.Status, test.Status);
                            test.DateRun = properties.GetValueOrDefaultInfoport(ModelEntityTest.DateRun, test.DateRun);
                            test.TestResults = properties.GetValueOrDefaultInfoport(ModelEntityTest.Results, test.TestResults);
                            test.CheckedBy = properties.GetValueOrDefaultInfoport(ModelEntityTest.CheckedBy, test.CheckedBy);
                            test.RunBy = properties.GetValueOrDefaultInfoport(ModelEntityTest.RunBy, test.RunBy);
                            test.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, test, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        break;
                    case Calvovia.Models.Infoport.DetailKind.Metric:
                    {
                        keys.TryGetValue(ModelEntityMetric.Metric, out var keyName);
                        var artefact = db.GetElementAsync(guid).Result;
                        foreach (var metric in artefact.GetMetricsAsync().Result.Where(s => s.Name == keyName))
                        {
                            metric.Name = properties.GetValueOrDefaultInfoport(ModelEntityMetric.Metric, metric.Name);
                            metric.Type = properties.GetValueOrDefaultInfoport(ModelEntityMetric.MetricType, metric.Type);
                            // A metric's Weight also comes from the EValue key, with 1 as the
                            // fallback for unparsable text.
                            metric.Weight = int.TryParse(properties.GetValueOrDefaultInfoport(ModelEntityMetric.EValue, metric.Weight.ToString()), out int xW) ? xW : 1;
                            metric.Notes = properties.GetValueOrDefaultInfoport(ModelEntityMetric.Notes, metric.Notes);
                            metric.UpdateAsync().Wait();
                            _auditService.WriteAudit(kind, metric, AuditType.Update, auditUser, repo, artefact.Id.ToString());
                        }
                    }
                        // Once the matched kind's loop ends, the task completes. Only the detail
                        // entries are saved; the element itself is never updated.
                        break;
                }
            });
        }
    }
}
