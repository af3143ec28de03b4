/*
 * Hyperlink data tied to a diagram by GUID, with string positions, type, target, alias, icon flag
 * and notes; Action starts as Open and Edit, and SelectedAction holds one choice.
 */
using System;
using System.Collections.Generic;

namespace EaInfoportT3.Models;

public class HyperlinkModel
{
    public string DiagramGuid { get; set; }

    public string LeftPosition { get; set; }

    public string TopPosition { get; set; }

    public HyperlinkType HyperlinkType { get; set; }

    public string Link { get; set; }

    public string Alias { get; set; }

    public bool HideIcon { get; set; }

    public string? Notes { get; set; }

    public List<string> Action { get; } =
    [
        "Open",
        "Edit"
    ];

    public string SelectedAction { get; set; }
}
