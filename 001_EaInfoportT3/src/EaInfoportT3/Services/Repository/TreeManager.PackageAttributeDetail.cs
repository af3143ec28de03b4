/*
 * Loads detail properties for package and attribute tree nodes from the store resolved for a
 * repository, filling each node's Properties dictionary on demand and blocking on store calls
 * through Result. Unless edit is set, Notes text is replaced by the output of
 * ModelManager.AnalysisNotesByGlossaries. Related collections are then filled through
 * LoadDetailLeaf, with force passed through.
 */
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;
using System;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Properties are loaded only when missing or when force is set; a Notes request does
        /// nothing here, because it matches neither branch.
        /// </summary>
        public void LoadPackageDetail<Key>(int repo, Key key, RepoTreeBranchPackage node, DetailProperty property, bool force, bool edit)
        {
            if (property == DetailProperty.Basic)
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadPackagePropAsync<Key>(key).Result;
                    if (node.Properties["Notes"] != null && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }

                    // The stored value is unboxed, so it must be an int; a missing value counts as
                    // 0, meaning no parent package.
                    int package = (int)(node.Properties["_Package"] ?? 0);
                    if (package != 0)
                    {
                        RepoTreeBranchPackage parentNode = _eaStoreFactory.Resolve(repo).LoadPackageItemAsync<int>(package).Result;
                        // Links to the parent package by its Guid and returns, so the leaf
                        // collections below are not loaded in this case.
                        node.Properties["Package"] = new CshtmlInformationHref { Label = parentNode.Name, Action = "Index", Controller = "Repository", Parameters = new[] { parentNode.Guid } };
                        return;
                    }
                }
            }

            // Reached for non-Basic requests, and for Basic when the package has no parent; with
            // force true, that Basic case reloads the properties again and analyses the new Notes
            // again.
            if (property != DetailProperty.Notes)
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadPackagePropAsync<Key>(key).Result;
                }

                // Notes are analysed here only when force is set; a first load without force keeps
                // the raw Notes text.
                if (force && node.Properties["Notes"] != null && !edit)
                {
                    node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                }

                // The leaf collections are loaded only when Properties holds an ObjectID.
                if (node.Properties?["ObjectID"] != null)
                {
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.Requirements, force);
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.Constraints, force);
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.TaggedValues, force);
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.Files, force);
                    LoadDetailLeaf<Key>(repo, key, node, DetailProperty.Connectors, force);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as LoadPackageDetail, but with no parent link or early return, and
        /// it loads tagged values and constraints without an ObjectID check.
        /// </summary>
        public void LoadAttributeDetail<Key>(int repo, Key key, RepoTreeBranchAttribute node, DetailProperty property, bool force, bool edit)
        {
            if (property == DetailProperty.Basic)
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadAttributePropAsync<Key>(key).Result;
                    if (node.Properties["Notes"] != null && !edit)
                    {
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    }
                }
            }

            if (property != DetailProperty.Notes)
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadAttributePropAsync<Key>(key).Result;
                }

                if (force && node.Properties["Notes"] != null && !edit)
                {
                    node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                }

                LoadDetailLeaf<Key>(repo, key, node, DetailProperty.TaggedValues, force);
                LoadDetailLeaf<Key>(repo, key, node, DetailProperty.Constraints, force);
            }
        }
    }
}
