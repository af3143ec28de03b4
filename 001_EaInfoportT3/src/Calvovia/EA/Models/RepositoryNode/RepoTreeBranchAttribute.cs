/*
 * Represents an attribute as a branch with no child branches that holds leaves grouped by
 * DetailProperty. Enumeration yields only the instance itself, and cloning copies every field but
 * gives the copy its own Properties value from PropertiesClone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public class RepoTreeBranchAttribute(RepoTreeNode parent,
                                     string? guid,
                                     int id,
                                     int parentId,
                                     string name,
                                     string? type,
                                     string? stereotype) : RepoTreeBranch(parent, guid, id, parentId, name, type, stereotype),
                                                           IEnumerable<RepoTreeBranch>, ICloneable<RepoTreeBranch>, IRepoTreeNodeContainsLeafs
{
    public IDictionary<DetailProperty, IList<RepoTreeLeaf>?>? Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();

    public override DetailKind GetDetailKind() => DetailKind.Attribute;

    /// <summary>
    /// The label reads the "Name" entry of Properties, not the Name field set by the constructor,
    /// so it shows whatever Properties currently holds.
    /// </summary>
    public override string ToString() => $"[A:]{Properties.GetValueOrDefaultInfoport<string, object?>("Name")}";

    public override IEnumerator<RepoTreeBranch> GetEnumerator()
    {
        yield return this;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override RepoTreeBranch Clone()
    {
        // MemberwiseClone copies field references, so the clone's Leafs points to the same
        // dictionary as the original; only Properties is replaced next.
        var ret = (RepoTreeBranchAttribute) MemberwiseClone();
        ret.Properties = PropertiesClone();

        return ret;
    }
}
