/*
 * Orders a list of application users for a table view by the column name and direction held in the
 * table setup's sorting. Each recognised column name picks one property as the key, ascending or
 * descending, and the result is a new list. An unrecognised name leaves the list as it came in.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        public static IList<ApplicationUser> ApplicationUserDataSort(CshtmlTableSetup InTableSetup, IList<ApplicationUser> InList)
        {
            if (InTableSetup.Sorting.Name == "UserName")
            {
                // A null user name is compared as an empty string, so it sorts first when
                // ascending and last when descending. LINQ ordering is stable, so users with equal
                // keys keep their input order.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.UserName ?? string.Empty).ToList()
                    : InList.OrderByDescending(x => x.UserName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "FirstName")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.FirstName ?? string.Empty).ToList()
                    : InList.OrderByDescending(x => x.FirstName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "SurName")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.SurName ?? string.Empty).ToList()
                    : InList.OrderByDescending(x => x.SurName ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Email")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.Email ?? string.Empty).ToList()
                    : InList.OrderByDescending(x => x.Email ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Department")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.Department ?? string.Empty).ToList()
                    : InList.OrderByDescending(x => x.Department ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "IsRepositoryAdministrator")
            {
                // Booleans order false before true, so non-administrators come first when
                // ascending.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x => x.IsRepositoryAdministrator).ToList()
                    : InList.OrderByDescending(x => x.IsRepositoryAdministrator).ToList();
            }
            else if (InTableSetup.Sorting.Name == "RepositoryPermissions")
            {
                // The key is ten points per repository entry plus the total of the inner counts.
                // For example, two repositories holding 3 and 1 items score 20 + 4 = 24. One
                // repository with 15 items scores 10 + 15 = 25 and sorts after it, because the
                // weight of ten does not always outrank the item total.
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc
                    ? InList.OrderBy(x =>
                        (x.RepositoryPermissions.Count * 10) + x.RepositoryPermissions.Values.Sum(y => y.Count)).ToList()
                    : InList.OrderByDescending(x =>
                        (x.RepositoryPermissions.Count * 10) + x.RepositoryPermissions.Values.Sum(y => y.Count)).ToList();
            }

            // With an unmatched column name, this returns the same list instance the caller passed
            // in, not a copy.
            return InList;
        }
    }
}
