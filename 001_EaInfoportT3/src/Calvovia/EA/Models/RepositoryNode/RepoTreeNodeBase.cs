using System.Collections.Generic;

namespace Calvovia.EA.Models.RepositoryNode
{
    /// <summary>
    /// Root of every node of the repository tree: a parent link and a bag of named properties.
    /// </summary>
    public abstract class RepoTreeNode : IRepoTreeNode, IRepoNodeProperties
    {
        public RepoTreeNode Parent { get; set; }

        /// <summary>
        /// Null until the node's details are loaded (TreeManager loads them on first use).
        /// </summary>
        public IDictionary<string, object> Properties { get; set; }

        protected RepoTreeNode(RepoTreeNode parent)
        {
            Parent = parent;
        }

        public IDictionary<string, object> PropertiesClone()
        {
            return Properties == null ? null : new Dictionary<string, object>(Properties);
        }
    }

    /// <summary>
    /// A tree node that holds child nodes.
    /// </summary>
    public interface IRepoTreeBranch
    {
    }

    /// <summary>
    /// A detail node below a branch.
    /// </summary>
    public interface IRepoTreeLeaf
    {
    }

    public enum RepoTreeLeafType
    {
        Property
    }

    /// <summary>
    /// Leaf whose properties are the given values, as they are.
    /// </summary>
    public class RepoTreeLeafOthers : RepoTreeLeaf
    {
        public RepoTreeLeafOthers(RepoTreeNode parent, IDictionary<string, object> properties) : base(parent)
        {
            Properties = properties;
        }

        public override IEnumerator<RepoTreeLeaf> GetEnumerator()
        {
            yield return this;
        }

        public override RepoTreeLeaf Clone()
        {
            var clone = (RepoTreeLeafOthers)MemberwiseClone();
            clone.Properties = PropertiesClone();
            return clone;
        }
    }

    /// <summary>
    /// One field of an attribute's property sheet: its name, data type, label, where its value
    /// comes from and the html attributes of its cell.
    /// </summary>
    public class RepoTreeLeafAttributeProp : RepoTreeLeafOthers
    {
        public RepoTreeLeafAttributeProp(RepoTreeNode parent, string name, string type, string label, RepoTreeLeafType leafType)
            : base(parent, new Dictionary<string, object> { { "Name", name }, { "Type", type }, { "Label", label }, { "LeafType", leafType } })
        {
        }

        public RepoTreeLeafAttributeProp(RepoTreeNode parent, string name, string type, string label, string source, string htmlAttributes = null)
            : base(parent, new Dictionary<string, object> { { "Name", name }, { "Type", type }, { "Label", label }, { "Source", source }, { "HtmlAttributes", htmlAttributes } })
        {
        }
    }

    /// <summary>
    /// The field of an attribute's property sheet that refers to the attribute itself.
    /// </summary>
    public class RepoTreeLeafAttributeRef : RepoTreeLeafOthers
    {
        public RepoTreeLeafAttributeRef(RepoTreeNode parent, string name, object value, string label, string source, string htmlAttributes = null)
            : base(parent, new Dictionary<string, object> { { "Name", name }, { "Value", value }, { "Label", label }, { "Source", source }, { "HtmlAttributes", htmlAttributes } })
        {
        }
    }

    /// <summary>
    /// A connector, by its id, as the connector tagged values are loaded for it.
    /// </summary>
    public class RepoConnector : RepoTreeBranch
    {
        public RepoConnector(RepoTreeNode parent) : base(parent, null, 0, 0, null, null, null)
        {
        }

        public new int ID { get; set; }

        public override Calvovia.Models.Infoport.DetailKind GetDetailKind()
        {
            return Calvovia.Models.Infoport.DetailKind.Connector;
        }

        public override IEnumerator<RepoTreeBranch> GetEnumerator()
        {
            yield return this;
        }

        public override RepoTreeBranch Clone()
        {
            var clone = (RepoConnector)MemberwiseClone();
            clone.Properties = PropertiesClone();
            return clone;
        }
    }
}
