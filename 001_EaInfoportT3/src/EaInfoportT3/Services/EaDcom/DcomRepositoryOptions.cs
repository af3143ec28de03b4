/*
 * Diagram zoom on X and Y plus a relative temporary path.
 */
namespace EaInfoportT3.Services.EaDcom;

public class DcomRepositoryOptions
{
    public int DiagramZoomX { get; set; }
    public int DiagramZoomY { get; set; }
    public string RelativeTemporatyPatch { get; set; }
}
