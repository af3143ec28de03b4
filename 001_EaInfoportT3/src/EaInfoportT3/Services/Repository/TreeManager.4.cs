/*
 * Fills in the detail properties of package and attribute tree nodes on demand, blocking on the
 * async loaders of the store that _eaStoreFactory resolves for the repository number. A Basic
 * request loads only the node's property dictionary and rewrites Notes through the glossary
 * analysis unless editing. Other requests reuse or reload that dictionary, then call
 * LoadDetailLeaf once per sub-list kind. Properties stay cached on the node until force is set.
 */
using Serilog;
using Microsoft.AspNetCore.Hosting;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
      public void LoadPackageDetail<Key>(int repo, Key key, RepoTreeBranchPackage node, DetailProperty property, bool force, bool edit)
      {
        if(property == DetailProperty.Basic)
        {
            // Loads only on a forced refresh or a first visit, so repeated Basic requests reuse
            // the cached dictionary.
            if(force || node.Properties == null)
            {
                node.Properties = _eaStoreFactory.Resolve(repo).LoadPackagePropAsync(key).Result;
                // When editing, Notes keep their raw text so the editor does not receive
                // glossary-processed content.
                if(node.Properties["Notes"] != null && !edit)
                  node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                // A null "_Package" becomes 0, which skips the parent link entirely.
                int packageId = (int)(node.Properties["_Package"] ?? 0);
                if(packageId != 0)
                {
                  var package = _eaStoreFactory.Resolve(repo).LoadPackageItemAsync<int>(packageId).Result;
                  // Stripping "Controller" from the controller class name gives the route name, so
                  // the link targets its Index action with the parent package Guid.
                  node.Properties["Package"] = new CshtmlInformationHref{Label=package.Name, Action=nameof(Controllers.RepositoryController.Index), Controller=nameof(Controllers.RepositoryController).Replace("Controller", ""), Parameters=new[]{package.Guid}};
                }
            }

        }

        if(property != DetailProperty.Basic)
        {
            if(force || node.Properties == null)
            {
                node.Properties = _eaStoreFactory.Resolve(repo).LoadPackagePropAsync(key).Result;
            }
              // Notes are re-analysed here only on force; a non-forced first load in this branch
              // leaves them raw.
              if(force && node.Properties["Notes"] != null  && !edit)
                  node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
            // Leaf lists are loaded only when the properties carry an ObjectID.
            if(node.Properties?["ObjectID"] != null)
            {
              LoadDetailLeaf(repo, key, node, DetailProperty.Requirements, force);
              LoadDetailLeaf(repo, key, node, DetailProperty.Constraints, force);
              LoadDetailLeaf(repo, key, node, DetailProperty.TaggedValues, force);
              LoadDetailLeaf(repo, key, node, DetailProperty.Files, force);
              LoadDetailLeaf(repo, key, node, DetailProperty.Connectors, force);
            }
        }
      }

      public void LoadAttributeDetail<Key>(int repo, Key key, RepoTreeBranchAttribute node, DetailProperty property, bool force, bool edit)
      {
        if(property == DetailProperty.Basic)
        {
            if(force || node.Properties == null)
            {
                node.Properties = _eaStoreFactory.Resolve(repo).LoadAttributePropAsync(key).Result;
                if(node.Properties["Notes"] != null && !edit)
                  node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
            }
        }
        if(property != DetailProperty.Basic)
        {
            if(force || node.Properties == null)
            {
                node.Properties = _eaStoreFactory.Resolve(repo).LoadAttributePropAsync(key).Result;
            }
            if(force && node.Properties["Notes"] != null && !edit)
              node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
            // Attributes load only tagged values and constraints, with no ObjectID check.
            LoadDetailLeaf(repo, key, node, DetailProperty.TaggedValues, force);
            LoadDetailLeaf(repo, key, node, DetailProperty.Constraints, force);
          }
        }
    }
}
