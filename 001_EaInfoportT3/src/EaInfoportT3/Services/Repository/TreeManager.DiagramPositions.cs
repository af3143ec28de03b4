using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// The places of the diagram's elements on its image, and the diagram point at the image's
        /// top left corner. EA keeps t_diagramobjects rectangles with y growing upwards from 0 at the
        /// top (negative downwards); the image starts at the leftmost and topmost element. scale is
        /// the zoom in percent per axis (the image generator's scale size); an empty size is 100%.
        /// No such diagram gives no positions.
        /// </summary>
        public (ICollection<DiagramPosition> positions, Point offset) GetDiagramPositions(int repo, string diagramGuid, Size scale = default)
        {
            var entArch = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;
            var diagram = entArch.GetDiagramAsync(diagramGuid).Result;
            if (diagram == null) return (new List<DiagramPosition>(), new Point());

            var objects = diagram.GetDiagramObjectsAsync().Result;
            if (objects.Count == 0) return (new List<DiagramPosition>(), new Point());

            double sx = (scale.Width == 0 ? 100 : scale.Width) / 100.0;
            double sy = (scale.Height == 0 ? 100 : scale.Height) / 100.0;
            // Diagram rectangles as (left, top) with top measured downwards from the diagram's top.
            var boxes = objects.Select(o => (o.ObjectID, Left: Math.Min(o.Rectangle.Left, o.Rectangle.Right),
                Top: -Math.Max(o.Rectangle.Top, o.Rectangle.Bottom),
                Width: Math.Abs(o.Rectangle.Right - o.Rectangle.Left), Height: Math.Abs(o.Rectangle.Top - o.Rectangle.Bottom))).ToList();
            var offset = new Point(boxes.Min(b => b.Left), boxes.Min(b => b.Top));

            var positions = new List<DiagramPosition>();
            foreach (var box in boxes)
            {
                var element = entArch.GetElementAsync(box.ObjectID).Result;
                if (element == null) continue;
                positions.Add(new DiagramPosition
                {
                    ObjectGUID = element.Guid,
                    TargetGUID = element.Guid,
                    Rectangle = new Rectangle((int)Math.Round((box.Left - offset.X) * sx), (int)Math.Round((box.Top - offset.Y) * sy),
                        (int)Math.Round(box.Width * sx), (int)Math.Round(box.Height * sy))
                });
            }
            return (positions, offset);
        }
    }
}
