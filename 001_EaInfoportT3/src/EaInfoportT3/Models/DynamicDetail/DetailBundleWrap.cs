/*
 * Describes a named bundle placed at a given order on a detail page, flagged as a header or not,
 * and holding its detail items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.DynamicDetail
{
    public class DetailBundleWrap
    {
		public int ID { get; set; }
		public string Name { get; set; }
		public bool IsHeader { get; set; }
		public DetailPageWrap DetailPage { get; set; }
		public int Order { get; set; }
		public ICollection<DetailItemWrap> DetailItems { get; set; }
	}
}
