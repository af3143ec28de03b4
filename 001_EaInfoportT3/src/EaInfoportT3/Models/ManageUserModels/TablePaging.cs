namespace EaInfoportT3.Models.ManageUserModels
{
    /// <summary>
    /// Paging part of a table's state: the page shown, its size and the row count before searching.
    /// </summary>
    public class TablePaging
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public int TotalCount { get; set; }
    }
}
