/*
 * Serves the history page and a JSON endpoint that returns the signed-in user's history as
 * produced by VisitedDetailManager.GetWeekHistoryForUserAsync. Only authenticated users can reach
 * either action.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.VisitedDetailManage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    public class HistoryController : Controller
    {
        private readonly VisitedDetailManager _visitedDetailManager;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        public HistoryController(VisitedDetailManager visitedDetailManager, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager)
        {
            _visitedDetailManager = visitedDetailManager;
            _userManager = userManager;
        }

        public IActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public async Task<JsonResult> Get()
        {
            var user = await _userManager.GetUserAsync(User);

            var historyIDictionary = await _visitedDetailManager.GetWeekHistoryForUserAsync(user);
            // The dictionary is first serialized to a string and then passed to Json, so the body
            // is a JSON string holding JSON text, and a client must parse it twice.
            var json = JsonSerializer.Serialize(historyIDictionary);
            return Json(json);
        }
    }
}
