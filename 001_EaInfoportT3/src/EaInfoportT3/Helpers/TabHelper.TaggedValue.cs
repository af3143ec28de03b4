/*
 * Sorts the rows of a tagged-value table, where each row is a dictionary keyed by column name,
 * using the column and direction held in the table setup's Sorting settings. A recognised column
 * yields a new sorted list; otherwise the input list comes back as it is.
 */
using System.Collections.Generic;
using System.Linq;
using EaInfoportT3.Models.ManageUserModels;

namespace EaInfoportT3.Helpers
{
    public static partial class TabHelper
    {
        public static partial class TaggedValue
        {
            /// <summary>
            /// Only six column keys are recognised, and any other name leaves the order unchanged.
            /// OrderBy and OrderByDescending are both stable, so rows with equal keys keep their
            /// incoming order.
            /// </summary>
            public static IList<IDictionary<string, object>> Sorting(TableSetup inTableSetup, IList<IDictionary<string, object>> inList)
            {
                // Every occurrence of "TaggedValue_" is removed, so "TaggedValue_Name" selects the
                // Name case.
                switch (inTableSetup.Sorting.Name.Replace("TaggedValue_", ""))
                {
                    case "PropertyID":
                        // Only the exact string "ASC" sorts ascending, so "asc", "DESC" or null
                        // all sort descending. Null cells are compared as empty strings.
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["PropertyID"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["PropertyID"] ?? "").ToList();
                        break;
                    case "PropertyGUID":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["PropertyGUID"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["PropertyGUID"] ?? "").ToList();
                        break;
                    case "Name":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Name"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Name"] ?? "").ToList();
                        break;
                    case "Notes":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Notes"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Notes"] ?? "").ToList();
                        break;
                    case "Value":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Value"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Value"] ?? "").ToList();
                        break;
                    case "ElementID":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["ElementID"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["ElementID"] ?? "").ToList();
                        break;
                }
                
                // An unrecognised name returns the same list reference that was passed in.
                return inList;
            }
        }
    }
}
