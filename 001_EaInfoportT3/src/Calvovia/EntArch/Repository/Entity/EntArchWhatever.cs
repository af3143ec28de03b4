// The model objects of an EA repository as the audit of model changes names them: only the
// members the audit reads. Partial, so the parts that load and change them add their own members.
namespace Calvovia.EntArch.Repository.Entity
{
    /// <summary>
    /// Any model object of the repository.
    /// </summary>
    public abstract partial class EntArchWhatever
    {
    }
}

namespace Calvovia.EntArch.Repository.Entity.Diagram
{
    public partial class EntArchDiagram : EntArchWhatever { public int Id { get; set; } }
}

namespace Calvovia.EntArch.Repository.Entity.Package
{
    public partial class EntArchPackage : EntArchWhatever { public int Id { get; set; } }
}

namespace Calvovia.EntArch.Repository.Entity.Attribute
{
    public partial class EntArchAttribute : EntArchWhatever { public int Id { get; set; } }
}

namespace Calvovia.EntArch.Repository.Entity.Operation
{
    public partial class EntArchOperation : EntArchWhatever { public int Id { get; set; } }
}

namespace Calvovia.EntArch.Repository.Entity.Connector
{
    public partial class EntArchConnector : EntArchWhatever { public int Id { get; set; } }
}

namespace Calvovia.EntArch.Repository.Entity.Element
{
    public partial class EntArchElement : EntArchWhatever { public int Id { get; set; } }
    public partial class EntArchElementTaggedValue : EntArchWhatever { public int Id { get; set; } }
    public partial class EntArchRequirement : EntArchWhatever { public int Id { get; set; } }
    public partial class EntArchTest : EntArchWhatever { public string Name { get; set; } public string Class { get; set; } }
    public partial class EntArchScenario : EntArchWhatever { public string Name { get; set; } }
    public partial class EntArchRisk : EntArchWhatever { public string Name { get; set; } }
    public partial class EntArchResource : EntArchWhatever { public string Name { get; set; } public string Role { get; set; } }
    public partial class EntArchMetric : EntArchWhatever { public string Name { get; set; } }
    public partial class EntArchEffort : EntArchWhatever { public string Name { get; set; } }
    public partial class EntArchIssue : EntArchWhatever { public string Name { get; set; } public string Type { get; set; } }
    public partial class EntArchFile : EntArchWhatever { public string Name { get; set; } public string Type { get; set; } }
    public partial class EntArchElementConstraint : EntArchWhatever { public string Name { get; set; } public string Type { get; set; } }
}
