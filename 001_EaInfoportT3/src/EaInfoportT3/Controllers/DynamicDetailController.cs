namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// The views name it as the key of their localizer (IHtmlLocalizer&lt;DynamicDetailController&gt;);
    /// its actions, with the controller base, are in DynamicDetailController.Actions.cs.
    /// </summary>
    public partial class DynamicDetailController
    {
    }
}
