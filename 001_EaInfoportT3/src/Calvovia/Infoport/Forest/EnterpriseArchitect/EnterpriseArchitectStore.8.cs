using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {

        /// <summary>
        /// Loads all diagrams that contain the element with the given GUID.
        /// </summary>
        /// <param name="guid">The GUID of the element</param>
        /// <param name="cancellationToken">A token to abort the task</param>
        /// <returns>A diagram branch for each diagram that contains the element</returns>
        public async Task<IList<RepoTreeBranchDiagram>> LoadElementDiagramList(string? guid, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            Logger.LogTrace("        {method} for {guid}", nameof(LoadElementDiagramList), guid);

            // Inner joins mean an unknown GUID gives an empty list. A diagram with several entries
            // for the element appears once per entry, because nothing removes duplicates.
            var dList = from o in Objects
                        join d_o in DiagramObjects
                            on o.ObjectID equals d_o.ObjectID
                        join d in Diagrams
                            on d_o.DiagramID equals d.DiagramID
                        where o.ObjectGUID == guid
                        select d;
            
            // Diagrams without a parent get ParentID 0, and the first constructor argument is
            // always null.
            var r = from dgr in dList
                select new RepoTreeBranchDiagram(null, dgr.DiagramGUID, dgr.DiagramID, dgr.ParentID??0, dgr.Name, dgr.Type, dgr.Stereotype, dgr.PackageID, dgr.ModifiedDate, dgr.Notes);

            // Both queries are deferred, so the database is only queried here.
            return await r.ToListAsync(cancellationToken);
        }
    }
}
