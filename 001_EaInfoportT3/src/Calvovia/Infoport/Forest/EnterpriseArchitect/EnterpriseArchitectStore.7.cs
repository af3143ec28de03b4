/*
 * Reads glossary terms and diagram contents from the repository via Entity Framework queries. Each
 * method first checks for cancellation and disposal, logs a trace entry, then builds a query that
 * runs only when ToListAsync materializes it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Filters;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    #region GlossaryLists
    public async Task<IList<IDictionary<string, object>>> GetGlossaryTerms(CancellationToken cancellationToken = new())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        Logger.LogTrace("        {method}", "GetGlossary");
        IQueryable<TGlossary> q = Glossary;
        
        // Each glossary row becomes a dictionary with the same four keys, so a term with empty
        // fields still yields all four entries.
        IQueryable<IDictionary<string, object>> lf = q.Select(term => new Dictionary<string, object>
        {
            { "Term", term.Term },
            { "Status", term.Status },
            { "Definition", term.Definition },
            { "Notes", term.Notes }
        });

        IList<IDictionary<string, object>> list = await lf.ToListAsync(cancellationToken);
        return list;

    }
    #endregion GlossaryLists
    
    #region LeafLists
    public async Task<IList<RepoTreeBranchElement>> LoadDiagramElementList (string guid, CancellationToken cancellationToken = new())
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        Logger.LogTrace("        {method} for {guid}", "LoadDiagramElementList", guid);
        
        // Links the diagram to its objects through the diagram-object rows. An object listed twice
        // on the diagram comes back twice, and an unknown GUID gives an empty list.
        var q = from d in Diagrams
            join d_o in DiagramObjects on d.DiagramID equals d_o.DiagramID
            join o in Objects on d_o.ObjectID equals o.ObjectID
            where d.DiagramGUID == guid
            select o;

        // The first constructor argument is null for every element.
        IQueryable<RepoTreeBranchElement> lf /* list fragment */ = q
            .Select(elm => new RepoTreeBranchElement(null, elm.ObjectGUID, elm.ObjectID, elm.ParentID,
                elm.Name, elm.Type, elm.Stereotype, elm.PackageID, elm.DiagramID, elm.Tpos, elm.Ntype));

        IList<RepoTreeBranchElement> list = await lf.ToListAsync(cancellationToken);
        return list;

    }

    #endregion LeafLists
}
