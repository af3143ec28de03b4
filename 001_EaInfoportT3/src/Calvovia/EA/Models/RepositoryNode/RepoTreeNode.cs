/*
 * Declares a three-value lock state and three small interfaces for repository tree nodes: a link
 * to the parent node, leaves grouped by detail property, and image data with its size,
 * modification date and diagram positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;

namespace Calvovia.EA.Models.RepositoryNode
{
    public enum NodeLock
    {
        Open,
        Edit,
        Close
    }

    public interface IRepoTreeNode
    {
        RepoTreeNode Parent { get; set; }
    }

    public interface IRepoTreeNodeContainsLeafs
    {
        /// <summary>
        /// Leaves are grouped by key, and each key holds its own list.
        /// </summary>
        IDictionary<DetailProperty, IList<RepoTreeLeaf>> Leafs { get; set; }
    }

    public interface IRepoTreeBranchIncludeImage
    {
        string Guid { get; set; }
        DateTime ModifiedDate { get; set; }
        string Image { get; set; }
        Size ImageSize { get; set; }
        IEnumerable<DiagramPosition> DiagramPositions { get; set; }
    }

}
