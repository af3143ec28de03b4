/*
 * Decides whether a user may read or edit a repository artefact, and fills per-node detail lists
 * from a per-repository store. Both permission checks look up the artefact by guid and climb to
 * its enclosing package. They then convert that package's claim flags to access flags, and differ
 * only in which flag they test. LoadDetailLeaf keeps a dictionary on each node keyed by
 * DetailProperty, so a property is fetched once unless force is set. LoadDiagramDetail loads a
 * diagram's own properties and then its connector leaf through LoadDetailLeaf. Store calls are
 * async but are blocked on with .Result, so every loader here runs synchronously on the caller's
 * thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {

        /// <summary>
        /// Returns true only when the flags computed for the artefact's governing package include
        /// Read; a guid whose detail comes back null returns false.
        /// </summary>
        public async Task<bool> IsArtefactReadable(ApplicationUser applicationUser, string guid)
        {
            // The Basic detail is enough here, because the result is used just for its runtime
            // type and as the start of the walk up to a package.
            var detail = GetDetail<string>(
                applicationUser.RepositoryId,
                guid,
                DetailProperty.Basic
            );

            if (detail == null)
            {
                return false;
            }

            RepoTreeBranchPackage parent = null;

            // type stays None for a detail that matches none of the five cases, and such a detail
            // then goes through the upward walk like any other non-package.
            var type = ModelType.None;

            switch (detail)
            {
                case RepoTreeBranchDiagram _:
                    type = ModelType.Diagram;
                    break;
                case RepoTreeBranchElement _:
                    type = ModelType.Element;
                    break;
                // A package governs itself, so parent is set directly and the upward walk is
                // skipped.
                case RepoTreeBranchPackage _:
                    type = ModelType.Package;
                    parent = (RepoTreeBranchPackage)detail;
                    break;
                case RepoTreeBranchAttribute _:
                    type = ModelType.Attribute;
                    break;
                case RepoTreeBranchOperation _:
                    type = ModelType.Operation;
                    break;
            }

            // For diagrams, elements, attributes and operations, access is decided by the nearest
            // enclosing package.
            if (type != ModelType.Package)
            {
                var currentPackage = detail;

                // The check compares the exact runtime type name rather than using "is", so only a
                // node whose class is named RepoTreeBranchPackage ends the walk; for example
                // attribute, then element, then package stops after two GetParent calls.
                while ("RepoTreeBranchPackage" != currentPackage.GetType().Name)
                {
                    currentPackage = GetParent(applicationUser.RepositoryId, currentPackage);
                }

                // The loop exits only on a node of that type, so this cast matches what was found.
                parent = (RepoTreeBranchPackage) currentPackage;
            }

            // The package's claim flags are converted into ModelAccessFlag values for this user,
            // with this tree manager passed in as the last argument.
            var flags = await ModelManager.ConvertPackageClaimFlagToPermissionFlag(
                applicationUser.RepositoryId,
                applicationUser,
                parent,
                this
            );

            // HasFlag tests the Read bit alone, so other bits set in flags do not change the
            // result.
            if (!flags.HasFlag(ModelAccessFlag.Read))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same lookup, type switch and package walk as IsArtefactReadable; the only
        /// difference is that the Edit flag is tested.
        /// </summary>
        public async Task<bool> IsArtefactEditable(ApplicationUser applicationUser, string guid)
        {
            var detail = GetDetail<string>(
                applicationUser.RepositoryId,
                guid,
                DetailProperty.Basic
            );

            if (detail == null)
            {
                return false;
            }

            RepoTreeBranchPackage parent = null;

            var type = ModelType.None;

            switch (detail)
            {
                case RepoTreeBranchDiagram _:
                    type = ModelType.Diagram;
                    break;
                case RepoTreeBranchElement _:
                    type = ModelType.Element;
                    break;
                case RepoTreeBranchPackage _:
                    type = ModelType.Package;
                    parent = (RepoTreeBranchPackage)detail;
                    break;
                case RepoTreeBranchAttribute _:
                    type = ModelType.Attribute;
                    break;
                case RepoTreeBranchOperation _:
                    type = ModelType.Operation;
                    break;
            }

            if (type != ModelType.Package)
            {
                var currentPackage = detail;

                while ("RepoTreeBranchPackage" != currentPackage.GetType().Name)
                {
                    currentPackage = GetParent(applicationUser.RepositoryId, currentPackage);
                }

                parent = (RepoTreeBranchPackage) currentPackage;
            }

            var flags = await ModelManager.ConvertPackageClaimFlagToPermissionFlag(
                applicationUser.RepositoryId,
                applicationUser,
                parent,
                this
            );

            // Edit is tested on its own, so a user with Read but not Edit gets false here.
            if (!flags.HasFlag(ModelAccessFlag.Edit))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The injected cache is cast to DiskCache to reach its two-value info for one repository;
        /// if another cache type is injected, the cast throws InvalidCastException.
        /// </summary>
        public (int,long) GetCacheInfo(int repoId)
        {
            return ((DiskCache)_diskCache).GetCacheInfo(repoId);
        }

        /// <summary>
        /// Fills one DetailProperty slot in node.Leafs from the repository's store, and does
        /// nothing when that slot already exists and force is false.
        /// </summary>
        private void LoadDetailLeaf<Key>(int repo, Key key, IRepoTreeNodeContainsLeafs node,
            DetailProperty property, bool force)
        {
            // Nodes may start without a leaf dictionary, so it is created on first use.
            if (node.Leafs == null)
            {
                node.Leafs =
                    new Dictionary<DetailProperty, IList<RepoTreeLeaf>>();
            }

            // ContainsKey is checked rather than null, so a slot holding null, such as Relations,
            // counts as loaded and is not fetched again without force.
            if (force || !node.Leafs.ContainsKey(property))
            {
                IList<RepoTreeLeaf> details = null;

                // Each case picks the store loader for its property and casts node to
                // RepoTreeBranch; .Result blocks until the load finishes.
                switch (property)
                {
                    case DetailProperty.Attributes:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadAttributePropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    // Constraints use the object loader for elements and packages and the
                    // attribute loader for attributes; any other node type stores null.
                    case DetailProperty.Constraints:
                        if (node is RepoTreeBranchElement || node is RepoTreeBranchPackage)
                        {
                            details = _eaStoreFactory.Resolve(repo)
                                .LoadObjectConstraintPropListAsync(key, (RepoTreeBranch)node).Result;
                        }
                        else if (node is RepoTreeBranchAttribute)
                        {
                            details = _eaStoreFactory.Resolve(repo)
                                .LoadAttributeConstraintPropListAsync(key, (RepoTreeBranch)node).Result;
                        }
                        break;
                    case DetailProperty.Requirements:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectRequirementPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Connectors:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadConnectorPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Operations:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadOperationPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Scenarios:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectScenarioPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Files:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectFilePropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    // Attributes and operations get their own tagged-value loaders; every other
                    // node type, including elements, packages and diagrams, uses the object
                    // loader.
                    case DetailProperty.TaggedValues:
                        if (node is RepoTreeBranchAttribute)
                        {
                            details = _eaStoreFactory.Resolve(repo)
                                .LoadAttributeTaggedValuesListAsync(key, (RepoTreeBranch)node).Result;
                        }
                        else if (node is RepoTreeBranchOperation)
                        {
                            details = _eaStoreFactory.Resolve(repo)
                                .LoadOperationTaggedValuesListAsync(key, (RepoTreeBranch)node).Result;
                        }
                        else
                        {
                            details = _eaStoreFactory.Resolve(repo)
                                .LoadObjectTaggedValuesPropListAsync(key, (RepoTreeBranch)node).Result;
                        }
                        break;
                    // Relations loads nothing, so its slot is stored as null and then treated as
                    // already loaded.
                    case DetailProperty.Relations:
                        break;
                    case DetailProperty.Issues:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectIssuePropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Tests:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectTestPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Metrics:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectMetricPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Risks:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectRiskPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Resources:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectResourcePropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.Efforts:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadObjectEffortPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                    case DetailProperty.ConnectorsDiagram:
                        details = _eaStoreFactory.Resolve(repo)
                            .LoadDiagramConnectorPropListAsync(key, (RepoTreeBranch)node).Result;
                        break;
                }

                // A forced reload overwrites the existing slot, and a first load adds it.
                if (node.Leafs.ContainsKey(property))
                {
                    node.Leafs[property] = details;
                }
                else
                {
                    node.Leafs.Add(property, details);
                }
            }
        }

        /// <summary>
        /// Loads a diagram's properties and, for any property other than Basic, its diagram
        /// connector leaf; with edit false, Notes are rewritten through glossary analysis.
        /// </summary>
        public void LoadDiagramDetail<Key>(int repo, Key key, RepoTreeBranchDiagram node,
                                            DetailProperty property, bool force, bool edit)
        {
            if (property == DetailProperty.Basic)
            {
                // Properties are cached on the node and fetched again only when force is set.
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo)
                        .LoadDiagramPropAsync(key).Result;
                    // With edit true, the Notes text is kept exactly as loaded.
                    if (node.Properties["Notes"] != null && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }
                }
                return;
            }

            // Every non-Basic property takes the default branch, so the requested value is not
            // used further and ConnectorsDiagram is always the leaf loaded.
            switch (property)
            {
                default:
                    if (force || node.Properties == null)
                    {
                        node.Properties = _eaStoreFactory.Resolve(repo)
                            .LoadDiagramPropAsync(key).Result;
                    }
                    // The glossary analysis here runs only when force is true and edit is false;
                    // with force false, a first load keeps its Notes unanalysed.
                    if (node.Properties["Notes"] != null && (force && node.Properties["Notes"] != null) && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }
                    // force is passed through, so a forced diagram reload also refreshes its
                    // connector leaf.
                    LoadDetailLeaf(repo, key, node, DetailProperty.ConnectorsDiagram, force);
                    break;
            }
        }
    }
}
