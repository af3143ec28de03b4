using System.Drawing;

namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// Where an element stands on a diagram image, in image pixels.
    /// </summary>
    public class DiagramPosition
    {
        public string ObjectGUID { get; set; }

        /// <summary>
        /// The element's object id, the key Repository/UpdateDiagramPosition moves it by.
        /// </summary>
        public int ObjectID { get; set; }

        /// <summary>
        /// The GUID a click on the position opens: the element's own.
        /// </summary>
        public string TargetGUID { get; set; }

        public Rectangle Rectangle { get; set; }
    }
}
