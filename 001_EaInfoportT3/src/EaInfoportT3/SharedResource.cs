namespace EaInfoportT3
{
    /// <summary>
    /// Marker type for the localizer shared by all views (SharedLocalizer, ValidatorLocalizer).
    /// </summary>
    public class SharedResource
    {
    }
}
