/*
 * Serves two areas of a repository: the repository's views (list, edit, delete, reorder, and a
 * jump to the first view a user may open) and its glossary terms (list, create, edit, delete, and
 * choosing a new term type). Some actions look up the signed-in user through the user manager and
 * compare repository ids. Others read the repository and user objects that sit as raw values in
 * ModelState entries keyed by the names of RepositoryAttribute._RepositoryParam and
 * ApplicationUserAttribute._ApplicationUserParam. The two list pages pass their rows through
 * CshtmlTable with the static sort and filter methods at the end of the class, then page the
 * result. For a new glossary type, GlossaryNewType redirects to a create or edit action that puts
 * that type first in the form's type list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using AuthorizePolicies = Calvovia.AspNetCore.EaInfoportT3Models.AuthorizePolicies;
using Calvovia.AspNetCore.RepositoryViews;
using EaInfoportT3.Services.Repository;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Glossary;
using EaInfoportT3.Models.Paging;
using Calvovia.Models.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user. Some actions add a policy or an ActionFilterHeader
    /// role on top of this.
    /// </summary>
    [Authorize]
    public class ViewController : CalvoviaController
    {
        /// <summary>
        /// These managers come from the constructor and are the only fields declared here, so every
        /// action reaches data only through them.
        /// </summary>
        private readonly ModelManager _modelManager;
        private readonly TreeManager _treeManager;
        private readonly InfoportManager _infoportManager;
        private readonly RepositoryViewManager _repositoryViewManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        /// <summary>
        /// Only stores the injected managers and does no other work.
        /// </summary>
        public ViewController(ModelManager modelManager, TreeManager treeManager, InfoportManager infoportManager, RepositoryViewManager repositoryViewManager, RepositoryManager<Repository,ApplicationUser,ApplicationGroup> repositoryManager, ApplicationUserManager<ApplicationUser,ApplicationGroup, Repository> userManager)
        {
            _modelManager = modelManager;
            _treeManager = treeManager;
            _infoportManager = infoportManager;
            _repositoryViewManager = repositoryViewManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
        }

        [HttpGet]
        [Authorize(Policy = nameof(AuthorizePolicies.RequireRepositoryViewRole))]
        public async Task<IActionResult> Index()
        {
            // The user is loaded from the principal of the request. A null result ends the action
            // before any repository data is read.
            var user = await _userManager.GetUserAsync(User);

            if (user == null) return SharedUnauthorizedView();
            
            // Index takes the repository from the user's own RepositoryId, not from ModelState as
            // the ActionFilterHeader actions do.
            var repo = await _repositoryManager.FindByIdAsync(user.RepositoryId);
            
            // The tree manager receives the user as well as the repository id, so the list it
            // returns may depend on that user.
            var viewsList = _treeManager.GetRepositoryViews(user.RepositoryId, user);

            // IsRepositoryAdmin is true when the user holds AdminRepository in this repository,
            // counting roles that come through groups.
            var model = new ViewMV
            {
                ViewsList = viewsList,
                IsRepositoryAdmin = await _userManager.IsInRoleRepoWithGroupsAsync(user, repo,
                    ApplicationRoles.AdminRepository.ToString())
            };

            return View(model);
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> ViewList(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            // This user only serves the null check. The list and the admin flag use the repository
            // and user read from ModelState.
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();
            // The direct cast expects the ModelState entry to hold a Repository; if the entry is
            // missing, reading RawValue throws.
            var repo = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            var crudUser = (ApplicationUser)ModelState[nameof(ApplicationUserAttribute._ApplicationUserParam)].RawValue;

            IList<RepositoryView> views = _treeManager.GetRepositoryViews(repo.Id, crudUser);

            // "ViewViewList" names this table for CshtmlTable. The lambdas drop the tableName
            // argument and forward to the static ViewDataSort and ViewDataFilter. Each filter call
            // gets one column key with its search.
            var (tableSetup, filteredList) = CshtmlTable("ViewViewList", views, TableSetupData,
                (inTableSetup, inList, tableName) => ViewDataSort(inTableSetup, inList),
                (inTableSetup, inList, tableName) => ViewDataFilter(inTableSetup, inList));
            
            var model = new ViewMV
            {
                DataViews = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                IsRepositoryAdmin = await _userManager.IsInRoleRepoWithGroupsAsync(crudUser, repo, ApplicationRoles.AdminRepository.ToString()),
                TableSetupData = tableSetup,
                Message = Message
            };

            return View(model);
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> ViewEdit(int ID)
        {
            // Checks run in a fixed order: no user, then a missing view, then a view from another
            // repository. For example, a user in repository 3 asking for a view of repository 5
            // gets the forbidden view.
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();
            var repositoryView = await _repositoryViewManager.FindByIdAsync(ID);
            if (repositoryView == null) return SharedNotFoundView();
            if (repositoryView.RepositoryId != user.RepositoryId) return SharedForbiddenView();

            var model = new ViewMV
            {
                View = repositoryView
            };
            return View(model);

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> ViewEdit([Bind(nameof(RepositoryView.ID), nameof(RepositoryView.Name), nameof(RepositoryView.Notes), nameof(RepositoryView.Color), nameof(RepositoryView.RepositoryId))] RepositoryView RepositoryView)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();
            var view = await _repositoryViewManager.FindByIdAsync(RepositoryView.ID);
            if (view == null) return SharedNotFoundView();
            if (view.RepositoryId != user.RepositoryId) return SharedForbiddenView();

            // Only Name, Notes and Color are copied onto the stored entity, so a posted
            // RepositoryId never moves a view to another repository.
            if (ModelState.IsValid)
            {
                
                view.Name = RepositoryView.Name;
                view.Notes = RepositoryView.Notes;
                view.Color = RepositoryView.Color;
                
                var result = await _repositoryViewManager.UpdateAsync(view);
                if (result.Succeeded)
                {
                    return RedirectToAction(nameof(ViewList), new { ID = view.ID, Message = CshtmlMessages.SuccessfullySaved });
                }
                // The update errors go into ModelState under the ViewMV key. Control then falls
                // through to show the form again.
                AddErrorsOld(result, nameof(ViewMV));
            }

            // This is reached when validation failed or the update did not succeed. The form shows
            // the posted values, not the stored ones.
            var model = new ViewMV
            {
                View = RepositoryView
            };
            return View(model);
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> ViewDelete(int ID, int BackButton = 0)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();
            var repositoryView = await _repositoryViewManager.FindByIdAsync(ID);
            if (repositoryView == null) return SharedNotFoundView();
            if (repositoryView.RepositoryId != user.RepositoryId) return SharedForbiddenView();

            var model = new ViewMV
            {
                View = repositoryView,
                BackButton = BackButton
            };
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> ViewDelete([Bind(nameof(RepositoryView.ID))] RepositoryView RepositoryView)
        {
            var user = await _userManager.GetUserAsync(User);

            if (user == null) return SharedUnauthorizedView();

            var repositoryView = await _repositoryViewManager.FindByIdAsync(RepositoryView.ID);
            if (repositoryView == null) return SharedNotFoundView();
            if (repositoryView.RepositoryId != user.RepositoryId) return SharedForbiddenView();

            // Deletion goes through InfoportManager.RemoveViewByID and is called synchronously,
            // unlike the reads through the repository view manager.
            var result = _infoportManager.RemoveViewByID(repositoryView.ID);
            if (result.Succeeded)
            {
                return RedirectToAction(nameof(ViewList), new { Message = CshtmlMessages.SuccessfullyDeleted });
            }
            AddErrorsOld(result, nameof(ViewMV));

            // If we got this far, something failed, redisplay form.
            var model = new ViewMV
            {
                View = RepositoryView
            };
            // The bound RepositoryView holds only the ID, so the form shown again has no name,
            // notes or color.
            return View(model);
        }

        //VIZUALIZACIJA
        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public IActionResult UserViews()
        {
            // Both objects come from ModelState. This action does not call the user manager.
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            var user = (ApplicationUser)ModelState[nameof(ApplicationUserAttribute._ApplicationUserParam)].RawValue;
            
            var views = _treeManager.GetUserViews(modelRepository.Id, user);
            // If the user has at least one view, the browser goes to the Repository controller's
            // Index with the first view's ID as the view parameter. With no views, this action's
            // own page is shown.
            if (views.Count > 0) return RedirectToAction("Index", "Repository", new { view = views.First().ID });
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.AdminRepository)]
        public async Task<IActionResult> UpdatePositions([FromBody] List<PositionUpdateModel> updates)
        {
            // A null or empty list gets a 400 with a JSON body before the user is even loaded.
            if (updates == null || !updates.Any())
            {
                return BadRequest(new { success = false, message = "No data provided." });
            }

            var user = await _userManager.GetUserAsync(User);
            // When the user is missing, the shared unauthorized view is returned, not JSON.
            if (user == null) return SharedUnauthorizedView();

            try
            {
                // Each entry is loaded and saved on its own. Entries that are missing or belong to
                // another repository are skipped without notice, and the response still reports
                // success. For example, with updates {4, 1} and {9, 2}, where view 9 belongs to
                // another repository, only view 4 changes.
                foreach (var update in updates)
                {
                    var repositoryView = await _repositoryViewManager.FindByIdAsync(update.Id);
                    if (repositoryView != null && repositoryView.RepositoryId == user.RepositoryId)
                    {
                        repositoryView.Position = update.Position;
                        // The result of UpdateAsync is not checked. Only an exception leads to the
                        // error response.
                        await _repositoryViewManager.UpdateAsync(repositoryView);
                    }
                }

                return Json(new { success = true, message = "Positions updated successfully." });
            }
            catch (Exception ex)
            {
                // An exception stops the loop. Positions saved before it stay saved, and the
                // exception message is returned in the JSON.
                return StatusCode(500, new { success = false, message = "An error occurred while updating positions.", error = ex.Message });
            }
        }
        
        // GLOSSARIES
        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.Tree)]
        public async Task<IActionResult> Glossary(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user == null) return SharedUnauthorizedView();
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // All glossary terms of the repository are loaded before CshtmlTable sorts, filters
            // and pages them under the "ViewGlossary" table name.
            var resList = await _modelManager.GetAllGlossaries(modelRepository.Id);
            
            var (tableSetup, filteredList) = CshtmlTable("ViewGlossary", resList, TableSetupData,
                (inTableSetup, inList, tableName) => GlossaryDataSort(inTableSetup, inList),
                (inTableSetup, inList, tableName) => GlossaryDataFilter(inTableSetup, inList));
            
            var model = new ViewMV
            {
                DataGlossaries = filteredList.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                TableSetupData = tableSetup,
                IsRepositoryAdmin = await _userManager.IsInRoleRepoWithGroupsAsync(user, modelRepository, ApplicationRoles.EditorGlossary.ToString()),
                Message = Message
            };
            return View(model);
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryNewType(int glossaryID)
        {
            // The form keeps only the glossary ID. 0 stands for a term that does not exist yet,
            // and the posted form uses this to pick the next action.
            ManageGlossaryMV model = new ManageGlossaryMV
            {
                ID = glossaryID
            };

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryNewType(ManageGlossaryMV glossaryModel)
        {
            //Create NEW
            if (glossaryModel.ID == 0)
            {
                return RedirectToAction("GlossaryCreateWithNewType", new { newType = glossaryModel.Type });
            }
            //Edit existing
            else
            {
                return RedirectToAction("GlossaryEditWithNewType", new { glossaryID = glossaryModel.ID, newType = glossaryModel.Type });
            }
        }
        
        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryCreate()
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // The type list is built from the types already used by this repository's terms.
            List<string> types = await _modelManager.GetAllTypesOfGlossaries(modelRepository.Id);

            ManageGlossaryMV model = new ManageGlossaryMV()
            {
                Types = types
            };

            return View(model);
        }
        
        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryCreateWithNewType(string newType)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            List<string> types = await _modelManager.GetAllTypesOfGlossaries(modelRepository.Id);
            // The new type is inserted at the head and duplicates are removed, so it is both
            // selected and listed first.
            types.Insert(0, newType);

            ManageGlossaryMV model = new ManageGlossaryMV()
            {
                Types = types.Distinct().ToList(),
                Type = newType
            };

            // The same form as GlossaryCreate is shown, with the type list extended.
            return View("GlossaryCreate", model);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryCreateWithNewType(ManageGlossaryMV glossaryModel)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // On failure the form is shown again with the errors; otherwise the list reports success.
            var result = await _modelManager.CreateGlossary(modelRepository.Id, glossaryModel, ControllerContext);
            if (!result.Succeeded)
            {
                // The posted type is put back at the head of the type list. This keeps a type that
                // no stored term uses yet available in the form shown again.
                await FillGlossaryFormAgainAsync(result, glossaryModel, modelRepository.Id);
                return View("GlossaryCreate", glossaryModel);
            }
            return RedirectToAction("Glossary", new { Message = CshtmlMessages.SuccessfullyCreated });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryCreate(ManageGlossaryMV glossaryModel)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            var result = await _modelManager.CreateGlossary(modelRepository.Id, glossaryModel, ControllerContext);
            if (!result.Succeeded)
            {
                // Unlike FillGlossaryFormAgainAsync, this reloads the stored types without adding
                // the posted type.
                AddErrorsOld(result, nameof(ManageGlossaryMV));
                glossaryModel.Types = await _modelManager.GetAllTypesOfGlossaries(modelRepository.Id);
                return View(glossaryModel);
            }
            return RedirectToAction("Glossary", new { Message = CshtmlMessages.SuccessfullyCreated });
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryEdit(int glossaryID)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // The term is looked up by both the repository id and the glossary ID.
            return View(await _modelManager.GetGlossaryMVAsync(modelRepository.Id, glossaryID));
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryEditWithNewType(int glossaryID, string newType)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // The loaded model's Types list is changed in place, so it must not be null.
            ManageGlossaryMV model = await _modelManager.GetGlossaryMVAsync(modelRepository.Id, glossaryID);
            model.Type = newType;
            model.Types.Insert(0, newType);
            // The new type replaces the term's current one, and Distinct leaves it first in the
            // list.
            model.Types = model.Types.Distinct().ToList();

            return View("GlossaryEdit", model);
        }
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryEditWithNewType(ManageGlossaryMV glossaryModel)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // On failure the form is shown again with the errors; the reloaded model is discarded
            // by the redirect that follows.
            var result = await _modelManager.UpdateGlossary(modelRepository.Id, glossaryModel, ControllerContext);
            if (!result.Succeeded)
            {
                await FillGlossaryFormAgainAsync(result, glossaryModel, modelRepository.Id);
                return View("GlossaryEdit", glossaryModel);
            }
            glossaryModel = await _modelManager.GetGlossaryMVAsync(modelRepository.Id, glossaryModel.ID);
            return RedirectToAction("Glossary", new { Message = CshtmlMessages.SuccessfullySaved });
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryEdit(ManageGlossaryMV glossaryModel)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // Update; on failure the form is shown again with the errors, otherwise reload and
            // redirect with a saved message.
            var result = await _modelManager.UpdateGlossary(modelRepository.Id, glossaryModel, ControllerContext);
            if (!result.Succeeded)
            {
                await FillGlossaryFormAgainAsync(result, glossaryModel, modelRepository.Id);
                return View(glossaryModel);
            }
            glossaryModel = await _modelManager.GetGlossaryMVAsync(modelRepository.Id, glossaryModel.ID);
            return RedirectToAction("Glossary", new { Message = CshtmlMessages.SuccessfullySaved });
        }

        // A term that was not saved: its errors, and its type leading the type list, for the form
        // shown again.
        private async Task FillGlossaryFormAgainAsync(IdentityResult result, ManageGlossaryMV glossaryModel, int repositoryId)
        {
            // Errors are added before the types are read, so they appear even if the type query is
            // slow or empty.
            AddErrorsOld(result, nameof(ManageGlossaryMV));
            var types = await _modelManager.GetAllTypesOfGlossaries(repositoryId);
            types.Insert(0, glossaryModel.Type);
            // For example, stored types ["Role","Actor"] with the posted type "Actor" become
            // ["Actor","Role"].
            glossaryModel.Types = types.Distinct().ToList();
        }

        [HttpGet]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryDelete(int glossaryID)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // Loads the term the same way as GlossaryEdit to show it for confirmation before the
            // delete.
            return View(await _modelManager.GetGlossaryMVAsync(modelRepository.Id, glossaryID));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionFilterHeader(Role = ApplicationRoles.EditorGlossary)]
        public async Task<ActionResult> GlossaryDelete(ManageGlossaryMV glossaryModel)
        {
            var modelRepository = (Repository)ModelState[nameof(RepositoryAttribute._RepositoryParam)].RawValue;
            
            // The list shows the deleted message, or the error one when the delete failed.
            var result = await _modelManager.DeleteGlossary(modelRepository.Id, glossaryModel, ControllerContext);
            return RedirectToAction("Glossary", new { Message = result.Succeeded ? CshtmlMessages.SuccessfullyDeleted : CshtmlMessages.ErrorRemoving });
        }
        
        // Custom data sorters and filters
        public static IList<TGlossary> GlossaryDataSort(CshtmlTableSetup InTableSetup, IList<TGlossary> InList)
        {
            if (InTableSetup.Sorting.Name == "term")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.term ?? string.Empty).ToList() : InList.OrderByDescending(x => x.term ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "type")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.type ?? string.Empty).ToList() : InList.OrderByDescending(x => x.type ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "meaning")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.meaning ?? string.Empty).ToList() : InList.OrderByDescending(x => x.meaning ?? string.Empty).ToList();
            }
            return InList;
        }

        /// <summary>
        /// The key picks the column and Value.Type picks one of six comparisons. Both sides are
        /// upper-cased with the current culture, and a null field or search value counts as empty.
        /// For example, a term of "Node" with contains "od" compares "NODE" with "OD" and is kept.
        /// An unknown key or comparison type returns the list unchanged.
        /// </summary>
        public static IList<TGlossary> GlossaryDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<TGlossary> InList)
        {
            if (InTableSetup.Key == "term")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        // For equals, an empty search keeps only terms that are null or empty. For
                        // contains, starts_with and ends_with, an empty search keeps every row.
                        InList = InList.Where(x => (x.term ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        // The negated forms keep exactly the rows that the matching positive form
                        // drops.
                        InList = InList.Where(x => !(x.term ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.term ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.term ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.term ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.term ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    default:
                        break;
                }
            }
            else if (InTableSetup.Key == "type")
            {
                // The type column uses the same six comparisons, with the same null and case
                // handling, as the term column.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.type ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.type ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.type ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.type ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.type ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.type ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    default:
                        break;
                }
            }
            else if (InTableSetup.Key == "meaning")
            {
                // The meaning column uses the same six comparisons as the term column.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.meaning ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.meaning ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.meaning ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.meaning ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.meaning ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.meaning ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    default:
                        break;
                }
            }
            // The list comes back as a new list when a filter applied, or as the same list
            // otherwise.
            return InList;
        }

        /// <summary>
        /// The view table uses capitalised column names, "Name" and "Notes", unlike the glossary
        /// table. Any other name, Position included, leaves the order unchanged.
        /// </summary>
        public static IList<RepositoryView> ViewDataSort(CshtmlTableSetup InTableSetup, IList<RepositoryView> InList)
        {
            if (InTableSetup.Sorting.Name == "Name")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Name ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Name ?? string.Empty).ToList();
            }
            else if (InTableSetup.Sorting.Name == "Notes")
            {
                InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Notes ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Notes ?? string.Empty).ToList();
            }
            return InList;
        }

        /// <summary>
        /// Filters the views by Name or Notes, with the same six upper-cased comparisons and
        /// null-as-empty rule as GlossaryDataFilter. Other keys pass the list through unchanged.
        /// </summary>
        public static IList<RepositoryView> ViewDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<RepositoryView> InList)
        {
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
                    default:
                        break;
                }
            }
            else if (InTableSetup.Key == "Notes")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                        InList = InList.Where(x => (x.Notes ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_equals:
                        InList = InList.Where(x => !(x.Notes ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.contains:
                        InList = InList.Where(x => (x.Notes ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.not_contains:
                        InList = InList.Where(x => !(x.Notes ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.starts_with:
                        InList = InList.Where(x => (x.Notes ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    case CshtmlTableFilteringType.ends_with:
                        InList = InList.Where(x => (x.Notes ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList();
                        break;
                    default:
                        break;
                }
            }
            // A key that matches no column reaches this line with the input list untouched.
            return InList;
        }
    }
}
