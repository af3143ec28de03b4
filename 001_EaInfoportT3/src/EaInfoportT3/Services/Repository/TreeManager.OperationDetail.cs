/*
 * Fills in the detail properties of repository tree nodes on demand. GetDetail finds a node with
 * GetNode, picks the loader that matches the node's runtime type, and turns some wrapped failures
 * into a logged null result. LoadOperationDetail reads operation properties from the store
 * resolved for the repository and keeps them on the node as a cache. Notes are run through
 * glossary analysis only outside edit mode, and the All path also loads tagged values through
 * LoadDetailLeaf.
 */
using System;
using Calvovia.AspNetCore.Model;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services.Repository;

public partial class TreeManager
    {
        /// <summary>
        /// Loads node details operation
        /// </summary>
        /// <param name="repo">Repository Id</param>
        /// <param name="key">Key for data</param>
        /// <param name="node">Node to load to</param>
        /// <param name="property">Specify an optional, more specific sub-property of the element to load</param>
        /// <param name="force">Force override</param>
        /// <param name="edit">Is the detail view in edit mode</param>
        public void LoadOperationDetail<Key>(int repo, Key key, RepoTreeBranchOperation node, DetailProperty property, bool force, bool edit)
        {
            // Basic loads only properties, while All and every other value, including the None
            // default of GetDetail, also load tagged values.
            switch (property)
            {
                case DetailProperty.Basic:
                    // Properties are reloaded only when forced or never loaded, so repeated calls
                    // without force reuse the cached dictionary.
                    if (force || node.Properties == null)
                    {
                        // Result blocks on the async load, so a failure arrives wrapped in an
                        // AggregateException, which GetDetail catches.
                        node.Properties = _eaStoreFactory.Resolve(repo)
                            .LoadOperationPropAsync(key).Result;

                        // Analysis runs only right after a fresh load, so cached notes are never
                        // analysed twice, and edit mode keeps the raw text.
                        if (node.Properties["Notes"] != null && !edit)
                        {
                            node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                        }
                    }
                    break;
                case DetailProperty.All:
                default:
                    if (force || node.Properties == null)
                    {
                        node.Properties = _eaStoreFactory.Resolve(repo)
                            .LoadOperationPropAsync(key).Result;
                    }

                    // Here analysis depends on force, not on whether a load just happened: with
                    // force false and Properties null, the notes are loaded but not analysed.
                    if ((force && node.Properties["Notes"] != null) && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }
                    // Tagged values are requested on every All call, and force is passed on so
                    // LoadDetailLeaf decides whether to reload them.
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.TaggedValues, force);
                    break;
            }
        }
        
        /// <summary>
        /// Gets node details
        /// </summary>
        /// <param name="repo">Repository Id</param>
        /// <param name="key">Key for data</param>
        /// <param name="property">Specify an optional, more specific sub-property of the element to load</param>
        /// <param name="force">Force override</param>
        /// <param name="edit">Is the detail view in edit mode</param>
        /// <param name="Element">Is the diagram an element or not</param>
        public RepoTreeBranch GetDetail<Key>(int repo, Key key, DetailProperty property = DetailProperty.None, bool force = false, bool edit = false, bool Element = false)
        {
            // Element is passed on to GetNode so that it can choose how to look the node up.
            RepoTreeBranch branch = GetNode(repo, key, Element);

            try
            {

                // A branch that matches none of these cases, null included, is returned as found,
                // without any details loaded.
                switch (branch)
                {
                    case RepoTreeBranchDiagram treeDiagram:
                        LoadDiagramDetail(repo, key, treeDiagram, property, force, edit);
                        break;
                    case RepoTreeBranchElement treeElement:
                        LoadElementDetail(repo, key, treeElement, property, force, edit);
                        break;
                    case RepoTreeBranchPackage treePackage:
                        LoadPackageDetail(repo, key, treePackage, property, force, edit);
                        break;
                    case RepoTreeBranchAttribute treeAttribute:
                        LoadAttributeDetail(repo, key, treeAttribute, property, force, edit);
                        break;
                    case RepoTreeBranchOperation treeOperation:
                        LoadOperationDetail(repo, key, treeOperation, property, force, edit);
                        break;
                }
            }
            catch (AggregateException ex)
            {
                // Out-of-range and null-reference failures from the blocked load are logged with
                // the key and repository and returned as a null branch, which callers must handle.
                if (ex.InnerException is ArgumentOutOfRangeException)
                {
                    _logger.LogError(
                        $"Exception: {ex.Message} \r\n Key: {key} \r\n RepositoryId: {repo}");
                    branch = null;
                }
                else if (ex.InnerException is NullReferenceException)
                {
                    _logger.LogError(
                        $"Exception: {ex.Message} \r\n Key: {key} \r\n RepositoryId: {repo}");
                    branch = null;
                }
                else
                {
                    // Any other inner exception is rethrown as the original AggregateException,
                    // keeping its stack trace.
                    throw;
                }
            }

            return branch;
        }
}
