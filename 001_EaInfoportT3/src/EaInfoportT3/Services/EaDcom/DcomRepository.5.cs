/*
 * Declares two private enums for DcomRepository: how diagrams are exported to XML, and which image
 * format to use, where NONE is -1 and formats start at 0.
 */
using System.Security;

namespace EaInfoportT3.Services.EaDcom
{
    public partial class DcomRepository
    {
        private enum DiagramXml
        {
            Do_not_export_diagrams,
            Export_diagrams,
            Export_diagrams_along_with_alternate_images
        }

        private enum DiagramImage
        {
            NONE = -1,
            EMF = 0,
            BMP = 1,
            GIF = 2,
            PNG = 3,
            JPG = 4
        }
    }
}
