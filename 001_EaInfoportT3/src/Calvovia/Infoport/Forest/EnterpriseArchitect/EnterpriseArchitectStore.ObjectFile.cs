/*
 * Lists the files attached to an element as tree leaves and saves edits to one attached file
 * entry. The load resolves the key to an object ID, reads that object's file rows and passes them
 * unchanged to the property-leaf builder. The save finds the row by object ID and file name,
 * updates its type and note from a property dictionary, validates it and commits with the
 * request's user.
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

    public virtual async Task<IList<RepoTreeLeaf>> LoadObjectFilePropListAsync<Key>(Key key,
        RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {

        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        var item = await ObjectFiles
            .Where(o => o.ObjectID == objectId)
            .ToListAsync(cancellationToken);
        return Context.PropertyLeavesRepoTreeLeaf(item, parent);
    }

    /// <summary>
    /// A file entry is keyed by objectIDKey and fileNameKey; objectKey appears only in the trace.
    /// </summary>
    public virtual async Task SaveObjectFilePropAsync<ObjKey>(ObjKey objectKey, int objectIDKey,
        string fileNameKey, IDictionary<string, object> properties,
        IObjectModelValidator objectValidator, ControllerContext controllerContext,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        Logger.LogTrace("        {method} with key {key}", "SaveObjectFileProp", objectKey);

        // check if one already exists
        var item = ObjectFiles
            .Where(x => x.ObjectID == objectIDKey)
            .Where(x => x.FileName == fileNameKey);
        
        // Throws when two rows share the same object ID and file name.
        var existingProp = item.SingleOrDefault();
        
        //update existing values
        existingProp!.Type = properties.GetValueOrDefaultInfoport("Type", existingProp.Type);
        // The dictionary key "Notes" feeds the entity's Note property, while Type uses the same
        // name on both sides.
        existingProp!.Note = properties.GetValueOrDefaultInfoport("Notes", existingProp.Note);
        
        // Validation errors land in the ModelState of controllerContext.
        objectValidator.Validate(controllerContext, null, string.Empty, existingProp);

        // Commits the edits, passing the request's user to SaveChanges.
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
    }
}
