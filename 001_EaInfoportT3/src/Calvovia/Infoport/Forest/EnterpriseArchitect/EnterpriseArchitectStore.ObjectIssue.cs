/*
 * Reads the issue rows attached to an element and returns them as property leaves under the given
 * parent. After the cancellation and disposal checks it logs the key, resolves it to an object ID,
 * queries ObjectProblems for that ID and hands the list to the leaf builder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models;
using EaInfoportT3.Models.Repository;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore
{
    public virtual async Task<IList<RepoTreeLeaf>> LoadObjectIssuePropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();

        Logger.LogTrace("        {method} with key {key}", nameof(LoadObjectIssuePropListAsync), key);

        var objectId = await ObjectIdOfAsync(key, cancellationToken);
        // Issues are read from the ObjectProblems set; an object with no rows passes an empty list
        // to the builder.
        var item = await ObjectProblems
            .Where(o => o.ObjectID == objectId)
            .ToListAsync(cancellationToken);
        var x = Context.PropertyLeavesRepoTreeLeaf(item, parent);
        return x;
    }
}
