/*
 * Returns a string-to-string dictionary of tagged value leaves for a repository branch, taking
 * dynamic items grouped as a list of bundles.
 */
using System.Collections.Generic;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.DynamicDetail.DynamicItemsGet;

public interface IDynamicItemsManager
{
    IDictionary<string, string> GetTaggedValueLeafsByDynamicItems(
        int repo,
        RepoTreeBranch branch,
        List<List<DynamicItem>> bundlesDetail,
        TreeManager treeManager);
}
