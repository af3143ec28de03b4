/*
 * Holds three boolean switches, Name, Note and Decorate, for artefact tooltips.
 */
namespace EaInfoportT3.Models.Setup
{

    public class ArtefactTooltip
    {
        public bool Name { get; set; }
        public bool Note { get; set; }
        public bool Decorate { get; set; }
    }
}
