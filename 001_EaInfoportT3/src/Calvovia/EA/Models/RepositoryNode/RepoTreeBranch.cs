/*
 * Abstract base for every branch kind in the repository tree. It holds the shared identifying
 * columns and makes each subclass report its DetailKind, enumerate itself with any descendants,
 * and return a typed clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public abstract class RepoTreeBranch(RepoTreeNode parent,
                                     string? guid,
                                     int id,
                                     int? parentId,
                                     string? name,
                                     string? type,
                                     string? stereotype) : RepoTreeNode(parent), IEnumerable<RepoTreeBranch>, ICloneable<RepoTreeBranch>, IRepoTreeBranch
{
    /// <summary>EA_Guid</summary>
    public string? Guid { get; set; } = guid;

    /// <summary>Object_ID</summary>
    public readonly int ID = id;
    /// <summary>
    /// A null parentId is stored as 0, so an absent parent looks the same as an explicit 0.
    /// </summary>
    public readonly int ParentID = parentId ?? default;
    /// <summary>
    /// A null name becomes an empty string, so Name is never null even though the field is declared
    /// nullable.
    /// </summary>
    public readonly string? Name = name ?? string.Empty;
    public readonly string? Type = type;
    public readonly string? Stereotype = stereotype;
    public string? IconName { get; set; }

    public abstract DetailKind GetDetailKind();
    public abstract IEnumerator<RepoTreeBranch> GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    public abstract RepoTreeBranch Clone();
    object ICloneable.Clone() => Clone();
}
