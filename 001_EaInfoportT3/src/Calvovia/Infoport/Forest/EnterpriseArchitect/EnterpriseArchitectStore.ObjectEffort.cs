/*
 * Lists an element's effort entries as tree leaves and saves edits to one effort entry. The load
 * resolves the key to an object ID, reads all its effort rows and passes them to the property-leaf
 * builder. The save finds the row by object ID and effort name, overwrites three fields from a
 * property dictionary, validates the entity and commits with the request's user.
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

public partial class EnterpriseArchitectStore
{

    public virtual async Task<IList<RepoTreeLeaf>> LoadObjectEffortPropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {

        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        var item = await ObjectEfforts
            .Where(o => o.ObjectID == objectId)
            .ToListAsync(cancellationToken);
        // Unlike the constraint list, the rows are passed as entities, with no renaming
        // projection.
        return Context.PropertyLeavesRepoTreeLeaf(item, parent);
    }

    /// <summary>
    /// An effort row is keyed by objectIDKey plus effortKey; objectKey appears only in the trace.
    /// </summary>
    public virtual async Task SaveObjectEffortPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey,
        string effortKey, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        Logger.LogTrace("        {method} with key {key}", "SaveObjectEffortProp", objectKey);

        // check if one already exists
        var item = ObjectEfforts
            .Where(x => x.ObjectID == objectIDKey)
            .Where(x => x.Effort == effortKey);
        
        // Throws when two rows share the same object ID and effort name.
        var existingProp = item.SingleOrDefault();
        
        //update existing values
        existingProp!.EffortType = properties.GetValueOrDefaultInfoport("EffortType", existingProp.EffortType);
        // The dictionary key is "EValue", which differs in case from the property Evalue it feeds.
        existingProp!.Evalue = properties.GetValueOrDefaultInfoport("EValue", existingProp.Evalue);
        existingProp!.Notes = properties.GetValueOrDefaultInfoport("Notes", existingProp.Notes);
        
        // Validation errors land in the ModelState of controllerContext.
        objectValidator.Validate(controllerContext, null, string.Empty, existingProp);

        // Commits the three field edits, passing the request's user to SaveChanges.
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }
}
