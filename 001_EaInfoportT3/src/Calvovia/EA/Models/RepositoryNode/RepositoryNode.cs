/*
 * Models the branches of a repository tree: an abstract base with identity fields, and concrete
 * attribute, diagram, element, operation and package branches, plus an abstract leaf type. Each
 * branch reports its DetailKind and enumerates itself. Element and package branches also enumerate
 * their children depth-first in a fixed order, so iterating one yields its whole subtree. Leaves
 * are grouped per DetailProperty in Leafs dictionaries, and child lists sit beside Hash integers.
 * Clone starts from MemberwiseClone, swaps in PropertiesClone, and container branches rebuild some
 * child lists by cloning each child recursively.
 */
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Repository;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Text.Json.Serialization;

namespace Calvovia.EA.Models.RepositoryNode
{
    /// <summary>
    /// Common base for every branch kind. Identity fields are readonly and set once by the
    /// constructor, except Guid and IconName, which stay settable after construction.
    /// </summary>
    public abstract class RepoTreeBranch : RepoTreeNode, IEnumerable<RepoTreeBranch>, IEnumerable, ICloneable<RepoTreeBranch>, ICloneable, IRepoTreeNode, IRepoTreeBranch
    {
        public string Guid { get; set; }
        public readonly int ID;
        public readonly int ParentID;

        public readonly string Name;
        public readonly string Type;
        public readonly string Stereotype;
        public string IconName { get; set; }

        /// <summary>
        /// Null inputs are normalised here. A null parentId becomes 0 and a null name becomes "",
        /// so a branch with no parent has ParentID 0, the same as one whose parent id really is 0.
        /// </summary>
        protected RepoTreeBranch(RepoTreeNode parent, string guid, int id, int? parentId, string name, string type, string stereotype) : base(parent)
        {
            Guid = guid;
            ID = id;
            ParentID = parentId.GetValueOrDefault();
            Name = name ?? "";
            Type = type;
            Stereotype = stereotype;
        }

        public abstract Calvovia.Models.Infoport.DetailKind GetDetailKind();
        public abstract IEnumerator<RepoTreeBranch> GetEnumerator();
        public abstract RepoTreeBranch Clone();

        /// <summary>
        /// The non-generic enumerator forwards to the abstract generic one, so foreach over a plain
        /// IEnumerable still follows each subclass's traversal order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Forwards to the typed Clone, so callers holding only an ICloneable get the same copy
        /// logic as the subclass.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    /// <summary>
    /// Attribute branch: a terminal node with no child branches, only leaves grouped by
    /// DetailProperty.
    /// </summary>
    public class RepoTreeBranchAttribute : RepoTreeBranch, IEnumerable<RepoTreeBranch>, IEnumerable, ICloneable<RepoTreeBranch>, ICloneable, IRepoTreeNodeContainsLeafs
    {
        public IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();

        public RepoTreeBranchAttribute(RepoTreeNode parent, string guid, int id, int parentId, string name, string type, string stereotype) : base(parent, guid, id, parentId, name, type, stereotype)
        {
        }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Attribute;
        }

        /// <summary>
        /// The label comes from the "Name" entry in Properties, with null as the default argument,
        /// not from the Name field. If that value is null, string.Format renders it as empty and
        /// the result is just "[A:]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[A:]{0}", Properties.GetValueOrDefaultInfoport<string, object>("Name", null));
        }

