/*
 * Represents a diagram branch that holds its package id, modification time, notes, a rendered
 * image with its size and positions, and leaves grouped by DetailProperty. Like attributes and
 * operations it has no child branches, so enumeration yields only itself. Cloning is shallow
 * except for Properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public class RepoTreeBranchDiagram(RepoTreeNode parent,
                                   string? guid,
                                   int id,
                                   int parentId,
                                   string name,
                                   string type,
                                   string? stereotype,
                                   int packageId,
                                   DateTime? modifiedDate,
                                   string? notes) : RepoTreeBranch(parent, guid, id, parentId, name, type, stereotype), IEnumerable<RepoTreeBranch>,
                                                    ICloneable<RepoTreeBranch>, IRepoTreeBranchIncludeImage, IRepoTreeNodeContainsLeafs
{
    public readonly int PackageID = packageId;

    /// <summary>
    /// A missing modification time becomes DateTime.MinValue, so callers see MinValue rather than
    /// null.
    /// </summary>
    public DateTime ModifiedDate { get; set; } = modifiedDate ?? DateTime.MinValue;
    public string? Image { get; set; }
    public Size ImageSize { get; set; }
    public IEnumerable<DiagramPosition>? DiagramPositions { get; set; }
    public string? Notes { get; set; } = notes;
    public IDictionary<DetailProperty, IList<RepoTreeLeaf>?>? Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();

    public override DetailKind GetDetailKind() => DetailKind.Diagram;

    /// <summary>
    /// Unlike the attribute and operation labels, this one uses the Name field fixed at
    /// construction.
    /// </summary>
    public override string ToString() => "[D:]" + Name;

    public override IEnumerator<RepoTreeBranch> GetEnumerator()
    {
        yield return this;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override RepoTreeBranch Clone()
    {
        // After MemberwiseClone, Image, DiagramPositions, Notes and Leafs still hold the
        // original's references; only Properties is swapped for a fresh value.
        var ret = (RepoTreeBranchDiagram) MemberwiseClone();
        ret.Properties = PropertiesClone();

        return ret;
    }
}
