using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The default route's home page and the status page that the status-code pages re-execute.
    /// </summary>
    public class HomeController : Controller
    {
        [Authorize]
        public IActionResult Index()
        {
            return View();
        }

        [AllowAnonymous]
        public new IActionResult StatusCode(int statusCode)
        {
            return View(statusCode);
        }
    }
}
