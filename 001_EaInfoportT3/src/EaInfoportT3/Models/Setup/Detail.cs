/*
 * Nests Detail, Diagram and ArtefactTooltip; the last holds three flags for tooltip name, note and
 * decoration.
 */
namespace EaInfoportT3.Models.Setup;

public class Detail
{
    public Diagram Diagram { get; set; }
}

public class Diagram
{
    public ArtefactTooltip ArtefactTooltip { get; set; }
}

public class ArtefactTooltip
{
    public bool Name { get; set; }
    public bool Note { get; set; }
    public bool Decorate { get; set; }
}
