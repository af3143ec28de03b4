// Stand-in for Calvovia.EntArch.Canvas, the maker's diagram renderer (not served, and a renderer is
// not rebuilt): the members TreeManager calls. Render draws nothing on the image it is given, so
// the diagram image keeps its background; the diagram image then comes from the EA automation
// stand-in where that path is taken.
using System.Drawing;
using Calvovia.EntArch.Repository.Entity.Diagram;

namespace Calvovia.EntArch.Canvas.Gdi
{
    public class GdiDrawer
    {
        public GdiDrawer(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }
    }
}

namespace Calvovia.EntArch.Canvas.EntArch.Wrappers
{
    public class Theme
    {
    }

    public class DiagramCanvas
    {
        public DiagramCanvas(EntArchDiagram diagram, Gdi.GdiDrawer drawer, Theme theme)
        {
        }

        public void Render()
        {
        }
    }
}
