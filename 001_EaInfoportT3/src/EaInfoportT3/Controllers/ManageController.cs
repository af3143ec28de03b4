using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Named by the views only as the key of their localizer (IHtmlLocalizer&lt;ManageController&gt;).
    /// </summary>
    public class ManageController : Controller
    {
    }
}
