/*
 * Gives the model manager the flat package list and saves single tagged values and requirements.
 * Each save method resolves its key to an id, loads exactly one tracked row by that id and the
 * row's own id, and overwrites only the fields whose keys properties carries. It then runs the MVC
 * object validator on the row and calls SaveChanges under the request's user. The connector save
 * is the only one that takes its key as a number and never as a GUID.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

/// <summary>
/// What the model manager reads and changes through the store: the package skeleton of the
/// repository, the tagged values of elements, attributes, operations and connectors, and the
/// requirements of elements.
/// </summary>
public partial class EnterpriseArchitectStore
{
    /// <summary>One package of the repository with its parent, for walking the package tree.</summary>
    public record PackageRecord(int PackageId, int ParentId, string PackageGuid);

    /// <summary>
    /// Every package comes back as a flat list of id, parent id and GUID, loaded without tracking;
    /// walking the tree is left to the caller.
    /// </summary>
    public virtual async Task<IList<PackageRecord>> GetPackageDescendantsAttributesByPackage(CancellationToken cancellationToken = default)
    {
        return await Packages.AsNoTracking()
            .Select(p => new PackageRecord(p.PackageID, p.ParentID, p.PackageGUID))
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Writes the name, value and notes of the element's tagged value; a key that properties
    /// lacks keeps its value.
    /// </summary>
    public virtual async Task SaveObjectTaggedValuePropAsync<Key>(Key key, int propertyId, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
    {
        // Logged at trace level, with the method name and key as structured values.
        Logger.LogTrace("        {method} with key {key}", "SaveObjectTaggedValueProp", key);
        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        // SingleAsync throws when the element has no tag with that property id, which includes an
        // unknown GUID that resolved to 0.
        var tag = await ObjectProperties.SingleAsync(t => t.ObjectID == objectId && t.PropertyID == propertyId, cancellationToken);
        tag.Property = properties.GetValueOrDefaultInfoport("Property", tag.Property);
        // The "Value" key writes the Value column of element tags; attribute and operation tags
        // take it into TagValue.
        tag.Value = properties.GetValueOrDefaultInfoport("Value", tag.Value);
        tag.Notes = properties.GetValueOrDefaultInfoport("Notes", tag.Notes);
        // The validator records its errors in the model state of controllerContext. This method
        // does not read them, and the save follows either way.
        objectValidator.Validate(controllerContext, null, string.Empty, tag);
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }

    public virtual async Task SaveAttributeTaggedValuePropAsync<Key>(Key key, int propertyId, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
    {
        Logger.LogTrace("        {method} with key {key}", "SaveAttributeTaggedValueProp", key);
        var attributeId = await AttributeIdOfAsync(key, cancellationToken);
        var tag = await AttributeTags.SingleAsync(t => t.ElementID == attributeId && t.PropertyID == propertyId, cancellationToken);
        tag.Property = properties.GetValueOrDefaultInfoport("Property", tag.Property);
        // For an attribute tag, the "Value" key is written to TagValue.
        tag.TagValue = properties.GetValueOrDefaultInfoport("Value", tag.TagValue);
        tag.Notes = properties.GetValueOrDefaultInfoport("Notes", tag.Notes);
        objectValidator.Validate(controllerContext, null, string.Empty, tag);
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }

    public virtual async Task SaveOperationTaggedValuePropAsync<Key>(Key key, int propertyId, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
    {
        Logger.LogTrace("        {method} with key {key}", "SaveOperationTaggedValueProp", key);
        var operationId = await OperationIdOfAsync(key, cancellationToken);
        var tag = await OperationTags.SingleAsync(t => t.ElementID == operationId && t.PropertyID == propertyId, cancellationToken);
        tag.Property = properties.GetValueOrDefaultInfoport("Property", tag.Property);
        // For an operation tag, the "Value" key is likewise written to TagValue.
        tag.TagValue = properties.GetValueOrDefaultInfoport("Value", tag.TagValue);
        tag.Notes = properties.GetValueOrDefaultInfoport("Notes", tag.Notes);
        objectValidator.Validate(controllerContext, null, string.Empty, tag);
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }

    /// <summary>The key of a connector is its numeric id.</summary>
    public virtual async Task SaveConnectorTaggedValuePropAsync<Key>(Key key, int propertyId, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
    {
        Logger.LogTrace("        {method} with key {key}", "SaveConnectorTaggedValueProp", key);
        // Convert.ToInt32 turns a null key into 0 and throws FormatException for a non-numeric
        // string.
        var connectorId = System.Convert.ToInt32(key);
        var tag = await ConnectorTags.SingleAsync(t => t.ConnectorID == connectorId && t.PropertyID == propertyId, cancellationToken);
        tag.Property = properties.GetValueOrDefaultInfoport("Property", tag.Property);
        tag.Value = properties.GetValueOrDefaultInfoport("Value", tag.Value);
        tag.Notes = properties.GetValueOrDefaultInfoport("Notes", tag.Notes);
        objectValidator.Validate(controllerContext, null, string.Empty, tag);
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }

    public virtual async Task SaveObjectRequirementPropAsync<Key>(Key key, int requirementId, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default)
    {
        Logger.LogTrace("        {method} with key {key}", "SaveObjectRequirementProp", key);
        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        // The requirement must belong to the resolved element and have this RequireID, or
        // SingleAsync throws.
        var requirement = await ObjectRequires.SingleAsync(r => r.ObjectID == objectId && r.RequireID == requirementId, cancellationToken);
        // The seven fields are each overwritten only when properties has their key, so a partial
        // dictionary edits just those columns.
        requirement.Requirement = properties.GetValueOrDefaultInfoport("Requirement", requirement.Requirement);
        requirement.ReqType = properties.GetValueOrDefaultInfoport("ReqType", requirement.ReqType);
        requirement.Status = properties.GetValueOrDefaultInfoport("Status", requirement.Status);
        requirement.Priority = properties.GetValueOrDefaultInfoport("Priority", requirement.Priority);
        requirement.Difficulty = properties.GetValueOrDefaultInfoport("Difficulty", requirement.Difficulty);
        requirement.Stability = properties.GetValueOrDefaultInfoport("Stability", requirement.Stability);
        requirement.Notes = properties.GetValueOrDefaultInfoport("Notes", requirement.Notes);
        objectValidator.Validate(controllerContext, null, string.Empty, requirement);
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }
}
