/*
 * Value-type record of a dynamic item's name, size and DetailDynamicKind, so it is copied on
 * assignment.
 */
using Calvovia.Models.DynamicDetailDynamicItems;

namespace EaInfoportT3.Models.DynamicDetailDynamicItems
{
    public struct DynamicItem
    {
        public int Size { get; set; }
        public string Name { get; set; }
        public DetailDynamicKind DynamicKind { get; set; }
    }
}
