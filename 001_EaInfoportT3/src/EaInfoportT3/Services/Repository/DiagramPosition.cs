using System.Drawing;

namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// Where an element stands on a diagram image, in image pixels.
    /// </summary>
    public class DiagramPosition
    {
        public string ObjectGUID { get; set; }

        public Rectangle Rectangle { get; set; }
    }
}
