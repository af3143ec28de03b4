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
	/// Paremeter <b>force</b> is specifically for PHP redirects and not necesary.
	/// It should be removed after moving everything to the same standard.
	/// </summary>
	public class PhpRedirection : Controller
	{
		public IActionResult Index(string controller, string action, string id, bool force = false)
		{
			// Only id is passed on, as the guid the page reads; controller, action and force are
			// accepted but ignored, so every old link lands on the repository index.
			return RedirectToAction("Index", "Repository", new { guid = id });
		}
	}
}
