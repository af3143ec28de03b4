/*
 * Resolves nodes of a repository tree and their ancestors, and produces diagram images for a
 * repository. LoadNode and LoadParent block on the per-repository store's async loaders. GetParent
 * tries the node's own Parent link first, then the tree task cached under "Tree_" plus the
 * repository number, and only then the store. PathNode and TraceNode climb through GetParent to
 * build root-first ancestor lists, and TraceRepository walks such a list through GetNode and
 * FillNode. GetDiagramImage renders through the EntArch canvas unless its mode is "Disabled",
 * falls back to a DCOM export, and on a changed DCOM image queues background re-rendering of
 * related diagrams.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Microsoft.Extensions.Caching.Memory;
using EaInfoportT3.EntArch;
using Calvovia.EA;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Models.RepoTreeNode.Branch;
using EaInfoportT3.StartupExtensions;


namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Tries the store's loaders in a fixed order: element first when Element is true, then
        /// package, diagram, element, attribute and operation. The first non-null result wins. Each
        /// call blocks on .Result. If nothing matches, it logs a warning and returns null.
        /// </summary>
        private RepoTreeBranch LoadNode<Key>(int repo, Key key, bool Element = false)
        {
            var store = _eaStoreFactory.Resolve(repo);
            RepoTreeBranch child = null;

            // Element lets an element lookup run ahead of the package lookup, so a key that both
            // could match resolves to the element.
            if (Element)
                child = store.LoadElementItemAsync<Key>(key).Result;

            if (child == null)
                child = store.LoadPackageItemAsync<Key>(key).Result;

            if (child == null)
                child = store.LoadDiagramItemAsync<Key>(key).Result;

            if (child == null)
                child = store.LoadElementItemAsync<Key>(key).Result;

            if (child == null)
                child = store.LoadAttributeItemAsync<Key>(key).Result;

            if (child == null)
                child = store.LoadOperationItemAsync<Key>(key).Result;

            if (child == null)
                _logger.LogWarning(
                    "LoadNode couldn't find {key} in repo {repo}",
                    key, repo);

            return child;
        }

        /// <summary>
        /// Expects the tree task to be present in the memory cache whenever the child has no Parent
        /// link, because its Result is read without a null check.
        /// </summary>
        public RepoTreeBranch GetParent(int repo, RepoTreeBranch child)
        {
            RepoTreeBranchRoot? repository = null;
            RepoTreeBranch? parent = null;

            if (child.Parent != null)
                return (RepoTreeBranch)child.Parent;

            repository = _memoryCache.Get<Task<RepoTreeBranchRoot>>("Tree_" + repo.ToString()).Result;
            // A ParentID of 0 skips this step. A package's parent is looked up among packages and
            // any other node's parent among elements, with the type filter keeping IDs of
            // different node kinds apart.
            if (child.ParentID != 0)
                parent = child is RepoTreeBranchPackage pck
                    ? repository.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == pck.ParentID)
                    : repository.FirstOrDefault(item => item is RepoTreeBranchElement && item.ID == child.ParentID);
            
            if (parent != null)
                return parent;

            // Falls back to the containing package for diagrams and elements. Packages, attributes
            // and operations get null here and go on to the store.
            parent = child is RepoTreeBranchDiagram dia
                ? repository.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == dia.PackageID)
                : child is RepoTreeBranchElement elm
                    ? repository.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == elm.PackageID)
                    : null;

            if (parent != null)
                return parent;

            parent = LoadParent(repo, child);

            return parent;
        }

        /// <summary>
        /// Per node type, asks the store for the owning element by ParentID and then for a package.
        /// Diagrams and elements use PackageID for the package lookup, while attributes and
        /// operations reuse ParentID for both. Returns null for any other node type or when nothing
        /// is found.
        /// </summary>
        private RepoTreeBranch LoadParent(int repo, RepoTreeBranch child)
        {
            var store = _eaStoreFactory.Resolve(repo);
            RepoTreeBranch? parent = null;

            switch (child)
            {
                case RepoTreeBranchDiagram dia:
                    if (parent == null)
                        parent = store.LoadElementItemAsync<int>(dia.ParentID).Result;
                    if (parent == null)
                        parent = store.LoadPackageItemAsync<int>(dia.PackageID).Result;
                    break;
                case RepoTreeBranchElement elm:
                    if (parent == null)
                        parent = store.LoadElementItemAsync<int>(elm.ParentID).Result;
                    if (parent == null)
                        parent = store.LoadPackageItemAsync<int>(elm.PackageID).Result;
                    break;
                case RepoTreeBranchPackage pck:
                    if (parent == null)
                        parent = store.LoadPackageItemAsync<int>(pck.ParentID).Result;
                    break;
                case RepoTreeBranchAttribute att:
                    if (parent == null)
                        parent = store.LoadElementItemAsync<int>(att.ParentID).Result;
                    if (parent == null)
                        parent = store.LoadPackageItemAsync<int>(att.ParentID).Result;
                    break;
                case RepoTreeBranchOperation ope:
                    if (parent == null)
                        parent = store.LoadElementItemAsync<int>(ope.ParentID).Result;
                    if (parent == null)
                        parent = store.LoadPackageItemAsync<int>(ope.ParentID).Result;
                    break;
            }
            return parent;
        }

        /// <summary>
        /// Returns the ancestors of leaf ordered from the top down, excluding leaf but including
        /// the node whose Guid equals root, which defaults to the Guid.Empty string. Example: an
        /// element in package P1 under root R collects P1, then R, and is reversed to [R, P1]. When
        /// leaf itself is the root, the result is null rather than an empty list. The walk also
        /// ends early when GetParent returns null.
        /// </summary>
        public List<RepoTreeBranch> PathNode(int repo, RepoTreeBranch leaf, string root = "", bool force = false)
        {
            if (leaf.Guid == (String.IsNullOrEmpty(root) ? Guid.Empty.ToString() : root))
                return null;

            List<RepoTreeBranch> _child = new List<RepoTreeBranch>();
            string _rootguid = String.IsNullOrEmpty(root) ? Guid.Empty.ToString() : root;
            RepoTreeBranch current = leaf;
            do
            {
                if (current != null)
                {
                    current = GetParent(repo, current);
                    if (current != null)
                        _child.Add(current);
                }
            }
            while (current != null && current.Guid != _rootguid);

            _child.Reverse();
            return _child;
        }

        /// <summary>
        /// Climbs from leaf until it adds an ancestor that already has a Parent link, or until
        /// GetParent returns null. Example: leaf L with unlinked parent A, whose parent B is
        /// linked, gives [L, A, B], reversed to [B, A, L].
        /// </summary>
        public List<RepoTreeBranch> TraceNode(int repo, RepoTreeBranch leaf)
        {
            List<RepoTreeBranch> _child = new List<RepoTreeBranch> { leaf };
            RepoTreeBranch current = leaf;
            do
            {
                current = GetParent(repo, current);
                if (current != null)
                    _child.Add(current);
            }
            while (current != null && current.Parent == null);

            _child.Reverse();
            return _child;
        }

        /// <summary>
        /// Loads each node of the traced path top-down, so every level is filled one deep before
        /// the next one is looked up by Guid. Returns the node found for the last entry, which is
        /// leaf.
        /// </summary>
        private RepoTreeBranch TraceRepository(int repo, RepoTreeBranch leaf)
        {
            List<RepoTreeBranch> nodes = this.TraceNode(repo, leaf);
            RepoTreeBranch _child = null;

            foreach (var item in nodes)
            {
                _logger.LogDebug(
                    "    TraceRepository For Guid {guid} calling GetNode", item.Guid);
                _child = this.GetNode(repo, item.Guid);
                if (_child == null)
                    _logger.LogWarning(
                        "    TraceRepository received from GetNode null. Guid is {guid}", item.Guid);
                FillNode(repo, _child, 1, true);

            }
            return _child;
        }

        /// <summary>
        /// Returns a file path, the bitmap size and a scale that defaults to 100x100. The EntArch
        /// route is async but is awaited here by blocking on .Result.
        /// </summary>
        public (string image, Size size, Size scaleSize) GetDiagramImage(
            int repo,
            string diagramGUID,
            int archiveDiagramCount, DateTime timeStamp = default, bool force = false, List<string> stack = null)
        {
            _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) started", repo, diagramGUID, timeStamp, force);

            string _file = null;
            Size _size = new Size();
            Size _scale = new Size(100, 100);

            if (_calvoviaEntArchCanvasSettings.Mode != "Disabled")
            {
                var item = GetDiagramImageThroughEntArchRepository(
                    repo,
                    diagramGUID,
                    archiveDiagramCount,
                    timeStamp, force, stack).Result;
                _file = item.file;
                _size = item.bmp;
                _scale = item.scale;
            }

            // Also reached when the EntArch route ran but left no file, since that method swallows
            // its exceptions and returns a null file.
            if (_file == null)
            {
                var item = GetDiagramImageThroughDcom(
                    repo,
                    diagramGUID,
                    archiveDiagramCount,
                    timeStamp, force, stack);
                _file = item.file;
                _size = item.bmp;
                _scale = item.scale;
            }

            _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) finished", repo, diagramGUID, timeStamp, force);
            return (_file, _size, _scale);
        }

        /// <summary>
        /// Exports through DCOM as png. archiveDiagramCount being non-zero is passed as a flag to
        /// the export and later also limits the archive cleanup.
        /// </summary>
        private (string file, Size bmp, Size scale) GetDiagramImageThroughDcom(
            int repo,
            string diagramGUID,
            int archiveDiagramCount, DateTime timeStamp = default, bool force = false, List<string> stack = null)
        {
            string _file = null;
            Size _size;
            _size = new Size();
            Size _scale = new Size(100, 100);

            var item = _dcomRepository.GetDiagramImageWithInfo(repo,
                diagramGUID, timeStamp, force, false, "png", archiveDiagramCount != 0);

            _file = item.file;
            _size = item.size;
            _scale = item.scale;

            // An updated image refreshes the cached hash and access record, trims the archive when
            // archiving is on, and then regenerates the diagrams returned by the store for this
            // GUID.
            if (item.update)
            {
                _logger.LogDebug("    TreeManager.GetDiagramImage need to updade ({repo} {diagramGUID} {timeStamp} {force}) hash", repo, diagramGUID, timeStamp, force);
                UpdateCaschedHash(repo, diagramGUID);
                UpdateAccessDiagram(repo, diagramGUID, _file);

                if (archiveDiagramCount != 0)
                    CleanArchive(repo, diagramGUID, archiveDiagramCount);

                IEnterpriseArchitectStore _eaStore;
                _eaStore = _eaStoreFactory.Resolve(repo);

                var childrens = _eaStore.GetDiagramFrameGuidsWhereIsMyDiagramGuid(diagramGUID).ToList();
                foreach (var child in childrens)
                {
                    // GUIDs already in stack are skipped. The same stack is handed on unchanged to
                    // the queued call.
                    if (stack?.Contains(child) != true)
                        Queue.QueueBackgroundWorkItem(async token =>
                        {
                            // Runs on the background queue, so the caller does not wait. Tracing
                            // first loads the path to the related diagram into the tree before its
                            // image is rendered.
                            this.TraceRepository(repo, GetNode(repo, child));

                            try
                            {
                                // Re-renders with the default timestamp and without force.
                                // Exceptions are rethrown to the queue.
                                this.GetDiagramImage(repo, child, archiveDiagramCount, stack: stack);
                            }
                            catch (Exception e)
                            {
                                throw;
                            }

                        });

                }
            }
            else if (timeStamp != default)
            {
                // When the image did not change but a timestamp was given, only the stored stamp
                // is refreshed.
                _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) timestamp update", repo, diagramGUID, timeStamp, force);
                UpdateCaschedStamp(repo, diagramGUID);
            }

            return (_file, _size, _scale);
        }

        /// <summary>
        /// Draws the diagram with GDI onto a light gray bitmap, stores it through the disk cache
        /// and records the diagram's properties hash. Any exception leaves file null, which makes
        /// GetDiagramImage fall back to DCOM.
        /// </summary>
        private async Task<(string file, Size bmp, Size scale)> GetDiagramImageThroughEntArchRepository(
            int repositoryId,
            string diagramGuid,
            int archiveDiagramCount,
            DateTime timeStamp = default, bool force = false, List<string> stack = null, bool unique = false, bool startArchive = false)
        {
            string? _file = null;
            Size _size = new Size();
            Size _scale = new Size(100, 100);

            try
            {
                var db = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repositoryId);
                var x = db;

                var diagram = await x.GetDiagramAsync(diagramGuid);
                var d = diagram;


                // The bitmap takes the diagram's Cx by Cy extent. Example: a diagram with Cx 800
                // and Cy 600 gives an 800x600 bitmap.
                _size = new Size(d.Cx, d.Cy);

                using var Bmp = new Bitmap(_size.Width, _size.Height);
                using var Gfx = Graphics.FromImage(Bmp);
                Gfx.Clear(Color.LightGray);

                var drawer = new Calvovia.EntArch.Canvas.Gdi.GdiDrawer(Gfx);
                var theme = new Calvovia.EntArch.Canvas.EntArch.Wrappers.Theme();
                var canvas = new Calvovia.EntArch.Canvas.EntArch.Wrappers.DiagramCanvas(d, drawer, theme);
                canvas.Render();

                // Rendering has already happened before this call. force is mapped to
                // DateTime.MaxValue as the timestamp handed to the cache, and the callback writes
                // the bitmap as BMP into the cache entry.
                var image = _diskCache.GetOrCreate(repositoryId, diagramGuid, 
                    force ? DateTime.MaxValue : timeStamp, unique, entry =>
                {
                    Bmp.Save(entry, ImageFormat.Bmp);
                }, startArchive );

                _file = image.filename;

                // Removes WebRootPath from the stored filename, so the returned path is relative
                // to the web root.
                _file = _file.Replace(_hostingEnvironment.WebRootPath, "");

                // One shared dictionary in the memory cache maps each diagram GUID to its
                // properties hash and the time it was recorded. The lock guards it against
                // concurrent renders, including the queued background ones.
                var _images = _memoryCache.GetOrCreate("DiagramHash",
                    entry => new Dictionary<string, Tuple<string, DateTime>>());

                var withPropertiesHash = GetDiagramWithPropertiesHash(repositoryId, diagramGuid);
                lock (_images)
                    _images[diagramGuid] = Tuple.Create(withPropertiesHash, DateTime.Now);
            }
            catch (Exception e)
            {

            }

            return (_file, _size, _scale);
        }
    }
}
