namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// The kind of model item a form adds or edits; bound by name from the request (Type=Element).
    /// </summary>
    public enum ModelType
    {
        None,
        Package,
        Element,
        Diagram,
        Attribute,
        Operation,
        TaggedValue,
        Connector,
        ConnectorTag,
        Constraint,
        Effort,
        File,
        Issue,
        Metric,
        Requirement,
        Resource,
        Risk,
        Scenario,
        Test
    }
}
