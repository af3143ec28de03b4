/*
 * Fills a tree element node's detail properties from the repository store resolved for the repo
 * id, blocking on each async load through .Result. A Basic request fills only the property map: it
 * rewrites notes through the glossary analysis, then links the owning package or appends the
 * classifier name. Any other request fills the map the same way, without the package link, and
 * then passes each detail category to LoadDetailLeaf in a fixed order. Loaded properties stay
 * cached on the node until force is set.
 */
using System;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// The property argument only chooses between the Basic path and the full path; on the full
        /// path every listed category is loaded, whichever one was asked for. With edit set, notes
        /// stay as stored instead of going through the glossary analysis.
        /// </summary>
        public void LoadElementDetail<Key>(int repo, Key key, RepoTreeBranchElement node,
            DetailProperty property, bool force, bool edit)
        {
            if (property == DetailProperty.Basic)
            {
                if (force || node.Properties == null)
                {
                    // This replaces the whole map, so earlier rewrites on the node are discarded
                    // and redone below.
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadElementPropAsync(key).Result;
                    if (node.Properties["Notes"] != null && !edit)
                        node.Properties["Notes"] =
                            ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                    // A package reference takes precedence over a classifier: when _Package is
                    // set, the name gets no classifier suffix on this path.
                    if (node.Properties["_Package"] != null)
                    {
                        RepoTreeBranchPackage pkg =
                            _eaStoreFactory.Resolve(repo).LoadPackageItemAsync((int) node.Properties["_Package"]).Result;
                        // Stores a link to the Repository controller's Index action, with the
                        // package Guid as its only parameter, in place of the raw _Package id.
                        node.Properties["Package"] = new CshtmlInformationHref
                        {
                            Label = pkg.Name,
                            Action = "Index",
                            Controller = "Repository",
                            Parameters = new string[]{pkg.Guid}
                        };
                    }
                    else if (node.Properties["ClassifierGuid"] != null)
                    {
                        RepoTreeBranchElement element =
                            _eaStoreFactory.Resolve(repo).LoadElementItemAsync((string)node.Properties["ClassifierGuid"]).Result;
                        // A missing classifier element leaves the name unchanged. Otherwise a name
                        // Order with classifier Customer becomes Order :Customer.
                        if (element != null)
                        {
                            // Name: topic :class
                            node.Properties["Name"] += " :" + element.Name;
                        }
                    }
                }
                return;
            }
        
            // Kept so the classifier step below knows whether the map was just loaded.
            bool load = force || node.Properties == null;
            if (load)
                node.Properties = _eaStoreFactory.Resolve(repo).LoadElementPropAsync(key).Result;
        
            if (node.Properties["Notes"] != null && (force || node.Properties["Notes"] == null) && !edit)
                node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
            
            // The classifier is appended on a load only: a cached name already holds it.
            if (load && node.Properties["ClassifierGuid"] != null)
            {
                RepoTreeBranchElement element =
                    _eaStoreFactory.Resolve(repo).LoadElementItemAsync((string)node.Properties["ClassifierGuid"]).Result;
                if (element != null)
                {
                    node.Properties["Name"] += " :" + element.Name;
                }
            }
        
            // The categories load one after another, each with the same force flag, so a single
            // call can run fourteen synchronous detail loads.
            LoadDetailLeaf(repo, key, node, DetailProperty.Constraints, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Requirements, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Connectors, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Scenarios, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Files, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.TaggedValues, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Issues, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Tests, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Metrics, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Risks, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Efforts, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Resources, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Attributes, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Operations, force);
        }
    }
}
