using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Named by the views only as the key of their localizer (IHtmlLocalizer&lt;ManageRepoController&gt;).
    /// </summary>
    public class ManageRepoController : Controller
    {
    }
}
