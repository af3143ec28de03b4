/*
 * A flat bundle-to-item placement: a Dynamic flag, a bundle ID, one item ID field named for static
 * or dynamic items, and size and order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.DynamicDetailMergeStaticAndDynamic
{
    public class DynamicDetailMergeRelWrap
    {
		public bool Dynamic { get; set; }
		public int DetailBundleID { get; set; }
		public int DetailItemIDStaticOrDynamic { get; set; }
		public int Size { get; set; }
		public int Order { get; set; }
	}
}
