/*
 * Hyperlink target kinds with explicit values 0 to 6 that reordering will not change.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models;

public enum HyperlinkType
{
    Attribute = 0,
    Diagram = 1,
    Element = 2,
    Operation = 3,
    Package = 4,
    File = 5,
    WebSite = 6,
}
