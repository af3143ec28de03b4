/*
 * Keeps the paging, searching and sorting state for a named table across requests in
 * PublicationController. It restores the last TableSetup from TempData as JSON and applies the
 * request's TableSetupData on top. It then runs the caller's sorting delegate once and its
 * searching delegate once per active filter. The new state is saved back to TempData under the
 * table name and merged into a ViewBag dictionary keyed by table name, so one view can hold
 * several tables.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Authorization;
using EaInfoportT3.Models.EpiBasSetupModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;
using System.Linq.Expressions;
using EaInfoportT3.Helper;
using ECT.Repository.DTO;
using EaInfoportT3.Models.AmtModel;
using EaInfoportT3.Models.DummyModel;
using EaInfoportT3.Models.InfoportsModel;
using EaInfoportT3.Models.ItSystemModel;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.PublicationModel;
using EaInfoportT3.Models.StandardsModel;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Returns the updated setup and the sorted, filtered rows. Rows are not cut to a page
        /// here; only PageNumber is corrected. TotalCount is the row count before any filtering.
        /// </summary>
        private (TableSetup tableSetup, IList<TKey> tableData) NewGetTableSetup<TKey>(string tableName, IList<TKey> tableData,
            TableSetupData tableSetupData, Func<TableSetup, IList<TKey>, string, IList<TKey>> filterSorting,
            Func<KeyValuePair<string, TableSearching>, IList<TKey>, string, IList<TKey>> filterSearching)
        {
            var initialPageNumber = 1;
            var initialPageSize = 10;
            var tableSetup = new TableSetup();
            // Without stored state, paging starts at page 1 with 10 rows, and searching and
            // sorting take TableSetup's defaults.
            if (TempData.ContainsKey(tableName))
            {
                tableSetup = JsonSerializer.Deserialize<TableSetup>((string)TempData[tableName], JsonDefaults.Default);
                initialPageNumber = tableSetup.Paging.PageNumber;
                initialPageSize = tableSetup.Paging.PageSize;
            }
            // Paging is replaced, so the stored page number and size survive only through the two
            // locals read just above.
            tableSetup.Paging = new TablePaging();
            tableSetup.Paging.TotalCount = tableData.Count;

            if (string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // A changed page size sends the user to page 1. Example: stored size 10, request
                // size 25 gives page 1. With size 10 kept, the requested page is used, or the
                // stored page when none is sent.
                tableSetup.Paging.PageNumber = tableSetupData.Paging_pageSize.GetValueOrDefault(initialPageSize) == initialPageSize
                    ? tableSetupData.Paging_pageNumber.GetValueOrDefault(initialPageNumber)
                    : 1;
                tableSetup.Paging.PageSize = tableSetupData.Paging_pageSize.GetValueOrDefault(initialPageSize);
            }
            else
            {
                // Any search change restarts at page 1 and keeps the stored page size.
                tableSetup.Paging.PageNumber = 1;
                tableSetup.Paging.PageSize = initialPageSize;
            }
            if (!string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // A name of "-" with an empty type clears every filter. A name of "-" with a type
                // removes every filter whose key starts with that type text.
                if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type == "")
                {
                    tableSetup.Searching = new Dictionary<string, TableSearching>();
                }
                else if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type != "")
                {
                    // Keys are collected first because removing from a dictionary while
                    // enumerating it throws.
                    var removeList = new List<string>();
                    foreach (var search in tableSetup.Searching)
                    {
                        if (search.Key.StartsWith(tableSetupData.Searching_type))
                        {
                            removeList.Add(search.Key);
                        }
                    }

                    foreach (var rem in removeList)
                    {
                        tableSetup.Searching.Remove(rem);
                    }
                }
                else if (tableSetup.Searching.ContainsKey(tableSetupData.Searching_name))
                {
                    // A type of "ALL", in any letter case, removes an existing filter; any other
                    // type overwrites its type and value.
                    if (tableSetupData.Searching_type.ToUpper().Equals("ALL"))
                    {
                        tableSetup.Searching.Remove(tableSetupData.Searching_name);
                    }
                    else
                    {
                        tableSetup.Searching[tableSetupData.Searching_name].Type =
                            tableSetupData.Searching_type;
                        tableSetup.Searching[tableSetupData.Searching_name].Value =
                            tableSetupData.Searching_value;
                    }
                }
                else
                {
                    // A new filter is added only when its type is not "ALL", since "ALL" means no
                    // filter.
                    if (!tableSetupData.Searching_type.ToUpper().Equals("ALL"))
                    {
                        tableSetup.Searching.Add(tableSetupData.Searching_name, new TableSearching());
                        tableSetup.Searching[tableSetupData.Searching_name].Type =
                            tableSetupData.Searching_type;
                        tableSetup.Searching[tableSetupData.Searching_name].Value =
                            tableSetupData.Searching_value;
                    }
                }
            }

            // Without a sorting name in the request, the stored sorting is kept.
            if (!string.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
            {
                tableSetup.Sorting.Name = tableSetupData.Sorting_name;
                tableSetup.Sorting.Type = tableSetupData.Sorting_type;
            }

            // Sorting runs unless the name is empty or the type is "NO".
            if (tableSetup.Sorting.Name != "" && tableSetup.Sorting.Type != "NO")
            {
                tableData = filterSorting(tableSetup, tableData, tableName);
            }

            // Each filter narrows the result of the one before, so all filters must match.
            foreach (var c in tableSetup.Searching)
            {
                tableData = filterSearching(c, tableData, tableName);
            }

            if (tableData.Count <= (tableSetup.Paging.PageNumber - 1) * (tableSetup.Paging.PageSize))
            {
                // Pulls an out-of-range page back to the last page. Example: 21 rows, page size 10,
                // page 5 gives 21 <= 40, so the page becomes ceiling(21 / 10) = 3; with 0 rows
                // it becomes 1.
                tableSetup.Paging.PageNumber = (int) Math.Max(1m, Math.Ceiling((decimal) tableData.Count /
                                                                 tableSetup.Paging.PageSize));
            }

            if (TempData.ContainsKey(tableName))
            {
                TempData.Remove(tableName);
            }

            Dictionary<string, TableSetup> tableSetups = new Dictionary<string, TableSetup>();
            // ViewBag is dynamic, so the cast to object lets the null check compile as a plain
            // reference test.
            if ((object) ViewBag.tableSetup != null)
            {
                tableSetups = ViewBag.tableSetup;
            }

            if (tableSetups.ContainsKey(tableName))
            {
                tableSetups[tableName] = tableSetup;
            }
            else
            {
                tableSetups.Add(tableName, tableSetup);
            }

            ViewBag.tableSetup = tableSetups;
            // Saved so the next request for this table restores the same state.
            TempData[tableName] = JsonSerializer.Serialize(tableSetup, JsonDefaults.Default);
            return (tableSetup, tableData);
        }
    }
}
