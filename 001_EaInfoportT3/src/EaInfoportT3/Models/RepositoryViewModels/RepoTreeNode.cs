/*
 * Data classes for one repository tree node and its kinds. The base class holds identity, name,
 * type, stereotype and a link to the parent. Diagram nodes add an image, its size and diagram
 * positions. Element nodes carry lists of child diagrams, elements, attributes and operations, and
 * package nodes add child packages on top of those.
 */
using System.Collections.Generic;
using System.Drawing;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// The artefact a detail page shows, with its parent, as the page reads them.
    /// </summary>
    public class RepoTreeNode
    {
        /// <summary>
        /// The Parent reference and ParentID are separate settable values, and nothing here keeps
        /// them in step.
        /// </summary>
        public RepoTreeNode Parent { get; set; }
        public string Guid { get; set; }
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Stereotype { get; set; }
    }

    public class RepoTreeNodeDiagram : RepoTreeNode
    {
        public string Image { get; set; }
        public Size ImageSize { get; set; }
        public IEnumerable<DiagramPosition> DiagramPositions { get; set; }
    }

    public class RepoTreeNodeElement : RepoTreeNode, IRepoTreeNodeContainsDiagrams, IRepoTreeNodeContainsElements,
        IRepoTreeNodeContainsAttributes, IRepoTreeNodeContainsOperations
    {
        public IList<RepoTreeNodeDiagram> Diagrams { get; set; }
        public IList<RepoTreeNodeElement> Elements { get; set; }
        public IList<RepoTreeNodeAttribute> Attributes { get; set; }
        public IList<RepoTreeNodeOperation> Operations { get; set; }
    }

    /// <summary>
    /// A package inherits all four element lists, so it carries five child lists in all.
    /// </summary>
    public class RepoTreeNodePackage : RepoTreeNodeElement, IRepoTreeNodeContainsPackages
    {
        public IList<RepoTreeNodePackage> Packages { get; set; }
    }

    /// <summary>
    /// Attribute and operation nodes add no members, so only their class tells them apart from a
    /// plain node.
    /// </summary>
    public class RepoTreeNodeAttribute : RepoTreeNode
    {
    }

    public class RepoTreeNodeOperation : RepoTreeNode
    {
    }
}
