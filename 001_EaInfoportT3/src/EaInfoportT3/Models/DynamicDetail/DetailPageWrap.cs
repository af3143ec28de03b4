/*
 * Top of the page, bundle and item tree: a named page with a DetailKind, a type string, a
 * stereotype string and the bundles it contains.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Models.DynamicDetail
{
    public class DetailPageWrap
    {
		public int ID { get; set; }
		public string Name { get; set; }
		public DetailKind DetailKind { get; set; }
		public string Type { get; set; }
		public string Stereotype { get; set; }
		public ICollection<DetailBundleWrap> DetailBundles { get; set; }
	}
}
