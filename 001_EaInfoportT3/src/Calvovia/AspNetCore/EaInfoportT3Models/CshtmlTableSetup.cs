using System.Collections.Generic;

namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds table setup values in .cshtml classes
	/// </summary>
	public class CshtmlTableSetup
	{
		/// <summary>
		/// The table name
		/// </summary>
		public string TableName { get; set; }

		/// <summary>
		/// The <see cref="CshtmlTablePaging"/>
		/// </summary>
		public CshtmlTablePaging Paging { get; set; } = new CshtmlTablePaging();

		/// <summary>
		/// The <see cref="CshtmlTableSearching"/>
		/// </summary>
		public Dictionary<string, CshtmlTableSearching> Searching { get; set; } = new Dictionary<string, CshtmlTableSearching>();

		/// <summary>
		/// The <see cref="CshtmlTableSorting"/>
		/// </summary>
		public CshtmlTableSorting Sorting { get; set; } = new CshtmlTableSorting();
	}

	/// <summary>
	/// Holds table paging values in .cshtml classes
	/// </summary>
	public class CshtmlTablePaging
	{
		/// <summary>
		/// Total list count -> given by *Action/Controller*
		/// </summary>
		public int TotalCount { get; set; }

		/// <summary>
		/// Current Paging number
		/// </summary>
		public int PageNumber { get; set; } = 1;

		/// <summary>
		/// Current Paging count
		/// </summary>
		public int PageSize { get; set; } = 10;
	}

	/// <summary>
	/// Holds table searching values in .cshtml classes
	/// </summary>
	public class CshtmlTableSearching
	{
		/// <summary>
		/// The Searching <see cref="CshtmlTableFilteringType"/>
		/// </summary>
		public CshtmlTableFilteringType Type { get; set; }

		/// <summary>
		/// The Searching value
		/// </summary>
		public string Value { get; set; } = "";
	}

	/// <summary>
	/// Holds table sorting values in .cshtml classes
	/// </summary>
	public class CshtmlTableSorting
	{
		/// <summary>
		/// The Sorting <see cref="CshtmlTableSortingType"/>
		/// </summary>
		public CshtmlTableSortingType Type { get; set; }

		/// <summary>
		/// Tablename or the table header unique name that is used for searching
		/// </summary>
		public string Name { get; set; } = "";
	}

	/// <summary>
	/// Holds table setup data in .cshtml classes
	/// </summary>
	public class CshtmlTableSetupData
	{
		/// <summary>
		/// The Paging pageNumber (current paging number)
		/// </summary>
		public int? Paging_pageNumber { get; set; }

		/// <summary>
		/// The Paging pageSize (currently visible item count on one page)
		/// </summary>
		public int? Paging_pageSize { get; set; }

		/// <summary>
		/// The <see cref="CshtmlTableSortingType"/>
		/// </summary>
		public CshtmlTableSortingType Sorting_type { get; set; }

		/// <summary>
		/// The <see cref="CshtmlTableFilteringType"/>
		/// </summary>
		public CshtmlTableFilteringType Searching_type { get; set; }

		/// <summary>
		/// The Sorting name
		/// </summary>
		public string Sorting_name { get; set; } = "";

		/// <summary>
		/// The Searching name
		/// </summary>
		public string Searching_name { get; set; } = "";

		/// <summary>
		/// The Searching value
		/// </summary>
		public string Searching_value { get; set; } = "";

		/// <summary>
		/// The global searching tab
		/// </summary>
		public string Tab { get; set; } = "";
	}
}
