using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Named by the views only as the key of their localizer (IHtmlLocalizer&lt;ModelSetupController&gt;).
    /// </summary>
    public class ModelSetupController : Controller
    {
    }
}
