using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    // GET: Php
    public class PhpController : CalvoviaController
    {
        /// <summary>
        /// Forwards legacy script-style links to the repository page, keeping the requested Id.
        /// </summary>
        public IActionResult Index(string Id)
        {
            // The page reads the element as guid; a null Id still redirects, just without it.
            return RedirectToAction("Index", "Repository", new { guid = Id });
        }
    }
}
