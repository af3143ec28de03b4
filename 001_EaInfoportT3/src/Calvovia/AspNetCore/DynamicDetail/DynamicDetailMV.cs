using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.DynamicDetail;

/// <summary>
/// Whom a detail page layout is set for.
/// </summary>
public enum EnumDynamicDetailFor
{
    User,
    Group,
    Repository
}

/// <summary>
/// What a layout is set for: the detail of an artefact, the tabs of a detail page, or another
/// header (search).
/// </summary>
public enum EnumDynamicDetailType
{
    Artefact,
    Tab,
    Other
}

/// <summary>
/// Artefacts by their DetailKind names.
/// </summary>
public enum EnumDynamicDetailType_Artefact
{
    Diagram, Element, Package, Attribute, Operation, Constraint, Requirement, Connector, Scenario,
    File, Risk, Effort, TaggedValue, Resource, Issue, Test, Metric, StructuredScenario
}

/// <summary>
/// Tab pages by their DetailKind names without the leading underscore.
/// </summary>
public enum EnumDynamicDetailType_Tab
{
    DetailPageElement, DetailPagePackage, DetailPageAttribute, DetailPageOperation, DetailPageDiagram
}

/// <summary>
/// Other headers by their DetailKind names without the leading underscore.
/// </summary>
public enum EnumDynamicDetailType_Other
{
    SearchResult, SearchType, SearchRecentProblems
}

/// <summary>
/// Data of the dynamic detail screens: whom the layout is for, what it is for, and the layout's
/// rows of items (posted back as DetailBundleItems[row][position]).
/// </summary>
public class DynamicDetailMV
{
    public EnumDynamicDetailFor Enum_For { get; set; }
    public string EntityId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }
    public ApplicationGroup ApplicationGroup { get; set; }
    public Repository Repository { get; set; }

    public EnumDynamicDetailType Enum_Type { get; set; }
    public EnumDynamicDetailType_Artefact Enum_Artefact { get; set; }
    public EnumDynamicDetailType_Tab Enum_Tab { get; set; }
    public EnumDynamicDetailType_Other Enum_Other { get; set; }

    public bool DetailSet { get; set; }
    public bool IsSelectedType { get; set; }
    public string DetailType { get; set; }
    public string DetailStereotype { get; set; }
    public bool IsHeader { get; set; }
    public DetailKind OriginalKind { get; set; }
    public int DetailPageId { get; set; }

    public List<List<DetailBundle_DetailItem>> SignedList { get; set; } = new();
    public IList<DetailItem> UnsignedList { get; set; } = new List<DetailItem>();
    public Dictionary<int, Dictionary<int, DynamicDetailItem>> DetailBundleItems { get; set; } = new();

    public CshtmlTableSetup TableSetupData { get; set; } = new();
    public PagedResult<ApplicationUser> UserList { get; set; }
    public PagedResult<ApplicationGroup> GroupList { get; set; }
    public CshtmlMessages Message { get; set; }

    /// <summary>
    /// The DetailKind the selected artefact, tab or other header stands for.
    /// </summary>
    public DetailKind Kind => Enum_Type switch
    {
        EnumDynamicDetailType.Artefact => Enum.Parse<DetailKind>(Enum_Artefact.ToString()),
        EnumDynamicDetailType.Tab => Enum.Parse<DetailKind>("_" + Enum_Tab),
        _ => Enum.Parse<DetailKind>("_" + Enum_Other)
    };
}
