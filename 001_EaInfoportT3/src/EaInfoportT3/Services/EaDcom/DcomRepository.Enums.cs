/*
 * Private DcomRepository enums: image formats NONE -1, then EMF 0 through JPG 4; XML diagram
 * export modes 0 to 2.
 */
namespace EaInfoportT3.Services.EaDcom;

public partial class DcomRepository
{
    private enum DiagramImage
    {
        NONE = -1,
        EMF,
        BMP,
        GIF,
        PNG,
        JPG
    }

    private enum DiagramXml
    {
        Do_not_export_diagrams,
        Export_diagrams,
        Export_diagrams_along_with_alternate_images
    }
}
