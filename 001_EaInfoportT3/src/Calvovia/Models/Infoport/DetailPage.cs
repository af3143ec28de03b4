/*
 * EF Core entities for configurable detail pages. A page holds ordered bundles, and each bundle
 * lists its items through DetailBundle_DetailItem, which adds an order and a size for each
 * placement. Further link classes bind a page to regids, groups, users and repositories; each
 * carries only the two foreign keys and their navigations. The wrapper at the end carries a plain
 * list of bundles for a page view.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.DynamicDetailDynamicItems;

namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// Layout of a detail page for one kind of element (optionally a type and stereotype): ordered
    /// bundles of items.
    /// </summary>
    [Table("detail_page")]
    public class DetailPage
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public DetailKind DetailKind { get; set; }
        public string Type { get; set; }
        public string Stereotype { get; set; }
        public ICollection<DetailBundle> DetailBundles { get; set; }
    }

    [Table("detail_bundle")]
    public class DetailBundle
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsHeader { get; set; }
        /// <summary>
        /// Gives the bundle's position within its page; the collection itself has no order, so
        /// readers must sort by this value.
        /// </summary>
        public int Order { get; set; }
        public int DetailPageID { get; set; }
        public DetailPage DetailPage { get; set; }
        public ICollection<DetailBundle_DetailItem> DetailBundle_DetailItems { get; set; }
    }

    [Table("detail_item")]
    public class DetailItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public DetailKind DetailKind { get; set; }
        public DetailDynamicKind DetailDynamicKind { get; set; }
        public bool Deletable { get; set; }
        public ICollection<DetailBundle_DetailItem> DetailBundle_DetailItems { get; set; }
    }

    [Table("detail_bundle_detail_item_rel")]
    public class DetailBundle_DetailItem
    {
        public int DetailBundleID { get; set; }
        public DetailBundle DetailBundle { get; set; }
        public int DetailItemID { get; set; }
        public DetailItem DetailItem { get; set; }
        /// <summary>
        /// Order and Size belong to the placement, not to the item. One DetailItem can therefore
        /// sit in several bundles at different positions and widths.
        /// </summary>
        public int Order { get; set; }
        public int Size { get; set; }
    }

    /// <summary>
    /// A registered-id (regid_default) that detail pages may be bound to.
    /// </summary>
    [Table("regid_default")]
    public class Regid
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Link rows have no ID of their own. A page bound to several regids, groups, users or
    /// repositories gets one row per pair in these tables.
    /// </summary>
    [Table("regid_detail_page_rel")]
    public class Regid_DetailPage
    {
        public int RegidID { get; set; }
        public Regid Regid { get; set; }
        public int DetailPageID { get; set; }
        public DetailPage DetailPage { get; set; }
    }

    [Table("group_detail_page_rel")]
    public class Group_DetailPage
    {
        public string GroupId { get; set; }
        public ApplicationGroup Group { get; set; }
        public int DetailPageID { get; set; }
        public DetailPage DetailPage { get; set; }
    }

    [Table("user_detail_page_rel")]
    public class User_DetailPage
    {
        public string UserId { get; set; }
        public ApplicationUser User { get; set; }
        public int DetailPageID { get; set; }
        public DetailPage DetailPage { get; set; }
    }

    [Table("repository_detail_page_rel")]
    public class Repository_DetailPage
    {
        public int RepositoryID { get; set; }
        public Repository Repository { get; set; }
        public int DetailPageID { get; set; }
        public DetailPage DetailPage { get; set; }
    }
}

namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// The header bundles (with their items) of the page a user gets for a kind.
    /// </summary>
    public class DetailBundleDetailItem_CollectionWrapper
    {
        /// <summary>
        /// Starts as an empty list, so a page with no header bundles yields an empty collection
        /// rather than null.
        /// </summary>
        public IList<DetailBundle> DetailBundles { get; set; } = new List<DetailBundle>();
    }
}
