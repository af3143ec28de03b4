using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepoTreeNode.Branch;
using Microsoft.Extensions.Caching.Memory;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// The node of the cached repository tree with the given GUID, else the node loaded from
        /// the store (an element first when Element is set).
        /// </summary>
        public RepoTreeBranch GetNode<Key>(int repo, Key key, bool Element = false)
        {
            if (key is string guid && _memoryCache.TryGetValue("Tree_" + repo, out Task<RepoTreeBranchRoot> tree)
                && tree.IsCompletedSuccessfully)
            {
                var node = tree.Result.FirstOrDefault(n => n.Guid == guid);
                if (node != null) return node;
            }

            return LoadNode(repo, key, Element);
        }

        /// <summary>
        /// A search row is readable when the package that holds it is.
        /// </summary>
        public async Task<bool> IsArtefactReadable(ApplicationUser applicationUser, int parentPackageId, string name, Type eaObjectType)
        {
            var package = _eaStoreFactory.Resolve(applicationUser.RepositoryId).LoadPackageItemAsync(parentPackageId).Result;
            return package != null && await IsArtefactReadable(applicationUser, package.Guid);
        }

        /// <summary>
        /// A hash of the diagram's properties, to tell whether its image is still current.
        /// </summary>
        internal string GetDiagramWithPropertiesHash(int repo, string diagramGuid)
        {
            var properties = _eaStoreFactory.Resolve(repo).LoadDiagramPropAsync(diagramGuid).Result;
            var text = string.Join(";", properties.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
        }

        private Dictionary<string, Tuple<string, DateTime>> DiagramHashes =>
            _memoryCache.GetOrCreate("DiagramHash", entry => new Dictionary<string, Tuple<string, DateTime>>());

        private void UpdateCaschedHash(int repo, string diagramGuid)
        {
            var hashes = DiagramHashes;
            var hash = GetDiagramWithPropertiesHash(repo, diagramGuid);
            lock (hashes)
                hashes[diagramGuid] = Tuple.Create(hash, DateTime.Now);
        }

        /// <summary>
        /// The image is current again: its hash keeps, its time and the cached file's stamp move on.
        /// </summary>
        private void UpdateCaschedStamp(int repo, string diagramGuid)
        {
            var hashes = DiagramHashes;
            lock (hashes)
                if (hashes.TryGetValue(diagramGuid, out var hash))
                    hashes[diagramGuid] = Tuple.Create(hash.Item1, DateTime.Now);
            _diskCache.UpdateDiagramFileStamp(repo, diagramGuid);
        }

        /// <summary>
        /// Refreshes the copy of the image that keyed (public) access to the diagram serves, where
        /// the diagram is shared (DiagramDetailManager made the copy).
        /// </summary>
        private void UpdateAccessDiagram(int repo, string diagramGuid, string file)
        {
            if (!string.IsNullOrEmpty(file) && System.IO.File.Exists(file))
                ((DiskCache)_diskCache).UpdateDiagramAccess(repo, diagramGuid, file);
        }

        /// <summary>
        /// Keeps the newest archiveDiagramCount archived images of the diagram.
        /// </summary>
        private void CleanArchive(int repo, string diagramGuid, int archiveDiagramCount)
        {
            _diskCache.CleanDuplicates(repo, diagramGuid);
            _diskCache.RemoveOld(repo, diagramGuid, archiveDiagramCount);
        }
    }
}
