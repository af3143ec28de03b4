/*
 * Options for DcomRepository: a relative temporary path and diagram zoom on both axes.
 */
namespace EaInfoportT3.Services.EaDcom
{
    public class DcomRepositoryOptions
    {
        public string RelativeTemporatyPatch { get; set; }
        public int DiagramZoomX { get; set; }
        public int DiagramZoomY { get; set; }
    }
}
