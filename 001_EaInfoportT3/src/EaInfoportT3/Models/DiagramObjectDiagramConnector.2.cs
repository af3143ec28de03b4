using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Models
{
    /// <summary>
    /// DiagramObject var TConnector og DiagramObject virkede ikke med Automapper ReverseMap/MapTwoWay
    /// </summary>
    public sealed class DiagramObjectDiagramConnector
    {
        /// <summary>
        /// Holds one connector with its two end objects and their diagram entries as a single unit.
        /// </summary>
        public TConnector con;
        public TObject start;
        public TObject end;
        public TDiagramLinks diob;
        public TDiagramObjects startDO;
        public TDiagramObjects endDO;
    }
}
