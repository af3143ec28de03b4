/*
 * Links one detail item to one detail bundle and records the size and order that item takes inside
 * that bundle.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Models.DynamicDetail
{
    public class DetailBundleItemWrap
    {
		public int ID { get; set; }
		public DetailBundleWrap DetailBundle { get; set; }
		public DetailItemWrap DetailItem { get; set; }
		public int Size { get; set; }
		public int Order { get; set; }
	}
}
