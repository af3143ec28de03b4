using System.Collections.Immutable;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.DynamicDetail.DynamicItemsGet
{
    /// <summary>
    /// I denne klasse henter vi data, som vi bruger til at vise de dynamiske felter på detalje view'et
    /// </summary>
    public class DynamicItemsManager : IDynamicItemsManager
    {
        /// <summary>
        /// Henter dynamiske felter, som er gemt som tagged values. Dette kræver, at det er muligt at læse ind fra Enterprise Architect objektet
        /// </summary>
        public IDictionary<string, string> GetTaggedValueLeafsByDynamicItems(int repo, RepoTreeBranch branch, List<List<DynamicItem>> bundlesDetail, TreeManager treeManager)
        {
            // Only element branches carry tagged values; any other branch gets an empty read-only
            // dictionary.
            if (branch is not RepoTreeBranchElement branchElement) return ImmutableDictionary<string, string>.Empty;

            if (branchElement.Leafs.ContainsKey(DetailProperty.TaggedValues) == false) return ImmutableDictionary<string, string>.Empty;

            // Flattens all bundles and keeps only items whose DynamicKind is not 0.
            var dynamicItems = bundlesDetail.SelectMany(bundles => bundles, (bundles, bundle) => new { bundles, bundle }).Where(a => a.bundle.DynamicKind != 0).Select(a => a.bundle);
            
            var tgvs = branchElement.Leafs[DetailProperty.TaggedValues].ToList();
            // Blocks until the tagged values are converted, since the loop reads their Properties
            // right after.
            treeManager.ConverTgvAsync(repo, tgvs).Wait();

            var result = new Dictionary<string, string>();

            foreach (var dynamicItem in dynamicItems)
            {
                // A missing tagged value leaves tgv null, so the entry is stored with a null
                // value.
                var tgv = tgvs.FirstOrDefault(tgv => tgv.Properties["Name"] as string == dynamicItem.Name);
                // The key joins name and kind, e.g. "Owner" with TgvNotes gives "OwnerTgvNotes".
                // Add throws if two items share both name and kind.
                result.Add(dynamicItem.Name + dynamicItem.DynamicKind.ToString(), dynamicItem.DynamicKind != Calvovia.Models.DynamicDetailDynamicItems.DetailDynamicKind.TgvNotes ? tgv?.Properties["Value"] as string : tgv?.Properties["Notes"] as string);
            }

            return result;
        }
    }
}
