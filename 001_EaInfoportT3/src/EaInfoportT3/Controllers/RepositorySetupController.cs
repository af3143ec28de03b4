/*
 * Lets a signed-in user view and change two display preferences stored on their own user row.
 * UserPreferences_Get finds the row whose UserName matches the current identity name and copies
 * its preference columns into a UserPreferences model for the view. UserPreferences_Set writes the
 * posted ElementFilter and ShowStereotype back to that row, then redirects to the read action.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.Setup;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace EaInfoportT3.Controllers
{
	public class RepositorySetupModels
	{
		public IEnumerable<DetailBundle> DetailBundles;

		public IEnumerable<DetailBundle_DetailItem> DetailBundle_DetailItems;
	}

	public class RepositorySetupController : Controller
	{
		private readonly InfoportDbContext _context;
		private readonly UserManager<ApplicationUser> _userManager;
		private readonly RoleManager<ApplicationRole> _roleManager;
		private readonly InfoportManager _infoportManager;

		public RepositorySetupController(
			InfoportDbContext context,
			InfoportManager infoportManager,
			UserManager<ApplicationUser> userManager,
            RoleManager<ApplicationRole> roleManager)
		{
			_context = context;
			_userManager = userManager;
            _roleManager = roleManager;
			_infoportManager = infoportManager;
		}

		/// <summary>
		/// Returns the current users preferences.
		/// </summary>
		[Authorize(Policy = "RequireRepositoryTreeRole")]
		public async Task<IActionResult> UserPreferences_Get(string id)
		{
			var userName = User.Identity.Name;
			// SingleAsync throws if no user or more than one user has this name, so the action
			// needs a signed-in user whose name matches exactly one row.
			var user = await _context.Users.Where(u => u.UserName == userName).SingleAsync();

			var userPreferences = new UserPreferences
			{
				Id = user.Id,
				ElementFilter = user.Preferences_ElementFilter,
				ShowStereotype = user.Preferences_ShowStereotype
			};

			return View(userPreferences);
		}

		/// <summary>
		/// Setting the new user preferences.
		/// </summary>
		[Authorize]
		public async Task<IActionResult> UserPreferences_Set(string id, [Bind("Id,ElementFilter,ShowStereotype,AsInEA")] UserPreferences userPreferences)
		{
			var userName = User.Identity.Name;
			var user = await _context.Users.Where(u => u.UserName == userName).SingleAsync();

			// Only these two flags are stored. The posted Id and AsInEA are bound but not written,
			// and the row is chosen by identity name, not by Id.
			user.Preferences_ElementFilter = userPreferences.ElementFilter;
			user.Preferences_ShowStereotype = userPreferences.ShowStereotype;

			await _context.SaveChangesAsync();

			// Redirecting to the read action reloads the stored values instead of showing the
			// posted form again.
			return RedirectToAction("UserPreferences_Get");
		}
	}

	/// <summary>
	/// Both actions use this view model. Get fills Id, ElementFilter and ShowStereotype from the
	/// user row and leaves AsInEA false.
	/// </summary>
	public class UserPreferences
	{
		/// <summary>
		/// Care: ASP Core 2 will not POST without all Bind("") members.
		/// </summary>
		public string Id { get; set; }

		public bool ElementFilter { get; set; }

		public bool ShowStereotype { get; set; }

		public bool AsInEA { get; set; }
	}
}
