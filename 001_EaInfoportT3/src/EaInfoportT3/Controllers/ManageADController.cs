/*
 * Serves the administrator pages that register directory connections (name, LDAP path,
 * credentials), choose which of a directory's groups are kept as ActiveDirectoryGroup records, and
 * link those records to application groups of any repository. Every action first resolves the
 * stored user and evaluates an authorization policy. All actions except the entry redirect also
 * require the user's repository to be of admin kind. GET actions build a list, run it through
 * CshtmlTable with the static sort and filter helpers at the end of the class, and page it into a
 * ManageADMV. POST actions change data through ActiveDirectoryManager and redirect back with a
 * CshtmlMessages value. Links can be walked from a directory group to its application groups, or
 * from an application group to the groups of one directory.
 */
using System.Runtime;
using static EaInfoportT3.Handlers.ActiveDirectory.ActiveDirectoryHelper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Handlers.ActiveDirectory;
using EaInfoportT3.Models.Paging;
using System.DirectoryServices;

namespace EaInfoportT3.Controllers;

/// <summary>
/// Only authenticated users reach any action. The attribute names no policy, so each action still
/// runs its own user, policy and repository checks before doing anything.
/// </summary>
[Authorize]
public class ManageADController : CalvoviaController
{

    /// <summary>
    /// Holds the directory connections, their recorded groups and the links from those groups to
    /// application groups; the LDAP queries themselves go through the static ActiveDirectoryHelper.
    /// </summary>
    private readonly ActiveDirectoryManager _activeDirectory;
    /// <summary>
    /// Resolves application groups by string id, both to make or undo links and to list the groups
    /// of a repository.
    /// </summary>
    private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
    /// <summary>
    /// Maps the request's principal to the stored user, whose RepositoryId is checked by every
    /// action.
    /// </summary>
    private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
    /// <summary>
    /// Looks up repositories by id, both for the caller's own repository check and to attach a
    /// Repository object to each listed application group.
    /// </summary>
    private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
    /// <summary>
    /// Evaluates named policies against the request's principal; the entry action uses
    /// RequireAdministratorRole and the others RequireAdministratorPortalRole.
    /// </summary>
    private readonly IAuthorizationService _authorizationService;

    /// <summary>
    /// Written to only when the LDAP group query fails on the directory's add-groups page.
    /// </summary>
    private readonly ILogger<ManageADController> _logger;

    /// <summary>
    /// All collaborators come from dependency injection and the controller keeps no other state, so
    /// each request works only on what these services return.
    /// </summary>
    public ManageADController(ActiveDirectoryManager activeDirectory, ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager, RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager, IAuthorizationService authorizationService, ILogger<ManageADController> logger)
    {
      _activeDirectory = activeDirectory;
      _groupManager = groupManager;
      _userManager = userManager;
      _repositoryManager = repositoryManager;
      _authorizationService = authorizationService;
      _logger = logger;
    }

