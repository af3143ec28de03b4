/*
 * Serves an admin-only page that lists audit CSV files, and lets the same admins download one of
 * them by name. Index gets the audit entries from AuditManager and orders them newest first. It
 * then hands them to the inherited CshtmlTable helper along with the AuditDataSort and
 * AuditDataFilter callbacks, and pages the result into a view model. DownloadCsv makes the same
 * user and role checks, rebuilds the file name from a date parsed out of the requested name, and
 * returns the bytes read through AuditManager. In both actions the user is resolved before the
 * "AdminPortal" role check: a missing user gets the shared unauthorized view, and a missing role
 * gets the forbidden view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Managers.Audit;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The attribute only requires a signed-in user; each action checks the AdminPortal role
    /// itself.
    /// </summary>
    [Authorize]
    public class AuditController : CalvoviaController
    {
        /// <summary>
        /// Supplies both the audit listing for Index and the raw file bytes for DownloadCsv.
        /// </summary>
        private readonly AuditManager _auditManager;
        /// <summary>
        /// Maps the request principal to an application user and answers role-membership questions
        /// for the admin check.
        /// </summary>
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository> _userManager;
        private readonly IAuthorizationService _authorizationService;
        private readonly ILogger<AuditController> _logger;

        public AuditController(AuditManager auditManager,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository> userManager,
            IAuthorizationService authorizationService,
            ILogger<AuditController> logger)
        {
            _auditManager = auditManager;
            _userManager = userManager;
            _authorizationService = authorizationService;
            _logger = logger;
        }

        /// <summary>
        /// TableSetupData carries the sort, filter and paging state posted by the table; Message is
        /// passed through to the view unchanged and defaults to None.
        /// </summary>
        public async Task<IActionResult> Index(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            // No user can be resolved from the principal, so the unauthorized view is shown
            // instead of data.
            if (user == null)
            {
                return SharedUnauthorizedView();
            }

            // Only members of AdminPortal may see the listing; other signed-in users get the
            // forbidden view.
            if (!_userManager.IsInRoleAsync(user, "AdminPortal").Result)
            {
                return SharedForbiddenView();
            }

            var AuditViewModels = await _auditManager.GetAuditViewModels();
            
            // Newest-first by CreationTime is the baseline order; AuditDataSort leaves it as it is
            // when the requested sort name matches none of its four columns.
            AuditViewModels = AuditViewModels.OrderByDescending(x => x.CreationTime).ToList();
            
            (CshtmlTableSetup InTableSetup, IList<AuditMV> InList) = CshtmlTable(
                "AuditIndex", AuditViewModels.ToList(), TableSetupData,
                (CshtmlTableSetup inTableSetup, IList<AuditMV> inList, string tableName) => AuditDataSort(inTableSetup, inList),
                (inTableSetup, inList, tableName) => AuditDataFilter(inTableSetup, inList));

            // Page number and size are read from the setup returned by CshtmlTable, not from the
            // incoming TableSetupData, and the same setup goes back to the view.
            PaggedAuditMV paggedAuditMV = new PaggedAuditMV()
            {
                DataAudits = InList.ToPagedResult(InTableSetup.Paging.PageNumber, InTableSetup.Paging.PageSize),
                TableSetupData = InTableSetup,
                Message = Message
            };

            return View(paggedAuditMV);
        }
        
        /// <summary>
        /// Expects the audit entry as a JSON body together with an anti-forgery token; of that
        /// entry, only Name is read below.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DownloadCsv([FromBody]AuditMV auditMV)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return SharedUnauthorizedView();
            }

            if (!_userManager.IsInRoleAsync(user, "AdminPortal").Result)
            {
                return SharedForbiddenView();
            }

            // Formats are tried in this order and the first exact parse wins. Because the match is
            // exact, a 10-digit stamp fits only yyyyMMddHH, an 8-digit stamp only yyyyMMdd, and a
            // 4-digit stamp only yyyy.
            var formats = new[] { "yyyyMMddHH", "yyyyMMddHHmm", "yyyyMMdd", "yyyyMM", "yyyy" };
            // Removing the "audit-" prefix and the ".csv" extension should leave only the
            // timestamp digits; any other leftover text makes every format fail.
            String tmpFoldername = auditMV.Name.Replace("audit-", "").Replace(".csv", "");
            foreach (var format in formats)
            {
                // A null provider means the current culture is used, and DateTimeStyles.None
                // rejects leading or trailing whitespace.
                if (DateTime.TryParseExact(
                        tmpFoldername,
                        format,
                        null,
                        DateTimeStyles.None,
                        out DateTime parsedDate))
                {
                    // The name is rebuilt from the parsed date rather than taken from the request.
                    // The path passed to GetFileBytes is therefore made only of the fixed prefix,
                    // digits formatted with the matching pattern, and the extension, inside the
                    // "audit" folder.
                    string myName = "audit-" + parsedDate.ToString(format) + ".csv";
                    byte[] FileBytes = await _auditManager.GetFileBytes(Path.Combine("audit", myName));
                    // The fixed content type and the rebuilt name make the browser save the bytes
                    // as a file named like the original entry.
                    return File(FileBytes, "application/force-download", myName);
                }
            }

            // Reached only when no format parsed the stripped name, and answered with the
            // forbidden view rather than an error.
            return SharedForbiddenView();
        }

        /// <summary>
        /// Reorders the list by the column named in Sorting.Name, ascending or descending according
        /// to Sorting.Type. Since the four names differ, at most one branch runs. An unknown or
        /// empty name returns the list in its incoming order. Null text fields sort as empty
        /// strings, so they come first when ascending.
        /// </summary>
        public static IList<AuditMV> AuditDataSort(CshtmlTableSetup InTableSetup, IList<AuditMV> InList)
        {
            if (InTableSetup.Sorting.Name == "FilePath")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.FilePath ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.FilePath ?? string.Empty).ToList();
            }

            if (InTableSetup.Sorting.Name == "Name")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.Name ?? string.Empty).ToList() :
                    InList.OrderByDescending(x => x.Name ?? string.Empty).ToList();
            }

            if (InTableSetup.Sorting.Name == "LastWriteTime")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.LastWriteTime).ToList() :
                    InList.OrderByDescending(x => x.LastWriteTime).ToList();
            }

            if (InTableSetup.Sorting.Name == "CreationTime")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ?
                    InList.OrderBy(x => x.CreationTime).ToList() :
                    InList.OrderByDescending(x => x.CreationTime).ToList();
            }

            return InList;
        }

        /// <summary>
        /// Applies one column filter, given as the column key and its search type and value.
        /// Matching ignores case because both sides are upper-cased, and a null search value is
        /// treated as empty. With an empty value, contains, starts_with and ends_with keep every
        /// row, while equals keeps only rows whose field is empty. An unknown key or filter type
        /// leaves the list unchanged.
        /// </summary>
        public static IList<AuditMV> AuditDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<AuditMV> InList)
        {
            // Null paths compare as empty strings, so not_equals and not_contains keep those rows
            // whenever the search text is non-empty.
            if (InTableSetup.Key == "FilePath")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.FilePath ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.FilePath ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.FilePath ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.FilePath ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.FilePath ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.FilePath ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }

            // Same six comparisons as for FilePath, applied to Name, with null names treated as
            // empty.
            if (InTableSetup.Key == "Name")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }

            // Date columns are matched on the default ToString() text of the value, which depends
            // on the current culture, so the search text must follow that rendering. For example,
            // contains "12" keeps every row whose rendered time has "12" anywhere in its date or
            // clock part.
            if (InTableSetup.Key == "LastWriteTime")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => x.LastWriteTime.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !x.LastWriteTime.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => x.LastWriteTime.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !x.LastWriteTime.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => x.LastWriteTime.ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => x.LastWriteTime.ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }

            // CreationTime is matched the same text-based way as LastWriteTime, so equals succeeds
            // only on the exact rendered string, seconds included.
            if (InTableSetup.Key == "CreationTime")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => x.CreationTime.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !x.CreationTime.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => x.CreationTime.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !x.CreationTime.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => x.CreationTime.ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => x.CreationTime.ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                }
            }

            // Every branch builds a new list with ToList(), so the caller gets a filtered copy and
            // the incoming list is never modified.
            return InList;
        }

    }
}
