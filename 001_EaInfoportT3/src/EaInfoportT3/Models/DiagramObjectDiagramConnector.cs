using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Models;

/// <summary>
/// Not that great. I just needed a collection holding all the information to connector a DiagramObject with a DiagramObject.
/// This happens by finding it through the Repository and the collection is used to find root nodes.
/// </summary>
public sealed class DiagramObjectDiagramConnector
{
    public TConnector con;
    public TObject start;
    public TObject end;
    public TDiagramLinks diob;
    /// <summary>
    /// Only startDO and endDO are declared nullable, so readers must allow for null there.
    /// </summary>
    public TDiagramObjects? startDO;
    public TDiagramObjects? endDO;
}
