/*
 * Represents a package branch, the only branch kind here that can hold subpackages as well as
 * diagrams, elements, attributes and operations. It also carries a flags string, a controlled flag
 * and leaves grouped by DetailProperty. Enumeration gives a depth-first walk of the package
 * subtree. Clone rebuilds the diagram, element, subpackage and leaf collections from per-item
 * clones, so one call copies a whole package subtree.
 */
using System.Collections;
using System.Collections.Generic;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public class RepoTreeBranchPackage(RepoTreeNode parent,
                                   string? guid,
                                   int id,
                                   int parentID,
                                   string name,
                                   string type,
                                   string? stereotype,
                                   string packageFlags,
                                   bool isControlled) : RepoTreeBranch(parent, guid, id, parentID, name, type, stereotype), IEnumerable<RepoTreeBranch>,
                                                        IRepoTreeBranchContainsDiagrams, IRepoTreeBranchContainsElements, IRepoTreeBranchContainsPackages,
                                                        IRepoTreeBranchContainsAttributes, IRepoTreeBranchContainsOperations, IRepoTreeNodeContainsLeafs
{
    public readonly string Flags = packageFlags;
    public readonly bool IsControlled = isControlled;

    public IList<RepoTreeBranchDiagram>? Diagrams { get; set; }
    public int HashDiagrams { get; set; }
    public IList<RepoTreeBranchElement>? Elements { get; set; }
    public int HashElements { get; set; }
    public IList<RepoTreeBranchPackage>? Packages { get; set; }
    public int HashPackages { get; set; }
    public IList<RepoTreeBranchAttribute>? Attributes { get; set; }
    public int HashAttributes { get; set; }
    public IList<RepoTreeBranchOperation>? Operations { get; set; }
    public int HashOperations { get; set; }
    public IDictionary<DetailProperty, IList<RepoTreeLeaf>?>? Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();

    public override DetailKind GetDetailKind() => DetailKind.Package;

    public override string ToString() => "[P:]" + Name;

    /// <summary>
    /// The order is: this package, its diagrams, each element's full enumeration, each subpackage's
    /// full enumeration, then attributes and operations; null lists are skipped. Example: package P
    /// with diagram D, element E holding operation M, and subpackage Q containing element F yields
    /// P, D, E, M, Q, F.
    /// </summary>
    public override IEnumerator<RepoTreeBranch> GetEnumerator()
    {
        yield return this;

        if(Diagrams is not null)
            foreach(var branchDiagram in Diagrams)
                yield return branchDiagram;

        if(Elements is not null)
            foreach(var repoTreeBranchElement in Elements)
            foreach(var branchElement in repoTreeBranchElement)
                yield return branchElement;

        // Subpackages come after all elements and their descendants, so a package's own elements
        // are listed before any nested package.
        if(Packages is not null)
            foreach(var repoTreeBranchPackage in Packages)
            foreach(var branchPackage in repoTreeBranchPackage)
                yield return branchPackage;

        if(Attributes is not null)
            foreach(var repoTreeBranchElement in Attributes)
                yield return repoTreeBranchElement;

        if(Operations is not null)
            foreach(var repoTreeBranchOperation in Operations)
                yield return repoTreeBranchOperation;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override RepoTreeBranch Clone()
    {
        var ret = (RepoTreeBranchPackage) MemberwiseClone();
        ret.Properties = PropertiesClone();

        // Diagrams, Elements, Packages and Leafs, and each Leafs value, must be non-null, since
        // the loops dereference them with the null-forgiving operator.
        ret.Diagrams = [];
        foreach(var br in Diagrams!)
            ret.Diagrams.Add((RepoTreeBranchDiagram) br.Clone());

        ret.Elements = [];
        foreach(var br in Elements!)
            ret.Elements.Add((RepoTreeBranchElement) br.Clone());

        ret.Packages = [];
        // Each subpackage clones itself, which recursively copies its own diagrams, elements and
        // subpackages.
        foreach(var br in Packages!)
            ret.Packages.Add((RepoTreeBranchPackage) br.Clone());

        // Leaf lists are rebuilt from leaf clones under the same keys. Attributes and Operations
        // keep the references MemberwiseClone copied.
        ret.Leafs = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();
        foreach(var (key, list) in Leafs!)
        {
            var lst = new List<RepoTreeLeaf>();
            foreach(var leaf in list!)
                lst.Add(leaf.Clone());

            ret.Leafs.Add(key, lst);
        }

        return ret;
    }
}
