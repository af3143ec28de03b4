/*
 * Loads the property lists shown for an element's connectors, a diagram's connectors and an
 * element's constraints as tree leaves, and saves edits to one constraint. The element-based loads
 * turn the incoming key into an object ID with ObjectIdOfAsync, while the diagram load matches the
 * key as a diagram GUID instead. Each load queries the store's sets and hands the rows to a leaf
 * builder under the given parent branch. The save finds one constraint by its three-part key,
 * copies edited fields from a property dictionary, validates it and commits through SaveChanges
 * with the request's user.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Microsoft.AspNetCore.Identity;
using MimeKit;
using Npgsql.PostgresTypes;
using static Calvovia.Infoport.Forest.EnterpriseArchitect.EnterpriseArchitectStore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{

    public virtual async Task<IList<RepoTreeLeaf>> LoadConnectorPropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {
        // Resolves the key to an object ID first, then hands the connector lookup and leaf
        // building to LoadConnectorLeavesAsync with the same parent.
        return await LoadConnectorLeavesAsync(await ObjectIdOfAsync(key, cancellationToken), parent, cancellationToken);
    }

    public virtual async Task<IList<RepoTreeLeaf>> LoadDiagramConnectorPropListAsync<Key>(Key key , RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {
        // Any key type is accepted; only its string form is used, and it must equal the stored
        // DiagramGUID text for any row to match.
        var diagramGuid = System.Convert.ToString(key);
        // The connectors tab of a diagram reads each link's ends, Hidden and DiagLinkId.
        var rows = await (from l in DiagramLinks
                          join d in Diagrams on l.DiagramId equals d.DiagramID
                          join c in Connectors on l.ConnectorId equals c.ConnectorId
                          join client in Objects on c.Start_ObjectID equals client.ObjectID
                          join supplier in Objects on c.End_ObjectID equals supplier.ObjectID
                          where d.DiagramGUID == diagramGuid
                          select new Dictionary<string, dynamic>
                          {
                              { "ID", c.ConnectorId }, { "Name", c.Name }, { "Notes", c.Notes }, { "Type", c.Connector_Type },
                              { "Stereotype", c.Stereotype }, { "SupplierID", supplier.ObjectID }, { "ClientID", client.ObjectID },
                              { "SupplierGuid", supplier.ObjectGUID }, { "ClientGuid", client.ObjectGUID },
                              { "SupplierName", supplier.Name }, { "ClientName", client.Name }, { "Hidden", l.Hidden }, { "DiagLinkId", l.InstanceId }
                          }).ToListAsync(cancellationToken);
        // The joins are inner joins, so a link whose diagram, connector or either end object is
        // missing yields no row, and a connector shown through two links yields two rows told
        // apart by DiagLinkId. CreateOthersLeaf<int> builds the per-row mapping, bound to the
        // parent.
        return rows.Select(CreateOthersLeaf<int>(parent!)).ToList();
    }
    
    public virtual async Task<IList<RepoTreeLeaf>> LoadObjectConstraintPropListAsync<Key>(Key key,
        RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {

        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        // Reads every constraint of the object in one query; an object without constraints passes
        // an empty list to the leaf builder.
        var item = await ObjectConstraints
            .Where(o => o.ObjectID == objectId)
            .ToListAsync(cancellationToken);
        // Under the names the constraint tab and its edit links read (ModelEntityConstraint, the Constraint bundle).
        return Context.PropertyLeavesRepoTreeLeaf(item.Select(c => new { Object_ID = c.ObjectID, c.Constraint, c.ConstraintType, Name = c.Constraint, Type = c.ConstraintType, c.Status, c.Weight, c.Notes }), parent);
    }

    /// <summary>
    /// A constraint is identified by object ID, constraint text and constraint type together, and
    /// the row is looked up by objectIDKey; objectKey appears only in the trace message.
    /// </summary>
    public virtual async Task SaveObjectConstraintPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey,
        string constraintKey,string constraintTypeKey, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext,
        CancellationToken cancellationToken = default)
    {
        // Cancellation and disposal are both checked before any database work starts.
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        Logger.LogTrace("        {method} with key {key}", "SaveObjectConstraintProp", objectKey);

        // check if one already exists
        var item = ObjectConstraints
            .Where(x => x.ObjectID == objectIDKey)
            .Where(x => x.Constraint == constraintKey)
            .Where(x => x.ConstraintType == constraintTypeKey);
        
        // SingleOrDefault runs the query synchronously and throws InvalidOperationException when
        // more than one row shares the three-part key.
        var existingProp = item.SingleOrDefault();
        
        //update existing values
        existingProp!.Weight = properties.GetValueOrDefaultInfoport("Weight", existingProp.Weight);
        // Like Weight, Notes and Status each take their dictionary entry with the current value
        // passed as the fallback; the three key columns are never assigned, so a save cannot move
        // the row to another key.
        existingProp!.Notes = properties.GetValueOrDefaultInfoport("Notes", existingProp.Notes);
        existingProp!.Status = properties.GetValueOrDefaultInfoport("Status", existingProp.Status);
        
        // Validate records any errors in the ModelState of controllerContext and returns nothing,
        // so the outcome is read from there.
        objectValidator.Validate(controllerContext, null, string.Empty, existingProp);

        // Commits the tracked edits to existingProp, passing the request's user to SaveChanges.
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }
}
