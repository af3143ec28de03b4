/*
 * Sorts a file table's rows, each a dictionary of column values, by the column and direction in
 * the table setup's sorting settings. The column name loses any "File_" text, then one of five
 * keys selects the row value to order by. Any type other than "ASC" sorts descending, and an
 * unrecognised column leaves the rows unsorted.
 */
using System.Collections.Generic;
using System.Linq;
using EaInfoportT3.Models.ManageUserModels;

namespace EaInfoportT3.Helpers
{
    public static partial class TabHelper
    {
        public static partial class File
        {
            public static IList<IDictionary<string, object>> Sorting(
                TableSetup inTableSetup,
                IList<IDictionary<string, object>> inList)
            {
                // Replace strips every "File_" occurrence, so "File_Size" matches the "Size" case.
                switch (inTableSetup.Sorting.Name.Replace("File_", ""))
                {
                    case "Name":
                        // A null cell is ordered as an empty string, so with "ASC" it sorts before
                        // non-empty text names.
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Name"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Name"] ?? "").ToList();
                        break;
                    case "Notes":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Notes"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Notes"] ?? "").ToList();
                        break;
                    case "Type":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Type"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Type"] ?? "").ToList();
                        break;
                    case "FileDate":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["FileDate"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["FileDate"] ?? "").ToList();
                        break;
                    case "Size":
                        inList = inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x["Size"] ?? "").ToList()
                            : inList.OrderByDescending(x => x["Size"] ?? "").ToList();
                        break;
                }

                // A matched column yields a new sorted list; otherwise the caller's own list
                // object comes back.
                return inList;
            }
        }
    }
}
