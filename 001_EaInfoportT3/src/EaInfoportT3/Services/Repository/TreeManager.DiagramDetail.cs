using System.Collections.Generic;
using System.Linq;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Whether the cached image of the diagram is not older than the diagram (false for no such
        /// diagram or no image yet); the cache's files are named "&lt;guid&gt;[...].png".
        /// </summary>
        public bool IsDiagramImageValid(int repo, string diagramGuid)
        {
            var diagram = _eaStoreFactory.Resolve(repo).LoadDiagramItemAsync(diagramGuid).Result;
            return diagram != null && _diskCache.TryGetValue(repo, diagramGuid.Trim('{', '}') + "*.png", diagram.ModifiedDate, out string _);
        }

        /// <summary>The elements placed on the diagram (an element placed twice comes twice).</summary>
        public IEnumerable<RepoTreeBranchElement> DiagramElements(int repo, string diagramGuid)
        {
            var store = _eaStoreFactory.Resolve(repo);
            var elements = store.LoadDiagramElementList(diagramGuid).Result;
            foreach (var element in elements) element.Properties = store.LoadElementPropAsync(element.Guid).Result;
            return elements;
        }

        /// <summary>The diagrams the element is placed on.</summary>
        public IEnumerable<RepoTreeBranchDiagram> ElementDiagrams(int repo, string elementGuid)
        {
            var store = _eaStoreFactory.Resolve(repo);
            var diagrams = store.LoadElementDiagramList(elementGuid, default).Result;
            foreach (var diagram in diagrams) diagram.Properties = store.LoadDiagramPropAsync(diagram.Guid).Result;
            return diagrams;
        }

        /// <summary>
        /// For each kind of row the node has loaded (tagged values, constraints, ...), whether it has
        /// any; the detail page hides the empty tabs.
        /// </summary>
        public IDictionary<DetailProperty, bool> HasNodeAnyLeafs(Calvovia.EA.Models.RepositoryNode.RepoTreeNode node) =>
            node is IRepoTreeNodeContainsLeafs withLeafs
                ? withLeafs.Leafs.ToDictionary(kv => kv.Key, kv => kv.Value != null && kv.Value.Count > 0)
                : new Dictionary<DetailProperty, bool>();

        /// <summary>Moves elements on the diagram (object id to its new Left/Right/Top/Bottom).</summary>
        public void UpdateDiagramPosition(int repo, string diagramGuid, Dictionary<int, Dictionary<string, string>> positions, string userId) =>
            _eaStoreFactory.Resolve(repo).UpdateDiagramObjectPositionsAsync(diagramGuid, positions, userId).Wait();

        /// <summary>Takes the element off the diagram.</summary>
        public void DeleteElementFromDiagram(int repo, string diagramGuid, string elementGuid, string userId) =>
            _eaStoreFactory.Resolve(repo).DeleteDiagramObjectAsync(diagramGuid, elementGuid, userId).Wait();
    
        /// <summary>
        /// The diagram's image as a file to download, named after the diagram. detail asks for the
        /// element details beside the image, which this rendering does not add.
        /// </summary>
        public (byte[] buffer, string filename) PrintDiagram(Calvovia.AspNetCore.Identity.ApplicationUser user,
            Calvovia.AspNetCore.Identity.Repository repository, string diagramGuid, bool detail)
        {
            var diagram = _eaStoreFactory.Resolve(repository.Id).LoadDiagramItemAsync(diagramGuid).Result;
            var image = GetDiagramImage(repository.Id, diagramGuid, repository.ArchiveDiagramCount, diagram?.ModifiedDate ?? default);
            var buffer = image.image != null && System.IO.File.Exists(image.image) ? System.IO.File.ReadAllBytes(image.image) : System.Array.Empty<byte>();
            return (buffer, (diagram?.Name ?? diagramGuid) + ".png");
        }
    }
}
