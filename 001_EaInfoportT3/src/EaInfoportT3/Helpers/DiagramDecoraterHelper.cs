using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace EaInfoportT3.Helpers
{
    /// <summary>
    /// The masks laid over a diagram image: plain SVG markup, one group per shape in the image's
    /// coordinates, each an invisible rectangle over the shape with the names given as text.
    /// </summary>
    public static class DiagramDecoraterHelper
    {
        private const int LineHeight = 12;

        /// <summary>Each shape with a line for each group of related elements that has any ("Referenced: Order").</summary>
        public static string DecorateElements(IEnumerable<(Rectangle Rectangle, IEnumerable<string> Supported, IEnumerable<string> Input, IEnumerable<string> Referenced, IEnumerable<string> Output)> elements) =>
            string.Join("\n", elements.Select(e => Shape("element", e.Rectangle,
                new[] { ("Supported", e.Supported), ("Input", e.Input), ("Referenced", e.Referenced), ("Output", e.Output) }
                    .Select(group => (Name: group.Item1, Names: group.Item2.ToList()))
                    .Where(group => group.Names.Count > 0)
                    .Select((group, line) => new XElement("text", new XAttribute("class", group.Name.ToLowerInvariant()),
                        new XAttribute("x", e.Rectangle.X + 2), new XAttribute("y", e.Rectangle.Y + LineHeight * (line + 1)),
                        $"{group.Name}: {string.Join(", ", group.Names)}")))));

        /// <summary>
        /// Each pool, then each lane, with its name in its header: across the top of an upright
        /// (vertical) partition, else turned up along its left side.
        /// </summary>
        public static string DecoratePoolsAndLanes(IEnumerable<(Rectangle Rectangle, string Name, bool IsVerticalPartition)> pools, IEnumerable<(Rectangle Rectangle, string Name, bool IsVerticalPartition)> lanes) =>
            string.Join("\n", pools.Select(pool => Partition("pool", pool)).Concat(lanes.Select(lane => Partition("lane", lane))));

        private static string Partition(string kind, (Rectangle Rectangle, string Name, bool IsVerticalPartition) partition)
        {
            var r = partition.Rectangle;
            var (x, y, turn) = partition.IsVerticalPartition ? (r.X + r.Width / 2, r.Y + LineHeight, "") : (r.X + LineHeight, r.Y + r.Height / 2, " rotate(-90)");
            return Shape(kind, r, new XElement("text", new XAttribute("text-anchor", "middle"),
                new XAttribute("transform", $"translate({x},{y}){turn}"), partition.Name));
        }

        // XElement writes the names as escaped markup.
        private static string Shape(string kind, Rectangle r, object content) =>
            new XElement("g", new XAttribute("class", kind),
                new XElement("rect", new XAttribute("x", r.X), new XAttribute("y", r.Y), new XAttribute("width", r.Width),
                    new XAttribute("height", r.Height), new XAttribute("fill", "#fff"), new XAttribute("fill-opacity", 0)),
                content).ToString(SaveOptions.DisableFormatting);
    }
}
