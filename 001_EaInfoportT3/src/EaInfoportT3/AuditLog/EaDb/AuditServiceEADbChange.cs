/*
 * Records changes to model repository data as audit lines. Database-context changes go through
 * LogDbContextChange, which first drops values that did not change. Model object changes enter
 * through WriteAudit or WriteAuditEntArch, which build an Audit with a table name and primary-key
 * text for each DetailKind and pass it to LogDcomChange, so both routes end as one comma-separated
 * line on the logger. The two Old methods instead append semicolon-separated lines to a daily CSV
 * file for each repository, at a path resolved by EnsureRepoDirectory, which moves to a sibling
 * name with an added x while the file is held open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EaInfoport.Audit;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Package;
using Calvovia.EntArch.Repository.Entity.Attribute;
using Calvovia.EntArch.Repository.Entity.Operation;

namespace EaInfoportT3.AuditLog.EaDb;

public class AuditServiceEADbChange : IAuditServiceEADbChange {
    private readonly ILogger<AuditServiceEADbChange> _logger;
    /// <summary>
    /// Supplies RelativeAuditPath, the folder under the web root that holds the audit CSV files for
    /// each repository.
    /// </summary>
    private readonly IOptions<AuditServiceOptions> _options;
    /// <summary>
    /// Its WebRootPath is the base of every audit file path built by EnsureRepoDirectory.
    /// </summary>
    private readonly IWebHostEnvironment _hostingEnvironment;

    public AuditServiceEADbChange(
        ILogger<AuditServiceEADbChange> logger,
        IOptions<AuditServiceOptions> options,
        IWebHostEnvironment hostingEnvironment) {
        _logger = logger;
        _options = options;
        _hostingEnvironment = hostingEnvironment;
    }

    /// <summary>
    /// Tries to open the file exclusively, and treats any IOException as locked, including
    /// FileNotFoundException for a missing file. A file that does not exist yet therefore returns
    /// true, which EnsureRepoDirectory tells apart with File.Exists. Virtual so a derived class can
    /// replace the check.
    /// </summary>
    protected virtual bool IsFileLocked(FileInfo file) {
        try {
            // FileShare.None makes the open fail while another handle still has the file open.
            using var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            stream.Close();
        }
        catch (IOException) {
            //the file is unavailable because it is:
            //still being written to
            //or being processed by another thread
            //or does not exist (has already been processed)
            return true;
        }

        //file is not locked
        return false;
    }

    /// <summary>
    /// Appends one semicolon-separated line per call to the repository's daily CSV file. The value
    /// columns are wrapped in double quotes with inner quotes doubled, the usual CSV escaping, so
    /// a"b is written as "a""b". A null value becomes an empty quoted field, and DateTime is
    /// formatted with the current culture.
    /// </summary>
    public void WriteDbContextChangesOld(Calvovia.Models.Audit.Audit audit) {
        var path = EnsureRepoDirectory(audit.RepoId);
        var text = $"{audit.UserId};{audit.RepoId};{audit.Type};{audit.TableName};{audit.DateTime};{
            "\"" + audit.OldValues?.Replace("\"", "\"\"") + "\""};{
            "\"" + audit.NewValues?.Replace("\"", "\"\"") + "\""};{audit.AffectedColumns};{audit.PrimaryKey};{
            Environment.NewLine}";


        // AppendAllText creates the file when it is missing, which is the case on the first write
        // of a day.
        File.AppendAllText(path, text);
    }

    /// <summary>
    /// Same layout and file as WriteDbContextChangesOld, but both value columns hold the fixed text
    /// DcomChange and the audit's own value fields are not written.
    /// </summary>
    public void WriteDComChangesOld(Calvovia.Models.Audit.Audit audit) {
        var path = EnsureRepoDirectory(audit.RepoId);
        var text = $"{audit.UserId};{audit.RepoId};{audit.Type};{audit.TableName};{audit.DateTime};{
            "\"" + "DcomChange" + "\""};{"\"" + "DcomChange" + "\""};{audit.AffectedColumns};{audit.PrimaryKey};{
            Environment.NewLine}";


        File.AppendAllText(path, text);
    }

    /// <summary>
    /// Write a database context change. This log is logged per change
    /// </summary>
    /// <param name="audit">Model Audit</param>
    public void LogDbContextChange(Calvovia.Models.Audit.Audit audit) {
        // Filter takes the two lists of changes (before and after) and removed the ones that is the same in both.
        // It is the ones left behind that are the actual change that has been made
        // This is done to reduce the size of the log history
        
        audit = audit.FilterDifferences();
        
        // Unlike the file variants, fields are separated by commas and no line break is added,
        // because each call becomes one log entry. The value columns keep the same doubled-quote
        // escaping.
        var text = $"{audit.UserId},{audit.RepoId},{audit.Type},{audit.TableName},{audit.DateTime},{
            "\"" + audit.OldValues?.Replace("\"", "\"\"") + "\""},{
            "\"" + audit.NewValues?.Replace("\"", "\"\"") + "\""},{audit.AffectedColumns},{audit.PrimaryKey}";


        _logger.LogInformation(text);
    }

    /// <summary>
    /// Write a DCOM change. This log is logged per change
    /// </summary>
    /// <param name="audit">Model Audit</param>
    public void LogDcomChange(Calvovia.Models.Audit.Audit audit) {
        // Skips FilterDifferences and writes DcomChange in both value columns; WriteAuditEntArch,
        // the caller in this class, never fills OldValues or NewValues.
        var text = $"{audit.UserId},{audit.RepoId},{audit.Type},{audit.TableName},{audit.DateTime},{
            "\"" + "DcomChange" + "\""},{
            "\"" + "DcomChange" + "\""},{audit.AffectedColumns},{audit.PrimaryKey}";


        _logger.LogInformation(text);
    }

    /// <summary>
    /// This method creates the directory for the auditlog. 
    /// It returns the path of the csv file to write to
    /// </summary>
    /// <param name="repoId">Repository Id</param>
    private string EnsureRepoDirectory(int repoId, string pathBefore = null) {
        // On the first call the path is WebRootPath/RelativeAuditPath/<repoId>/<yyyy-MM-dd>.csv,
        // dated by local time, so each local day starts a new file. Recursive calls pass
        // pathBefore, which skips this step.
        if (pathBefore is null) {
            var subPath = Path.Combine(_hostingEnvironment.WebRootPath, _options.Value.RelativeAuditPath,
                repoId.ToString());
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // write.
            _ = Directory.CreateDirectory(subPath);
            var date = DateTime.Now.ToString("yyyy-MM-dd");
            var fileName = date + ".csv";
            pathBefore = Path.Combine(subPath, fileName);
        }

        // Locked here also means missing. A missing file falls through and is returned as is, for
        // AppendAllText to create. A file that exists but is held open diverts to the name with x
        // before .csv: <date>.csv becomes <date>x.csv, which is checked the same way, so a chain
        // of open files leads on to <date>xx.csv and beyond.
        if (IsFileLocked(new FileInfo(pathBefore))) {
            if (File.Exists(pathBefore)) {
                var afterPath = pathBefore.Replace(".csv", "x.csv");
                return EnsureRepoDirectory(repoId, afterPath);
            }
        }
        else {
            // The main file is free, so a diverted file left by earlier writes is folded back into
            // it here.
            var afterPath = pathBefore.Replace(".csv", "x.csv");
            // A missing x file also reads as locked and goes to the branch below, where
            // File.Exists is false, so the main file is returned without merging.
            if (!IsFileLocked(new FileInfo(afterPath))) {
                var txtLines = File.ReadAllLines(pathBefore).ToList();
                // The merged file holds the main file's lines first, followed by the diverted
                // file's lines.
                txtLines.InsertRange(txtLines.Count, File.ReadAllLines(afterPath));
                File.WriteAllLines(pathBefore, txtLines);
                // Deleting the x file after the rewrite keeps its lines from being merged a second
                // time on a later call.
                File.Delete(afterPath);
            }
            else if (File.Exists(afterPath))
                return EnsureRepoDirectory(repoId, afterPath);
        }

        _logger.LogDebug($"Ensure repo audit directory {pathBefore}");
        return pathBefore;
    }

    /// <summary>
    /// Model objects are audited as in WriteAuditEntArch; other objects are not audited.
    /// </summary>
    public void WriteAudit(DetailKind kind, object dcomObject, AuditType auditType, string userId, int repoId, string elementId = null) {
        // Only EntArchWhatever objects are audited; anything else, null included, is dropped
        // without a log entry.
        if (dcomObject is EntArchWhatever entarchObject)
            WriteAuditEntArch(kind, entarchObject, auditType, userId, repoId, elementId);
    }

    /// <summary>
    /// Builds one Audit per call from the object's kind and passes it to LogDcomChange. Every case
    /// fills the same fields; only the table name and the primary-key text differ. The object is
    /// cast to the class its kind names, so a kind that does not match the object's type throws
    /// InvalidCastException, which the catch logs. Kinds without a case produce nothing.
    /// </summary>
    public void WriteAuditEntArch(DetailKind kind, EntArchWhatever entarchObject, AuditType auditType, string userId, int repoId,
        string elementId = null) {
        try {
            var audit = new Calvovia.Models.Audit.Audit();
            switch (kind) {
                case DetailKind.Diagram:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TDiagram";
                    audit.DateTime = DateTime.Now;
                    // Doubled braces are literal braces in the interpolated string, so a diagram
                    // with Id 42 gives {"DiagramID":42}.
                    audit.PrimaryKey = $"{{\"DiagramID\":{((EntArchDiagram)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Element:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObject";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ObjectID\":{((EntArchElement)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Package:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TPackage";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"PackageID\":{((EntArchPackage)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Attribute:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TAttribute";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"AttributeID\":{((EntArchAttribute)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Operation:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TOperation";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"OperationID\":{((EntArchOperation)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.TaggedValue:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TTaggedValue";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"TaggedValueID\":{((EntArchElementTaggedValue)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Test:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectTests";
                    audit.DateTime = DateTime.Now;
                    // The key combines the element id passed by the caller with the test's name
                    // and class. elementId defaults to null, and a null value leaves the ElementId
                    // slot empty in the text.
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Test\":{((EntArchTest)entarchObject).Name
                    },\"TestClass\":{((EntArchTest)entarchObject).Class
                    } }}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Scenario:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectScenarios";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Scenario\":{((EntArchScenario)entarchObject).Name
                    }}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Risk:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectRisks";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Scenario\":{((EntArchRisk)entarchObject).Name
                    }}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Resource:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectResource";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Scenario\":{((EntArchResource)entarchObject).Name
                    },\"Role\":{((EntArchResource)entarchObject).Role
                    }}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Requirement:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectRequires";
                    audit.DateTime = DateTime.Now;
                    // Requirements are keyed by their own id, not by elementId.
                    audit.PrimaryKey = $"{{\"ReqID\":{((EntArchRequirement)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Metric:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectMetrics";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Metric\":{((EntArchMetric)entarchObject).Name
                    }}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Issue:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectProblems";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Problem\":{((EntArchIssue)entarchObject).Name
                    },\"Type\":{((EntArchIssue)entarchObject).Type}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.File:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectProblems";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Problem\":{((EntArchFile)entarchObject).Name
                    },\"Type\":{((EntArchFile)entarchObject).Type}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Effort:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectEffort";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Effort\":{((EntArchEffort)entarchObject).Name
                    }}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Constraint:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TObjectConstraint";
                    audit.DateTime = DateTime.Now;
                    audit.PrimaryKey = $"{{\"ElementId\":{elementId},\"Constraint\":{((EntArchElementConstraint)entarchObject).Name
                    },\"Type\":{((EntArchElementConstraint)entarchObject).Type}}}";
                    LogDcomChange(audit);
                    break;

                case DetailKind.Connector:
                    audit.RepoId = repoId;
                    audit.UserId = userId;
                    audit.Type = auditType.ToString();
                    audit.TableName = "TConnector";
                    audit.DateTime = DateTime.Now;
                    // Connectors are keyed by their own id, like diagrams, elements and packages.
                    audit.PrimaryKey = $"{{\"ConnectorId\":{((EntArchConnector)entarchObject).Id}}}";
                    LogDcomChange(audit);
                    break;
            }
        }
        catch (System.Exception e) {
            // Only the exception message is logged, without the stack trace, and nothing is
            // rethrown, so a failed audit does not stop the caller's change.
            _logger.LogError("AuditLogError: " + e.Message);
        }
    }
}
