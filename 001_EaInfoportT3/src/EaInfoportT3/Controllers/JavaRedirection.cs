using EaInfoportT3.Models;
using Microsoft.AspNetCore.Identity;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;

namespace EaInfoportT3.Controllers
{
	/// <summary>
	/// This controller is used for redirect from old PHP to new intergrated Java.
	/// The given parameter will result in a redirect to corresponding Java view.
	/// </summary>
	public class JavaRedirection : Controller
	{
		public IActionResult Index(string module)
		{
			// The comparison is case-sensitive, so only the exact value "Repository" renders the
			// Java redirect view; every other value, including null, goes to the home page.
			if (module == "Repository")
                return View("../Shared/JavaRedirect");

			return RedirectToAction("Index", "Home");
		}
	}
}
