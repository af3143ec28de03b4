/*
 * Plain settings holder: two integer diagram zoom values and one string, RelativeTemporatyPatch.
 */
namespace EaInfoportT3.Services.EaDcom
{
    public class DcomReposotoryOptions
    {
        public int DiagramZoomX { get; set; }
        public int DiagramZoomY { get; set; }
        public string RelativeTemporatyPatch { get; set; }

    }
}
