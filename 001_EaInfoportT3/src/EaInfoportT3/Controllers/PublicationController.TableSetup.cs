/*
 * Keeps the paging, search and sort state of a named table across requests and applies it to a
 * list. The stored state is read from TempData as JSON and merged with the values in
 * TableSetupData. The caller's sort delegate runs first, then the search delegate once per search
 * entry. The result is saved back to TempData under the table name and into a ViewBag.tableSetup
 * dictionary that several tables share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Security.Claims;
using System.Security.Principal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore.Internal;
using System.IO;
using File = System.IO.File;
using System.Web;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// Returns the updated setup together with the sorted and filtered list. The list is not
        /// cut to a page; only PageNumber and PageSize are worked out here, so the caller must do
        /// the paging.
        /// </summary>
        private (TableSetup, IList<TKey>) NewGetTableSetup<TKey>(string tableName, IList<TKey> tableData, TableSetupData tableSetupData, Func<TableSetup, IList<TKey>, string, IList<TKey>> filterSorting, Func<KeyValuePair<string, TableSearching>, IList<TKey>, string, IList<TKey>> filterSearching)
        {
            // These defaults apply when no state has been stored for this table name.
            var pageTurn = 1;
            var pageSize = 10;

            var tableSetup = new TableSetup();
            if (TempData.ContainsKey(tableName))
            {
                tableSetup = JsonSerializer.Deserialize<TableSetup>(
                    (string)TempData[tableName], JsonDefaults.Default);
                // The stored paging values have to be read here because the Paging object is
                // replaced just below.
                pageTurn = tableSetup.Paging.PageNumber;
                pageSize = tableSetup.Paging.PageSize;
            }

            // TotalCount is the row count before any search filtering.
            tableSetup.Paging = new TablePaging
            {
                TotalCount = tableData.Count,
            };

            // if no new search present, but change in paging
            if (string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // either change pageSize (then we want to show first page), 
                // or default to earlier (page 1, if this is where we are at)
                tableSetup.Paging.PageNumber = tableSetupData.Paging_pageSize.GetValueOrDefault(pageSize) == pageSize 
                    ? tableSetupData.Paging_pageNumber.GetValueOrDefault(pageTurn) : 1;
                // For example, with a stored size of 10, a request for size 25 set the page to 1
                // above. A request with no size keeps 10, and also keeps the requested page or
                // else the stored one.
                tableSetup.Paging.PageSize = tableSetupData.Paging_pageSize.GetValueOrDefault(pageSize);
            }
            else
            {
                // if new search present, start at "page 1"
                tableSetup.Paging.PageNumber = 1;
                // A new search keeps the stored page size and ignores any size sent in the
                // request.
                tableSetup.Paging.PageSize = pageSize;
            }

            // do any new search and filtering
            if (!string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // The name "-" with an empty type clears every stored search.
                if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type == "")
                {
                    // if '- + -' reset all filters and searches
                    tableSetup.Searching = new Dictionary<string, TableSearching>(); //remove all tableSetup.Searching
                }
                else if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type != "")
                {
                    // if '- + sort' reset all sorting filters
                    List<string> keysToRemove = new List<string>();
                    foreach (var searchItem in tableSetup.Searching)
                    {
                        // This is a prefix match, so the type "date" removes both "date_from" and
                        // "dateTo". Keys are collected first because removing them while
                        // enumerating the dictionary would throw.
                        if (searchItem.Key.StartsWith(tableSetupData.Searching_type))
                        {
                            keysToRemove.Add(searchItem.Key);
                        }
                    }

                    foreach (var keyToRemove in keysToRemove)
                    {
                        tableSetup.Searching.Remove(keyToRemove);
                    }
                }
                else        // 'column + -' will be handled as other searching
                {
                    if (tableSetup.Searching.ContainsKey(tableSetupData.Searching_name))
                    {
                        // The type is upper-cased, so "all", "All" and "ALL" all remove the
                        // search.
                        var tableComparer = tableSetupData.Searching_type.ToUpper();
                        if (tableComparer.Equals("ALL"))
                        {
                            // if ' + all', remove the searching from the filter dictionary
                            tableSetup.Searching.Remove(tableSetupData.Searching_name);
                        }
                        else
                        {
                            // The existing entry is updated in place rather than replaced.
                            tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                            tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                        }
                    }
                    else
                    {
                        // A type of "ALL" for a column that has no search adds nothing.
                        if (!(tableSetupData.Searching_type.ToUpper().Equals("ALL")))
                        {
                            // if ' + this', add a searching to the filter dictionary
                            tableSetup.Searching.Add(tableSetupData.Searching_name, new TableSearching());
                            tableSetup.Searching[tableSetupData.Searching_name].Type =
                                tableSetupData.Searching_type;
                            tableSetup.Searching[tableSetupData.Searching_name].Value =
                                tableSetupData.Searching_value;
                        }
                    }
                }
            }

            // The sort changes only when the request names a column; otherwise the stored sort
            // stays in force.
            if (!string.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
            {
                tableSetup.Sorting.Name = tableSetupData.Sorting_name;
                tableSetup.Sorting.Type = tableSetupData.Sorting_type;
            }

            // sort tabledata
            if (tableSetup.Sorting.Name != "" && tableSetup.Sorting.Type != "NO")
            {
                // This runs only when a sort column is set and the type is not "NO".
                tableData = filterSorting.Invoke(tableSetup, tableData, tableName);
            }

            // filter by all searches present in filter
            foreach (var search in tableSetup.Searching)
            {
                // Each search narrows the list left by the one before it. After filtering, the
                // page is clamped. For example, 23 rows with size 10 on page 5 gives 40 >= 23, so
                // the page becomes ceil(2.3) = 3, and 0 rows gives page 1.
                tableData = filterSearching.Invoke(search, tableData, tableName);
            }

            // if pageNumber is invalid for search, do last page instead
            if (tableData.Count <= (tableSetup.Paging.PageNumber - 1) * tableSetup.Paging.PageSize)
            {
                // count : pageSize would typically be integer division, but need floating point counting
                tableSetup.Paging.PageNumber =
                    (int)Math.Max(1m, Math.Ceiling((decimal)tableData.Count / tableSetup.Paging.PageSize));
            }

            // this is how we save state
            if (TempData.ContainsKey(tableName))
            {
                TempData.Remove(tableName);
            }

            var tableSetupDictionary = new Dictionary<string, TableSetup>();
            if (ViewBag.tableSetup != null)
            {
                // Reusing the existing dictionary keeps the entries already stored for other
                // tables in this request.
                tableSetupDictionary = ViewBag.tableSetup;
            }
            if (tableSetupDictionary.ContainsKey(tableName))
            {
                tableSetupDictionary[tableName] = tableSetup;
            }
            else
            {
                tableSetupDictionary.Add(tableName, tableSetup);
            }

            ViewBag.tableSetup = tableSetupDictionary;
            // The state is written with the same JsonDefaults.Default options used for reading, so
            // the next call with this table name restores it.
            TempData[tableName] = JsonSerializer.Serialize(tableSetup, JsonDefaults.Default);

            return (tableSetup, tableData);
        }

    }
}
