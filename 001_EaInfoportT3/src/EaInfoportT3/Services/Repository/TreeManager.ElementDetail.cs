/*
 * Fills an element node's cached detail properties from the repository store chosen by the repo
 * number, blocking on each async load. The Basic case loads only the property bag and then adds to
 * it: glossary-analysed notes outside edit mode, plus either a link to the owning package or the
 * classifier name appended to Name. Every other case loads the bag the same way and then calls
 * LoadDetailLeaf for each of fourteen detail groups. A cached bag is reused unless force is set.
 */
using Microsoft.Extensions.Logging;
using Serilog;
using System;
using System.Collections.Concurrent;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Key is passed unchanged to the store's property load and to every LoadDetailLeaf call.
        /// When edit is true, Notes keeps its stored text instead of the glossary-analysed form.
        /// </summary>
        public void LoadElementDetail<Key>(int repo, Key key, RepoTreeBranchElement node, DetailProperty property, bool force, bool edit)
        {
            switch (property)
            {
                case DetailProperty.Basic:
                    // If force is false and a bag is already cached, this case does nothing, so
                    // the appended classifier name is not added twice.
                    if (force || node.Properties == null)
                    {
                        node.Properties = _eaStoreFactory.Resolve(repo).LoadElementPropAsync(key).Result;

                        if (node.Properties["Notes"] != null && !edit)
                            node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());

                        // A package reference wins over a classifier, so when both _Package and
                        // ClassifierGuid are set, only the package link is built. The link points
                        // at the Repository controller's Index action, with the package Guid as
                        // its single parameter.
                        if (node.Properties["_Package"] != null)
                        {
                            var targetNode = _eaStoreFactory.Resolve(repo).LoadPackageItemAsync((int)node.Properties["_Package"]).Result;
                            node.Properties["Package"] = new CshtmlInformationHref()
                            {
                                Label = targetNode.Name,
                                Action = "Index",
                                Controller = "Repository",
                                Parameters = new[] { targetNode.Guid }
                            };
                        }
                        else if (node.Properties["ClassifierGuid"] != null)
                        {
                            var targetNode = _eaStoreFactory.Resolve(repo).LoadElementItemAsync((string)node.Properties["ClassifierGuid"]).Result;
                            // If the store cannot resolve the classifier Guid, Name stays
                            // unchanged.
                            if (targetNode != null)
                                node.Properties["Name"] += " :" + targetNode.Name;
                        }
                    }
                    break;

                default:
                    if (force || node.Properties == null)
                    {
                        node.Properties = _eaStoreFactory.Resolve(repo).LoadElementPropAsync(key).Result;

                        // The classifier (its name, which the store loads with the properties) is appended on a
                        // load only: the cached name already holds it.
                        if ((string)node.Properties["Classifier"] != "")
                            node.Properties["Name"] += " :" + node.Properties["Classifier"];
                    }

                    // Unlike the Basic case, notes are analysed here only when force is set, not
                    // on a first load caused by a null bag.
                    if (force && node.Properties["Notes"] != null && !edit)
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());

                    // These leaf loads run whether or not the bag was reloaded above, and force is
                    // passed on to each of them.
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
                    break;
            }
        }
    }
}
