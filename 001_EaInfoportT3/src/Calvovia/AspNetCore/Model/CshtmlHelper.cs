/*
 * Plain data types handed to shared Razor partial views: descriptors for showing or editing one
 * value, table header cells, a table form, and paging, sorting and searching state.
 * CshtmlTableSetup holds the nested table state. CshtmlTableSetupData mirrors it as flat,
 * underscore-named fields suited to posted form values. CshtmlHeaderItemData and
 * CshtmlPaginationData each pair that setup with a header column or a paged result, so one partial
 * can render a header or pager for the current table. GlobalCshtmlPages and GlobalCshtmlCodes name
 * the partials and status-code views to render.
 */
using System.Collections.Generic;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.Model
{
    public class CshtmlTextEditor
    {
        public string Selector { get; set; } = "textarea";
    }
    public class CshtmlTextEdit
    {
        public string Name { get; set; } = "";
        public object Value { get; set; }
        /// <summary>
        /// Initialised to an instance, so views can read TranslateLabel, CshtmlType and IsEditable
        /// without a null check unless a caller assigns null.
        /// </summary>
        public CshtmlInformations Informations { get; set; } = new CshtmlInformations();
        //Opatření pro případy, kdy je možnost volby půjčit ze šablony.
        public IDictionary<string, IDictionary<string, string>> Lists { get; set; } = new Dictionary<string, IDictionary<string, string>>();
    }

    public class CshtmlInformations
    {
        public string TranslateLabel { get; set; } = "";
        public CshtmlType CshtmlType { get; set; }
        public bool IsEditable { get; set; }
    }

    public class CshtmlInformationHref
    {
        public string Label { get; set; } = "";
        public string Action { get; set; } = "";
        public string Controller { get; set; } = "";
        /// <summary>
        /// A public field, not a property. It defaults to an empty anonymous object, which yields
        /// no route values when used as link parameters.
        /// </summary>
        public object Parameters = new { };
    }

    public class CshtmlHeaderItemData
    {
        public CshtmlTableSetup CshtmlTableSetup { get; set; }
        public string UniqueName { get; set; }
        public string VisualName { get; set; }
        /// <summary>
        /// Sorting and Searching default to true, so a header column offers both unless a caller
        /// turns them off.
        /// </summary>
        public bool Sorting { get; set; } = true;
        public bool Searching { get; set; } = true;
        public CshtmlTableInputType InputType { get; set; }
    }

    public class CshtmlTextValue
    {
        public object Value { get; set; }
        public CshtmlInformations Informations { get; set; } = new CshtmlInformations();
    }

    public class CshtmlForm
    {
        public string TableName { get; set; }
        public string Method { get; set; }
        public string Url { get; set; }
        public Dictionary<string, string> Inputs { get; set; } = new Dictionary<string, string>();
    }

    public class CshtmlTableSetupData
    {
        /// <summary>
        /// Nullable, so a page number or size absent from the posted data stays null instead of
        /// becoming 0, unlike CshtmlTablePaging, which defaults to 1 and 10.
        /// </summary>
        public int? Paging_pageNumber { get; set; }
        public int? Paging_pageSize { get; set; }
        public CshtmlTableSortingType Sorting_type { get; set; }
        public string Sorting_name { get; set; } = "";
        public string Searching_name { get; set; } = "";
        /// <summary>
        /// Defaults to none, with empty name and value strings, so a fresh instance carries no
        /// search criteria.
        /// </summary>
        public CshtmlTableFilteringType Searching_type { get; set; } = CshtmlTableFilteringType.none;
        public string Searching_value { get; set; } = "";
        public string Tab { get; set; } = "";
    }

    public class CshtmlTableSetup
    {
        public string TableName { get; set; }
        public CshtmlTablePaging Paging { get; set; } = new CshtmlTablePaging();
        /// <summary>
        /// Starts empty, meaning no search entries; a dictionary keeps at most one
        /// CshtmlTableSearching per key.
        /// </summary>
        public Dictionary<string, CshtmlTableSearching> Searching { get; set; } = new Dictionary<string, CshtmlTableSearching>();
        public CshtmlTableSorting Sorting { get; set; } = new CshtmlTableSorting();
    }

    public class CshtmlTablePaging
    {
        /// <summary>
        /// A new setup starts on page 1 with 10 rows per page; TotalCount stays 0 until a caller
        /// sets it.
        /// </summary>
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public int TotalCount { get; set; }
    }

    public class CshtmlTableSearching
    {
        public CshtmlTableFilteringType Type { get; set; }
        public string Value { get; set; } = "";
    }

    public class CshtmlTableSorting
    {
        public CshtmlTableSortingType Type { get; set; }
        public string Name { get; set; } = "";
    }

    public class CshtmlPaginationData
    {
        public CshtmlTableSetup CshtmlTableSetup { get; set; }
        public IPagedResult Pagination { get; set; }
    }

    /// <summary>
    /// The class is not static but exposes only static members. Each expression-bodied property
    /// returns the same literal on every read. The paths are relative, so they resolve against the
    /// folder of the view that renders them.
    /// </summary>
    public class GlobalCshtmlPages
    {
        public static string TableHeaderItem => "../Calvovia/TableHeaderItem";
        public static string TablePagination => "../Calvovia/TablePagination";
        public static string TableForm => "../Calvovia/TableForm";
        public static string Messages => "../Calvovia/Messages";
        public static string TextEditor => "../Calvovia/TextEditor";
        public static string TextValue => "../Calvovia/TextValue";
        public static string TextEdit => "../Calvovia/TextEdit";
        /// <summary>
        /// The only one of these under Shared, not Calvovia.
        /// </summary>
        public static string JavaRedirect => "../Shared/JavaRedirect";
    }

    public class GlobalCshtmlCodes
    {
        /// <summary>
        /// Unlike GlobalCshtmlPages, these are full .cshtml paths from the application root, so
        /// they resolve the same from any controller or view.
        /// </summary>
        public static string Unauthorized => "/Views/Calvovia/HtmlCodes/Unauthorized.cshtml";
        public static string Forbidden => "/Views/Calvovia/HtmlCodes/Forbidden.cshtml";
        public static string NotFound => "/Views/Calvovia/HtmlCodes/NotFound.cshtml";
        public static string Error => "/Views/Calvovia/HtmlCodes/Error.cshtml";
    }
}
