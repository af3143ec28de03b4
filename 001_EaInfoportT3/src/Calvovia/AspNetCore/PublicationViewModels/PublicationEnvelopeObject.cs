/*
 * One clickable object in an envelope. The strings default to empty and Envelope to a new
 * instance, so views need no null checks.
 */
using System.Drawing;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Detail
    /// </summary>
    public class PublicationEnvelopeObject
    {
        // Velikost
        public Rectangle Coords { get; set; }
        public int ObjectId { get; set; }
        public Models.Publication.Envelope Envelope { get; set; } = new Models.Publication.Envelope();
        public string Tooltip { get; set; } = "";
        public string Target { get; set; } = "";
    }
}
