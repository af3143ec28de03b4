using System;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The forbidden and not-found answers of the repository pages, as a full page, as the body of
    /// an Ajax call or as a message inside a page.
    /// </summary>
    public static class InfoportController
    {
        public enum View
        {
            FullPage,
            Ajax,
            Message
        }

        public enum Access
        {
            Page,
            Show
        }

        public static IActionResult ForbiddenView(this Controller controller, View view, Access access)
        {
            return Page(controller, view, "/Views/Calvovia/HtmlCodes/Forbidden.cshtml", null, 403);
        }

        /// <summary>
        /// The not-found page; name, when given, is the localizer key of what was not found.
        /// </summary>
        public static IActionResult NotFoundView(this Controller controller, View view, string name)
        {
            return Page(controller, view, "/Views/Shared/NotFound.cshtml", Tuple.Create(controller, view, name), 404);
        }

        private static IActionResult Page(Controller controller, View view, string path, object model, int status)
        {
            if (view == View.FullPage)
            {
                var page = controller.View(path, model);
                page.StatusCode = status;
                return page;
            }

            var part = controller.PartialView(path, model);
            part.StatusCode = status;
            return part;
        }
    }
}
