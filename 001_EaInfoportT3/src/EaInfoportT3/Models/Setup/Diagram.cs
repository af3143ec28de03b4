/*
 * Holds the ArtefactTooltip switches, the only diagram setting here.
 */
namespace EaInfoportT3.Models.Setup
{
    public class Diagram
    {
        public ArtefactTooltip ArtefactTooltip { get; set; }
    }
}
