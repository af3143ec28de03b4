using System.Collections.Generic;
using Calvovia.EA.Models.RepositoryNode;

namespace EaInfoportT3.Models.RepositoryViewModels7
{
    /// <summary>
    /// One node of the repository browser as the tree page reads it: guid, text, stereotype, icon,
    /// type, child nodes (null when it has none to open) and the user's rights on it.
    /// </summary>
    public class TreeViewNodeJson
    {
        public string Guid { get; set; }
        public string ParentGuid { get; set; }
        public string Text { get; set; }
        public string Stereotype { get; set; }
        public string Icon { get; set; }
        public string Type { get; set; }
        public IList<TreeViewNodeJson> Nodes { get; set; }
        public NodeLock Lock { get; set; }
        public bool Creatable { get; set; }
        public bool Deletable { get; set; }
        public bool Reviewable { get; set; }
        public bool Owner { get; set; }
        public bool Baseline { get; set; }
        public bool? AddToRepositoryView { get; set; }
        public bool? RemoveFromRepositoryView { get; set; }

        public TreeViewNodeJson(RepoTreeBranch parent, RepoTreeBranch node, IList<TreeViewNodeJson> nodes, NodeLock nodeLock,
            bool showStereotype, bool creatable, bool deletable, bool reviewable, bool owner, bool baseline)
        {
            Guid = node.Guid;
            ParentGuid = parent?.Guid;
            Text = node.Name;
            Stereotype = showStereotype && !string.IsNullOrEmpty(node.Stereotype) ? node.Stereotype : null;
            Icon = node.IconName;
            Type = node.GetDetailKind().ToString();
            Nodes = nodes;
            Lock = nodeLock;
            Creatable = creatable;
            Deletable = deletable;
            Reviewable = reviewable;
            Owner = owner;
            Baseline = baseline;
        }
    }

    /// <summary>
    /// The browser tree with the guid of the node to select and the repository view it shows.
    /// </summary>
    public class ListDataViewModelJson
    {
        public IList<TreeViewNodeJson> Tree { get; set; }
        public string Guid { get; set; }
        public int View { get; set; }
    }
}
