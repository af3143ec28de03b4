/*
 * Reads the link rows between one detail bundle and its dynamic detail items from the Infoport EF
 * Core context, each with its linked item loaded.
 */
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using Calvovia.Models.Infoport;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.DynamicDetail
{
    public class DynamicDetailStoreForDynamicItems
    {
        public DynamicDetailStoreForDynamicItems(Data.InfoportDbContext ipContext)
        {
            this.InfoportDbContext = ipContext;
        }

        public Data.InfoportDbContext InfoportDbContext { get; private set; }

        public virtual DbSet<DetailBundleDetailItemDynamic> DetailBundle_DetailItemsDynamic => InfoportDbContext.Set<DetailBundleDetailItemDynamic>();

        public virtual async Task<IList<DetailBundleDetailItemDynamic>> GetDetailItemsByDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken)
        {
            // Cancellation is checked before the null check, so a cancelled token throws even when
            // bundle is null.
            cancellationToken.ThrowIfCancellationRequested();
            if (bundle == null) throw new ArgumentNullException(nameof(bundle));

            // Include loads DetailItemDynamic in the same query. Nothing runs until ToListAsync,
            // which returns an empty list when no rows match.
            var query = DetailBundle_DetailItemsDynamic.Where(i => i.DetailBundleID.Equals(bundle.ID)).Include(i => i.DetailItemDynamic);
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }
    }
}
