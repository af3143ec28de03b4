/*
 * Creates new rows in the EA repository tables: packages, elements, diagrams, connectors, an
 * element's details and tagged values, and diagram placements. Each result is wrapped in its
 * EntArch object, bound to the parent's context. Every method fills a row and hands it to
 * EntArchRow.Insert, which saves it at once under a lock on the context. The method then returns
 * an already completed task, so the row is stored before the caller awaits. Rows with an int id
 * take the next free id through an id selector and setter; detail rows are saved under the key
 * their values form.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.EntArch.Repository.Entity._Extensions;
using Calvovia.EntArch.Repository.Entity.Attribute;
using Calvovia.EntArch.Repository.Entity.Connector;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Entity.Operation;
using Calvovia.EntArch.Repository.Entity.Package;
using EaInfoportT3.Models.Repository;

namespace Calvovia.EntArch.Repository.Factories
{
    /// <summary>New diagrams, in a package or under an element.</summary>
    public static class EntArchFactoryDiagrams
    {
        /// <summary>
        /// A diagram made straight in a package gets ParentID 0, where the element overload below
        /// puts the owning element's id.
        /// </summary>
        public static Task<EntArchDiagram> InsertDiagramAsync(EntArchPackage package, string name, string type = "Logical", string stereotype = "", string notes = "") =>
            Insert(package, 0, package.Id, name, type, stereotype, notes);

        /// <summary>
        /// Under an element, the diagram lands in the element's own package, read through
        /// element.Package, and the element's id becomes ParentID.
        /// </summary>
        public static Task<EntArchDiagram> InsertDiagramAsync(EntArchElement element, string name, string type = "Logical", string stereotype = "", string notes = "") =>
            Insert(element, element.Id, element.Package.Id, name, type, stereotype, notes);

        /// <summary>
        /// parent supplies only the context; the ids are passed separately so both overloads share
        /// this body.
        /// </summary>
        private static Task<EntArchDiagram> Insert(EntArchRow parent, int parentId, int packageId, string name, string type, string stereotype, string notes)
        {
            var row = new TDiagram
            {
                PackageID = packageId, ParentID = parentId, Name = name, Type = type, Stereotype = stereotype, Notes = notes,
                DiagramGUID = EntArchRow.NewGuid(), CreatedDate = DateTime.Now, ModifiedDate = DateTime.Now
            };
            // Insert reads the highest DiagramID through the selector and sets that plus one
            // through the setter (highest 41 gives 42, an empty table gives 1), then saves; the
            // returned object sees the row with its id set.
            EntArchRow.Insert(parent.Context, row, r => r.DiagramID, (r, id) => r.DiagramID = id);
            return Task.FromResult(new EntArchDiagram(parent.Context, row));
        }
    }

    /// <summary>New elements, in a package or under an element.</summary>
    public static class EntArchFactoryElements
    {
        /// <summary>
        /// The work is synchronous; Task.FromResult only wraps the finished element.
        /// </summary>
        public static Task<EntArchElement> InsertElementAsync(EntArchPackage package, string name, string type, string stereotype = "", string notes = "") =>
            Task.FromResult(Insert(package, 0, package.Id, name, type, stereotype, notes, EntArchRow.NewGuid()));

        public static Task<EntArchElement> InsertElementAsync(EntArchElement element, string name, string type, string stereotype = "", string notes = "") =>
            Task.FromResult(Insert(element, element.Id, element.Package.Id, name, type, stereotype, notes, EntArchRow.NewGuid()));

        /// <summary>
        /// The guid is a parameter so a package's element can reuse the package's GUID; Scope is
        /// always Public and both dates take the local time.
        /// </summary>
        internal static EntArchElement Insert(EntArchRow parent, int parentId, int packageId, string name, string type, string stereotype, string notes, string guid)
        {
            var row = new TObject
            {
                PackageID = packageId, ParentID = parentId, Name = name, Type = type, Stereotype = stereotype, Note = notes,
                ObjectGUID = guid, Scope = "Public", CreatedDate = DateTime.Now, ModifiedDate = DateTime.Now
            };
            EntArchRow.Insert(parent.Context, row, r => r.ObjectID, (r, id) => r.ObjectID = id);
            return new EntArchElement(parent.Context, row);
        }
    }

    /// <summary>New packages with the element that stands for them.</summary>
    public static class EntArchFactoryPackages
    {
        /// <summary>
        /// The package row is saved first, with the parent package's id as ParentID, so its GUID
        /// exists before the matching element is written.
        /// </summary>
        public static Task<EntArchPackage> InsertPackageAsync(EntArchPackage parent, string name, string notes = "")
        {
            var row = new TPackage
            {
                ParentID = parent.Id, Name = name, Notes = notes, PackageGUID = EntArchRow.NewGuid(),
                CreatedDate = DateTime.Now, ModifiedDate = DateTime.Now
            };
            EntArchRow.Insert(parent.Context, row, r => r.PackageID, (r, id) => r.PackageID = id);
            // The element that stands for the package sits in the parent package with ParentID 0,
            // type Package and the package's own GUID, which is what ties the two rows; it is
            // saved by a second, separate Insert.
            EntArchFactoryElements.Insert(parent, 0, parent.Id, name, "Package", "", notes, row.PackageGUID);
            return Task.FromResult(new EntArchPackage(parent.Context, row));
        }
    }

    public static class EntArchFactoryConnectors
    {
        /// <summary>
        /// The connector runs from start to end and is saved in start's context; name, stereotype,
        /// notes and direction default to empty strings.
        /// </summary>
        public static Task<EntArchConnector> ConnectElementAsync(EntArchElement start, EntArchElement end, string type, string name = "", string stereotype = "", string notes = "", string direction = "")
        {
            var row = new TConnector
            {
                Start_ObjectID = start.Id, End_ObjectID = end.Id, Connector_Type = type, Name = name, Stereotype = stereotype,
                Notes = notes, Direction = direction, Ea_Guid = EntArchRow.NewGuid()
            };
            EntArchRow.Insert(start.Context, row, r => r.ConnectorId, (r, id) => r.ConnectorId = id);
            return Task.FromResult(new EntArchConnector(start.Context, row));
        }
    }

    /// <summary>New details of an element; the typed values are written under their names.</summary>
    public static class EntArchFactoryElementLeafs
    {
        public static Task<EntArchAttribute> InsertAttributeAsync(EntArchElement element, string name, string type, string stereotype, string notes, string defaultValue, Visibility visibility)
        {
            // Visibility is written by its name without prefix, so VisibilityPrivate stores Scope
            // "Private".
            var row = new TAttribute
            {
                ObjectID = element.Id, Name = name, Type = type, Stereotype = stereotype, Notes = notes, Default = defaultValue,
                Scope = visibility.EaName(), AttributeGUID = EntArchRow.NewGuid()
            };
            EntArchRow.Insert(element.Context, row, r => r.AttributeID, (r, id) => r.AttributeID = id);
            return Task.FromResult(new EntArchAttribute(element.Context, row));
        }

        /// <summary>A new operation; type is its return type.</summary>
        public static Task<EntArchOperation> InsertOperationAsync(EntArchElement element, string name, string type, string stereotype, string notes, string behaviour, Visibility visibility)
        {
            var row = new TOperation
            {
                ObjectID = element.Id, Name = name, Type = type, Stereotype = stereotype, Notes = notes, Behaviour = behaviour,
                Scope = visibility.EaName(), OperationGUID = EntArchRow.NewGuid()
            };
            EntArchRow.Insert(element.Context, row, r => r.OperationID, (r, id) => r.OperationID = id);
            return Task.FromResult(new EntArchOperation(element.Context, row));
        }

        public static Task<EntArchTest> InsertTestAsync(EntArchElement element, string name, TestClass testClass, TestResult result, TestType type, string notes, string acceptanceCriteria)
        {
            // The test class goes in as its number and the result as its name: TestClassBlackbox,
            // the first member with no set value, is stored as 0, and TestResultPass as "Pass".
            var row = new TObjectTests
            {
                ObjectID = element.Id, Test = name, TestClass = (int)testClass, Status = result.EaName(), TestType = type.Name,
                Notes = notes, AcceptanceCriteria = acceptanceCriteria
            };
            // The two-argument Insert assigns no id and saves the row under the key its own values
            // make.
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchTest(element.Context, row));
        }

        public static Task<EntArchScenario> InsertScenarioAsync(EntArchElement element, string name, ScenarioType type, string notes)
        {
            // Like the other free kinds below, only the kind's Name string is stored.
            var row = new TObjectScenarios { ObjectID = element.Id, Scenario = name, ScenarioType = type.Name, Notes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchScenario(element.Context, row));
        }

        public static Task<EntArchRisk> InsertRiskAsync(EntArchElement element, string name, string type, int weight, string notes)
        {
            // The risk type is a plain string here, not one of the named kinds, and weight goes
            // into Evalue.
            var row = new TObjectRisks { ObjectID = element.Id, Risk = name, RiskType = type, Evalue = weight, Notes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchRisk(element.Context, row));
        }

        /// <summary>A date of DateOnly.MinValue leaves that date unset.</summary>
        public static Task<EntArchResource> InsertResourceAsync(EntArchElement element, string name, string role, DateOnly start, DateOnly end)
        {
            // Any other day becomes a DateTime at midnight of that day with unspecified kind;
            // DateOnly.MinValue, which is also the default of DateOnly, stores null.
            var row = new TObjectResource
            {
                ObjectID = element.Id, Resource = name, Role = role,
                DateStart = start == DateOnly.MinValue ? null : start.ToDateTime(TimeOnly.MinValue),
                DateEnd = end == DateOnly.MinValue ? null : end.ToDateTime(TimeOnly.MinValue)
            };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchResource(element.Context, row));
        }

        /// <summary>The requirement takes the given type, or the kind's name when none is given.</summary>
        public static Task<EntArchRequirement> InsertRequirementAsync(EntArchElement element, string name, string type, RequirementStatus status,
            RequirementDifficulty difficulty, Priority priority, RequirementStability stability, RequirementType requirementType)
        {
            // With an empty or null type and RequirementTypeFunctional, ReqType is "Functional"; a
            // given type such as "Security" is kept as it is.
            var row = new TObjectRequires
            {
                ObjectID = element.Id, Requirement = name, ReqType = string.IsNullOrEmpty(type) ? requirementType.EaName() : type,
                Status = status.EaName(), Difficulty = difficulty.EaName(), Priority = priority.EaName(), Stability = stability.EaName()
            };
            // Unlike the other details, a requirement gets a numbered RequireID through the next
            // free id.
            EntArchRow.Insert(element.Context, row, r => r.RequireID, (r, id) => r.RequireID = id);
            return Task.FromResult(new EntArchRequirement(element.Context, row));
        }

        public static Task<EntArchMetric> InsertMetricAsync(EntArchElement element, string name, MetricType type, int weight, string notes)
        {
            // As with risks, the weight is stored in Evalue.
            var row = new TObjectMetrics { ObjectID = element.Id, Metric = name, MetricType = type.Name, Evalue = weight, Notes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchMetric(element.Context, row));
        }

        public static Task<EntArchIssue> InsertIssueAsync(EntArchElement element, string name, string type, string notes)
        {
            // Issues go to the problems table, with their notes in ProblemNotes.
            var row = new TObjectProblems { ObjectID = element.Id, Problem = name, ProblemType = type, ProblemNotes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchIssue(element.Context, row));
        }

        public static Task<EntArchFile> InsertFileAsync(EntArchElement element, string name, FileType type, string notes)
        {
            var row = new TObjectFiles { ObjectID = element.Id, FileName = name, Type = type.Name, Note = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchFile(element.Context, row));
        }

        public static Task<EntArchEffort> InsertEffortAsync(EntArchElement element, string name, EffortType type, int time, string notes)
        {
            // time also lands in Evalue, the column risks and metrics use for weight.
            var row = new TObjectEffort { ObjectID = element.Id, Effort = name, EffortType = type.Name, Evalue = time, Notes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchEffort(element.Context, row));
        }

        public static Task<EntArchElementConstraint> InsertConstraintAsync(EntArchElement element, string name, ConstraintType type, ElementConstraintStatus status, string notes)
        {
            // The status is written by name, so ElementConstraintStatusValid stores "Valid".
            var row = new TObjectConstraint { ObjectID = element.Id, Constraint = name, ConstraintType = type.Name, Status = status.EaName(), Notes = notes };
            EntArchRow.Insert(element.Context, row);
            return Task.FromResult(new EntArchElementConstraint(element.Context, row));
        }
    }

    /// <summary>New tagged values of an element, an attribute or an operation.</summary>
    public static class EntArchFactoryTaggedValues
    {
        public static Task<EntArchElementTaggedValue> InsertTagAsync(EntArchElement element, string name, string value, string notes)
        {
            // Element tags get a fresh PropertyGUID, and a PropertyID that is the next free id in
            // their table.
            var row = new TObjectProperties { ObjectID = element.Id, Property = name, Value = value, Notes = notes, PropertyGUID = EntArchRow.NewGuid() };
            EntArchRow.Insert(element.Context, row, r => r.PropertyID, (r, id) => r.PropertyID = id);
            return Task.FromResult(new EntArchElementTaggedValue(element.Context, row));
        }

        public static Task<EntArchAttributeTaggedValue> InsertTagAsync(EntArchAttribute attribute, string name, string value, string notes)
        {
            // Attribute and operation tags point at their owner through ElementID, keep the value
            // in TagValue and get no GUID; each tag table numbers its own PropertyID.
            var row = new TAttributeTag { ElementID = attribute.Id, Property = name, TagValue = value, Notes = notes };
            EntArchRow.Insert(attribute.Context, row, r => r.PropertyID, (r, id) => r.PropertyID = id);
            return Task.FromResult(new EntArchAttributeTaggedValue(attribute.Context, row));
        }

        public static Task<EntArchOperationTaggedValue> InsertTagAsync(EntArchOperation operation, string name, string value, string notes)
        {
            var row = new TOperationTag { ElementID = operation.Id, Property = name, TagValue = value, Notes = notes };
            EntArchRow.Insert(operation.Context, row, r => r.PropertyID, (r, id) => r.PropertyID = id);
            return Task.FromResult(new EntArchOperationTaggedValue(operation.Context, row));
        }
    }

    public static class EntArchFactoryDiagramLeafs
    {
        /// <summary>
        /// Places the element on the diagram. Diagram coordinates grow downwards as negative
        /// numbers, so the bottom lies the rectangle's height below its top.
        /// </summary>
        public static Task<EntArchDiagramObject> AddObjectAsync(EntArchDiagram diagram, EntArchElement element, int sequence, Rectangle position)
        {
            var row = new TDiagramObjects
            {
                DiagramID = diagram.Id, ObjectID = element.Id, Sequence = sequence, ObjectStyle = "",
                RectLeft = position.Left, RectTop = position.Top, RectRight = position.Right, RectBottom = position.Top - position.Height
            };
            // The placement's InstanceID comes from the next free id in the diagram objects table.
            EntArchRow.Insert(diagram.Context, row, r => r.InstanceID, (r, id) => r.InstanceID = id);
            return Task.FromResult(new EntArchDiagramObject(diagram.Context, row));
        }
    }
}
