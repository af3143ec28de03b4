/*
 * Exposes two fixed note strings, each a "Type=" entry ending in a semicolon.
 */
namespace Calvovia.EAInfoport.TaggedValues;

public class ReferenceTagNotes
{
    public static string DiagramRef => "Type=DiagramRef;";

    public static string RefGUID => "Type=RefGUID;";
}
