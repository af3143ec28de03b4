/*
 * Sets or clears the HideIcon flag in the style string of one element's placement on one diagram.
 * It finds that placement by joining diagram objects to their objects and diagrams, matching on
 * both GUIDs, rewrites the style and saves it.
 */
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

#nullable disable
namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
    public async Task<bool> EnableDisableIcons(string elementGuid, string diagramGuid, bool hideIcon, ControllerContext controllerContext, CancellationToken cancellationToken)
    {
        // SingleOrDefaultAsync yields null when nothing matches and throws if the element is
        // placed more than once on the diagram.
        var diaObj = await (from dObj in DiagramObjects
                join obj in Objects on dObj.ObjectID equals obj.ObjectID
                select new { dObj, obj }
            into dObj_obj
                join dia in Diagrams on dObj_obj.dObj.DiagramID equals dia.DiagramID
                select new { dObj_obj, dia }).Where(dObj_obj_dia => dObj_obj_dia.dObj_obj.obj.ObjectGUID == elementGuid && dObj_obj_dia.dia.DiagramGUID == diagramGuid)
            .SingleOrDefaultAsync(cancellationToken);
        // False tells the caller no placement matched and nothing was changed.
        if (diaObj == null) return false;
        // Removes any existing HideIcon entry from the style string, ending each kept "Key=value"
        // pair with ";" as the diagram code reads them, then appends the new one.
        diaObj.dObj_obj.dObj.ObjectStyle = string.Join("", (diaObj.dObj_obj.dObj.ObjectStyle ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Where(entry => !entry.StartsWith("HideIcon=", StringComparison.Ordinal)).Select(entry => entry + ";"));
        // Filtering first leaves exactly one flag, e.g. "A=1;HideIcon=0;" with hideIcon true
        // becomes "A=1;HideIcon=1;".
        diaObj.dObj_obj.dObj.ObjectStyle += hideIcon ? "HideIcon=1;" : "HideIcon=0;";
        // The rewritten style is written only here, saved with the request's user.
        await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        return true;
    }
}
