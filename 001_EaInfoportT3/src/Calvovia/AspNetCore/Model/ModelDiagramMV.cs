/*
 * Model for a diagram view: the diagram node, option lists keyed by name, a message, a drawing
 * offset (Point), a scale held as a width/height Size, and a view number.
 */
using EaInfoportT3.Models.RepositoryViewModels;
using System.Collections.Generic;
using System.Drawing;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    public class ModelDiagramMV
    {
        public RepoTreeNodeDiagram Diagram { get; set; }
        public IDictionary<string, IDictionary<string, string>> SelectList { get; set; } = new Dictionary<string, IDictionary<string, string>>();
        public CshtmlMessages Message { get; set; }
        public Point Offset { get; set; }
        public Size Scale { get; set; }
        public int View { get; set; }
    }
}
