/*
 * Declares asynchronous reads of diagram data, keyed by a diagram guid or an integer id. They
 * return single entities, lists, or pairs joining a diagram object or link to its object or
 * connector.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public interface IEnterpriseArchitectStoreWithoutTracking
    {
        Task<TDiagram> GetDiagramByGuid(string guid);
        /// <summary>
        /// Each tuple pairs a diagram placement row with the object it places.
        /// </summary>
        Task<IList<(TDiagramObjects, TObject)>> GetDiagramObjectsTupleByDiagramId(int diagramId);
        Task<IList<TObjectProperties>> GetObjectPropertiesByObjectId(int objectId);
        Task<IList<TAttribute>> GetAttributesByObjectId(int objectId);
        Task<IList<TOperation>> GetOperationsByObjectId(int objectId);
        Task<IList<TDiagramLinks>> GetDiagramLinksByDiagramId(int diagramId);
        Task<IList<(TDiagramLinks, TConnector)>> GetDiagramLinksTupleByDiagramId(int diagramId);
        Task<IList<DiagramObjectDiagramConnector>> GetDiagramObjectsDiagramLinksByDiagramGuid(string guid);
    }
}
