using EaInfoportT3.Models.Paging;
using Calvovia.Models.Infoport;
using System.Collections.Generic;
using Calvovia.AspNetCore.TabsViewModels;

namespace Calvovia.AspNetCore.ObjectViewModels
{
    /// <summary>
    /// Naplněný detail s postupem, kdy se načtou doplňující informace a postupné doplňování pomocí JSONU tak, aby se nemusel načítat celý model.
    /// </summary>
    public class ObjectDetailViewModels
    {
        /// <summary>
        /// Obsahuje detail objektu z repositáře.
        /// </summary>
        public IDictionary<string, object> Object { get; set; }

        /// <summary>
        /// Ukazuje práva z kterou může uživatel na daný objekt nahlížet.
        /// </summary>
        public ObjectPermissionFlag Permission { get; set; }

        /// <summary>
        /// Bundle objekt, sdružuje pod sebe minipohledy a dává by se objekt načítat do pojmu tabulky.
        /// </summary>
        public IEnumerable<List<BundleDetail>> DetailBundle { get; set; }

        /// <summary>
        /// tabsy
        /// </summary>
        public List<TabViewModels> Tabs { get; set; } = new List<TabViewModels>();
    }
}
