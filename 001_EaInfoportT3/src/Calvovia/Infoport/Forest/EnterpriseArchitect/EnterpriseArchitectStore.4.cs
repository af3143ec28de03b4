using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{

    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {

        #region Public Methods

        #region Get

        public async Task<bool> HideElementOnDiagram(String elementGuid, String diagramGuid,
            CancellationToken cancellationToken, bool hideIcon, ControllerContext controllerContext)
        {
            // SingleOrDefaultAsync throws if the element is placed more than once on that diagram,
            // and returns null if it is not placed there.
            var query = await
                (from diagramObject in DiagramObjects
                 join obj in Objects on diagramObject.ObjectID equals obj.ObjectID
                 join diag in Diagrams on diagramObject.DiagramID equals diag.DiagramID
                 where (obj.ObjectGUID == elementGuid) && diag.DiagramGUID == diagramGuid
                 select new {dObj = diagramObject, dia = diag, obj }).SingleOrDefaultAsync(cancellationToken);

            if (query is not null)
            {
                // This appends to ObjectStyle and does not replace an earlier HideIcon entry, so
                // each call makes the string longer.
                query.dObj.ObjectStyle += hideIcon ? "HideIcon=1;" : "HideIcon=0;";
                
                await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
                return true;
            }

            // The element is not on this diagram, or a GUID matched nothing.
            return false;
        }


        #endregion

        #endregion
    }
}
