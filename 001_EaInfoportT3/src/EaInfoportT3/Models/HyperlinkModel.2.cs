/*
 * Holds the data of one diagram hyperlink for a view: position, type, target, label, notes, and
 * the action the user picks.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models
{
    /// <summary>
    /// Model Hyperlink.cs is translated to  HyperlinkModel.cs to match ASP.NET Core
    /// </summary>
    public class HyperlinkModel
    {
        /// <summary>
        /// Holds the choices for SelectedAction; with no setter, each instance gets its own new
        /// list of Open and Edit.
        /// </summary>
        public List<string> Action { get; } = new List<string>() { "Open", "Edit" };

        public string DiagramGuid { get; set; }
        public string LeftPosition { get; set; }
        public string TopPosition { get; set; }
        public HyperlinkType HyperlinkType { get; set; }
        public string Link { get; set; }
        public string Alias { get; set; }
        public bool HideIcon { get; set; }
        public string Notes { get; set; }

        public string SelectedAction { get; set; }

    }
}
