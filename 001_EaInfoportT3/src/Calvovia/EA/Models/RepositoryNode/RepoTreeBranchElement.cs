/*
 * Represents an element branch that can nest diagrams, further elements, attributes and
 * operations, each in its own nullable list with a companion integer property, plus leaves grouped
 * by DetailProperty. Enumeration walks the subtree depth-first and recurses only into nested
 * elements. Clone rebuilds the diagram, element and leaf collections from per-item clones.
 */
using System.Collections;
using System.Collections.Generic;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.Infoport;

namespace Calvovia.EA.Models.RepositoryNode;

public class RepoTreeBranchElement(RepoTreeNode parent,
                                   string? guid,
                                   int id,
                                   int? parentId,
                                   string name,
                                   string type,
                                   string? stereotype,
                                   int packageID,
                                   int? diagramID,
                                   int? tPos,
                                   int? nType) : RepoTreeBranch(parent, guid, id, parentId, name, type, stereotype), IEnumerable<RepoTreeBranch>,
                                                 IRepoTreeBranchContainsDiagrams, IRepoTreeBranchContainsElements, IRepoTreeNodeContainsLeafs,
                                                 IRepoTreeBranchContainsAttributes, IRepoTreeBranchContainsOperations
{
    public readonly int PackageID = packageID;
    /// <summary>
    /// The optional ids diagramID, tPos and nType fall back to 0 when absent.
    /// </summary>
    public readonly int DiagramID = diagramID ?? default;
    public readonly int TPos = tPos ?? default;
    public readonly int NType = nType ?? default;

    public IList<RepoTreeBranchDiagram>? Diagrams { get; set; }
    public int HashDiagrams { get; set; }
    public IList<RepoTreeBranchElement>? Elements { get; set; }
    public int HashElements { get; set; }
    public IList<RepoTreeBranchAttribute>? Attributes { get; set; }
    public int HashAttributes { get; set; }
    public IList<RepoTreeBranchOperation>? Operations { get; set; }
    public int HashOperations { get; set; }
    public IDictionary<DetailProperty, IList<RepoTreeLeaf>?>? Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>?>();

    public override DetailKind GetDetailKind() => DetailKind.Element;

    public override string ToString() => "[E:]" + Name;

    /// <summary>
    /// The order is fixed: this element, its diagrams, each nested element's full enumeration, then
    /// attributes, then operations; null lists are skipped. Example: element E with diagram D,
    /// child element C holding attribute A, and operation O yields E, D, C, A, O.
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

        if(Attributes is not null)
            foreach(var repoTreeBranchAttribute in Attributes)
                yield return repoTreeBranchAttribute;

        if(Operations is not null)
            foreach(var repoTreeBranchOperation in Operations)
                yield return repoTreeBranchOperation;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override RepoTreeBranch Clone()
    {
        var ret = (RepoTreeBranchElement) MemberwiseClone();
        ret.Properties = PropertiesClone();

        // Diagrams, Elements and Leafs, and every Leafs value, must be non-null here, because the
        // loops dereference them with the null-forgiving operator.
        ret.Diagrams = [];
        foreach(var br in Diagrams!)
            ret.Diagrams.Add((RepoTreeBranchDiagram) br.Clone());

        ret.Elements = [];
        // Nested elements clone through their own Clone, so the whole element subtree below this
        // one is copied.
        foreach(var br in Elements!)
            ret.Elements.Add((RepoTreeBranchElement) br.Clone());

        // Each leaf list is rebuilt as a new List of leaf clones under the same key. Attributes
        // and Operations are not rebuilt and still refer to the original lists.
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
