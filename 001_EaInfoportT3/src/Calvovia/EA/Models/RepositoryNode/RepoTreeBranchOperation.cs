/*
 * Represents an operation as a branch with no child branches that holds leaves grouped by
 * DetailProperty. Enumeration yields only the instance, and Clone is a shallow copy that gets its
 * own Properties value from PropertiesClone.
 */
using System.Collections;
using System.Collections.Generic;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public class RepoTreeBranchOperation(RepoTreeNode parent,
                                     string? guid,
                                     int id,
                                     int parentId,
                                     string name,
                                     string? type,
                                     string? stereotype) : RepoTreeBranch(parent, guid, id, parentId, name, type, stereotype),
                                                           IEnumerable<RepoTreeBranch>, ICloneable<RepoTreeBranch>, IRepoTreeNodeContainsLeafs
{
    public IDictionary<DetailProperty, IList<RepoTreeLeaf>?>? Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();

    public override DetailKind GetDetailKind() => DetailKind.Operation;

    /// <summary>
    /// The label uses the "Name" entry of Properties, prefixed with [M:], instead of the Name field
    /// passed to the constructor.
    /// </summary>
    public override string ToString() => $"[M:]{Properties.GetValueOrDefaultInfoport<string, object?>("Name")}";

    public override IEnumerator<RepoTreeBranch> GetEnumerator()
    {
        yield return this;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override RepoTreeBranch Clone()
    {
        // After MemberwiseClone, the copy shares the original's Leafs dictionary and keeps its
        // readonly fields; only Properties is replaced below.
        var ret = (RepoTreeBranchOperation) MemberwiseClone();
        ret.Properties = PropertiesClone();

        return ret;
    }
}
