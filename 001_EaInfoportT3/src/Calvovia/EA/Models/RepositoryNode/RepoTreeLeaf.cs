/*
 * Abstract base for leaf nodes. Subclasses supply leaf enumeration and a typed Clone, which branch
 * clones call to rebuild their leaf lists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calvovia.EA.Models.RepositoryNode;

public abstract class RepoTreeLeaf(RepoTreeNode parent) : RepoTreeNode(parent), IEnumerable<RepoTreeLeaf>, IRepoTreeLeaf
{
    protected object? SparksObject { get; set; }

    public abstract IEnumerator<RepoTreeLeaf> GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public abstract RepoTreeLeaf Clone();
}