        /// <summary>
        /// An attribute has no child branches, so enumeration yields exactly one item: itself.
        /// </summary>
        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only Properties is replaced. Leafs and the other reference members still point at the
        /// same objects as the source, so changes to the clone's leaf lists show up in the
        /// original.
        /// </summary>
        public override RepoTreeBranch Clone()
        {
            RepoTreeBranchAttribute clone = (RepoTreeBranchAttribute)MemberwiseClone();
            clone.Properties = PropertiesClone();
            return clone;
        }
    }

    /// <summary>
    /// Diagram branch: carries the owning package id, modification date, image data, positions and
    /// notes, and is terminal in the branch tree.
    /// </summary>
    public class RepoTreeBranchDiagram : RepoTreeBranch, IEnumerable<RepoTreeBranch>, IEnumerable, ICloneable<RepoTreeBranch>, ICloneable, IRepoTreeBranchIncludeImage, IRepoTreeNodeContainsLeafs
    {
        public readonly int PackageID;
        public DateTime ModifiedDate { get; set; }
        public string Image { get; set; }
        public Size ImageSize { get; set; }
        public IEnumerable<DiagramPosition> DiagramPositions { get; set; }
        public string Notes { get; set; }
        public IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();

        /// <summary>
        /// A null modifiedDate becomes default(DateTime), which is DateTime.MinValue, so "no date"
        /// and the minimum date look the same afterwards.
        /// </summary>
        public RepoTreeBranchDiagram(RepoTreeNode parent, string guid, int id, int parentId, string name, string type, string stereotype, int packageId, DateTime? modifiedDate, string notes) : base(parent, guid, id, parentId, name, type, stereotype)
        {
            PackageID = packageId;
            ModifiedDate = modifiedDate.GetValueOrDefault();
            Notes = notes;
        }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Diagram;
        }

        public override string ToString()
        {
            // Unlike attributes and operations, the diagram label uses the Name field set at
            // construction.
            return "[D:]" + Name;
        }

        /// <summary>
        /// A diagram has no child branches, so enumeration yields only itself.
        /// </summary>
        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Image, DiagramPositions and Leafs are shared by reference with the source; only
        /// Properties gets a fresh copy.
        /// </summary>
        public override RepoTreeBranch Clone()
        {
            RepoTreeBranchDiagram clone = (RepoTreeBranchDiagram)MemberwiseClone();
            clone.Properties = PropertiesClone();
            return clone;
        }
    }

    /// <summary>
    /// Element branch: can nest further elements and holds diagrams, attributes, operations and
    /// leaves. Each child list has a companion Hash property beside it.
    /// </summary>
    public class RepoTreeBranchElement : RepoTreeBranch, IEnumerable<RepoTreeBranch>, IEnumerable, IRepoTreeBranchContainsDiagrams, IRepoTreeBranch, IRepoTreeNode, IRepoTreeBranchContainsElements, IRepoTreeNodeContainsLeafs, IRepoTreeBranchContainsAttributes, IRepoTreeBranchContainsOperations
    {
        public readonly int PackageID;
        public readonly int DiagramID;
        public readonly int TPos;
        public readonly int NType;
        public int Hash { get; set; }

        public IList<RepoTreeBranchDiagram> Diagrams { get; set; }
        public int HashDiagrams { get; set; }
        public IList<RepoTreeBranchElement> Elements { get; set; }
        public int HashElements { get; set; }
        public IList<RepoTreeBranchAttribute> Attributes { get; set; }
        public int HashAttributes { get; set; }
        public IList<RepoTreeBranchOperation> Operations { get; set; }
        public int HashOperations { get; set; }
        public IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();

        /// <summary>
        /// Nullable ids collapse to 0 through GetValueOrDefault. For example, a null diagramID
        /// gives DiagramID 0, and a null nType gives NType 0.
        /// </summary>
        public RepoTreeBranchElement(RepoTreeNode parent, string guid, int id, int? parentId, string name, string type, string stereotype, int packageID, int? diagramID, int? tPos, int? nType) : base(parent, guid, id, parentId, name, type, stereotype)
        {
            PackageID = packageID;
            DiagramID = diagramID.GetValueOrDefault();
            TPos = tPos.GetValueOrDefault();
            NType = nType.GetValueOrDefault();
        }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Element;
        }

        public override string ToString()
        {
            return "[E:]" + Name;
        }

        /// <summary>
        /// Yields itself, then its diagrams, then each child element's full subtree, then
        /// attributes, then operations. Null lists are skipped. Example: element E with diagram D,
        /// child element C holding attribute A, and operation O yields E, D, C, A, O.
        /// </summary>
        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
            if (Diagrams != null)
            {
                foreach (RepoTreeBranchDiagram diagram in Diagrams)
                    yield return diagram;
            }
            if (Elements != null)
            {
                foreach (RepoTreeBranchElement element in Elements)
                {
                    // Iterating the child element runs its own GetEnumerator, which recurses
                    // through all deeper elements before the outer loop moves on.
                    foreach (RepoTreeBranch branch in element)
                        yield return branch;
                }
            }
            if (Attributes != null)
            {
                foreach (RepoTreeBranchAttribute attribute in Attributes)
                    yield return attribute;
            }
            if (Operations != null)
            {
                foreach (RepoTreeBranchOperation operation in Operations)
                    yield return operation;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Diagrams, Elements and Leafs must be non-null here, because they are iterated without
        /// the null checks used in GetEnumerator. Attributes and Operations are not rebuilt, so the
        /// clone keeps the source's list references for them. The Hash values are copied as they
        /// stand.
        /// </summary>
        public override RepoTreeBranch Clone()
        {
            RepoTreeBranchElement clone = (RepoTreeBranchElement)MemberwiseClone();
            clone.Properties = PropertiesClone();
            clone.Diagrams = new List<RepoTreeBranchDiagram>();
            foreach (RepoTreeBranchDiagram diagram in Diagrams)
                clone.Diagrams.Add((RepoTreeBranchDiagram)diagram.Clone());
            clone.Elements = new List<RepoTreeBranchElement>();
            foreach (RepoTreeBranchElement element in Elements)
                clone.Elements.Add((RepoTreeBranchElement)element.Clone());
            // Leafs gets a new dictionary with the same DetailProperty keys, and each key gets a
            // new list of cloned leaves. The clone can therefore add or remove leaves without
            // touching the source.
            clone.Leafs = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();
            foreach (KeyValuePair<DetailProperty, IList<RepoTreeLeaf>> entry in Leafs)
            {
                List<RepoTreeLeaf> leafs = new List<RepoTreeLeaf>();
                foreach (RepoTreeLeaf leaf in entry.Value)
                    leafs.Add(leaf.Clone());
                clone.Leafs.Add(entry.Key, leafs);
            }
            return clone;
        }
    }

    /// <summary>
    /// Operation branch: terminal, like attributes, with leaves grouped by DetailProperty.
    /// </summary>
    public class RepoTreeBranchOperation : RepoTreeBranch, IEnumerable<RepoTreeBranch>, IEnumerable, ICloneable<RepoTreeBranch>, ICloneable, IRepoTreeNodeContainsLeafs
    {
        public IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();

        public RepoTreeBranchOperation(RepoTreeNode parent, string guid, int id, int parentId, string name, string type, string stereotype) : base(parent, guid, id, parentId, name, type, stereotype)
        {
        }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Operation;
        }

        /// <summary>
        /// The label reads the "Name" entry from Properties with null as the default argument. A
        /// null value renders as empty, giving "[M:]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[M:]{0}", Properties.GetValueOrDefaultInfoport<string, object>("Name", null));
        }

        /// <summary>
        /// An operation has no child branches, so enumeration yields only itself.
        /// </summary>
        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only Properties is copied anew; Leafs remains the same dictionary as the source's.
        /// </summary>
        public override RepoTreeBranch Clone()
        {
            RepoTreeBranchOperation clone = (RepoTreeBranchOperation)MemberwiseClone();
            clone.Properties = PropertiesClone();
            return clone;
        }
    }

    /// <summary>
    /// Package branch: the widest container, holding diagrams, elements, nested packages,
    /// attributes, operations and leaves, each child list with its own Hash property.
    /// </summary>
    public class RepoTreeBranchPackage : RepoTreeBranch, IEnumerable<RepoTreeBranch>, IEnumerable, IRepoTreeBranchContainsDiagrams, IRepoTreeBranch, IRepoTreeNode, IRepoTreeBranchContainsElements, IRepoTreeBranchContainsPackages, IRepoTreeBranchContainsAttributes, IRepoTreeBranchContainsOperations, IRepoTreeNodeContainsLeafs
    {
        public readonly string Flags;
        public readonly bool IsControlled;
        public int Hash { get; set; }

        public IList<RepoTreeBranchDiagram> Diagrams { get; set; }
        public int HashDiagrams { get; set; }
        public IList<RepoTreeBranchElement> Elements { get; set; }
        public int HashElements { get; set; }
        public IList<RepoTreeBranchPackage> Packages { get; set; }
        public int HashPackages { get; set; }
        public IList<RepoTreeBranchAttribute> Attributes { get; set; }
        public int HashAttributes { get; set; }
        public IList<RepoTreeBranchOperation> Operations { get; set; }
        public int HashOperations { get; set; }
        public IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; } = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();

        /// <summary>
        /// The int parentID converts to the base's int?, so it is stored unchanged and never falls
        /// back to 0 here.
        /// </summary>
        public RepoTreeBranchPackage(RepoTreeNode parent, string guid, int id, int parentID, string name, string type, string stereotype, string packageFlags, bool isControlled) : base(parent, guid, id, parentID, name, type, stereotype)
        {
            Flags = packageFlags;
            IsControlled = isControlled;
        }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Package;
        }

        public override string ToString()
        {
            return "[P:]" + Name;
        }

        /// <summary>
        /// Order is self, diagrams, element subtrees, nested package subtrees, attributes,
        /// operations. All elements and their descendants come before any sub-package, and null
        /// lists are skipped.
        /// </summary>
        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
            if (Diagrams != null)
            {
                foreach (RepoTreeBranchDiagram diagram in Diagrams)
                    yield return diagram;
            }
            if (Elements != null)
            {
                foreach (RepoTreeBranchElement element in Elements)
                {
                    foreach (RepoTreeBranch branch in element)
                        yield return branch;
                }
            }
            if (Packages != null)
            {
                foreach (RepoTreeBranchPackage package in Packages)
                {
                    // Recursing into each nested package yields that package's whole subtree,
                    // elements included, before the next sibling package.
                    foreach (RepoTreeBranch branch in package)
                        yield return branch;
                }
            }
            if (Attributes != null)
            {
                foreach (RepoTreeBranchAttribute attribute in Attributes)
                    yield return attribute;
            }
            if (Operations != null)
            {
                foreach (RepoTreeBranchOperation operation in Operations)
                    yield return operation;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Needs non-null Diagrams, Elements, Packages and Leafs. The nested Clone calls copy each
        /// sub-package and element down the tree in the same way. Attributes and Operations keep
        /// the source's list references, as they do for elements.
        /// </summary>
        public override RepoTreeBranch Clone()
        {
            RepoTreeBranchPackage clone = (RepoTreeBranchPackage)MemberwiseClone();
            clone.Properties = PropertiesClone();
            clone.Diagrams = new List<RepoTreeBranchDiagram>();
            foreach (RepoTreeBranchDiagram diagram in Diagrams)
                clone.Diagrams.Add((RepoTreeBranchDiagram)diagram.Clone());
            clone.Elements = new List<RepoTreeBranchElement>();
            foreach (RepoTreeBranchElement element in Elements)
                clone.Elements.Add((RepoTreeBranchElement)element.Clone());
            clone.Packages = new List<RepoTreeBranchPackage>();
            foreach (RepoTreeBranchPackage package in Packages)
                clone.Packages.Add((RepoTreeBranchPackage)package.Clone());
            // Leaves are rebuilt per DetailProperty exactly as in the element clone, so the
            // clone's leaf lists are independent of the source's.
            clone.Leafs = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();
            foreach (KeyValuePair<DetailProperty, IList<RepoTreeLeaf>> entry in Leafs)
            {
                List<RepoTreeLeaf> leafs = new List<RepoTreeLeaf>();
                foreach (RepoTreeLeaf leaf in entry.Value)
                    leafs.Add(leaf.Clone());
                clone.Leafs.Add(entry.Key, leafs);
            }
            return clone;
        }
    }

    /// <summary>
    /// Base for leaf nodes below branches. Container branches call its abstract Clone when copying
    /// their Leafs dictionaries.
    /// </summary>
    public abstract class RepoTreeLeaf : RepoTreeNode, IEnumerable<RepoTreeLeaf>, IEnumerable, IRepoTreeLeaf
    {
        public abstract IEnumerator<RepoTreeLeaf> GetEnumerator();
        public abstract RepoTreeLeaf Clone();

        protected object SparksObject { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only passes the parent to RepoTreeNode; subclasses add their own state.
        /// </summary>
        public RepoTreeLeaf(RepoTreeNode parent) : base(parent)
        {
        }
    }
}
