/*
 * Wraps the Diagram settings, which in turn hold the ArtefactTooltip switches.
 */
namespace EaInfoportT3.Models.Setup
{
    public class Detail
    {
        public Diagram Diagram { get; set; }
    }

}
