using EaInfoportT3.Data;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

/// <summary>
/// EnterpriseArchitect repository without entity tracking for read-only operations
/// </summary>
public class EnterpriseArchitectStoreWithoutTracking : IEnterpriseArchitectStoreWithoutTracking
{
    private readonly IDetailDbContext Context;

    public EnterpriseArchitectStoreWithoutTracking(IDetailDbContext detailDbContext)
    {
        // Fails fast at construction so every query method can rely on a context being present.
        Context = detailDbContext ?? throw new ArgumentNullException(nameof(detailDbContext));
    }

    /// <summary>
    /// These properties read the context's sets on every access instead of caching them, so they
    /// always reflect the injected context.
    /// </summary>
    private DbSet<TDiagram> Diagrams => Context.TDiagram;

    private DbSet<TDiagramObjects> DiagramObjects => Context.TDiagramObjects;

    private DbSet<TObject> Objects => Context.TObject;

    private DbSet<TObjectProperties> ObjectProperties => Context.TObjectProperties;

    private DbSet<TAttribute> Attributes => Context.TAttribute;

    private DbSet<TOperation> Operations => Context.TOperation;

    private DbSet<TDiagramLinks> DiagramLinks => Context.TDiagramLinks;

    private DbSet<TConnector> Connectors => Context.TConnectors;

    /// <summary>
    ///     get a diagram by its guid
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public async Task<TDiagram?> GetDiagramByGuid(string guid)
    {
        // SingleOrDefaultAsync returns null when no diagram has this GUID and throws if more than
        // one matches.
        var query = Diagrams.Where(d => d.DiagramGUID == guid).AsNoTracking();
        var result = await query.SingleOrDefaultAsync();
        return result;
    }

    public async Task<IList<(TDiagramObjects, TObject)>> GetDiagramObjectsTupleByDiagramId(int diagramId)
    {
        // The join runs in the database and is materialised before being converted to value
        // tuples, because tuple construction is done in memory after ToListAsync. It is an inner
        // join, so diagram objects without a matching object row are omitted.
        return (await DiagramObjects.Join(
                Objects,
                @do => @do.ObjectID,
                o => o.ObjectID,
                (@do, o) => new
                {
                    @do, o
                })
            .Where(do_o => do_o.@do.DiagramID == diagramId)
            .AsNoTracking()
            .ToListAsync()).Select(x => (x.@do, x.o)).ToList();
    }

    /// <summary>
    ///     Get all TObjectProperties related to a TObject
    /// </summary>
    /// <param name="objectId"></param>
    /// <returns></returns>
    public async Task<IList<TObjectProperties>> GetObjectPropertiesByObjectId(int objectId)
    {
        var query = ObjectProperties.Where(op => op.ObjectID == objectId).AsNoTracking();
        var result = await query.ToListAsync();
        return result;
    }

    /// <summary>
    ///     Get all TAttributes relevant to a TObject
    /// </summary>
    /// <param name="objectId"></param>
    /// <returns></returns>
    public async Task<IList<TAttribute>> GetAttributesByObjectId(int objectId)
    {
        var query = Attributes.Where(a => a.ObjectID == objectId).AsNoTracking();
        var result = await query.ToListAsync();
        return result;
    }

    /// <summary>
    ///     Get all TOperations relevant to a TObject
    /// </summary>
    /// <param name="objectId"></param>
    /// <returns></returns>
    public async Task<IList<TOperation>> GetOperationsByObjectId(int objectId)
    {
        var query = Operations.Where(o => o.ObjectID == objectId).AsNoTracking();
        var result = await query.ToListAsync();
        return result;
    }

    /// <summary>
    ///     Get all TDiagramLinks for a TDiagram
    /// </summary>
    /// <param name="diagramId"></param>
    /// <returns></returns>
    public async Task<IList<TDiagramLinks>> GetDiagramLinksByDiagramId(int diagramId)
    {
        // Returns an empty list rather than null when the diagram has no links.
        var query = DiagramLinks.Where(dl => dl.DiagramId == diagramId).AsNoTracking();
        var result = await query.ToListAsync();
        return result;
    }

    public async Task<IList<(TDiagramLinks, TConnector)>> GetDiagramLinksTupleByDiagramId(int diagramId)
    {
        // Same pattern as the object join: an inner join on ConnectorId, so links whose connector
        // row is missing are left out, then tuples are built in memory.
        return (await DiagramLinks.Join(
            Connectors,
            dl => dl.ConnectorId,
            c => c.ConnectorId,
            (dl, c) => new
            {
                dl, c
            }).Where(do_o => do_o.dl.DiagramId == diagramId)
            .AsNoTracking()
            .ToListAsync())
            .Select(x => (x.dl, x.c))
            .ToList();
    }

    /// <summary>
    ///     Get all DiagramObjectDiagramConnector pairs for a given diagram
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public async Task<IList<DiagramObjectDiagramConnector>> GetDiagramObjectsDiagramLinksByDiagramGuid(
        string guid)
    {
        // One entry per link on the diagram: its connector, the connector's two end objects and,
        // where they are placed on this diagram, their diagram objects.
        var diagramId = await Diagrams.Where(d => d.DiagramGUID == guid).Select(d => d.DiagramID).FirstOrDefaultAsync();
        return await (from diob in DiagramLinks.Where(l => l.DiagramId == diagramId)
                      join con in Connectors on diob.ConnectorId equals con.ConnectorId
                      join start in Objects on con.Start_ObjectID equals start.ObjectID
                      join end in Objects on con.End_ObjectID equals end.ObjectID
                      select new DiagramObjectDiagramConnector
                      {
                          con = con,
                          start = start,
                          end = end,
                          diob = diob,
                          startDO = DiagramObjects.FirstOrDefault(d => d.DiagramID == diagramId && d.ObjectID == start.ObjectID),
                          endDO = DiagramObjects.FirstOrDefault(d => d.DiagramID == diagramId && d.ObjectID == end.ObjectID)
                      })
            .AsNoTracking()
            .ToListAsync();
    }
}
