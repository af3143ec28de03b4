/*
 * Finds nodes of an Enterprise Architect repository tree and their ancestors, and renders diagram
 * images. LoadNode and LoadParent ask the store resolved for the repository for each item kind in
 * turn, and the first non-null result wins. GetParent tries the child's in-memory Parent link
 * first, then the tree cached under "Tree_" plus the repository id, and only then LoadParent.
 * PathNode and TraceNode walk GetParent upward and reverse the list so it runs top-down, and
 * TraceRepository loads and fills each node on that path. GetDiagramImage tries canvas rendering
 * first and falls back to DCOM rendering when no file comes back.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Hosting;
using EaInfoportT3;
using EAEntArchCanvas = Calvovia.EntArch.Canvas.EntArch.Wrappers;
using System.Drawing.Imaging;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

using EaInfoportT3.Services.EaDcom;
using Microsoft.EntityFrameworkCore;
namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Returns the first non-null result in the order listed below, or null after logging a
        /// warning. Store calls are blocked on with Result, so this runs synchronously.
        /// </summary>
        private RepoTreeBranch LoadNode<Key>(int repo, Key key, bool Element = false)
        {
            IEnterpriseArchitectStore EaSandbox = _eaStoreFactory.Resolve(repo);
            RepoTreeBranch node = null;

            // the order is determined as follows
            // 1. package
            // 2. diagram
            // 3. element
            // 4. attribute
            // 5. method
            if (Element)
            {
                // With Element set, the element lookup runs ahead of the package lookup, so a key
                // that matches both resolves to the element.
                node = EaSandbox.LoadElementItemAsync(key).Result;
            }
            if (node == null)
            {
                node = EaSandbox.LoadPackageItemAsync(key).Result;
            }
            if (node == null)
            {
                node = EaSandbox.LoadDiagramItemAsync(key).Result;
            }
            if (node == null)
            {
                node = EaSandbox.LoadElementItemAsync(key).Result;
            }
            if (node == null)
            {
                node = EaSandbox.LoadAttributeItemAsync(key).Result;
            }
            if (node == null)
            {
                node = EaSandbox.LoadOperationItemAsync(key).Result;
            }
            if (node == null)
            {
                _logger.LogWarning("LoadNode couldn't find {key} in repo {repo}", key, repo);
            }

            return node;
        }

        /// <summary>
        /// Tries three sources in order: the child's Parent link, the cached tree, and finally a
        /// store load through LoadParent. A null result means no source found a parent.
        /// </summary>
        public RepoTreeBranch GetParent(int repo, RepoTreeBranch child)
        {

            if (child.Parent != null)
            {
                return child.Parent;
            }

            RepoTreeBranch parent = null;
            // The cache entry holds a task for the whole tree, and the code waits on it with
            // Result. The tree is then searched linearly with FirstOrDefault.
            var repoTreeBranch = _memoryCache.Get<Task<EaInfoportT3.Models.RepoTreeNode.Branch.RepoTreeBranchRoot>>("Tree_" + repo).Result;
            // start caching 
            if (child.ParentID != 0)
            {
                // A ParentID of 0 skips this lookup. A package's parent is searched among
                // packages, and any other kind's parent among elements, so an element nested in
                // another element finds it here.
                if (child is RepoTreeBranchPackage pck)
                {
                    parent = repoTreeBranch.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == pck.ParentID);
                }
                else
                {
                    var brn = child;
                    parent = repoTreeBranch.FirstOrDefault(item => item is RepoTreeBranchElement && item.ID == brn.ParentID);
                }

            }

            // end caching 
            if (parent != null)
            {
                return parent;
            }

            // Second pass: diagrams and elements fall back to their owning package through
            // PackageID. Any other kind gets null here and goes to the store.
            if (child is RepoTreeBranchDiagram dia)
            {
                parent = repoTreeBranch.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == dia.PackageID);
            }
            else
            {
                var elm = child as RepoTreeBranchElement;
                parent = elm == null ? null : repoTreeBranch.FirstOrDefault(item => item is RepoTreeBranchPackage && item.ID == elm.PackageID);
            }

            if (parent != null)
            {
                return parent;
            }

            // Store fallback, used when neither the Parent link nor the cached tree gave a result.
            parent = LoadParent(repo, child);

            return parent;
        }

        /// <summary>
        /// Chooses the lookups by the child's runtime type. Diagrams, elements, attributes and
        /// operations try an element first, then a package, while a package tries only a package.
        /// Attributes and operations use ParentID for both lookups. A type that no case matches
        /// returns null.
        /// </summary>
        private RepoTreeBranch LoadParent(int repo, RepoTreeBranch child)
        {
            IEnterpriseArchitectStore EaSandbox = _eaStoreFactory.Resolve(repo);

            RepoTreeBranch node = null;

            switch (child)
            {
                case RepoTreeBranchDiagram dia:
                    if (node == null) { node = EaSandbox.LoadElementItemAsync(dia.ParentID).Result; }
                    if (node == null) { node = EaSandbox.LoadPackageItemAsync(dia.PackageID).Result; }
                    break;
                case RepoTreeBranchElement elm:
                    if (node == null) { node = EaSandbox.LoadElementItemAsync(elm.ParentID).Result; }
                    if (node == null) { node = EaSandbox.LoadPackageItemAsync(elm.PackageID).Result; }
                    break;
                case RepoTreeBranchPackage pck:
                    if (node == null) { node = EaSandbox.LoadPackageItemAsync(pck.ParentID).Result; }
                    break;
                case RepoTreeBranchAttribute atr:
                    if (node == null) { node = EaSandbox.LoadElementItemAsync(atr.ParentID).Result; }
                    if (node == null) { node = EaSandbox.LoadPackageItemAsync(atr.ParentID).Result; }
                    break;
                case RepoTreeBranchOperation opt:
                    if (node == null) { node = EaSandbox.LoadElementItemAsync(opt.ParentID).Result; }
                    if (node == null) { node = EaSandbox.LoadPackageItemAsync(opt.ParentID).Result; }
                    break;
            }

            return node;
        }

        /// <summary>
        /// Returns the leaf's ancestors, top first, without the leaf itself. The walk stops after
        /// adding the node whose Guid equals root, or when GetParent returns null. Example: an
        /// element E sits in package P2, inside P1, and root is P1's Guid. The walk adds P2, then
        /// adds P1 and stops, so the result is [P1, P2].
        /// </summary>
        public List<RepoTreeBranch> PathNode(int repo, RepoTreeBranch leaf, string root, bool force = false)
        {
            // An empty or null root becomes the all-zero Guid string, which is then matched like
            // any other root Guid.
            root = string.IsNullOrEmpty(root) ? Guid.Empty.ToString() : root;
            if (leaf.Guid == root)
                return null;

            List<RepoTreeBranch> nodes = new List<RepoTreeBranch>();
            RepoTreeBranch curr = leaf;
            do
            {
                if (curr != null)
                {
                    curr = GetParent(repo, curr);
                    if (curr != null)
                        nodes.Add(curr);
                }

            } while (curr != null && (curr.Guid != root));

            nodes.Reverse();
            return nodes;
        }

        /// <summary>
        /// Unlike PathNode, the result includes the leaf. The walk stops after adding the first
        /// ancestor whose Parent link is already set. Example: leaf L has parent A with no link,
        /// and A has parent B whose link is set. The list becomes L, A, B and is returned as [B, A,
        /// L].
        /// </summary>
        public List<RepoTreeBranch> TraceNode(int repo, RepoTreeBranch leaf)
        {
            List<RepoTreeBranch> nodes = new List<RepoTreeBranch> { leaf };
            RepoTreeBranch curr = leaf;

            do
            {
                curr = GetParent(repo, curr);
                if (curr != null)
                    nodes.Add(curr);
            } while (curr != null && curr.Parent == null);

            nodes.Reverse();
            return nodes;

        }

        /// <summary>
        /// Reloads every node on the traced path by Guid and fills each one level deep. The return
        /// value is the node for the last item, which is the leaf.
        /// </summary>
        private RepoTreeBranch TraceRepository(int repo, RepoTreeBranch leaf)
        {
            var nodes = TraceNode(repo, leaf);
            RepoTreeBranch node = null;
            foreach (var item in nodes)
            {
                _logger.LogDebug("    TraceRepository For Guid {guid} calling GetNode", item.Guid);

                node = GetNode(repo, item.Guid);
                if (node == null)
                    _logger.LogWarning("    TraceRepository received from GetNode null. Guid is {guid}", item.Guid);

                // The list runs from the top, so each ancestor is filled before the node beneath
                // it.
                FillNode(repo, node, 1, true);
            }

            return node;
        }
        /// <summary>
        /// The scale starts at 100 by 100 and is returned unchanged unless a renderer replaces it.
        /// The canvas route is skipped only when the mode setting is exactly "Disabled".
        /// </summary>
        public (string filename, Size DiagramSize, Size Scale) GetDiagramImage(int repo, string diagramGUID, int archiveDiagramCount, DateTime timeStamp = default, bool force = false, List<string> stack = null)
        {
            _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) started", repo, diagramGUID, timeStamp, force);

            string file = null;
            Size size = new Size();
            Size scale = new Size(100, 100);

            if (_calvoviaEntArchCanvasSettings.Mode != "Disabled")
            {
                (file, size, scale) = GetDiagramImageThroughEntArchRepository(repo, diagramGUID, archiveDiagramCount, timeStamp, force, stack).Result;
            }

            // The file is null when the canvas route was skipped, or when it failed and swallowed
            // its exception. In either case DCOM rendering is used.
            if (file == null)
            {
                (file, size, scale) = GetDiagramImageThroughDcom(repo, diagramGUID, archiveDiagramCount, timeStamp, force, stack);
            }

            _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) finished", repo, diagramGUID, timeStamp, force);

            return (file, size, scale);
        }

        private (string file, Size DiagramSize, Size Scale) GetDiagramImageThroughDcom(int repo, string diagramGUID, int archiveDiagramCount, DateTime timeStamp = default, bool force = false, List<string> stack = null)
        {
            // The last argument tells the DCOM side whether archiving is active, which holds when
            // archiveDiagramCount is non-zero. Follow-up updates depend on the returned
            // cachableImage flag.
            var (file, DiagramSize, Scale, cachableImage) = _dcomRepository.GetDiagramImageWithInfo(repo, diagramGUID, timeStamp, force, false, "png", archiveDiagramCount != 0);

            if (cachableImage)
            {
                _logger.LogDebug("    TreeManager.GetDiagramImage need to updade ({repo} {diagramGUID} {timeStamp} {force}) hash", repo, diagramGUID, timeStamp, force);

                // update cache
                UpdateCaschedHash(repo, diagramGUID);
                UpdateAccessDiagram(repo, diagramGUID, file);
                if (archiveDiagramCount != 0)
                {
                    CleanArchive(repo, diagramGUID, archiveDiagramCount);
                }
                // update all containing frames
                IEnterpriseArchitectStore sandbox = _eaStoreFactory.Resolve(repo);
                // Other diagrams that contain this diagram in a frame are re-rendered as
                // background work items. Any Guid already in stack is skipped, and stack is passed
                // to each queued call.
                var otherdiagrams = sandbox.GetDiagramFrameGuidsWhereIsMyDiagramGuid(diagramGUID)
                    .ToList();

                foreach (var guid in otherdiagrams)
                {
                    if (stack == null || !stack.Contains(guid))
                        Queue.QueueBackgroundWorkItem(async token =>
                        {
                            await _dcomRepository.GetDiagramImageWithInfoAsync(repo, guid, default, false, false, "png", false, stack);
                        });
                }
            }
            // An image that is not cachable but was requested with a timestamp only gets its
            // cached stamp refreshed.
            if (!cachableImage && timeStamp != default)
            {
                _logger.LogDebug("    TreeManager.GetDiagramImage ({repo} {diagramGUID} {timeStamp} {force}) timestamp update", repo, diagramGUID, timeStamp, force);
                UpdateCaschedStamp(repo, diagramGUID);
            }

            return (file, DiagramSize, Scale);
        }


        /// <summary>
        /// Loads the diagram, draws it onto a bitmap sized Cx by Cy, and stores it through the disk
        /// cache. Any exception is swallowed and the file comes back null, which makes
        /// GetDiagramImage fall back to DCOM rendering.
        /// </summary>
        private async Task<(string file, Size DiagramSize, Size Scale)> GetDiagramImageThroughEntArchRepository(int repositoryId, string diagramGUID, int archiveDiagramCount, DateTime timeStamp = default, bool force = false, List<string> stack = null, bool unique = false, bool startArchive = false)
        {
            string _file = null;
            Size _size = new Size();
            Size _scale = new Size(100, 100);
            try
            {
                IEntArchRepo entArchRepo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repositoryId);

                IEntArchRepo viewManager = entArchRepo;

                EntArchDiagram entArchDiagram = await viewManager.GetDiagramAsync(diagramGUID);

                // The width is taken from Cx and the height from Cy.
                _size = new Size(entArchDiagram.Cx, entArchDiagram.Cy);

                using Bitmap Bmp = new Bitmap(_size.Width, _size.Height);
                using Graphics Buffer = Graphics.FromImage(Bmp);
                Buffer.Clear(Color.LightGray);
                GdiDrawer drawer = new GdiDrawer(Buffer);

                EAEntArchCanvas.Theme theme = new EAEntArchCanvas.Theme();

                EAEntArchCanvas.DiagramCanvas canvasModel = new EAEntArchCanvas.DiagramCanvas(entArchDiagram, drawer, theme);
                // Render draws into Buffer, so Bmp holds the finished picture before the disk
                // cache is asked for it.
                canvasModel.Render();


                (string filename, Size iDiagramSize, Size iScale, bool cachableImage) = _diskCache.GetOrCreate(repositoryId, diagramGUID, force ? DateTime.MaxValue : timeStamp, unique, entry =>
                {
                    // This callback writes the bitmap into the cache entry, in BMP format. The
                    // call passes DateTime.MaxValue as the timestamp when force is set, and
                    // timeStamp otherwise.
                    Bmp.Save(entry, System.Drawing.Imaging.ImageFormat.Bmp);
                }, startArchive);

                // Stripping the web root makes the path relative to the site. For example,
                // "C:\site\wwwroot\cache\x.bmp" with root "C:\site\wwwroot" becomes
                // "\cache\x.bmp".
                filename = filename.Replace(_hostingEnvironment.WebRootPath, "");
                _file = filename;

                // variable with hashtags dictionary for all open web pages
                var hashtags = _memoryCache.GetOrCreate("DiagramHash",
                    entry => { return new Dictionary<string, Tuple<string, DateTime>>(); });

                // The hash is stored in the shared "DiagramHash" dictionary under the diagram
                // Guid, together with the current time.
                string imageHash = GetDiagramWithPropertiesHash(repositoryId, diagramGUID);

                // The lock serialises writes to the cached Dictionary, which all callers share and
                // which is not thread-safe by itself.
                lock (hashtags)
                    hashtags[diagramGUID] = Tuple.Create(imageHash, DateTime.Now);
            }
            catch (Exception)
            {
            }
            return (_file, _size, _scale);
        }
    }
}
