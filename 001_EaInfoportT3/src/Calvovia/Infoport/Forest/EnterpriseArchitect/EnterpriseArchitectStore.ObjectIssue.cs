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

        // The trace entry is labelled with the effort loader's name.
        Logger.LogTrace("        {method} with key {key}", nameof(LoadObjectEffortPropListAsync), key);

        // Reads ObjectEfforts, yet the leaves returned come from
        // Context.PropertyLeavesRepoTreeLeaf.
        var item = await ObjectEfforts
            .Where(o => o.ObjectID.Equals(key))
            .ToListAsync(cancellationToken);
        var x = Context.PropertyLeavesRepoTreeLeaf(key, parent);
        return x;
    }
}
