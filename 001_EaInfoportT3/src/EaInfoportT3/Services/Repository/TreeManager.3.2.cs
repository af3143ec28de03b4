/*
 * Checks a user's read and edit rights on a repository artefact, and loads detail data onto tree
 * nodes for this part of TreeManager. The permission checks look up the artefact's basic detail by
 * guid. They climb through GetParent until they reach a package node, which is the artefact itself
 * if it is one. ModelManager then turns that package's claims into access flags. The loaders
 * resolve a store for the repository through _eaStoreFactory, block on its async calls with
 * .Result, and cache the results on the node. LoadDiagramDetail fills the diagram's property bag
 * and then its connector leafs through LoadDetailLeaf.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Helpers;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Models;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Returns false when the guid resolves to nothing, or when the flags computed for the
        /// governing package lack Read; otherwise returns true.
        /// </summary>
        public async Task<bool> IsArtefactReadable(ApplicationUser applicationUser, string guid) {
            var temp = GetDetail<string>(applicationUser.RepositoryId, guid, DetailProperty.Basic);
            if (temp == null) return false; // artefact not found
            RepoTreeBranchPackage package = null;
            var nodeType = ModelType.None;
            // The switch only sets nodeType, and package for packages; a runtime type not listed
            // here leaves nodeType as None and goes through the parent climb like any other
            // non-package.
            switch (temp)
            {
                case RepoTreeBranchDiagram _:
                    nodeType = ModelType.Diagram;
                    break;
                case RepoTreeBranchElement _:
                    nodeType = ModelType.Element;
                    break;
                case RepoTreeBranchPackage _:
                    {
                        nodeType = ModelType.Package;
                        package = (RepoTreeBranchPackage) temp;
                        break;
                    }
                case RepoTreeBranchAttribute _:
                    nodeType = ModelType.Attribute;
                    break;
                case RepoTreeBranchOperation _:
                    nodeType = ModelType.Operation;
                    break;
            }

            if (nodeType != ModelType.Package)
            {
                var t = temp;
                // The loop compares the runtime type's simple name, so it stops only on an object
                // whose class is named exactly RepoTreeBranchPackage; for example, an attribute
                // under an element under a package takes two GetParent calls.
                while("RepoTreeBranchPackage" != t.GetType().Name)
                    t = GetParent(applicationUser.RepositoryId, t);
                package = (RepoTreeBranchPackage) t;
            }
            
            // Rights come from the package alone: the repository id, the user, the package and
            // this TreeManager are all passed to ModelManager, which returns the permission flags.
            var res = await ModelManager.ConvertPackageClaimFlagToPermissionFlag(applicationUser.RepositoryId, applicationUser, package, this);
            if (!res.HasFlag(ModelAccessFlag.Read))
                return false;
            return true;
        }

        /// <summary>
        /// Follows the same lookup and parent climb as IsArtefactReadable, but the answer depends
        /// on the Edit flag instead of Read.
        /// </summary>
        public async Task<bool> IsArtefactEditable(ApplicationUser applicationUser, string guid)
        {
            var temp = GetDetail<string>(applicationUser.RepositoryId, guid, DetailProperty.Basic);
            if (temp == null) return false; // artefact not found
            RepoTreeBranchPackage package = null;
            var nodeType = ModelType.None;
            switch (temp)
            {
                case RepoTreeBranchDiagram _:
                    nodeType = ModelType.Diagram;
                    break;
                case RepoTreeBranchElement _:
                    nodeType = ModelType.Element;
                    break;
                case RepoTreeBranchPackage _:
                    {
                        nodeType = ModelType.Package;
                        package = (RepoTreeBranchPackage) temp;
                        break;
                    }
                case RepoTreeBranchAttribute _:
                    nodeType = ModelType.Attribute;
                    break;
                case RepoTreeBranchOperation _:
                    nodeType = ModelType.Operation;
                    break;
            }

            if (nodeType != ModelType.Package)
            {
                var t = temp;
                // Same climb as in the read check: each step asks GetParent for the next node up
                // until the type name matches the package class.
                while("RepoTreeBranchPackage" != t.GetType().Name)
                    t = GetParent(applicationUser.RepositoryId, t);
                package = (RepoTreeBranchPackage) t;
            }
            
            // The resolved package's claims are converted to flags, and only Edit is tested, so a
            // Read-only result yields false here.
            var res = await ModelManager.ConvertPackageClaimFlagToPermissionFlag(applicationUser.RepositoryId, applicationUser, package, this);
            if (!res.HasFlag(ModelAccessFlag.Edit))
                return false;
            return true;
        }
        
        /// <summary>
        /// Casts the injected cache to DiskCache to report the entry count and total byte size held
        /// for one repository; the cast throws InvalidCastException if the cache is another type.
        /// </summary>
        public (int Count, long SizeBytes) GetCacheInfo(int repoId) => ((DiskCache) _diskCache).GetCacheInfo(repoId);

        /// <summary>
        /// Fills node.Leafs[property] from the repository store, creating the dictionary on first
        /// use so that later lookups never see null.
        /// </summary>
        private void LoadDetailLeaf<Key>(int repo, Key key, IRepoTreeNodeContainsLeafs node, DetailProperty property,
            bool force)
        {
            // This method only get data for you to display
            if (node.Leafs == null) node.Leafs = new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();
            // Without force, an existing entry is kept even if its value is null, so each property
            // reaches the store at most once per node until a forced reload.
            if (!force && node.Leafs.ContainsKey(property)) return;
            IList<RepoTreeLeaf> leaf = null;
            // A property with no case here, such as Basic, leaves leaf null, and that null is
            // still stored under the key and then counts as loaded.
            switch (property)
            {
                case DetailProperty.Attributes:
                    // Each branch blocks on the async store method through .Result and passes the
                    // node cast to RepoTreeBranch along with the key.
                    leaf = _eaStoreFactory.Resolve(repo).LoadAttributePropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Constraints:
                    // Elements and packages read object constraints, and attributes read attribute
                    // constraints; any other node type leaves leaf null.
                    if (node is RepoTreeBranchElement || node is RepoTreeBranchPackage)
                        leaf = _eaStoreFactory.Resolve(repo)
                            .LoadObjectConstraintPropListAsync(key, (RepoTreeBranch) node).Result;
                    else if (node is RepoTreeBranchAttribute)
                        leaf = _eaStoreFactory.Resolve(repo)
                            .LoadAttributeConstraintPropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Requirements:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectRequirementPropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
                case DetailProperty.Connectors:
                    leaf = _eaStoreFactory.Resolve(repo).LoadConnectorPropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Operations:
                    leaf = _eaStoreFactory.Resolve(repo).LoadOperationPropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Scenarios:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectScenarioPropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
                case DetailProperty.Files:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectFilePropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.TaggedValues:
                    // The attribute or operation loader is chosen by node type; every other node,
                    // including elements, packages and diagrams, uses the object tagged-value
                    // loader.
                    if (node is RepoTreeBranchAttribute)
                        leaf = _eaStoreFactory.Resolve(repo)
                            .LoadAttributeTaggedValuesListAsync(key, (RepoTreeBranch) node).Result;
                    else if (node is RepoTreeBranchOperation)
                        leaf = _eaStoreFactory.Resolve(repo).LoadOperationTaggedValuesListAsync(key, (RepoTreeBranch) node)
                            .Result;
                    else
                        leaf = _eaStoreFactory.Resolve(repo).LoadObjectTaggedValuesPropListAsync(key, (RepoTreeBranch) node)
                            .Result;
                    break;
                case DetailProperty.Issues:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectIssuePropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Tests:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectTestPropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Metrics:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectMetricPropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
                case DetailProperty.Risks:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectRiskPropListAsync(key, (RepoTreeBranch) node).Result;
                    break;
                case DetailProperty.Resources:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectResourcePropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
                case DetailProperty.Efforts:
                    leaf = _eaStoreFactory.Resolve(repo).LoadObjectEffortPropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
                case DetailProperty.ConnectorsDiagram:
                    leaf = _eaStoreFactory.Resolve(repo).LoadDiagramConnectorPropListAsync(key, (RepoTreeBranch) node)
                        .Result;
                    break;
            }

            // The check keeps one entry per property and avoids Add throwing on an existing key
            // when force reloads a property that is already cached.
            if (node.Leafs.ContainsKey(property))
                node.Leafs[property] = leaf;
            else
                node.Leafs.Add(property, leaf);
        }
        /// <summary>
        /// Basic reloads only the property bag, while any other property also loads the diagram's
        /// connector list under ConnectorsDiagram, whatever property was asked for.
        /// </summary>
        public void LoadDiagramDetail<Key>(int repo, Key key, RepoTreeBranchDiagram node, DetailProperty property,
            bool force, bool edit)
        {
            switch (property)
            {
                case DetailProperty.Basic:
                    // one big fat basics
                    if (force || node.Properties == null)
                    {
                        // Passing a null property asks the store for the full diagram property set
                        // in a single call.
                        node.Properties =
                            _eaStoreFactory.Resolve(repo)
                                .LoadDiagramPropAsync(key, property: null).Result;
                        // Notes text is run through glossary analysis only when edit is false, so
                        // the editing view keeps the raw notes while viewers get the analysed
                        // string.
                        if (node.Properties["Notes"]!= null && !edit)   //< edit is opening for working flatform
                        {
                            node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                        }
                    }

                    break;
                default:
                    // one of the extra properties (sub tabs)
                    if (force || node.Properties == null)
                    {
                        node.Properties =
                            _eaStoreFactory.Resolve(repo)
                                .LoadDiagramPropAsync(key, property: null).Result;
                    }

                    // On this path notes are analysed only when force is set, so a first load with
                    // force false and null Properties leaves the notes unanalysed.
                    if (force && node.Properties["Notes"] != null && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }

                    // Connector leafs follow LoadDetailLeaf's caching rule, so a cached connector
                    // list is reused unless force is true.
                    LoadDetailLeaf(repo, key, node, DetailProperty.ConnectorsDiagram, force);
                    break;
            }
        }
    }
}
