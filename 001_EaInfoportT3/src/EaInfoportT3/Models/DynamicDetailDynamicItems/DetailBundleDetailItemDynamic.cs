/*
 * Join row between a DetailBundle and a DetailItemDynamic, keeping each navigation beside its
 * integer key, plus the size and order the item takes inside that bundle.
 */
using Calvovia.Models.Infoport;
using Calvovia.Models.DynamicDetailDynamicItems;

using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.DynamicDetailDynamicItems
{
    public class DetailBundleDetailItemDynamic
    {
        public DetailBundle DetailBundle { get; set; }
        public int DetailBundleID { get; set; }
        public DetailItemDynamic DetailItemDynamic { get; set; }
        public int DetailItemDynamicID { get; set; }
        public int Size { get; set; }
        public int Order { get; set; }
    }
}
