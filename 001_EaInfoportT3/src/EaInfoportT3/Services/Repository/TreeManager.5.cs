/*
 * Loads detail data on demand for repository tree nodes. GetDetail looks a node up by repository
 * and key, then passes it to a loader chosen by the node's runtime type. The operation loader
 * shown here fills the node's Properties through the store resolved for the repository and blocks
 * on that async call. Unless the caller is editing, it rewrites Notes through the glossary
 * analysis, then loads the tagged values. Because results are taken with .Result, failures reach
 * GetDetail wrapped in AggregateException, where two inner exception kinds become a logged null
 * result.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Npgsql;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.AspNetCore.Model;
using Microsoft.Extensions.Configuration.Memory;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Properties are cached on the node and fetched only when force is set or none are held
        /// yet, so a repeat call without force reuses them.
        /// </summary>
        public void LoadOperationDetail<Key>(
            int repo,
            Key key,
            RepoTreeBranchOperation node,
            DetailProperty property,
            bool force,
            bool edit)
        {
            if (property == DetailProperty.Basic)
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadOperationPropAsync(key).Result;

                    // With edit set, the loaded Notes text is left exactly as the store returned
                    // it.
                    if (node.Properties["Notes"] != null && !edit)
                        node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());
                }
            }

            // Any property other than the enum's zero value, Basic included, also runs this block,
            // which ends by loading the tagged values.
            if (property != default(DetailProperty))
            {
                if (force || node.Properties == null)
                {
                    node.Properties = _eaStoreFactory.Resolve(repo).LoadOperationPropAsync(key).Result;
                }

                // Here Notes are analysed only on a forced load, so a non-forced first load in
                // this block keeps the store's text.
                if (force && node.Properties["Notes"] != null && !edit)
                    node.Properties["Notes"] = ModelManager.AnalysisNotesByGlossaries(repo, node.Properties["Notes"].ToString());

                LoadDetailLeaf(repo,
                               key,
                               node,
                               DetailProperty.TaggedValues,
                               force);
            }
        }

        public RepoTreeBranch GetDetail<Key>(
            int repo,
            Key key,
            DetailProperty property = DetailProperty.None,
            bool force = false,
            bool edit = false,
            bool Element = false)
        {
            // When GetNode's result matches none of the cases below, including null, it is
            // returned unchanged, because a type pattern never matches null.
            RepoTreeBranch result = GetNode(repo, key, Element);
            try
            {
                switch (result)
                {
                    case RepoTreeBranchDiagram node:
                        LoadDiagramDetail(repo,
                                          key,
                                          node,
                                          property,
                                          force, edit);
                        break;
                    case RepoTreeBranchElement node:
                        LoadElementDetail(repo,
                                          key,
                                          node,
                                          property,
                                          force, edit);
                        break;
                    case RepoTreeBranchPackage node:
                        LoadPackageDetail(repo,
                                          key,
                                          node,
                                          property,
                                          force, edit);
                        break;

                    case RepoTreeBranchAttribute node:
                        LoadAttributeDetail(repo,
                                            key,
                                            node,
                                            property,
                                            force, edit);
                        break;

                    case RepoTreeBranchOperation node:
                        LoadOperationDetail(repo,
                                            key,
                                            node,
                                            property,
                                            force, edit);
                        break;
                }
            }
            catch (AggregateException e)
            {
                // Blocking on a task with .Result wraps its failure in AggregateException, so the
                // actual cause is read from InnerException.
                if (e.InnerException is ArgumentOutOfRangeException)
                {
                    _logger.LogError(
                        $"Exception: {e.Message} \r\n Key: {key} \r\n RepositoryId: {repo}");
                    // An out-of-range or null-reference failure is logged with the key and
                    // repository and reported to the caller as a null node.
                    result = null;
                }
                else if (e.InnerException is NullReferenceException)
                {
                    _logger.LogError(
                        $"Exception: {e.Message} \r\n Key: {key} \r\n RepositoryId: {repo}");
                    result = null;
                }
                else
                {
                    // Any other inner exception is rethrown as the original AggregateException,
                    // with its stack trace intact.
                    throw;
                }
            }

            return result;
        }
    }
}
