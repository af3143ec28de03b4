/*
 * Issues and looks up access keys that tie a diagram GUID in a repository to a random key, backed
 * by the diagram detail store. A key is created by writing a record and reading it back by its new
 * id. The URL lookup reuses the oldest key before creating one, and deleting keys also clears the
 * diagram's disk cache entry. The access list gets artefact names from the repository tree.
 */
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Services;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Repository;
using System;
using System.Linq;
using System.Net.WebSockets;
using System.Threading.Tasks;

namespace EaInfoportT3.Infoport.DiagramDetailKey
{
    public class DiagramDetailManager: IDiagramDetailManager
    {
        private readonly IDiagramDetailStore _diagramDetailStore;
        private readonly DcomRepository _dcomRepository;
        private readonly TreeManager _treeManager;
        private readonly IDiskCache _diskCache;

        public DiagramDetailManager(IDiagramDetailStore diagramDetailStore, DcomRepository dcomRepository, TreeManager treeManager, IDiskCache diskCache)
        {
            _diagramDetailStore = diagramDetailStore;
            _dcomRepository = dcomRepository;
            _treeManager = treeManager;
            _diskCache = diskCache;
        }

        /// <summary>
        /// Each call creates and stores a fresh key, even when the diagram already has one, and
        /// returns its Key text, or null when the record cannot be read back.
        /// </summary>
        public async Task<string> GetDiagramDetailKey(int repoId, string diagramGuid)
        {
            var diagramKey = await CreateDiagramDetailAsync(repoId, diagramGuid);

            if (diagramKey is not null)
                return diagramKey.Key;


            return null;
        }

        public async Task<string?> GetDiagramDetailUrl(int repoId, string diagramGuid)
        {
            // Reuses the existing key for the diagram (the first, when GetDiagramDetailKey has
            // made several) and creates one only when none exists.
            var diagramKey = await _diagramDetailStore.FindByGuidAndRepoAsync(repoId, diagramGuid);

            diagramKey ??= await CreateDiagramDetailAsync(repoId, diagramGuid);

            if (diagramKey is null)
                return null;


            // The result is the PNG access path from the DCOM repository, not the key; the key
            // only has to exist before the path is requested.
            var diagramUrl = _dcomRepository.GetDiagramAccess(repoId, diagramGuid, false, "png");

            if (diagramUrl is null)
                return null;

            return diagramUrl;
        }

        private async Task<DetailDiagramKey> CreateDiagramDetailAsync(int repoId, string diagramGuid)
        {
            // The key is a new GUID wrapped in braces, so 36 GUID characters plus two braces give
            // 38 characters.
            var key = ("{" + Guid.NewGuid().ToString() + "}");

            var diagramDetail = new DetailDiagramKey
            {
                Guid = diagramGuid,
                RepositoryId = repoId,
                Key = key,
                AuthorizeTimestamp = DateTime.Now
            };

            var id = await _diagramDetailStore.CreateDiagramDetailAsync(diagramDetail);

            var result = await _diagramDetailStore.FindByIdAsync(id);

            return result;
        }

        public IQueryable<DetailDiagramKey>GetDiagramAcessList(int repoId)
        {
            var query = _diagramDetailStore.GetDiagramAcessList(repoId);

            foreach (var acessInfo in query)
            {
                // Entries whose GUID is not found in the tree keep the artefact name they already
                // had.
                var x= _treeManager.GetNode<string>(repoId, acessInfo.Guid, false);

                if(x is not null) { 
                    acessInfo.ArtefactName = x.Name;    
                }
            }

            return query;
        }

        public async Task DeleteDiagramAccess(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                var diagramDetail = await _diagramDetailStore.FindByIdAsync(ids[i]);
                if (diagramDetail is null)
                    continue;
                await _diagramDetailStore.DeleteAsync(diagramDetail);
                // Ids with no record are skipped; for the rest the database row is removed first
                // and then the cached diagram access for that repository and GUID.
                _diskCache.RemoveDiagramAccess(diagramDetail.RepositoryId, diagramDetail.Guid);
            }

        }

    }
}
