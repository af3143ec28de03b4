/*
 * Keeps the in-memory repository tree up to date and passes discussion, export and import calls on
 * to the repository services. Fill* methods walk a node and Load* methods fetch its child lists
 * from the per-repo store, so the two recurse into each other and pass deep - 1 down each level.
 * Each child list is paired with an order-sensitive hash. With force set, Refresh* compares the
 * stored hash with a fresh one and replaces the list only when they differ. Replacing it moves
 * subtrees that were already loaded onto the new items that have the same Guid. Import stores the
 * upload, checks that it is XMI 1.1 and that its model guid matches, and then either builds a
 * baseline or runs the DCOM import.
 */
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.EA.Services;
using Calvovia.EA.Services.Repository;
using Calvovia.Infoport.Forest;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services.EaDcom;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        public string DiscussionCreate(int repo, string elementGuid, string context, ApplicationUser user,
          ControllerContext controllerContext)
        {
            string writer = user.FirstName == null && user.SurName == null ? user.UserName.Split('\\').Last() : user.FirstName + " " + user.SurName + "(" + user.UserName + ")";
            return _repository.DiscussionCreate(repo, elementGuid, context, writer, controllerContext);
        }

        /// <summary>
        /// Builds the writer like DiscussionCreate but without the "(UserName)" suffix, so a post
        /// shows only "FirstName SurName".
        /// </summary>
        public void DiscussionPostCreate(int repo, string discussionGuid, string context, ApplicationUser user,
          ControllerContext controllerContext)
        {
            var writer = user.FirstName == null && user.SurName == null ? user.UserName.Split('\\').Last() : user.FirstName + " " + user.SurName;
            _repository.DiscussionPostCreate(repo, discussionGuid, context, writer, controllerContext);
        }

        public void DiscussionEdit(int repo, string discussionGuid, string discussionType, string priority, string status, string context,
          ControllerContext controllerContext)
        {
            _repository.DiscussionEdit(repo, discussionGuid, discussionType, priority, status, context, controllerContext);
        }

        public void DiscussionDelete(int repo, string discussionGuid, ControllerContext controllerContext)
        {
            _repository.DiscussionDelete(repo, discussionGuid, controllerContext);
        }

        #region Repository

        #region Diagram

        /// <summary>
        /// Called for each diagram by LoadDiagrams and by RefreshArtefactChilds. The body is empty,
        /// so recursion ends at diagrams.
        /// </summary>
        private static void FillDiagram(int repo, RepoTreeBranchDiagram diagram, int deep, bool force)
        {
        }

        #endregion

        #region Element

        /// <summary>
        /// Ignores deep, so all four child lists are loaded on every call. The recursion through
        /// nested elements stops only where the store returns no child elements, or where a list is
        /// already loaded and force is false.
        /// </summary>
        private void FillElement(int repo, RepoTreeBranchElement element, int deep, bool force)
        {
            element.Diagrams = LoadDiagrams(repo, element, deep, force);
            element.HashDiagrams = HashDiagrams(element.Diagrams);
            element.Attributes = LoadAttributes(repo, element, deep, force);
            element.HashAttributes = HashAttributes(element.Attributes);
            element.Operations = LoadOperations(repo, element, deep, force);
            element.HashOperations = HashOperations(element.Operations);
            element.Elements = LoadElements(repo, element, deep, force);
            element.HashElements = HashElements(element.Elements);
            // Because & binds tighter than ^, this XORs the diagram and element hashes with the
            // bitwise AND of the attribute and operation hashes.
            element.Hash = element.HashDiagrams ^ element.HashElements ^ element.HashAttributes & element.HashOperations;
        }

        #endregion

        #region Package

        /// <summary>
        /// Does nothing unless deep &gt; 0 or force is set. With force and deep &lt;= 0, as
        /// RefreshArtefactChilds calls it, only lists that were already loaded are refreshed.
        /// Unloaded lists stay null.
        /// </summary>
        private void FillPackage(int repo, RepoTreeBranchPackage package, int deep, bool force)
        {
            // Each list is reloaded when it was loaded before (keeping an open branch current) or
            // when the caller asked for more depth.
            if (deep > 0 || force)
            {
                // Refresh Diagrams
                if (package.Diagrams != null || deep > 0)
                {
                    package.Diagrams = LoadDiagrams(repo, package, deep, force);
                    package.HashDiagrams = HashDiagrams(package.Diagrams);
                }

                // Refresh Packages
                if (package.Packages != null || deep > 0)
                {
                    package.Packages = LoadPackages(repo, package, deep, force);
                    package.HashPackages = HashPackages(package.Packages);
                }

                // Refresh Elements
                if (package.Elements != null || deep > 0)
                {
                    package.Elements = LoadElements(repo, package, deep, force);
                    package.HashElements = HashElements(package.Elements);
                }

                package.Hash = package.HashDiagrams ^ package.HashPackages ^ package.HashElements ^ package.HashAttributes ^ package.HashOperations;
            }
        }

        #endregion

        #region Attribute

        private static void FillAttribute(int repo, RepoTreeBranchAttribute attribute, int deep, bool force)
        {
        }

        #endregion

        #region Operation

        private static void FillOperation(int repo, RepoTreeBranchOperation operation, int deep, bool force)
        {
        }

        #endregion

        #region Diagram

        /// <summary>
        /// When the list is missing or force is set, it is fetched from the store for this repo and
        /// icons are set. Otherwise the cached list is reused and only its children are filled.
        /// </summary>
        private IList<RepoTreeBranchDiagram> LoadDiagrams(int repo, IRepoTreeBranchContainsDiagrams parent, int deep,
          bool force)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);
            var diagrams = parent.Diagrams;
            if (diagrams == null || force)
            {
                var fresh = eaStore.LoadDiagramList<string, string>(null, null, (RepoTreeBranch)parent, default(CancellationToken));
                if (force)
                {
                    // With force, RefreshDiagrams keeps the existing list instance when its hash
                    // still matches, so the result is read back from parent.Diagrams rather than
                    // taken from fresh.
                    RefreshDiagrams(repo, parent, fresh);
                    diagrams = parent.Diagrams;
                }
                else
                {
                    diagrams = fresh;
                }
                foreach (var item in diagrams)
                    DecorateIcon(item);
            }

            // Iterates a copy so that changes to the list while items are filled do not break the
            // enumeration.
            foreach (var item in diagrams.ToList())
            {
                FillDiagram(repo, item, deep - 1, force);
            }

            return diagrams;
        }

        /// <summary>
        /// Shifting before each XOR makes the hash depend on order. Items with field hashes a then
        /// b give 2a ^ b, and in reverse order give 2b ^ a. An empty list gives 0, and a null Name
        /// or Stereotype adds 0. String hash codes in .NET Core are randomized per process, so
        /// these values are only comparable within one run.
        /// </summary>
        private static int HashDiagrams(IList<RepoTreeBranchDiagram> diagrams)
        {
            var hash = 0;
            foreach (var diagram in diagrams)
            {
                hash = (hash << 1)
                  ^ diagram.Guid.GetHashCode()
                  ^ diagram.ID.GetHashCode()
                  ^ diagram.ParentID.GetHashCode()
                  ^ (diagram.Name != null ? diagram.Name.GetHashCode() : 0)
                  ^ diagram.Type.GetHashCode()
                  ^ (diagram.Stereotype != null ? diagram.Stereotype.GetHashCode() : 0)
                  ^ diagram.PackageID.GetHashCode()
                  ^ diagram.ModifiedDate.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// When the parent had no list, fresh is adopted but HashDiagrams is left for the caller to
        /// set. When the hashes match, nothing changes and the old instances are kept.
        /// </summary>
        public void RefreshDiagrams(int repo, IRepoTreeBranchContainsDiagrams parent, IList<RepoTreeBranchDiagram> fresh)
        {
            if (parent.Diagrams == null)
            {
                parent.Diagrams = fresh;
            }
            else if (parent.HashDiagrams != HashDiagrams(fresh))
            {
                parent.Diagrams = fresh;
                parent.HashDiagrams = HashDiagrams(parent.Diagrams);
            }
        }

        #endregion

        #region Element

        /// <summary>
        /// Follows the same load-or-reuse pattern as LoadDiagrams. The list is then sorted in place
        /// with RepoTreeBranchElementComparer.
        /// </summary>
        private IList<RepoTreeBranchElement> LoadElements(int repo, IRepoTreeBranchContainsElements parent, int deep,
          bool force)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);
            var elements = parent.Elements;
            if (elements == null || force)
            {
                var fresh = eaStore.LoadElementList<string, string>(null, null, (RepoTreeBranch)parent, default(CancellationToken));
                if (force)
                {
                    RefreshElements(parent, fresh);
                    elements = parent.Elements;
                }
                else
                {
                    elements = fresh;
                }
                foreach (var item in elements)
                    DecorateIcon(item);
            }

            foreach (var item in elements.ToList())
            {
                FillElement(repo, item, deep - 1, force);
            }
            ((List<RepoTreeBranchElement>)elements).Sort(new RepoTreeBranchElementComparer());
            return elements;
        }

        /// <summary>
        /// Blocks on the async load of the security user group list through the per-repo cache.
        /// Wait wraps any failure in an AggregateException.
        /// </summary>
        internal void LoadLocks(int repo, bool force)
        {
            _logger.LogDebug("    LoadLocks {repo} starting", repo);
            var eaCache = _eaCacheFactory.Resolve(repo);
            eaCache.LoadSecUserGroupListAsync(repo, force, default).Wait();
            _logger.LogDebug("    LoadLocks {repo} finished", repo);
        }

        private static int HashElements(IList<RepoTreeBranchElement> elements)
        {
            var hash = 0;
            foreach (var item in elements)
            {
                // Compared with HashDiagrams, this also mixes in DiagramID, TPos and NType, and it
                // treats a null Type as 0.
                hash = (hash << 1)
                  ^ item.Guid.GetHashCode()
                  ^ item.ID.GetHashCode()
                  ^ item.ParentID.GetHashCode()
                  ^ (item.Name != null ? item.Name.GetHashCode() : 0)
                  ^ (item.Type != null ? item.Type.GetHashCode() : 0)
                  ^ (item.Stereotype != null ? item.Stereotype.GetHashCode() : 0)
                  ^ item.PackageID.GetHashCode()
                  ^ item.DiagramID.GetHashCode()
                  ^ item.TPos.GetHashCode()
                  ^ item.NType.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// When the hash changed, each fresh element that matches an old one by Guid takes over the
        /// old Diagrams, Elements and Leafs. Their children are re-parented so that Parent points
        /// at the new instance, which keeps already expanded subtrees without reloading them.
        /// Attributes and Operations are not carried over.
        /// </summary>
        public void RefreshElements(IRepoTreeBranchContainsElements parent, IList<RepoTreeBranchElement> fresh)
        {
            if (parent.Elements == null)
            {
                parent.Elements = fresh;
            }
            else if (parent.HashElements != HashElements(fresh))
            {
                foreach (var item in fresh)
                {
                    // SingleOrDefault throws InvalidOperationException if the old list holds more
                    // than one element with this Guid.
                    var tmp = parent.Elements.Where(p => p.Guid == item.Guid).SingleOrDefault();
                    if (tmp != null)
                    {
                        item.Diagrams = tmp.Diagrams;
                        item.Elements = tmp.Elements;
                        item.Leafs = tmp.Leafs;
                        if (item.Diagrams != null)
                            foreach (var itemDiagram in item.Diagrams)
                                itemDiagram.Parent = item;
                        if (item.Elements != null)
                            foreach (var itemElement in item.Elements)
                                itemElement.Parent = item;
                    }
                }
                parent.Elements = fresh;
                parent.HashElements = HashElements(parent.Elements);
            }
        }
        #endregion

        #region Package

        /// <summary>
        /// Blocks on the async package query with .Result, so store failures surface as
        /// AggregateException. Otherwise it follows the same pattern as LoadDiagrams.
        /// </summary>
        private IList<RepoTreeBranchPackage> LoadPackages(int repo, IRepoTreeBranchContainsPackages parent, int deep,
          bool force)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);
            var packages = parent.Packages;
            if (packages == null || force)
            {
                var fresh = eaStore.LoadPackageListAsync<string>(
                    null,
                    (RepoTreeBranch)parent
                    ).Result;
                if (force)
                {
                    RefreshPackages(parent, fresh);
                    packages = parent.Packages;
                }
                else
                {
                    packages = fresh;
                }
                foreach (var item in packages)
                    DecorateIcon(item);
            }

            foreach (var item in packages.ToList())
            {
                FillPackage(repo, item, deep - 1, force);
            }

            return packages;
        }

        /// <summary>
        /// Mixes in Flags (null gives 0) and IsControlled, so a change of control state is detected
        /// as a change.
        /// </summary>
        private static int HashPackages(IList<RepoTreeBranchPackage> packages)
        {
            var hash = 0;
            foreach (var package in packages)
            {
                hash = (hash << 1)
                  ^ package.Guid.GetHashCode()
                  ^ package.ID.GetHashCode()
                  ^ package.ParentID.GetHashCode()
                  ^ (package.Name != null ? package.Name.GetHashCode() : 0)
                  ^ package.Type.GetHashCode()
                  ^ (package.Stereotype != null ? package.Stereotype.GetHashCode() : 0)
                  ^ (package.Flags != null ? package.Flags.GetHashCode() : 0)
                  ^ package.IsControlled.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Works like RefreshElements and additionally carries over the matched package's child
        /// Packages, re-parenting all three kinds of child list to the new instance.
        /// </summary>
        public void RefreshPackages(IRepoTreeBranchContainsPackages parent, IList<RepoTreeBranchPackage> fresh)
        {
            if (parent.Packages == null)
            {
                parent.Packages = fresh;
            }
            else if (parent.HashPackages != HashPackages(fresh))
            {
                foreach (var item in fresh)
                {
                    var tmp = parent.Packages.Where(p => p.Guid == item.Guid).SingleOrDefault();
                    if (tmp != null)
                    {
                        item.Diagrams = tmp.Diagrams;
                        item.Elements = tmp.Elements;
                        item.Packages = tmp.Packages;
                        item.Leafs = tmp.Leafs;
                        if (item.Diagrams != null)
                            foreach (var itemDiagram in item.Diagrams)
                                itemDiagram.Parent = item;
                        if (item.Elements != null)
                            foreach (var itemElement in item.Elements)
                                itemElement.Parent = item;
                        if (item.Packages != null)
                            foreach (var itemPackage in item.Packages)
                                itemPackage.Parent = item;
                    }
                }
                parent.Packages = fresh;
                parent.HashPackages = HashPackages(parent.Packages);
            }
        }

        #endregion

        #region Attribute

        /// <summary>
        /// When the parent does not implement IRepoTreeBranchContainsAttributes, attributes starts
        /// as null and is always fetched by parent.ID. The list is only returned; the caller stores
        /// it. There is no hash-based merge, so force always replaces the list.
        /// </summary>
        private IList<RepoTreeBranchAttribute> LoadAttributes(int repo, RepoTreeBranch parent, int deep, bool force)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);
            var attributes = parent is IRepoTreeBranchContainsAttributes ? ((IRepoTreeBranchContainsAttributes)parent).Attributes : null;
            if (force || attributes == null)
            {
                attributes = eaStore.LoadAttributeListAsync(
                    parent.ID,
                    parent
                    ).Result;
                foreach (var item in attributes)
                    DecorateIcon(item);
            }

            foreach (var item in attributes.ToList())
            {
                FillAttribute(repo, item, deep - 1, force);
            }

            return attributes;
        }

        /// <summary>
        /// Uses the same order-sensitive scheme as the other hashes, over Guid, ID, ParentID, Name,
        /// Type and Stereotype.
        /// </summary>
        private static int HashAttributes(IList<RepoTreeBranchAttribute> attributes)
        {
            var hash = 0;
            foreach (var item in attributes)
            {
                hash = (hash << 1)
                  ^ item.Guid.GetHashCode()
                  ^ item.ID.GetHashCode()
                  ^ item.ParentID.GetHashCode()
                  ^ (item.Name != null ? item.Name.GetHashCode() : 0)
                  ^ item.Type.GetHashCode()
                  ^ (item.Stereotype != null ? item.Stereotype.GetHashCode() : 0);
            }
            return hash;
        }

        #endregion

        #region Operation

        /// <summary>
        /// Mirrors LoadAttributes for operations, including the blocking .Result call and the
        /// absence of a merge step.
        /// </summary>
        private IList<RepoTreeBranchOperation> LoadOperations(int repo, RepoTreeBranch parent, int deep, bool force)
        {
            var eaStore = _eaStoreFactory.Resolve(repo);
            var operations = parent is IRepoTreeBranchContainsOperations ? ((IRepoTreeBranchContainsOperations)parent).Operations : null;
            if (force || operations == null)
            {
                operations = eaStore.LoadOperationListAsync(
                    parent.ID,
                    parent
                    ).Result;
                foreach (var item in operations)
                    DecorateIcon(item);
            }

            foreach (var item in operations.ToList())
            {
                FillOperation(repo, item, deep - 1, force);
            }

            return operations;
        }

        /// <summary>
        /// Combines the same six fields as HashAttributes with the same shift-and-XOR scheme.
        /// </summary>
        private static int HashOperations(IList<RepoTreeBranchOperation> operations)
        {
            var hash = 0;
            foreach (var item in operations)
            {
                hash = (hash << 1)
                  ^ item.Guid.GetHashCode()
                  ^ item.ID.GetHashCode()
                  ^ item.ParentID.GetHashCode()
                  ^ (item.Name != null ? item.Name.GetHashCode() : 0)
                  ^ item.Type.GetHashCode()
                  ^ (item.Stereotype != null ? item.Stereotype.GetHashCode() : 0);
            }
            return hash;
        }

        #endregion

        /// <summary>
        /// Update <paramref name="child"/> parent with update child list.
        /// </summary>
        /// <param name="child">Node of which parent childs must be refreshed.</param>
        public void RefreshParentChilds(int repo, IRepoTreeNode child)
        {
            // Reloads the siblings of child by refreshing the child lists of its parent.
            RefreshArtefactChilds(repo, child.Parent);
        }

        /// <summary>
        /// Update <paramref name="node"/> childs
        /// </summary>
        /// <param name="node">Node of which childs must be refreshed.</param>
        public void RefreshArtefactChilds(int repo, IRepoTreeNode node)
        {
            // Refreshes with deep 0 and force set, so only this node's lists are reloaded, except
            // that FillElement recurses as described there. A null node or an unknown node type
            // reaches the else branch and throws InvalidCastException.
            if (node is RepoTreeBranchPackage)
                FillPackage(repo, (RepoTreeBranchPackage)node, 0, true);
            else if (node is RepoTreeBranchElement)
                FillElement(repo, (RepoTreeBranchElement)node, 0, true);
            else if (node is RepoTreeBranchDiagram)
                FillDiagram(repo, (RepoTreeBranchDiagram)node, 0, true);
            else if (node is RepoTreeBranchAttribute)
                FillAttribute(repo, (RepoTreeBranchAttribute)node, 0, true);
            else if (node is RepoTreeBranchOperation)
                FillOperation(repo, (RepoTreeBranchOperation)node, 0, true);
            else
                throw new InvalidCastException();
        }

        public void DecorateIcon(RepoTreeBranch item)
        {
            // The icon name is taken from the infoport manager for this branch. It is called on
            // every freshly loaded or refreshed item.
            item.IconName = _infoportManager.GetIcon(item);
        }
        #endregion

        #region IO

        public string Export(int repo, string guid, bool diagrams)
        {
            // Passes the export through to the DCOM repository. diagrams controls whether diagrams
            // are included.
            return _dcomRepository.Export(repo, guid, diagrams);
        }

        /// <summary>
        /// This function import an XMI v1.1 xml from EA, MD and VP
        /// </summary>
        /// <param name="repo">repository identification</param>
        /// <param name="guid">branch identification</param>
        /// <param name="file">XMI file</param>
        /// <param name="diagrams">import diagrams</param>
        /// <param name="unique">import unique stereotypes</param> 
        /// <param name="baseline">import as baseline</param>
        /// <returns></returns>
        public ImportResults Import(int repo, string guid, IFormFile file, bool diagrams, bool unique, bool baseline, ControllerContext controllerContext)
        {
            // The upload is written under the web root using a random file name. CreateDirectory
            // does nothing if the folder exists, and FileMode.CreateNew throws IOException if the
            // name is already taken.
            var temporaryDirectory = Path.Combine(_hostingEnvironment.WebRootPath, _options.Value.RelativeTemporatyPatch);
            Directory.CreateDirectory(temporaryDirectory);
            var filePath = Path.Combine(temporaryDirectory, Path.GetRandomFileName());
            using (var stream = new FileStream(filePath, FileMode.CreateNew))
            {
                file.CopyTo(stream);
            }

            // Both checks read the saved file. The format check runs first, so the guid check only
            // loads files that already parsed as XML.
            if (!IsFileXMI11(filePath))
            {
                return ImportResults.NotXMI11;
            }
            if (!XMLModelEqualsToGuid(guid, filePath))
            {
                return ImportResults.GuidsAreNotEqual;
            }
            // The node is looked up before the branch is chosen, but only the baseline path uses
            // its Name.
            var node = GetNode(repo, guid);
            if (baseline)
            {

                // The version is requested before UnconvertXMI11 processes the saved file, and
                // that processed file is then passed to CreateBaselineAsync. The task is awaited
                // with .Result.
                var newVersion = _dcomRepository.GetNewBaselineVersion(repo, guid);
                _dcomRepository.UnconvertXMI11(repo, filePath);
                if (!_eaStoreFactory.Resolve(repo).CreateBaselineAsync(filePath, node.Name, guid, newVersion, controllerContext).Result)
                {
                    return ImportResults.BaselineFailed;
                }
                return ImportResults.Success;
            }

            // The non-baseline import is given the uploaded IFormFile itself rather than the saved
            // copy.
            if (!_dcomRepository.Import(repo, guid, file, diagrams, unique))
            {
                return ImportResults.ImportFailed;
            }

            return ImportResults.Success;

        }

        /// <summary>
        /// This function check if xml contains correct guid
        /// </summary>
        /// <param name="guid">string containing only model guid</param>
        /// <param name="xmi">XMI file</param>
        /// <returns></returns>
        private static bool XMLModelEqualsToGuid(string guid, string xmi)
        {

            // Setting XmlResolver to null stops the parser from resolving external resources.
            // Registering the code-pages provider makes legacy encodings declared in the file
            // available on .NET Core.
            var doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            //Fix problem with Danish characters
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // Load is outside the try block, so a parse or IO failure here propagates to the
            // caller instead of returning false.
            doc.Load(xmi);
            try
            {
                var elemList = doc.GetElementsByTagName("UML:Model");
                // Reads the attribute at index 1 of the first UML:Model element, so this depends
                // on attribute position. The prefix is stripped, underscores become hyphens and
                // the result is wrapped in braces, so "MX_EAID_AAAA_BB" gives "{AAAA-BB}". The
                // comparison is case-sensitive.
                var xmiGuid = "{" + elemList.Item(0).Attributes[1].Value.Replace("MX_EAID_", "").Replace("_", "-") + "}";
                if (guid == xmiGuid)
                {
                    return true;
                }

            }
            catch (Exception)
            {
                //Something goes wrong
                return false;
            }

            return false;
        }

        /// <summary>
        /// This function check if file is XMI v1.1
        /// </summary>
        /// <param name="xmi">XMI file</param>
        /// <returns></returns>
        private static bool IsFileXMI11(string xmi)
        {
            // Any failure returns false: an unparsable file, no XMI element, or a missing
            // xmi.version attribute (which throws NullReferenceException).
            try
            {
                var doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                //Fix problem with Danish characters
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                doc.Load(xmi);
                var elemList = doc.GetElementsByTagName("XMI");
                var xmiVersion = elemList.Item(0).Attributes.GetNamedItem("xmi.version").Value;
                // Only an exact string match with XMI_VERSION is accepted.
                if (xmiVersion == XMI_VERSION)
                {
                    return true;
                }
                return false;

            }
            catch (Exception)
            {
                //Something goes wrong
                return false;
            }
        }

        #endregion

        internal IQueryable<TDocument> GetDiscussion(int repo, string guid)
        {
            // Returns the repository's query as is, so filtering and execution happen wherever the
            // caller enumerates it.
            return _repository.GetDiscussion(repo, guid);
        }



        /// <summary>
        /// Retrieve unique guid from EA path using names of fields and guid of node where path starts.
        /// </summary>
        /// <param name="repo">repo where the element is placed.</param>
        /// <param name="root">starting node for path.</param>
        /// <param name="names">names of each node.</param>
        /// <returns>guid of element if one and only one is found otherwise null.</returns>
        public string FindByEaPath(int repo, RepoTreeBranch root, string[] names)
        {
            // When several branches match the path, the Guid of the first one found is returned.
            // No match gives null.
            List<RepoTreeBranch> branches = FindByEaName(repo, root, names, 0);
            return branches.Any() ? branches.First().Guid : null;
        }

        /// <summary>
        /// Retrieve all branches where some branch childs with the names specified.
        /// </summary>
        /// <param name="repo">repo where the element is placed.</param>
        /// <param name="branch">branch where to start cross search.</param>
        /// <param name="names">name of the branch to match in branch childs.</param>
        /// <param name="index">starting index from names.</param>
        /// <returns>list of all first element founds otherwise empty.</returns>
        private List<RepoTreeBranch> FindByEaName(int repo, RepoTreeBranch branch, string[] names, int index)
        {
            // Depth-first search over names. Every child whose name matches names[index] is
            // followed, so duplicate names fan the search out. For ["A","B"], each child A is
            // searched for children B, and every B reached at index 2 is collected. An empty names
            // array returns the root itself.
            List<RepoTreeBranch> founds = new List<RepoTreeBranch>();
            if (index == names.Length)
            {
                founds.Add(branch);
            }
            else
            {
                // GetRepository is called for this branch with 1 before FindChildsByEaName matches
                // its children.
                GetRepository(repo, branch.Guid, 1);
                foreach (var child in FindChildsByEaName(branch, names[index]))
                {
                    founds.AddRange(FindByEaName(repo, child, names, index + 1));
                }
            }
            return founds;
        }

    }
}
