/*
 * A named detail item with a DetailKind, the unit that bundles collect and order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Models.DynamicDetail
{
    public class DetailItemWrap
    {
		public int ID { get; set; }
		public string Name { get; set; }   
		public DetailKind DetailKind { get; set; }
	}
}
