/*
 * Wraps the rows of an element and of each kind of detail attached to it (constraints, scenarios,
 * files, risks, efforts, resources, issues, tests, metrics, requirements and tagged values) in
 * objects whose typed properties read and write the row's columns. Every wrapper gets the shared
 * RepositoryDbContext and its row from whoever creates it, and reaches the row through the base
 * class's RowObject. An EntArchElement fetches its details only on request. Each reader runs a
 * fresh, untracked query keyed by the element's ObjectID and wraps every row it finds in a wrapper
 * over the same context. Deleting an element also clears the rows keyed by its id in three other
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Package;
using EaInfoportT3.Data;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Entity.Element
{
    /// <summary>
    /// An element (t_object) with its details. The bool of the detail readers is kept for the
    /// callers; every read comes from the database.
    /// </summary>
    public class EntArchElement : EntArchRow
    {
        /// <summary>
        /// The row is kept as given and nothing is queried here, so the detail readers and Package
        /// reach the database only when they are called.
        /// </summary>
        public EntArchElement(RepositoryDbContext context, TObject row) : base(context, row)
        {
        }

        /// <summary>
        /// Casts the base class's row back to its table type on each access; this holds because the
        /// only constructor takes a TObject.
        /// </summary>
        private TObject Row => (TObject)RowObject;

        /// <summary>
        /// Id and Guid have no setter because they are the keys that Package, DeleteAsync and every
        /// detail reader match on; the setters below change only the in-memory row.
        /// </summary>
        public int Id => Row.ObjectID;
        public string Guid => Row.ObjectGUID;
        public string Name { get => Row.Name; set => Row.Name = value; }
        public string Type { get => Row.Type; set => Row.Type = value; }
        public string Notes { get => Row.Note; set => Row.Note = value; }
        public string Stereotype { get => Row.Stereotype; set => Row.Stereotype = value; }
        public string Alias { get => Row.Alias; set => Row.Alias = value; }
        public string Status { get => Row.Status; set => Row.Status = value; }
        public string Version { get => Row.Version; set => Row.Version = value; }
        public string Author { get => Row.Author; set => Row.Author = value; }
        /// <summary>The element's own (composite) diagram.</summary>
        public int? DiagramID { get => Row.DiagramID; set => Row.DiagramID = value; }
        /// <summary>The element that classifies this one (e.g. the behaviour an action calls).</summary>
        public int? Classifier { get => Row.Classifier; set => Row.Classifier = value; }
        /// <summary>The GUID of the classifier: an element, or the operation an action calls.</summary>
        public string ClassifierGuid { get => Row.Classifier_guid; set => Row.Classifier_guid = value; }

        /// <summary>The package that holds the element.</summary>
        public EntArchPackage Package
        {
            // Queries on every read and builds a new wrapper each time, so two reads give two
            // distinct objects and a change made through one is not seen through the other; null
            // when PackageID matches no package row.
            get
            {
                // AsNoTracking returns the stored values and leaves the row unattached to the
                // context's change tracker.
                var row = Context.TPackage.AsNoTracking().FirstOrDefault(p => p.PackageID == Row.PackageID);
                return row == null ? null : new EntArchPackage(Context, row);
            }
        }

        /// <summary>Removes the element with its tagged values, its places on diagrams and its connectors.</summary>
        public override async Task DeleteAsync()
        {
            // The element's own row goes first, through the base class; the three bulk deletes
            // that follow run as separate SQL statements straight in the database, outside the
            // change tracker and without any SaveChanges.
            await base.DeleteAsync();
            // These are the same rows that GetTaggedValuesAsync reads.
            await Context.TObjectProperties.Where(r => r.ObjectID == Id).ExecuteDeleteAsync();
            await Context.TDiagramObjects.Where(r => r.ObjectID == Id).ExecuteDeleteAsync();
            // A connector goes whether the element is its start or its end; a connector from the
            // element to itself is one row, removed once.
            await Context.TConnectors.Where(r => r.Start_ObjectID == Id || r.End_ObjectID == Id).ExecuteDeleteAsync();
        }

        /// <summary>
        /// Every detail reader below follows this pattern: one query on the detail table filtered
        /// by ObjectID, materialised with ToListAsync, then each row wrapped over the same context;
        /// an element with no such rows gives an empty list, never null.
        /// </summary>
        public async Task<IList<EntArchElementConstraint>> GetConstraintsAsync(bool tracked = true) =>
            (await Context.TObjectConstraint.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchElementConstraint(Context, r)).ToList();

        /// <summary>
        /// Matches both ends, as DeleteAsync does, so the list mixes the element's incoming and
        /// outgoing connectors in database order.
        /// </summary>
        public async Task<IList<EntArchConnector>> GetConnectorsAsync(bool tracked = true) =>
            (await Context.TConnectors.AsNoTracking().Where(r => r.Start_ObjectID == Id || r.End_ObjectID == Id).ToListAsync()).Select(r => new EntArchConnector(Context, r)).ToList();

        public async Task<IList<EntArchScenario>> GetScenariosAsync(bool tracked = true) =>
            (await Context.TObjectScenarios.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchScenario(Context, r)).ToList();

        public async Task<IList<EntArchFile>> GetFilesAsync(bool tracked = true) =>
            (await Context.TObjectFiles.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchFile(Context, r)).ToList();

        public async Task<IList<EntArchRisk>> GetRisksAsync(bool tracked = true) =>
            (await Context.TObjectRisks.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchRisk(Context, r)).ToList();

        public async Task<IList<EntArchEffort>> GetEffortsAsync(bool tracked = true) =>
            (await Context.TObjectEffort.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchEffort(Context, r)).ToList();

        public async Task<IList<EntArchResource>> GetResourcesAsync(bool tracked = true) =>
            (await Context.TObjectResource.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchResource(Context, r)).ToList();

        /// <summary>
        /// Issues are the TObjectProblems rows; EntArchIssue maps Problem to Name and ProblemNotes
        /// to Notes.
        /// </summary>
        public async Task<IList<EntArchIssue>> GetIssuesAsync(bool tracked = true) =>
            (await Context.TObjectProblems.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchIssue(Context, r)).ToList();

        public async Task<IList<EntArchTest>> GetTestsAsync(bool tracked = true) =>
            (await Context.TObjectTests.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchTest(Context, r)).ToList();

        public async Task<IList<EntArchMetric>> GetMetricsAsync(bool tracked = true) =>
            (await Context.TObjectMetrics.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchMetric(Context, r)).ToList();

        /// <summary>
        /// These are TObjectRequires rows keyed by the element, not elements linked to it by
        /// connectors.
        /// </summary>
        public async Task<IList<EntArchRequirement>> GetRequirementsAsync(bool tracked = true) =>
            (await Context.TObjectRequires.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchRequirement(Context, r)).ToList();

        public async Task<IList<EntArchElementTaggedValue>> GetTaggedValuesAsync(bool tracked = true) =>
            (await Context.TObjectProperties.AsNoTracking().Where(r => r.ObjectID == Id).ToListAsync()).Select(r => new EntArchElementTaggedValue(Context, r)).ToList();
    }

    public class EntArchElementConstraint : EntArchRow
    {
        public EntArchElementConstraint(RepositoryDbContext context, TObjectConstraint row) : base(context, row)
        {
        }

        private TObjectConstraint Row => (TObjectConstraint)RowObject;

        public string Name { get => Row.Constraint; set => Row.Constraint = value; }
        public string Type { get => Row.ConstraintType; set => Row.ConstraintType = value; }
        /// <summary>
        /// A missing weight reads as 0, so null and a stored 0 look alike; the setter always stores
        /// a value, so writing a read 0 back turns a null into 0.
        /// </summary>
        public int Weight { get => (int)(Row.Weight ?? 0); set => Row.Weight = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
        public string Status { get => Row.Status; set => Row.Status = value; }
    }

    public class EntArchScenario : EntArchRow
    {
        public EntArchScenario(RepositoryDbContext context, TObjectScenarios row) : base(context, row)
        {
        }

        private TObjectScenarios Row => (TObjectScenarios)RowObject;

        public string Name { get => Row.Scenario; set => Row.Scenario = value; }
        public string Type { get => Row.ScenarioType; set => Row.ScenarioType = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
    }

    public class EntArchFile : EntArchRow
    {
        public EntArchFile(RepositoryDbContext context, TObjectFiles row) : base(context, row)
        {
        }

        private TObjectFiles Row => (TObjectFiles)RowObject;

        public string Name { get => Row.FileName; set => Row.FileName = value; }
        public string Type { get => Row.Type; set => Row.Type = value; }
        public string Notes { get => Row.Note; set => Row.Note = value; }
    }

    public class EntArchRisk : EntArchRow
    {
        public EntArchRisk(RepositoryDbContext context, TObjectRisks row) : base(context, row)
        {
        }

        private TObjectRisks Row => (TObjectRisks)RowObject;

        public string Name { get => Row.Risk; set => Row.Risk = value; }
        public string Type { get => Row.RiskType; set => Row.RiskType = value; }
        /// <summary>
        /// A risk keeps its weight in the Evalue column, and a null reads as 0.
        /// </summary>
        public int Weight { get => (int)(Row.Evalue ?? 0); set => Row.Evalue = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
    }

    public class EntArchEffort : EntArchRow
    {
        public EntArchEffort(RepositoryDbContext context, TObjectEffort row) : base(context, row)
        {
        }

        private TObjectEffort Row => (TObjectEffort)RowObject;

        public string Name { get => Row.Effort; set => Row.Effort = value; }
        public string Type { get => Row.EffortType; set => Row.EffortType = value; }
        /// <summary>
        /// The same Evalue column holds the effort's time here, under another name; a null reads as
        /// 0.
        /// </summary>
        public int Time { get => (int)(Row.Evalue ?? 0); set => Row.Evalue = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
    }

    public class EntArchResource : EntArchRow
    {
        public EntArchResource(RepositoryDbContext context, TObjectResource row) : base(context, row)
        {
        }

        private TObjectResource Row => (TObjectResource)RowObject;

        public string Name { get => Row.Resource; set => Row.Resource = value; }
        public string Role { get => Row.Role; set => Row.Role = value; }
        public int Time { get => (int)(Row.Time ?? 0); set => Row.Time = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
        /// <summary>
        /// Each nullable number reads as 0 when absent (a null PercentComplete shows as 0), while
        /// the dates stay nullable, so an unset start or end remains null.
        /// </summary>
        public short PercentComplete { get => Row.PercentComplete ?? 0; set => Row.PercentComplete = value; }
        public DateTime? DateStart { get => Row.DateStart; set => Row.DateStart = value; }
        public DateTime? DateEnd { get => Row.DateEnd; set => Row.DateEnd = value; }
        public string History { get => Row.History; set => Row.History = value; }
        public int ExpectedHours { get => Row.ExpectedHours ?? 0; set => Row.ExpectedHours = value; }
        public int ActualHours { get => Row.ActualHours ?? 0; set => Row.ActualHours = value; }
    }

    public class EntArchIssue : EntArchRow
    {
        public EntArchIssue(RepositoryDbContext context, TObjectProblems row) : base(context, row)
        {
        }

        private TObjectProblems Row => (TObjectProblems)RowObject;

        public string Name { get => Row.Problem; set => Row.Problem = value; }
        public string Type { get => Row.ProblemType; set => Row.ProblemType = value; }
        public DateTime? DateReported { get => Row.DateReported; set => Row.DateReported = value; }
        public DateTime? DateResolved { get => Row.DateResolved; set => Row.DateResolved = value; }
        public string Status { get => Row.Status; set => Row.Status = value; }
        public string Notes { get => Row.ProblemNotes; set => Row.ProblemNotes = value; }
        public string Reporter { get => Row.ReportedBy; set => Row.ReportedBy = value; }
        public string Resolver { get => Row.ResolvedBy; set => Row.ResolvedBy = value; }
        public string ResolverNotes { get => Row.ResolverNotes; set => Row.ResolverNotes = value; }
        public string Version { get => Row.Version; set => Row.Version = value; }
        public string Priority { get => Row.Priority; set => Row.Priority = value; }
        public string Severity { get => Row.Severity; set => Row.Severity = value; }
    }

    public class EntArchTest : EntArchRow
    {
        public EntArchTest(RepositoryDbContext context, TObjectTests row) : base(context, row)
        {
        }

        private TObjectTests Row => (TObjectTests)RowObject;

        public string Name { get => Row.Test; set => Row.Test = value; }
        /// <summary>
        /// No null fallback here: the value is assigned to and from TestClass directly as an int.
        /// </summary>
        public int Class { get => Row.TestClass; set => Row.TestClass = value; }
        public string Type { get => Row.TestType; set => Row.TestType = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
        public string Input { get => Row.InputData; set => Row.InputData = value; }
        public string AcceptanceCriteria { get => Row.AcceptanceCriteria; set => Row.AcceptanceCriteria = value; }
        public string Status { get => Row.Status; set => Row.Status = value; }
        public DateTime? DateRun { get => Row.DateRun; set => Row.DateRun = value; }
        public string TestResults { get => Row.Results; set => Row.Results = value; }
        public string CheckedBy { get => Row.CheckedBy; set => Row.CheckedBy = value; }
        public string RunBy { get => Row.RunBy; set => Row.RunBy = value; }
    }

    public class EntArchMetric : EntArchRow
    {
        public EntArchMetric(RepositoryDbContext context, TObjectMetrics row) : base(context, row)
        {
        }

        private TObjectMetrics Row => (TObjectMetrics)RowObject;

        public string Name { get => Row.Metric; set => Row.Metric = value; }
        public string Type { get => Row.MetricType; set => Row.MetricType = value; }
        public int Weight { get => (int)(Row.Evalue ?? 0); set => Row.Evalue = value; }
        public string Notes { get => Row.Notes; set => Row.Notes = value; }
    }

    public class EntArchRequirement : EntArchRow
    {
        public EntArchRequirement(RepositoryDbContext context, TObjectRequires row) : base(context, row)
        {
        }

        private TObjectRequires Row => (TObjectRequires)RowObject;

        /// <summary>
        /// Read-only, like the element's Id, because it is the row's key.
        /// </summary>
        public int Id => Row.RequireID;
        public string Name { get => Row.Requirement; set => Row.Requirement = value; }
        public string Type { get => Row.ReqType; set => Row.ReqType = value; }
    }

    /// <summary>
    /// A tagged value of an element (t_objectproperties); the attribute's and operation's kinds
    /// derive from it.
    /// </summary>
    public class EntArchElementTaggedValue : EntArchRow
    {
        public EntArchElementTaggedValue(RepositoryDbContext context, TObjectProperties row) : base(context, row)
        {
        }

        /// <summary>
        /// Lets a derived tag wrapper pass a row from another table; the private Row below could
        /// not cast such a row, so each derived class overrides every virtual property.
        /// </summary>
        protected EntArchElementTaggedValue(RepositoryDbContext context, CloneableObject row) : base(context, row)
        {
        }

        /// <summary>
        /// Works only for rows given to the public constructor; a derived wrapper whose row is not
        /// a TObjectProperties would throw InvalidCastException on reaching this getter.
        /// </summary>
        private TObjectProperties Row => (TObjectProperties)RowObject;

        /// <summary>
        /// Unlike the element's Id, a tag's Id has a setter.
        /// </summary>
        public virtual int Id { get => Row.PropertyID; set => Row.PropertyID = value; }
        public virtual string Name { get => Row.Property; set => Row.Property = value; }
        public virtual string Value { get => Row.Value; set => Row.Value = value; }
        public virtual string Notes { get => Row.Notes; set => Row.Notes = value; }
    }
}
