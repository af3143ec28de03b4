/*
 * Sets the HideIcon flag in one element's style on one diagram, finding the placement by element
 * and diagram GUIDs, then saves with the request's user. It returns whether a placement was found.
 */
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
            // SingleOrDefaultAsync yields null when the element is not on that diagram, and throws
            // if the join matches more than one row, such as the same element placed twice.
            var query = await
                (from diagramObject in DiagramObjects
                 join obj in Objects on diagramObject.ObjectID equals obj.ObjectID
                 join diag in Diagrams on diagramObject.DiagramID equals diag.DiagramID
                 where (obj.ObjectGUID == elementGuid) && diag.DiagramGUID == diagramGuid
                 select new {dObj = diagramObject, dia = diag, obj }).SingleOrDefaultAsync(cancellationToken);

            if (query is not null)
            {
                // This removes any earlier HideIcon entry from ObjectStyle, ends each kept "Key=value"
                // pair with ";" as the diagram code reads them, and appends the new one.
                query.dObj.ObjectStyle = string.Join("", (query.dObj.ObjectStyle ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
                    .Where(entry => !entry.StartsWith("HideIcon=", StringComparison.Ordinal)).Select(entry => entry + ";"))
                    + (hideIcon ? "HideIcon=1;" : "HideIcon=0;");
                
                // Only this call persists the ObjectStyle edit; controllerContext needs an
                // HttpContext so its User can be passed on.
                await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
                return true;
            }

            // With no matching placement, nothing is changed or saved.
            return false;
        }


        #endregion

        #endregion
    }
}
