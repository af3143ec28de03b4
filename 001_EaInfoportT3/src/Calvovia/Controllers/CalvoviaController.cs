using System;
using Calvovia.AspNetCore.EaInfoportT3Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Calvovia.Controllers
{
	/// <summary>
	/// This is calvovia controller. Most of the <b>Controller</b> classes inherit this one.
	/// </summary>
	public class CalvoviaController : Controller
	{
		/// <summary>
		/// This function can be used to fill table data (<b>$tableData</b>)
		/// and fill viewbag of TableForm and TableHeaderItem
		/// </summary>
		/// <param name="tableName">Name of the table for grouping reason</param>
		/// <param name="tableData">List of items that are going to be displayed (entities)</param>
		/// <param name="tableSetupData">Setup data from creating url</param>
		/// <param name="filterSorting">Function called before sorting;
		/// use it to convert input list to database</param>
		/// <param name="filterSearching">Function called with name of property and list of values;
		/// for example: search by name</param>
		protected (CshtmlTableSetup, IList<TKey>) CshtmlTable<TKey>(
			string tableName,
			IList<TKey> tableData,
			CshtmlTableSetupData tableSetupData,
			Func<
				CshtmlTableSetup,
				IList<TKey>,
				string,
				IList<TKey>
			> filterSorting,
			Func<
				KeyValuePair<string, CshtmlTableSearching>,
				IList<TKey>,
				string,
				IList<TKey>
			> filterSearching
			)
		{
			var DefaultPageNumber = 1;
			var DefaultPageSize = 10;

			// Setup Default variables
			var tableSetup = new CshtmlTableSetup();

			if (TempData.ContainsKey(tableName))
			{
				try
				{
					// A missing or malformed stored setup is swallowed and the defaults of 1 and
					// 10 are kept.
					tableSetup = JsonConvert.DeserializeObject<CshtmlTableSetup>((string)TempData[tableName]);
					DefaultPageNumber = tableSetup.Paging.PageNumber;
					DefaultPageSize = tableSetup.Paging.PageSize;
				}
				catch { }
			}

			tableSetup.TableName = tableName;
			tableSetup.Paging = new CshtmlTablePaging
			{
				TotalCount = tableData.Count
			};

			// If user does not search, use paging
			if (String.IsNullOrWhiteSpace(tableSetupData.Searching_name))
			{
				// A changed page size jumps back to page 1, since the old page number would point
				// at different rows. For example, page 3 at size 10 becomes page 1 at size 25.
				tableSetup.Paging.PageNumber = ((tableSetupData.Paging_pageSize ?? DefaultPageSize) != DefaultPageSize) ? 1 : (tableSetupData.Paging_pageNumber ?? DefaultPageNumber);
				tableSetup.Paging.PageSize = tableSetupData.Paging_pageSize ?? DefaultPageSize;
			}
			// If user is searching, reset paging to first page
			else
			{
				tableSetup.Paging.PageNumber = 1;
				tableSetup.Paging.PageSize = DefaultPageSize;
			}

			// Searching variables
			if (!String.IsNullOrWhiteSpace(tableSetupData.Searching_name))
			{
				// The name "-" with type None clears every search filter.
				if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type == CshtmlTableFilteringType.None)
				{
					tableSetup.Searching = new Dictionary<string, CshtmlTableSearching>();
				}
				else if (tableSetupData.Searching_name == "-" && tableSetupData.Searching_type != CshtmlTableFilteringType.None)
				{
					// Keys are collected first because removing entries from a dictionary while
					// enumerating it throws.
					var cshtmlTableSearchingKeys = new List<string>();
					foreach (var cshtmlTableSearching in tableSetup.Searching)
					{
						if (cshtmlTableSearching.Key.StartsWith(tableSetupData.Searching_type.ToString()))
						{
							cshtmlTableSearchingKeys.Add(cshtmlTableSearching.Key);
						}
					}
					foreach (var key in cshtmlTableSearchingKeys)
					{
						tableSetup.Searching.Remove(key);
					}
				}
				else if (tableSetup.Searching.ContainsKey(tableSetupData.Searching_name))
				{
					// Type ALL on an existing filter removes it; any other type overwrites its
					// type and value.
					if (tableSetupData.Searching_type.ToString().ToUpper().Equals("ALL"))
					{
						tableSetup.Searching.Remove(tableSetupData.Searching_name);
					}
					else
					{
						tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
						tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
					}
				}
				else
				{
					// Type ALL for a filter that does not exist yet adds nothing.
					if (!tableSetupData.Searching_type.ToString().ToUpper().Equals("ALL"))
					{
						tableSetup.Searching.Add(tableSetupData.Searching_name, new CshtmlTableSearching());
						tableSetup.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
						tableSetup.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
					}
				}
			}

			// Sorting variables
			if (!String.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
			{
				tableSetup.Sorting.Name = tableSetupData.Sorting_name;
				tableSetup.Sorting.Type = tableSetupData.Sorting_type;
			}

			// Changing data - sorting and searching
			if (tableSetup.Sorting.Name != "" && tableSetup.Sorting.Type != CshtmlTableSortingType.None)
			{
				tableData = filterSorting(tableSetup, tableData, tableName);
			}

			// Filters are applied one after another, so a row must match every active filter.
			foreach (var filter in tableSetup.Searching)
			{
				tableData = filterSearching(filter, tableData, tableName);
			}

			// This is here because of searching.
			// If you work on page 4 and after that you searched for something
			// the result doesn't need to be there, so all outcomes are hidden
			if (tableData.Count <= (tableSetup.Paging.PageNumber - 1) * tableSetup.Paging.PageSize)
			{
				// This takes the last page. With 21 rows, size 10 and page 4:
				// ceiling(21 / 10) gives page 3.
				tableSetup.Paging.PageNumber = (int)Math.Max(decimal.One, Math.Ceiling((decimal)tableData.Count / tableSetup.Paging.PageSize));
			}

			if (TempData.ContainsKey(tableName))
			{
				// Only the setup saved just below survives into the next request, so stale state
				// is not read twice.
				TempData.Remove(tableName);
			}

			// Adding info to viewbags
			var tableSetupAll = new Dictionary<string, CshtmlTableSetup>();
			// Several tables on one action share the ViewBag dictionary, keyed by table name;
			// calling again with the same name replaces that entry.
			if (ViewBag.tableSetup != null)
			{
				tableSetupAll = ViewBag.tableSetup;
			}
			// Check if is already added
			if (tableSetupAll.ContainsKey(tableName))
			{
				tableSetupAll[tableName] = tableSetup;
			}
			else
			{
				tableSetupAll.Add(tableName, tableSetup);
			}

			ViewBag.tableSetup = tableSetupAll;
			// TotalCount is the count before searching, and it is saved with the setup.
			TempData[tableName] = JsonConvert.SerializeObject(tableSetup);

			return (tableSetup, tableData);
		}

		protected void AddErrors(IdentityResult result)
		{
			foreach (var error in result.Errors)
			{
				// An empty key makes these model-level errors, shown in the validation summary,
				// not next to a field.
				ModelState.AddModelError(string.Empty, error.Description);
			}
		}

		/// <summary>
		/// Returns a View page with message - Internal Server Error (500)
		/// </summary>
		/// <returns>Http 500 View Result</returns>
		public IActionResult SharedErrorView()
		{
			// The status is set on the response before the view is returned, so the error page
			// carries the matching HTTP code.
			Response.StatusCode = 500;

			return View("/Views/Calvovia/HtmlCodes/Error.cshtml");
		}

		/// <summary>
		/// Returns a View page with message - Not Found (404)
		/// </summary>
		/// <returns>Http 404 View Result</returns>
		public IActionResult SharedNotFoundView()
		{
			Response.StatusCode = 404;

			return View("/Views/Calvovia/HtmlCodes/NotFound.cshtml");
		}

		/// <summary>
		/// Returns a View page with message - Forbidden (403)
		/// </summary>
		/// <returns>Http 403 View Result</returns>
		public IActionResult SharedForbiddenView()
		{
			Response.StatusCode = 403;

			return View("/Views/Calvovia/HtmlCodes/Forbidden.cshtml");
		}

		/// <summary>
		/// Returns a View page with message - Unauthorized (401)
		/// </summary>
		/// <returns>Http 401 View Result</returns>
		public IActionResult SharedUnauthorizedView()
		{
			Response.StatusCode = 401;

			return View("/Views/Calvovia/HtmlCodes/Unauthorized.cshtml");
		}
	}
}
