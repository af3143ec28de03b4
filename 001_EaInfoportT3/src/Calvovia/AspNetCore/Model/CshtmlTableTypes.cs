namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Sorting of a table column; none leaves the list as it is. Bound by name from the table form.
    /// </summary>
    public enum CshtmlTableSortingType
    {
        none,
        Asc,
        Desc
    }

    /// <summary>
    /// Filter of a table column; none filters nothing. Bound by name from the table form.
    /// </summary>
    public enum CshtmlTableFilteringType
    {
        none,
        contains,
        not_contains,
        equals,
        not_equals,
        starts_with,
        ends_with
    }

    /// <summary>
    /// Input kind of a table header cell.
    /// </summary>
    public enum CshtmlTableInputType
    {
    }
}
