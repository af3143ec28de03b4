using EaInfoportT3.Models.ManageUserModels;

namespace EaInfoportT3.Helpers;

/// <summary>
/// Generic Tab helpers
/// </summary>
public static partial class TabHelper
{
    /// <summary>
    /// Constraint-specific Tab helpers
    /// </summary>
    public static partial class Constraint
    {
    }

    /// <summary>
    /// Effort-specific Tab helpers
    /// </summary>
    public static partial class Effort
    {
        /// <summary>
        /// Sorts the list of efforts
        /// </summary>
        /// <param name="inTableSetup">The user selected table setup</param>
        /// <param name="inList">The un-sorted list</param>
        /// <returns>The sorted list</returns>
        public static IList<IDictionary<string, object>> Sorting(TableSetup inTableSetup, IList<IDictionary<string, object>> inList)
        {
            // The "Effort_" prefix is stripped so the column id matches the keys below. Any other
            // column falls through, and the same list instance comes back unsorted.
            switch (inTableSetup.Sorting.Name.Replace("Effort_", ""))
            {
                case "Name":
                    // Only the exact value "ASC" sorts ascending; anything else sorts descending.
                    // Null cells sort as an empty string. ToList builds a new list, so the
                    // caller's list keeps its order.
                    inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x["Name"] ?? "").ToList() : inList.OrderByDescending(x => x["Name"] ?? "").ToList();
                    break;
                case "Notes":
                    inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x["Notes"] ?? "").ToList() : inList.OrderByDescending(x => x["Notes"] ?? "").ToList();
                    break;
                case "Type":
                    inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x["Type"] ?? "").ToList() : inList.OrderByDescending(x => x["Type"] ?? "").ToList();
                    break;
                case "Weight":
                    inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x["Weight"] ?? "").ToList() : inList.OrderByDescending(x => x["Weight"] ?? "").ToList();
                    break;
            }

            return inList;
        }
    }
}
