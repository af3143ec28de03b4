/*
 * Row of table diagram_boundary: a rectangle given by X, Y, With and Height on the diagram named
 * by DiagramGUID, with position and sequence values, an object's GUID, name and type, and a target
 * GUID.
 */
using Calvovia.Models.Publication;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Infoport
{
    [Table("diagram_boundary")]
    public class DiagramBoundary
    {

        public int ID { get; set; }

        public string DiagramGUID { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int With { get; set; }

        public int Height { get; set; }

        public int Position { get; set; }

        public int Sequence { get; set; }

        public string ObjectGUID { get; set; }

        public string TargetGUID { get; set; }

        public string ObjectName { get; set; }

        public string ObjectType { get; set; }
    }
}
