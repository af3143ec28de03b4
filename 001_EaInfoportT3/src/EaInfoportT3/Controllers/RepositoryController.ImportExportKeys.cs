/*
 * Handles XML export and import of packages, moving and removing diagram elements, the repository
 * user list, and checking and handing over access keys. Each action first resolves the signed-in
 * user and that user's repository. Most actions check the tree manager's editability test or the
 * package claims. Before returning Unauthorized or NotFound they write an audit entry with the
 * user name, the remote IP (or the local IP when the remote one is missing) and the request path.
 * NewGetTableSetup is the shared table engine: it restores a table's paging, sorting and filters
 * from TempData, applies the caller's sort and filter delegates, clamps the page, and stores the
 * state again for the view and the next request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Extensions;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc.Localization;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        public async Task<IActionResult> ExportPackageToXML(string guid, bool diagrams)
        {
            // The user is fetched by blocking on the task. The editability check that follows is
            // what allows or refuses the export.
            var user = _userManager.GetUserAsync(User).Result;
            if(await _treeManager.IsArtefactEditable(user, guid) == false)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }

            // Export returns a file path. The same path string is also used as the download name.
            var file = _treeManager.Export(user.RepositoryId, guid, true);
            // The file is copied into memory so that the FileStream can be closed before the
            // response is written.
            var memory = new MemoryStream();
            using (var stream = new FileStream(file, FileMode.Open))
            {
                stream.CopyTo(memory);
            }
            // Rewinding is required because CopyTo leaves the position at the end. Without it the
            // client would receive an empty body.
            memory.Position = 0;
            return File(memory, "application/force-download", file);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ImportPackageFromXML(string guid, IFormFile file, bool baseline = false, bool diagrams = true, bool unique = false, bool disabled = false)
        {
            // A missing or zero-length upload returns plain text rather than a redirect.
            if (file == null || file.Length == 0)
            {
                return Content("file not selected");
            }

            try
            {
                // Only the text after the last dot is compared, and it must match "xml" exactly.
                // So "a.XML" and a name with no dot are both refused with the same redirect
                // message.
                if (file.FileName.Split(".").Last() != "xml")
                {
                    return RedirectToAction("Index", new { guid, message = "File is not xml type" });
                }
            }
            catch (Exception)
            {
                return RedirectToAction("Index", new { guid, message = "File is not xml type" });
            }

            var user = _userManager.GetUserAsync(User).Result;
            // The cast assumes the guid names a package. A null detail becomes an audited
            // NotFound.
            var package = (RepoTreeBranchPackage) _treeManager.GetDetail(user.RepositoryId, guid, DetailProperty.None, true);
            if (package == null)
            {
                _auditServiceHTTPStatusCode.LogNotFound(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return NotFound();
            }

            var modeClaimFlagPackage =
                await _modelManager.SolvePackageClaims(user.RepositoryId, user, package, _treeManager);
            // Import needs the Edit claim on the target package; lacking it gives an audited
            // Unauthorized.
            if(!modeClaimFlagPackage.HasFlag(ModelClaimFlag.Edit))
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }

            var role = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole");
            // Administrators count as owners even when the Owner claim is absent.
            var isPackageOwner = role.Succeeded ||
                                 (await _modelManager.SolvePackageClaims(user.RepositoryId, user, package,
                                     _treeManager)).HasFlag(ModelClaimFlag.Owner);
            // Owners pass the requested baseline through unchanged. For everyone else the value is
            // true when their access includes Baseline or when baseline was requested. For
            // example, a non-owner with the Baseline flag and baseline=false still imports with
            // true.
            var baselineB = isPackageOwner ? baseline : (await _modelManager.ConvertPackageClaimFlagToPermissionFlag(user.RepositoryId, user, package, _treeManager)).HasFlag(ModelAccessFlag.Baseline) | baseline;
            var response = _treeManager.Import(user.RepositoryId, guid, file, diagrams, unique, baselineB, ControllerContext);
            if (response != ImportResults.Success)
            {
                // Any result other than Success is shown on the Index page through the enum's
                // description text.
                return RedirectToAction("Index", new { guid, message = response.GetDescription() });
            }
            // The package is reloaded after import so that RefreshParentChilds works on its
            // updated state.
            var pack = _treeManager.GetDetail(user.RepositoryId, guid, DetailProperty.Basic);
            _treeManager.RefreshParentChilds(user.RepositoryId, pack);
            return RedirectToAction("Index", new { guid, message = "Success Export" });
        }
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult UpdateDiagramPosition(string guid, Dictionary<int, Dictionary<string, string>> positions, int view = 0)
        {
            // The entry with key 0 is dropped before any positions are read. If nothing else
            // remains, no update is made.
            positions.Remove(0);
            if (positions.Count == 0)
            {
                return RedirectToAction("GetDiagramForUpdate", "Model", new { guid, view });
            }

            // valueMin is the smallest Left, clamped to at most 0. Subtracting it shifts the whole
            // diagram right only when some element lies left of zero. A missing Left key or a
            // non-numeric value throws here.
            var valueMin = positions.Min(x => int.Parse(x.Value["Left"]));

            if (valueMin >= 0)
            {
                valueMin = 0;
            }

            // valueMax is the largest Top, clamped to at least 0, so Top values above zero pull
            // the whole diagram down to zero.
            var valueMax = positions.Max(x => int.Parse(x.Value["Top"]));
            if (valueMax <= 0)
            {
                valueMax = 0;
            }

            // Left/Right and Top/Bottom are shifted by the same amount, so element sizes are kept.
            // Example: Left -30 and 10 with valueMin -30 become 0 and 40. Top 50 and -20 with
            // valueMax 50 become 0 and -70.
            foreach (var keyValuePair in positions)
            {
                keyValuePair.Value["Left"] = (int.Parse(keyValuePair.Value["Left"]) - valueMin).ToString();
                keyValuePair.Value["Right"] = (int.Parse(keyValuePair.Value["Right"]) - valueMin).ToString();
                keyValuePair.Value["Top"] = (int.Parse(keyValuePair.Value["Top"]) - valueMax).ToString();
                keyValuePair.Value["Bottom"] = (int.Parse(keyValuePair.Value["Bottom"]) - valueMax).ToString();
            }
            var user = _userManager.GetUserAsync(User).Result;
            // The editability check runs only after the coordinates are normalised. An
            // Unauthorized result discards that work.
            if (!_treeManager.IsArtefactEditable(user, guid).Result)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }
            _treeManager.UpdateDiagramPosition(user.RepositoryId, guid, positions, user.Id);
            // The artefact is reloaded so that its child list is refreshed after the change.
            var pack = (RepoTreeBranch)_treeManager.GetDetail(user.RepositoryId, guid);
            _treeManager.RefreshArtefactChilds(user.RepositoryId, pack);
            return RedirectToAction("GetDiagramForUpdate", "Model", new { guid, view });
        }

        public IActionResult DeleteElementFromDiagram(string guid, string element, int view = 0)
        {
            var user = _userManager.GetUserAsync(User).Result;
            if (!_treeManager.IsArtefactEditable(user, guid).Result)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user.UserName, HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }
            // The editor's id is passed along with the element to remove.
            _treeManager.DeleteElementFromDiagram(user.RepositoryId, guid, element, user.Id);
            var pack = (RepoTreeBranch) _treeManager.GetDetail(user.RepositoryId, guid);
            _treeManager.RefreshArtefactChilds(user.RepositoryId, pack);
            return RedirectToAction("GetDiagramForUpdate", "Model", new { guid, view });
        }

        /// <summary>
        /// Logs Forbidden with the identity name, or an empty string when there is none, and
        /// returns the ajax Show forbidden view.
        /// </summary>
        private IActionResult ForbiddenViewAjaxShowWithLog()
        {
            _auditServiceHTTPStatusCode.LogForbidden(User?.Identity?.Name ?? "", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
            return this.ForbiddenView(InfoportController.View.Ajax, InfoportController.Access.Show);
        }
        
        private IActionResult NotFoundViewAjaxWithLog()
        {
            _auditServiceHTTPStatusCode.LogNotFound(User?.Identity?.Name ?? "", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
            return this.NotFoundView(InfoportController.View.Ajax, null);
        }

        /// <summary>
        /// Despite its name, this writes a NotFound audit entry before returning the Forbidden
        /// message view.
        /// </summary>
        private IActionResult ForbiddenViewMessageShowWithLog()
        {
            _auditServiceHTTPStatusCode.LogNotFound(User?.Identity?.Name ?? "", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
            return this.ForbiddenView(InfoportController.View.Message, InfoportController.Access.Show);
        }

        /// <summary>
        /// Each identity error is added under an empty key, so it shows as a model-level error
        /// rather than a field error.
        /// </summary>
        private void AddErrors(IdentityResult result)
        {
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError(string.Empty, error.Description);
            }
        }
        
        /// <summary>
        /// The caller supplies two delegates. One sorts the list for the current sort setup. The
        /// other is called once per active filter and narrows the list. Sorting always runs before
        /// filtering.
        /// </summary>
        public (TableSetup, IList<TKey>) NewGetTableSetup<TKey>(string tableName, IList<TKey> tableData, TableSetupData tableSetupData, Func<TableSetup, IList<TKey>, string, IList<TKey>> filterSorting, Func<KeyValuePair<string, TableSearching>, IList<TKey>, string, IList<TKey>> filterSearching)
        {
            // These defaults (page 1, size 10) apply only when no saved state exists for this
            // table name.
            var pageNumber = 1;
            var pageSize = 10;
            var temp = new TableSetup();
            if (TempData.ContainsKey(tableName))
            {
                temp = System.Text.Json.JsonSerializer.Deserialize<TableSetup>((string)TempData[tableName], JsonDefaults.Default);
                pageNumber = temp.Paging.PageNumber;
                pageSize = temp.Paging.PageSize;
            }

            // Paging is rebuilt each call, and TotalCount holds the row count before filtering.
            temp.Paging = new TablePaging
            {
                TotalCount = tableData.Count
            };

            if (string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // With no search request, the requested page is kept only if the page size is
                // unchanged. A new size resets to page 1. For example, saved size 10 with
                // requested size 25 gives page 1.
                temp.Paging.PageNumber = (tableSetupData.Paging_pageSize.GetValueOrDefault(pageSize) == pageSize)
                    ? tableSetupData.Paging_pageNumber.GetValueOrDefault(pageNumber)
                    : 1;
                temp.Paging.PageSize = tableSetupData.Paging_pageSize.GetValueOrDefault(pageSize);
            }
            else
            {
                // A search request always returns to page 1 and keeps the saved page size.
                temp.Paging.PageNumber = 1;
                temp.Paging.PageSize = pageSize;
            }

            if (!string.IsNullOrWhiteSpace(tableSetupData.Searching_name))
            {
                // The search name "-" clears every filter at once.
                if (tableSetupData.Searching_name == "-")
                {
                    temp.Searching = new Dictionary<string, TableSearching>();
                }
                else
                {
                    if (temp.Searching.ContainsKey(tableSetupData.Searching_name))
                    {
                        // A type of ALL removes that column's filter. For a column that has no
                        // filter yet, ALL adds nothing.
                        if (tableSetupData.Searching_type.ToUpper().Equals("ALL"))
                        {
                            temp.Searching.Remove(tableSetupData.Searching_name);
                        }
                        else
                        {
                            temp.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                            temp.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                        }
                    }
                    else
                    {
                        if (!tableSetupData.Searching_type.ToUpper().Equals("ALL"))
                        {
                            temp.Searching.Add(tableSetupData.Searching_name, new TableSearching());
                            temp.Searching[tableSetupData.Searching_name].Type = tableSetupData.Searching_type;
                            temp.Searching[tableSetupData.Searching_name].Value = tableSetupData.Searching_value;
                        }
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(tableSetupData.Sorting_name))
            {
                temp.Sorting.Name = tableSetupData.Sorting_name;
                temp.Sorting.Type = tableSetupData.Sorting_type;
            }

            // Sort type NO or an empty sort name skips the sort delegate.
            if (temp.Sorting.Name != "" && temp.Sorting.Type != "NO")
            {
                tableData = filterSorting(temp, tableData, tableName);
            }

            foreach (var ts in temp.Searching)
            {
                tableData = filterSearching(ts, tableData, tableName);
            }

            // If filtering leaves too few rows for the current page, the page moves to the last
            // one that has rows. For example, 25 rows, size 10 and page 5 gives 25 <= 40, so the
            // page becomes ceil(2.5) = 3. Zero rows gives page 1.
            if (tableData.Count <= (temp.Paging.PageNumber - 1) * temp.Paging.PageSize)
            {
                temp.Paging.PageNumber = (int) Math.Max(1m, Math.Ceiling((decimal) tableData.Count / temp.Paging.PageSize));
            }

            if (TempData.ContainsKey(tableName))
            {
                TempData.Remove(tableName);
            }

            // ViewBag keeps a dictionary holding setups for several tables, so one view can show
            // more than one table. An existing entry for this name is replaced.
            var tableSetup = new Dictionary<string, TableSetup>();
            if (ViewBag.tableSetup != null)
            {
                tableSetup = ViewBag.tableSetup;
            }

            if (tableSetup.ContainsKey(tableName))
            {
                tableSetup[tableName] = temp;
            }
            else
            {
                tableSetup.Add(tableName, temp);
            }

            ViewBag.tableSetup = tableSetup;
            // The state is written back to TempData so the next request for this table name starts
            // from it.
            TempData[tableName] = System.Text.Json.JsonSerializer.Serialize(temp, JsonDefaults.Default);

            return (temp, tableData);
        }
        
        public async Task<IActionResult> ListOfRepositoryUsers(CshtmlTableSetupData TableSetupData, bool isDeleted = false, CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            // Each of the three failures (no user, not an administrator, repository not found)
            // returns the same Forbidden message view.
            if (user == null)
            {
                return ForbiddenViewMessageShowWithLog();
            }

            var admin = await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole");
            if (!admin.Succeeded)
            {
                return ForbiddenViewMessageShowWithLog();
            }

            var repo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            if (repo == null)
            {
                return ForbiddenViewMessageShowWithLog();
            }
            // The list holds users with the Tree role in the repository, directly or through
            // groups.
            var usersInRolesInRepo = await _userManager.GetUsersInRoleRepoOrInGroupsAsync(repo, "Tree");
            var inNewList = usersInRolesInRepo;
            var temp = CshtmlTable<ApplicationUser>("RepositoryListOfRepositoryUsers", inNewList, TableSetupData, (inTableSetup, inList, tableName) => ApplicationUserDataSort(inTableSetup, inList), (inTableSetup, inList, tableName) => ApplicationUserDataFilter(inTableSetup, inList, _applicationRolesLocalizer));
            var tableSetupMV = temp.Item1;
            var inPlayListLeft = temp.Item2;
            var dataMV = new ManageUserMV
            {
                ActualRepository = repo,
                DataApplicationUsers = inPlayListLeft.ToPagedResult(tableSetupMV.Paging.PageNumber, tableSetupMV.Paging.PageSize),
                TableSetupData = tableSetupMV,
                Message = Message,
                BackButton = isDeleted ? 1 : 0
            };
            return View(dataMV);
        }
        
        [HttpGet]
        public async Task<IActionResult> CheckKeys([FromQuery(Name = "keys[]")] string[] keys, string userId, bool isDeleted)
        {
            // Keys are split by whether the user given by userId, not the caller, can edit each
            // key's artefact.
            var accessKeys = _treeManager.GetAccessKeysByIds(keys);
            var user = await _userManager.FindByIdAsync(userId);
            var convertableAccessKeys = new List<DetailAuthorizeKey>();
            var nonConvertableAccessKeys = new List<DetailAuthorizeKey>();
            foreach (var accessKey in accessKeys)
            {
                if (_treeManager.IsArtefactEditable(user, accessKey.Guid).Result)
                {
                    convertableAccessKeys.Add(accessKey);
                    continue;
                }
                nonConvertableAccessKeys.Add(accessKey);
            }

            var model = new ConvertAccessKeys()
            {
                ApplicationUser = user,
                ConvertableAccessKeys = convertableAccessKeys,
                NonConvertableAccessKeys = nonConvertableAccessKeys
            };
            return PartialView("./Extensions/CheckKeys", model);
        }
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ConvertKeys(ConvertAccessKeys convertAccessKeys)
        {
            // An empty or missing key list redirects without any change.
            if (convertAccessKeys.ConvertableAccessKeys == null || !convertAccessKeys.ConvertableAccessKeys.Any())
            {
                return RedirectToAction("GetAccessKeysList");
            }
            var user = await _userManager.GetUserAsync(User);
            if (user == null || !(await _authorizationService.AuthorizeAsync(User, "RequireRepositoryTreeRole")).Succeeded)
            {
                _auditServiceHTTPStatusCode.LogUnauthorized(user?.UserName ?? "unidentified", HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(), HttpContext.Request.Path);
                return Unauthorized();
            }
            // The target user is looked up again by id, so only the posted Id is used from the
            // bound user object.
            var targetUser = convertAccessKeys.ApplicationUser == null ? null : await _userManager.FindByIdAsync(convertAccessKeys.ApplicationUser.Id);
            if (targetUser == null)
            {
                return RedirectToAction("GetAccessKeysList");
            }
            var editableAccessKeys = new List<DetailAuthorizeKey>();
            // Only the IDs of the posted keys are used. Keys are reloaded and checked again
            // against the target user, and any key that is null or not editable by the target is
            // dropped before conversion.
            foreach (var accessKey in _treeManager.GetAccessKeysByIds(convertAccessKeys.ConvertableAccessKeys.Select(k => k.ID.ToString()).ToArray()))
            {
                if (accessKey != null && await _treeManager.IsArtefactEditable(targetUser, accessKey.Guid))
                {
                    editableAccessKeys.Add(accessKey);
                }
            }
            _treeManager.ConvertAccessKeysToUser(editableAccessKeys, targetUser);
            // IsDeleted selects which key list page the user returns to.
            if (convertAccessKeys.IsDeleted)
            {
                return RedirectToAction("GetAccessKeysListThatBelongsDeletedUsers");
            }
            return RedirectToAction("GetAccessKeysList");
        }
    }
}