    /// <summary>
    /// Entry point from a repository. It checks a broader administrator policy than the other
    /// actions, skips the admin-kind test and hands over to Account/SwitchRepository.
    /// ActiveDirectories then applies its own stricter checks after the switch.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> ActiveDirectoryFromRepository()
    {
      // A principal that no longer maps to a stored user gets the shared unauthorized view before
      // any policy is evaluated.
      var user = await _userManager.GetUserAsync(User);
      if (user == null)
      {
        return SharedUnauthorizedView();
      }

      // Failing the policy gives the forbidden view, not the unauthorized one, because the user is
      // known at this point.
      var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorRole")).Succeeded;
      if (!isAuthorized)
      {
        return SharedForbiddenView();
      }

      // The repository only has to exist here; its kind is not tested, and the redirect below
      // targets RepositoryMVHelper.PortalId whichever repository the user was in.
      var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
      if (repository == null)
      {
        return SharedNotFoundView();
      }

      // Sends the administrator through Account/SwitchRepository to the portal repository, and on
      // to the directories' list.
      return RedirectToAction("SwitchRepository", "Account", new { id = RepositoryMVHelper.PortalId, returnAction = "ActiveDirectories", returnController = "ManageAD" });

    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectories(CshtmlTableSetupData TableSetupData, CshtmlMessages Message = CshtmlMessages.None)
    {
      // Lists the configured directories as a sortable, filterable, paged table. The checks before
      // the list are the sequence every later action repeats: stored user, portal policy, existing
      // repository, admin kind.
      var user = await _userManager.GetUserAsync(User);
      if (user == null)
      {
        return SharedUnauthorizedView();
      }

      // From here on each action requires RequireAdministratorPortalRole; the repository checks
      // that follow add a second, data-based condition on top of the policy.
      var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
      if (!isAuthorized)
      {
        return SharedForbiddenView();
      }

      var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
      if (repository == null)
      {
        return SharedNotFoundView();
      }

      // Kind is stored as an int, so the enum member is cast for the comparison. A user who
      // satisfies the policy but stands in a non-admin repository is still forbidden.
      if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
      {
        return SharedForbiddenView();
      }


      // Materialized once, so CshtmlTable and the helpers that take IList all work on the same
      // in-memory list.
      var dataActiveDirectories = _activeDirectory.ActiveDirectories.ToList();

      // CshtmlTable takes a table name, the data, the incoming setup and two callbacks, and
      // returns the effective setup together with the processed list. The callbacks hand off to
      // this class's static sort and filter helpers.
      var (tableSetupActiveDirectories, resultActiveDirectories) = CshtmlTable("ManageADActiveDirectories", dataActiveDirectories, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            // As its KeyValuePair parameter shows, the filter helper gets one column key and its
            // criterion per call.
            return ActiveDirectoryDataFilter(inTableSetup, inList);
          }
        );


      // The processed list is cast to IEnumerable<ActiveDirectory> before paging. Page number and
      // size come from the effective setup, not the raw request, and that same setup goes to the
      // view, so its controls match the page shown.
      var adData = new ManageADMV()
      {
        DataActiveRepositories = ((IEnumerable<ActiveDirectory>)resultActiveDirectories).ToPagedResult<ActiveDirectory>((int)tableSetupActiveDirectories.Paging.PageNumber, (int)tableSetupActiveDirectories.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectories,
        Message = Message
      };

      return View(adData);
    }



    /// <summary>
    /// Shows an empty creation form in which only the path is filled in beforehand.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> ActiveDirectoryCreate()
    {
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      // Path starts with ActiveDirectoryMVHelper.PathPrefix instead of blank, so the form opens
      // with that prefix in place.
      var adData = new ManageADMV()
      {
        ActiveDirectory = new ActiveDirectory()
        {
          Path = ActiveDirectoryMVHelper.PathPrefix
        }
      };

      return View(adData);
    }

    /// <summary>
    /// Bind limits the posted fields to Name, Path, UserName and Password, so an Id sent in the
    /// form is ignored and the new record's Id never comes from the request.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectoryCreate([Bind("Name, Path, UserName, Password")] ActiveDirectory ActiveDirectoryData)
    {
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      // The posted data is wrapped in the view model before validation, so an invalid form and a
      // failed create both re-render with what was typed.
      var modelMV = new ManageADMV() { ActiveDirectory = ActiveDirectoryData };
      if (ModelState.IsValid)
      {
        // Runs only on a valid model state; the outcome is read from Succeeded rather than caught
        // as an exception.
        var identityResult = await _activeDirectory.CreateActiveDirectoryAsync(ActiveDirectoryData);
        if (identityResult.Succeeded)
        {
          // The redirect reads ActiveDirectoryData.Id after the create, so it relies on the create
          // call filling in the Id of the very object passed. The edit page then shows
          // SuccessfullyCreated.
          return RedirectToAction("ActiveDirectoryEdit", new { id = ActiveDirectoryData.Id, Message = CshtmlMessages.SuccessfullyCreated });
        }
        // The result's errors go to AddErrorsOld under the ManageADMV key, and the form is
        // rendered again below.
        AddErrorsOld(identityResult, "ManageADMV");
      }

      return View(modelMV);
    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectoryEdit(int Id, CshtmlMessages Message = CshtmlMessages.None)
    {
        // Loads one directory by its numeric id for editing. Message carries the outcome of a
        // preceding create or save, so the page can show it.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      // An unknown id ends in the not-found view only after all access checks have passed, so a
      // missing record is never reported to a caller without access.
      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        Message = Message
      };

      return View(adData);
    }

    /// <summary>
    /// Bind admits Id besides the four editable fields; Id only selects which stored record is
    /// changed.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectoryEdit([Bind("Id, Name, Path, UserName, Password")] ActiveDirectory ActiveDirectoryData)
    {
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var modelMV = new ManageADMV() { ActiveDirectory = ActiveDirectoryData };
      if (ModelState.IsValid)
      {
        // The stored record is reloaded and only the four fields below are copied onto it, so
        // anything else on the entity keeps its stored value whatever the form sends.
        var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(ActiveDirectoryData.Id);
        if (activeDirectory == null)
        {
          return SharedNotFoundView();
        }

        activeDirectory.Name = ActiveDirectoryData.Name;
        activeDirectory.Path = ActiveDirectoryData.Path;
        activeDirectory.UserName = ActiveDirectoryData.UserName;
        // Like the other three fields, Password is replaced by the posted value as it is, an empty
        // one included.
        activeDirectory.Password = ActiveDirectoryData.Password;

        var identityResult = await _activeDirectory.UpdateActiveDirectoryAsync(activeDirectory);
        if (identityResult.Succeeded)
        {
          // The anonymous member ActiveDirectoryData.Id becomes a route value named Id, which the
          // GET overload binds to its Id parameter.
          return RedirectToAction("ActiveDirectoryEdit", new { ActiveDirectoryData.Id, Message = CshtmlMessages.SuccessfullySaved });
        }
        AddErrorsOld(identityResult, "ManageADMV");
      }

      return View(modelMV);
    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectoryDelete(int Id, int BackButton = 0)
    {
        // Shows a confirmation page for one directory. BackButton is only passed through to the
        // view, here and on the later pages.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        BackButton = BackButton
      };

      return View(adData);
    }

    /// <summary>
    /// Deletes a directory together with everything recorded under it, in this order: links, then
    /// directory groups, then the directory itself.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectoryDelete([Bind("Id")] ActiveDirectory ActiveDirectoryData, int BackButton = 0)
    {
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(ActiveDirectoryData.Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      // Links go before their group and groups before the directory, so while the loop runs no
      // link points at a deleted group and no group at a deleted directory.
      var adGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);
      foreach (var adGroup in adGroups)
      {
        // The link ids are read before anything in this group is removed. Each id is resolved
        // through the group manager, because the removal call takes the application group itself.
        var appGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(adGroup);

        foreach (var appGroupId in appGroupIds)
        {
          // The results of these removals and of the group deletes are not inspected; only the
          // directory delete below decides between redirect and re-render.
          await _activeDirectory.RemoveIdentityDirectoryGroupAsync(adGroup, await _groupManager.FindByIdAsync(appGroupId));
        }

        await _activeDirectory.DeleteActiveDirectoryGroupAsync(adGroup);
      }


      var identityResult = await _activeDirectory.DeleteActiveDirectoryAsync(activeDirectory);
      if (identityResult.Succeeded)
      {
        return RedirectToAction("ActiveDirectories", new
        {
          Message = CshtmlMessages.SuccessfullyDeleted
        });
      }
      AddErrorsOld(identityResult, "ManageADMV");

      // On failure the confirmation page is shown again with the errors, while the directory
      // groups and links removed above stay removed.
      var adData = new ManageADMV() { ActiveDirectory = activeDirectory, BackButton = BackButton };
      return View(adData);    
    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroups(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Lists the groups already recorded for one directory, paged and filterable by name, as
        // the start page for adding or removing them.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      // The remove page lists the same source, and its POST resolves the chosen int ids through
      // FindActiveDirectoryGroupByIdAsync.
      var dataActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);

      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroups", dataActiveDirectoryGroups, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroupsAdd(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Offers the directory's groups that are not yet recorded, by querying the directory
        // itself with the stored path and credentials.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      // Setup builds the directory entry from the stored path, user name and password; only
      // GetAllGroups sits inside the try below.
      var activeDirectoryEntry = ActiveDirectoryHelper.Setup(activeDirectory.Path, activeDirectory.UserName, activeDirectory.Password);


      var signActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);
      // Starts as an empty list so the variable has a value before the try assigns the query
      // result.
      var dataActiveDirectoryGroups = new List<ActiveDirectoryGroup>();

      try
      {
        // Item1 of each returned tuple becomes the group's Name. These objects carry neither an id
        // nor a directory; they exist only as candidates for display.
        dataActiveDirectoryGroups = ActiveDirectoryHelper.GetAllGroups(activeDirectoryEntry).Select(g => new ActiveDirectoryGroup()
        {
          Name = g.Item1
        }).ToList();
      }
      catch (Exception ex)
      {
        // Any exception from the query is logged with the controller, action and method names, and
        // the shared error view replaces the page instead of an empty list.
        _logger.LogError(ex, "{Controller}/{Action}:{Method} => {Message}", GetType().Name, "ActiveDirectory_ActiveDirectoryGroupsAdd", "Get", "LDAP error");
        return SharedErrorView();
      }

      // Candidates whose Name exactly equals a recorded group's Name are dropped, and the match is
      // case-sensitive. With directory groups Sales and IT and IT recorded, only Sales is offered;
      // a recorded "it" would leave both.
      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroupsAdd", dataActiveDirectoryGroups.Where(ag => !signActiveDirectoryGroups.Any(sg => sg.Name == ag.Name)).ToList(), TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );


      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroupsAdd(int Id, string[] ActiveDirectoryGroups, int BackButton = 0)
    {
        // Creates a recorded directory group for each posted name. Names are posted instead of ids
        // because the candidates have no stored id yet.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }
      

      // An empty selection goes back to the picker with SelectedRequired, keeping Id and
      // BackButton in the route.
      if (ActiveDirectoryGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroupsAdd", new
        {
          Id,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }


      var activeDirectoryEntry = ActiveDirectoryHelper.Setup(activeDirectory.Path, activeDirectory.UserName, activeDirectory.Password);

      // A failed create adds its errors and moves on, so the remaining names are still tried;
      // groups created before a failure stay created.
      foreach (var name in ActiveDirectoryGroups)
      {
        var adGroup = new ActiveDirectoryGroup()
        {
          ActiveDirectory = activeDirectory,
          Name = name
        };

        var identityResult = await _activeDirectory.CreateActiveDirectoryGroupAsync(adGroup);
        if (!identityResult.Succeeded)
        {
          AddErrorsOld(identityResult, "ManageADMV");
          continue;
        }
      }


      // Only the model state's error count picks the destination. With none, the user returns to
      // the group list with SuccessfullyAdded; with any, back to the picker with ErrorAdding.
      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroups", new
        {
          Id,
          Message = CshtmlMessages.SuccessfullyAdded,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_ActiveDirectoryGroupsAdd", new
      {
        Id,
        Message = CshtmlMessages.ErrorAdding,
        BackButton
      });
    }


    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroupsRemove(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Shows the directory's recorded groups so some can be picked for removal; they come from
        // the same source as the group list page.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var activeDirectoryEntry = ActiveDirectoryHelper.Setup(activeDirectory.Path, activeDirectory.UserName, activeDirectory.Password);

      var dataActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);

      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroupsRemove", dataActiveDirectoryGroups, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );


      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroupsRemove(int Id, int[] ActiveDirectoryGroups, int BackButton = 0)
    {
        // Deletes the picked recorded groups, which are posted as numeric ids.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }


      // Same empty-selection rule as the add form, but redirecting to the remove picker.
      if (ActiveDirectoryGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroupsRemove", new
        {
          Id,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }


      foreach (var id in ActiveDirectoryGroups)
      {
        // An id that no longer resolves stops the whole request with the not-found view; groups
        // already deleted earlier in the loop stay deleted.
        var adGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(id);
        if (adGroup == null)
        {
          return SharedNotFoundView();
        }

        // A failed delete records its errors and the loop continues with the next id.
        var identityResult = await _activeDirectory.DeleteActiveDirectoryGroupAsync(adGroup);
        if (!identityResult.Succeeded)
        {
          AddErrorsOld(identityResult, "ManageADMV");
          continue;
        }
      }

      // With no errors the user returns to the group list with SuccessfullyRemoved; with any, back
      // to the picker with ErrorRemoving.
      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroups", new
        {
          Id,
          Message = CshtmlMessages.SuccessfullyRemoved,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_ActiveDirectoryGroupsRemove", new
      {
        Id,
        Message = CshtmlMessages.ErrorRemoving,
        BackButton
      });
    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroup_Groups(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Here Id names a recorded directory group, not a directory. The page lists the
        // application groups linked to that group.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectoryGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(Id);
      if (activeDirectoryGroup == null)
      {
        return SharedNotFoundView();
      }

      // Links are held as string application group ids, each resolved one by one below.
      var applicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(activeDirectoryGroup);
      IList<ApplicationGroup> groupsList = new List<ApplicationGroup>();

      foreach (var applicationGroupId in applicationGroupIds)
      {
        // A linked id with no group, or a group whose repository is gone, ends the whole page in
        // not-found rather than skipping that row.
        var group = await _groupManager.FindByIdAsync(applicationGroupId);
        if (group == null)
        {
          return SharedNotFoundView();
        }

        var repo = await _repositoryManager.FindByIdAsync(group.RepositoryId);
        if (repo == null)
        {
          return SharedNotFoundView();
        }

        // Each listed group gets its Repository object set from RepositoryId, so the table carries
        // more than the bare id.
        group.Repository = repo;
        groupsList.Add(group);
      }
      // Sorting and filtering come from ManageGroupController's static helpers, so these tables
      // behave like its group tables.
      var (tableSetupApplicationGroups, resultApplicationGroups) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroup_Groups", groupsList, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList);
          }
        );

      // The directory is taken from the group's ActiveDirectory navigation, because this page
      // receives no directory id.
      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectoryGroup.ActiveDirectory,
        ActiveDirectoryGroup = activeDirectoryGroup,
        DataApplicationGroups = ((IEnumerable<ApplicationGroup>)resultApplicationGroups).ToPagedResult<ApplicationGroup>((int)tableSetupApplicationGroups.Paging.PageNumber, (int)tableSetupApplicationGroups.Paging.PageSize),
        TableSetupData = tableSetupApplicationGroups,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroup_GroupsAdd(CshtmlTableSetupData TableSetupData, 
      int Id, 
      CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Offers the application groups of all repositories that are not yet linked to this
        // directory group.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectoryGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(Id);
      if (activeDirectoryGroup == null)
      {
        return SharedNotFoundView();
      }


      // The already linked groups are resolved first, with the same not-found rules as on the list
      // page.
      var signedApplicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(activeDirectoryGroup);
      IList<ApplicationGroup> signedGroups = new List<ApplicationGroup>();


      foreach (var applicationGroupId in signedApplicationGroupIds)
      {
        var group = await _groupManager.FindByIdAsync(applicationGroupId);
        if (group == null)
        {
          return SharedNotFoundView();
        }

        var repo = await _repositoryManager.FindByIdAsync(group.RepositoryId);
        if (repo == null)
        {
          return SharedNotFoundView();
        }

        group.Repository = repo;
        signedGroups.Add(group);
      }

      var allGroups = new List<ApplicationGroup>();
      // Then the groups of all repositories are gathered. Each group's repository is fetched again
      // by RepositoryId, and a missing one ends the page in not-found.
      var repositories = await _repositoryManager.GetRepositoriesAsync();
      // The loop variable cannot reuse the name repository, which is already declared in this
      // method.
      foreach (var repository2 in repositories)
      {
        var groups = await _groupManager.GetGroupsInRepoAsync(repository2);
        foreach (var group in groups)
        {
          var repo = await _repositoryManager.FindByIdAsync(group.RepositoryId);
          if (repo == null)
          {
            return SharedNotFoundView();
          }

          group.Repository = repo;
          allGroups.Add(group);
        }
      }

      // Except keeps the groups of allGroups that are not equal to a linked group under
      // ApplicationGroup's equality, and it also drops duplicates from the result.
      IList<ApplicationGroup> dataGroups = allGroups.Except(signedGroups).ToList();
        var (tableSetupApplicationGroups, resultApplicationGroups) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroup_GroupsAdd", dataGroups, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectoryGroup.ActiveDirectory,
        ActiveDirectoryGroup = activeDirectoryGroup,
        DataApplicationGroups = ((IEnumerable<ApplicationGroup>)resultApplicationGroups).ToPagedResult<ApplicationGroup>((int)tableSetupApplicationGroups.Paging.PageNumber, (int)tableSetupApplicationGroups.Paging.PageSize),
        TableSetupData = tableSetupApplicationGroups,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroup_GroupsAdd(int Id, string[] ApplicationGroups, int BackButton = 0)
    {
        // Links the posted application groups, given by string id, to the recorded directory group
        // named by Id.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectoryGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(Id);
      if (activeDirectoryGroup == null)
      {
        return SharedNotFoundView();
      }


      if (ApplicationGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_GroupsAdd", new
        {
          Id,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }


      foreach (var applicationGroupId in ApplicationGroups)
      {
        // An unknown group id stops the request with not-found, and links made earlier in the loop
        // remain.
        var applicationGroup = await _groupManager.FindByIdAsync(applicationGroupId);
        if (applicationGroup == null)
        {
          return SharedNotFoundView();
        }

        // A failed link adds its errors and the loop moves on to the next id.
        var identityResult = await _activeDirectory.AddIdentityDirectoryGroupAsync(activeDirectoryGroup, applicationGroup);
        if (!identityResult.Succeeded)
        {
          AddErrorsOld(identityResult, "ManageADMV");
          continue;
        }
      }

      // With no errors the user returns to the directory group's link list with SuccessfullyAdded.
      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_Groups", new
        {
          Id,
          Message = CshtmlMessages.SuccessfullyAdded,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_GroupsAdd", new
      {
        Id,
        Message = CshtmlMessages.ErrorAdding,
        BackButton
      });
    }


    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroup_GroupsRemove(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Lists the application groups linked to a directory group so some can be unlinked, with
        // the same resolution and not-found rules as the list page.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectoryGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(Id);
      if (activeDirectoryGroup == null)
      {
        return SharedNotFoundView();
      }
      var applicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(activeDirectoryGroup);

      IList<ApplicationGroup> groupsList = new List<ApplicationGroup>();

      foreach (var applicationGroupId in applicationGroupIds)
      {
        var group = await _groupManager.FindByIdAsync(applicationGroupId);
        if (group == null)
        {
          return SharedNotFoundView();
        }

        var repo = await _repositoryManager.FindByIdAsync(group.RepositoryId);
        if (repo == null)
        {
          return SharedNotFoundView();
        }

        group.Repository = repo;
        groupsList.Add(group);
      }
      var (tableSetupApplicationGroups, resultApplicationGroups) = CshtmlTable("ManageADActiveDirectory_ActiveDirectoryGroup_GroupsRemove", groupsList, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectoryGroup.ActiveDirectory,
        ActiveDirectoryGroup = activeDirectoryGroup,
        DataApplicationGroups = ((IEnumerable<ApplicationGroup>)resultApplicationGroups).ToPagedResult<ApplicationGroup>((int)tableSetupApplicationGroups.Paging.PageNumber, (int)tableSetupApplicationGroups.Paging.PageSize),
        TableSetupData = tableSetupApplicationGroups,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }


    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_ActiveDirectoryGroup_GroupsRemove(int Id, string[] ApplicationGroups, int BackButton = 0)
    {
        // Unlinks the posted application groups from the recorded directory group; both the
        // application groups and the directory group stay.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectoryGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(Id);
      if (activeDirectoryGroup == null)
      {
        return SharedNotFoundView();
      }


      if (ApplicationGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_GroupsRemove", new
        {
          Id,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }


      foreach (var applicationGroup in ApplicationGroups)
      {
        // Each posted id must still resolve to a group; otherwise the request stops with
        // not-found, after earlier unlinks have taken effect.
        var group = await _groupManager.FindByIdAsync(applicationGroup);
        if (group == null)
        {
          return SharedNotFoundView();
        }

        // The store answers null for a link that is no longer there, e.g. when the form is sent again.
        var deleteIdentityResult = await _activeDirectory.RemoveIdentityDirectoryGroupAsync(activeDirectoryGroup, group);
        // A property pattern never matches null, so a null result skips the error branch and
        // counts as removed.
        if (deleteIdentityResult is { Succeeded: false })
        {
          AddErrorsOld(deleteIdentityResult, "ManageADMV");
          continue;
        }
      }

      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_Groups", new
        {
          Id,
          Message = CshtmlMessages.SuccessfullyRemoved,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_ActiveDirectoryGroup_GroupsRemove", new
      {
        Id,
        Message = CshtmlMessages.ErrorRemoving,
        BackButton
      });
    }

    // -----------------------------------------------------------------

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_Groups(CshtmlTableSetupData TableSetupData, int Id, CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Lists all application groups of all repositories next to one directory, as the start of
        // the path from an application group to its directory groups.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var allRepositories = await _repositoryManager.GetRepositoriesAsync();
      var groupsList = new List<ApplicationGroup>();
      foreach (var allRepository in allRepositories)
      {
        var groups = await _groupManager.GetGroupsInRepoAsync(allRepository);
        foreach (var group in groups)
        {
          var repo = await _repositoryManager.FindByIdAsync(group.RepositoryId);
          if (repo == null)
          {
            return SharedNotFoundView();
          }

          group.Repository = repo;
          groupsList.Add(group);
        }
      }
      var (tableSetupApplicationGroups, resultApplicationGroups) = CshtmlTable("ManageADActiveDirectory_Groups", groupsList, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ManageGroupController.ApplicationGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        DataApplicationGroups = ((IEnumerable<ApplicationGroup>)resultApplicationGroups).ToPagedResult<ApplicationGroup>((int)tableSetupApplicationGroups.Paging.PageNumber, (int)tableSetupApplicationGroups.Paging.PageSize),
        TableSetupData = tableSetupApplicationGroups,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_Groups_ActiveDirectoryGroups(CshtmlTableSetupData TableSetupData, 
      int Id, 
      string ApplicationGroupId, 
      CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Shows which recorded groups of directory Id are linked to the application group
        // ApplicationGroupId.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var applicationGroup = await _groupManager.FindByIdAsync(ApplicationGroupId);
      if (applicationGroup == null)
      {
        return SharedNotFoundView();
      }


      // A recorded group is kept when one of its link ids equals the application group's Id,
      // compared as strings with ordinal ==. With group A linked to G1 and G2 and group B linked
      // to G2, viewing G1 keeps only A.
      var allActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);
      var signedActiveDirectoryGroups = new List<ActiveDirectoryGroup>();

      foreach (var adGroup in allActiveDirectoryGroups)
      {
        var applicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(adGroup);

        foreach (var applicationId in applicationGroupIds)
        {
          if (applicationId == applicationGroup.Id)
          {
            signedActiveDirectoryGroups.Add(adGroup);
          }
        }
      }

      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_Groups_ActiveDirectoryGroups", signedActiveDirectoryGroups, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        ApplicationGroup = applicationGroup,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_Groups_ActiveDirectoryGroupsAdd(CshtmlTableSetupData TableSetupData,
      int Id, string ApplicationGroupId,
      CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Offers the directory's groups, read live through LDAP, that are not yet linked to this
        // application group.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var applicationGroup = await _groupManager.FindByIdAsync(ApplicationGroupId);
      if (applicationGroup == null)
      {
        return SharedNotFoundView();
      }


      var activeDirectoryEntry = ActiveDirectoryHelper.Setup(activeDirectory.Path, activeDirectory.UserName, activeDirectory.Password);
      // Item1 of each tuple becomes a Name-only candidate, as on the directory's own group picker.
      var allActiveDirectoryGroups = ActiveDirectoryHelper.GetAllGroups(activeDirectoryEntry).Select(g => new ActiveDirectoryGroup()
      {
        Name = g.Item1
      }).ToList();


      var allGroupActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);
      var signedActiveDirectoryGroups = new List<ActiveDirectoryGroup>();

      foreach (var adGroup in allGroupActiveDirectoryGroups)
      {
        var applicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(adGroup);

        foreach (var applicationId in applicationGroupIds)
        {
          if (applicationId == applicationGroup.Id)
          {
            signedActiveDirectoryGroups.Add(adGroup);
          }
        }
      }

      // Only names linked to this application group are dropped, so a group that is recorded but
      // linked elsewhere is still offered. With LDAP groups A, B and C, A linked to G1 and B to
      // G2, viewing G1 offers B and C.
      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_Groups_ActiveDirectoryGroupsAdd", allActiveDirectoryGroups.Where(ag => !signedActiveDirectoryGroups.Any(sg => sg.Name == ag.Name)).ToList(), TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        ApplicationGroup = applicationGroup,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_Groups_ActiveDirectoryGroupsAdd(int Id, string ApplicationGroupId, string[] ActiveDirectoryGroups, int BackButton = 0)
    {
        // For each posted name, creates a recorded directory group under the directory and links
        // it to ApplicationGroupId.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }


      // The empty-selection redirect also carries ApplicationGroupId, so the picker reopens for
      // the same application group.
      if (ActiveDirectoryGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroupsAdd", new
        {
          Id,
          ApplicationGroupId,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }

      foreach (var name in ActiveDirectoryGroups)
      {
        // A new record is built from the name alone, even when a record with that name already
        // exists and is linked elsewhere; the create call's result decides what happens.
        var adGroup = new ActiveDirectoryGroup()
        {
          ActiveDirectory = activeDirectory,
          Name = name
        };
        
        var identityResult = await _activeDirectory.CreateActiveDirectoryGroupAsync(adGroup);
        if (!identityResult.Succeeded)
        {
          AddErrorsOld(identityResult, "ManageADMV");
          // A failed create skips the link step for that name through continue.
          continue;
        }
        
        {
          // The application group is looked up inside the loop, once per created group. An unknown
          // ApplicationGroupId stops the request with not-found after the first group has already
          // been created.
          var appGroup = await _groupManager.FindByIdAsync(ApplicationGroupId);
          if (appGroup == null)
          {
            return SharedNotFoundView();
          }

          // The link is made on the same object that was passed to the create call above.
          identityResult = await _activeDirectory.AddIdentityDirectoryGroupAsync(adGroup, appGroup);
          if (!identityResult.Succeeded)
          {
            AddErrorsOld(identityResult, "ManageADMV");
            continue;
          }
        }
      }

      // The success redirect goes to the list of this directory's groups that are linked to the
      // application group.
      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroups", new
        {
          Id,
          ApplicationGroupId,
          Message = CshtmlMessages.SuccessfullyAdded,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroupsAdd", new
      {
        Id,
        ApplicationGroupId,
        Message = CshtmlMessages.ErrorAdding,
        BackButton
      });
    }


    [HttpGet]
    public async Task<IActionResult> ActiveDirectory_Groups_ActiveDirectoryGroupsRemove(CshtmlTableSetupData TableSetupData,
      int Id, string ApplicationGroupId,
      CshtmlMessages Message = CshtmlMessages.None, int BackButton = 0)
    {
        // Lists the directory's recorded groups that are linked to this application group, the
        // same selection as the list page, so some can be removed.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }

      var applicationGroup = await _groupManager.FindByIdAsync(ApplicationGroupId);
      if (applicationGroup == null)
      {
        return SharedNotFoundView();
      }


      var allActiveDirectoryGroups = await _activeDirectory.GetActiveDirectoryGroupsInAD(activeDirectory);
      var signedActiveDirectoryGroups = new List<ActiveDirectoryGroup>();

      foreach (var adGroup in allActiveDirectoryGroups)
      {
        var applicationGroupIds = _activeDirectory.GetApplicationGroupIdsInADGroup(adGroup);

        foreach (var applicationId in applicationGroupIds)
        {
          if (applicationId == applicationGroup.Id)
          {
            signedActiveDirectoryGroups.Add(adGroup);
          }
        }
      }

      var (tableSetupActiveDirectory, resultActiveDirectory) = CshtmlTable("ManageADActiveDirectory_Groups_ActiveDirectoryGroupsRemove", signedActiveDirectoryGroups, TableSetupData,
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataSort(inTableSetup, inList);
          },
          (inTableSetup, inList, tableName) =>
          {
            return ActiveDirectoryGroupDataFilter(inTableSetup, inList);
          }
        );

      var adData = new ManageADMV()
      {
        ActiveDirectory = activeDirectory,
        ApplicationGroup = applicationGroup,
        DataActiveDirectoryGroups = ((IEnumerable<ActiveDirectoryGroup>)resultActiveDirectory).ToPagedResult<ActiveDirectoryGroup>((int)tableSetupActiveDirectory.Paging.PageNumber, (int)tableSetupActiveDirectory.Paging.PageSize),
        TableSetupData = tableSetupActiveDirectory,
        Message = Message,
        BackButton = BackButton
      };

      return View(adData);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> ActiveDirectory_Groups_ActiveDirectoryGroupsRemove(int Id, string ApplicationGroupId, int[] ActiveDirectoryGroups, int BackButton = 0)
    {
        // Detaches the picked directory groups from ApplicationGroupId, and deletes a group
        // outright when no other application group is linked to it.
        var user = await _userManager.GetUserAsync(User);
        if (user == null)
        {
          return SharedUnauthorizedView();
        }

        var isAuthorized = (await _authorizationService.AuthorizeAsync(User, "RequireAdministratorPortalRole")).Succeeded;
        if (!isAuthorized)
        {
          return SharedForbiddenView();
        }

        var repository = await _repositoryManager.FindByIdAsync(user.RepositoryId);
        if (repository == null)
        {
          return SharedNotFoundView();
        }

        if (repository.Kind != (int)Calvovia.AspNetCore.Identity.Enumerations.RepositoryKind.admin)
        {
          return SharedForbiddenView();
        }


      var activeDirectory = await _activeDirectory.FindActiveDirectoryByIdAsync(Id);
      if (activeDirectory == null)
      {
        return SharedNotFoundView();
      }


      if (ActiveDirectoryGroups.Length == 0)
      {
        return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroupsRemove", new
        {
          Id,
          ApplicationGroupId,
          Message = CshtmlMessages.SelectedRequired,
          BackButton
        });
      }


      foreach (var id in ActiveDirectoryGroups)
      {
        var adGroup = await _activeDirectory.FindActiveDirectoryGroupByIdAsync(id);
        if (adGroup == null)
        {
          return SharedNotFoundView();
        }

        // The directory group itself is deleted only when this application group is its last
        // link; while other application groups are linked to it, only this link is removed below.
        var identityResult = _activeDirectory.GetApplicationGroupIdsInADGroup(adGroup).All(appGroupId => appGroupId == ApplicationGroupId)
          ? await _activeDirectory.DeleteActiveDirectoryGroupAsync(adGroup)
          : Microsoft.AspNetCore.Identity.IdentityResult.Success;
        // All over an empty link list is true, so a group with no links is deleted as well. A
        // group linked to G1 and G2, seen from G1, gets Success here and loses only its G1 link
        // below.
        if (!identityResult.Succeeded)
        {
          AddErrorsOld(identityResult, "ManageADMV");
          continue;
        }
        
        {
          // Looked up again for each group; a missing application group stops the request with
          // not-found after earlier deletions have taken effect.
          var appGroup = await _groupManager.FindByIdAsync(ApplicationGroupId);
          if (appGroup == null)
          {
            return SharedNotFoundView();
          }

          // A deleted directory group took its link along: the store answers null for a link
          // that is no longer there.
          identityResult = await _activeDirectory.RemoveIdentityDirectoryGroupAsync(adGroup, appGroup);
          if (identityResult is { Succeeded: false })
          {
            AddErrorsOld(identityResult, "ManageADMV");
            continue;
          }
        }
      }

      // On success the user returns to this application group's directory group list with
      // SuccessfullyRemoved.
      if (ModelState.ErrorCount == 0)
      {
        return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroups", new
        {
          Id,
          ApplicationGroupId,
          Message = CshtmlMessages.SuccessfullyRemoved,
          BackButton
        });
      }

      return RedirectToAction("ActiveDirectory_Groups_ActiveDirectoryGroupsRemove", new
      {
        Id,
        ApplicationGroupId,
        Message = CshtmlMessages.ErrorRemoving,
        BackButton
      });
    }

    // -----------------------------------------------------------------

    public static IList<ActiveDirectory> ActiveDirectoryDataSort(CshtmlTableSetup InTableSetup, IList<ActiveDirectory> InList)
    {
      // Sorts only for the column names Name, Path and UserName; any other name, or none, returns
      // the list in the order received. Null values sort as empty strings, so they come first
      // ascending and last descending.
      if (InTableSetup.Sorting.Name == "Name")
      {
        // Asc selects OrderBy, and any other sorting type falls to OrderByDescending.
        InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Name ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Name ?? string.Empty).ToList();
      }
      else if (InTableSetup.Sorting.Name == "Path")
      {
        InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Path ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Path ?? string.Empty).ToList();
      }
      else if (InTableSetup.Sorting.Name == "UserName")
      {
        InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.UserName ?? string.Empty).ToList() : InList.OrderByDescending(x => x.UserName ?? string.Empty).ToList();
      }
      return InList;
    }
    /// <summary>
    /// Applies one column criterion by comparing upper-cased texts, which makes the match
    /// case-insensitive. A null field and a null search value both count as empty, and an unknown
    /// key or filter type returns the list unchanged.
    /// </summary>
    public static IList<ActiveDirectory> ActiveDirectoryDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<ActiveDirectory> InList)
    {
      if (InTableSetup.Key == "Name")
      {
        switch (InTableSetup.Value.Type)
        {
          case CshtmlTableFilteringType.equals:
            // For example, equals "ab" keeps "Ab" and "AB" but not "Abc"; an empty search keeps
            // only records whose Name is null or empty.
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.contains:
            // Contains with an empty search keeps every record, since every string contains the
            // empty string.
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_contains:
            // By the same rule, not_contains with an empty search removes every record.
            InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.starts_with:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.ends_with:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          default: break;
        }
      }
      else if (InTableSetup.Key == "Path")
      {
        switch (InTableSetup.Value.Type)
        {
          case CshtmlTableFilteringType.equals: InList = InList.Where(x => (x.Path ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.Path ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.contains:
            // Path filters work like the Name ones; contains "ou=staff" keeps a path holding
            // "OU=Staff".
            InList = InList.Where(x => (x.Path ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_contains:
            InList = InList.Where(x => !(x.Path ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.starts_with:
            InList = InList.Where(x => (x.Path ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.ends_with:
            InList = InList.Where(x => (x.Path ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          default: break;
        }
      }
      else if (InTableSetup.Key == "UserName")
      {
        switch (InTableSetup.Value.Type)
        {
          case CshtmlTableFilteringType.equals:
            InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_equals:
            InList = InList.Where(x => !(x.UserName ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.contains:
            InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_contains:
            InList = InList.Where(x => !(x.UserName ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.starts_with:
            InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.ends_with:
            InList = InList.Where(x => (x.UserName ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          default: break;
        }
      }

      return InList;
    }

    /// <summary>
    /// Groups sort only by Name; any other column leaves the incoming order.
    /// </summary>
    public static IList<ActiveDirectoryGroup> ActiveDirectoryGroupDataSort(CshtmlTableSetup InTableSetup, IList<ActiveDirectoryGroup> InList)
    {
      if (InTableSetup.Sorting.Name == "Name")
      {
        InList = InTableSetup.Sorting.Type == CshtmlTableSortingType.Asc ? InList.OrderBy(x => x.Name ?? string.Empty).ToList() : InList.OrderByDescending(x => x.Name ?? string.Empty).ToList();
      }

      return InList;
    }
    /// <summary>
    /// Uses the same matching rules as the directory filter, but recognizes only the Name key;
    /// starts_with "adm" keeps "Admins" and "ADM-Ops".
    /// </summary>
    public static IList<ActiveDirectoryGroup> ActiveDirectoryGroupDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<ActiveDirectoryGroup> InList)
    {
      if (InTableSetup.Key == "Name")
      {
        switch (InTableSetup.Value.Type)
        {
          case CshtmlTableFilteringType.equals:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_equals: InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.contains:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.not_contains:
            InList = InList.Where(x => !(x.Name ?? string.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.starts_with:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          case CshtmlTableFilteringType.ends_with:
            InList = InList.Where(x => (x.Name ?? string.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? string.Empty).ToUpper())).ToList(); break;
          default: break;
        }
      }

      return InList;
    }
}
