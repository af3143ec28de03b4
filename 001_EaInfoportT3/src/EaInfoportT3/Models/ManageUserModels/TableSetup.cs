/*
 * Holds a table's paging, searching and sorting state, each part created up front so readers need
 * no null checks. TableSetupData carries the same values flat, with one search entry and a tab.
 * The indexer looks a part up by property name through reflection, so an unknown name makes
 * GetProperty return null and the call throws.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class TableSetup
    {
        public TablePaging Paging { get; set; } = new TablePaging();
        /// <summary>
        /// Keyed by a string per search entry and empty until entries are added.
        /// </summary>
        public Dictionary<string,TableSearching> Searching { get; set; } = new Dictionary<string,TableSearching>();
        public TableSorting Sorting { get; set; } = new TableSorting();

        /// <summary>
        /// A part by its name, as the table partials read it (e.g. setup["Searching"]).
        /// </summary>
        public object this[string part] => GetType().GetProperty(part).GetValue(this);
    }

    public class TableSearching
    {
        public string Type { get; set; }
        /// <summary>
        /// Defaults to an empty string rather than null, as do Sorting.Name and the TableSetupData
        /// strings.
        /// </summary>
        public string Value { get; set; } = "";
    }

    public class TableSorting
    {
        public string Type { get; set; }
        public string Name { get; set; } = "";
    }


    public class TableSetupData
    {
        /// <summary>
        /// Nullable, so a missing page number or page size stays null instead of becoming 0.
        /// </summary>
        public int? Paging_pageNumber { get; set; }
        public int? Paging_pageSize { get; set; }
        public string Searching_name { get; set; } = "";
        public string Searching_type { get; set; } = "";
        public string Searching_value { get; set; } = "";
        public string Sorting_name { get; set; } = "";
        public string Sorting_type { get; set; } = "";
        public string Tab { get; set; } = "";
    }
}
