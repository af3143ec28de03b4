namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// Members take implicit values by position, so a new kind must be added at the end or stored
    /// and compared values shift.
    /// </summary>
    public enum DetailKind
    {
        Unknown,
        Diagram,
        Element,
        Package,
        Attribute,
        Operation,
        Constraint,
        Requirement,
        Connector,
        Scenario,
        File,
        Risk,
        Effort,
        TaggedValue,
        Resource,
        Issue,
        Test,
        Metric,
		StructuredScenario,
        /// <summary>
        /// Members starting with an underscore name page or search views, not repository object
        /// kinds.
        /// </summary>
        _SearchResult,
        _DetailPageElement,
        _DetailPagePackage,
        _DetailPageAttribute,
        _DetailPageOperation,
        Model, // Never used, it is EA internal

        /// <summary>
        /// Omogućuje korisnicima postavljanje pitanja na diskusionim forumima, ostavljanje bilješki o stavkama i
        /// definiranje akcijskih stavki.
        /// </summary>
        Discussions,
        /// <summary>
        /// Added after Discussions rather than beside the other detail pages, which keeps the
        /// earlier values unchanged.
        /// </summary>
        _DetailPageDiagram,
        PublicationDetail,
        PublicationApprove,
        _SearchType,
        PublicationDiscussion,
        _SearchRecentProblems,
        EffortCategory,
        RiskCategory
    }
}
