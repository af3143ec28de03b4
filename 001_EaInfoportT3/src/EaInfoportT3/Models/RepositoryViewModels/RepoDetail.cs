using System.Collections;
using System.Collections.Generic;
using EaInfoportT3.Models.DynamicDetailDynamicItems;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// What a detail page or tab shows of one artefact.
    /// </summary>
    public abstract class ElementViewModel
    {
    }

    /// <summary>
    /// The detail of the artefact with the given key: its properties in Dict.
    /// </summary>
    public abstract class RepoDetail<Key> : ElementViewModel
    {
        public Key _key;

        protected RepoDetail(Key key)
        {
            _key = key;
        }

        public IDictionary Dict { get; set; }
    }

    /// <summary>
    /// The rows of each detail tab of an element, one dictionary per row.
    /// </summary>
    public class RepoDetailElement<Key> : RepoDetail<Key>
    {
        public RepoDetailElement(Key key) : base(key)
        {
        }

        public IEnumerable<IDictionary<string, string>> Attributes { get; set; }
        public IEnumerable<IDictionary<string, string>> Operations { get; set; }
        public IEnumerable<IDictionary<string, string>> Connectors { get; set; }
        public IEnumerable<IDictionary<string, string>> Scenarios { get; set; }
        public IEnumerable<IDictionary<string, string>> Constraints { get; set; }
        public IEnumerable<IDictionary<string, string>> Files { get; set; }
        /// <summary>Read by the risk tab as object values.</summary>
        public IEnumerable<IDictionary<string, object>> Risks { get; set; }
        public IEnumerable<IDictionary<string, string>> Efforts { get; set; }
        public IEnumerable<IDictionary<string, string>> TaggedValues { get; set; }
        public IEnumerable<IDictionary<string, string>> Resources { get; set; }
        public IEnumerable<IDictionary<string, string>> Requirements { get; set; }
        public IEnumerable<IDictionary<string, string>> Issues { get; set; }
        /// <summary>Read by the test tab as object values.</summary>
        public IEnumerable<IDictionary<string, object>> Tests { get; set; }
        public IEnumerable<IDictionary<string, string>> Metrics { get; set; }
    }

    public class RepoDetailElement : RepoDetailElement<string>
    {
        public RepoDetailElement(string key) : base(key)
        {
        }
    }

    public class RepoDetailAttribute<Key> : RepoDetail<Key>
    {
        public RepoDetailAttribute(Key key) : base(key)
        {
        }

        public IEnumerable<IDictionary<string, string>> Constraints { get; set; }
    }

    public class RepoDetailAttribute : RepoDetailAttribute<string>
    {
        public RepoDetailAttribute(string key) : base(key)
        {
        }
    }

    public class RepoDetailPackage : RepoDetail<string>
    {
        public RepoDetailPackage(string key) : base(key)
        {
        }
    }

    public class RepoDetailDiagram : RepoDetail<string>
    {
        public RepoDetailDiagram(string key) : base(key)
        {
        }
    }

    public class RepoDetailOperation : RepoDetail<string>
    {
        public RepoDetailOperation(string key) : base(key)
        {
        }

        public IList<IDictionary<string, object>> OperationParams { get; set; }
    }

    public class RepoDetailScenario : RepoDetail<string>
    {
        public RepoDetailScenario(string key) : base(key)
        {
        }

        public IList<IDictionary<string, object>> StructuredScenario { get; set; }
    }

    /// <summary>
    /// A detail tab: the rows, the user's rights on them and the bundles of fields to show.
    /// </summary>
    public class ElementPropertyViewModel<Key>
    {
        public string Guid { get; set; }
        public bool Editable { get; set; }
        public bool Creatable { get; set; }
        public bool Deletable { get; set; }
        public bool Diagramable { get; set; }
        public int View { get; set; }

        /// <summary>
        /// A RepoDetailElement, RepoDetailAttribute, RepoDetailScenario or RepoDetailOperation; the
        /// tabs read the rows their kind has.
        /// </summary>
        public dynamic Detail { get; set; }

        public List<List<string>> RepoDetailBundle { get; set; }
        public List<KeyValuePair<string, System.Tuple<List<string>, List<List<DynamicItem>>>>> RepoPropertyBundle { get; set; }
    }

    public class ElementPropertyViewModel : ElementPropertyViewModel<string>
    {
    }

    /// <summary>
    /// The model of the detail pages of one kind of row (tagged values, attributes, operations,
    /// connector tags): the rows in Detail and what the user may do with them.
    /// </summary>
    public class ElementPropertyOperationViewModel : ElementPropertyViewModel
    {
    }

    /// <summary>
    /// One element of a diagram as Repository/DiagramElements lists it: its properties, the
    /// detail bundles of its type and its icon.
    /// </summary>
    public class DiagramViewModel
    {
        public RepoDetailElement Element { get; set; }
        public List<List<DynamicItem>> RepoDetailBundle { get; set; }
        public string Icon { get; set; }
    }
}
