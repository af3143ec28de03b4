using System.Collections.Generic;
using System.Security.Claims;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore
    {
        /// <summary>
        /// Moves elements on a diagram: positions maps an element's object id to its new "Left",
        /// "Right", "Top" and "Bottom" (EA diagram coordinates). Ids not on the diagram are skipped.
        /// </summary>
        public virtual async Task UpdateDiagramObjectPositionsAsync(string diagramGuid, IDictionary<int, Dictionary<string, string>> positions, string userId, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            var diagramId = await Diagrams.Where(d => d.DiagramGUID == diagramGuid).Select(d => d.DiagramID).FirstOrDefaultAsync(cancellationToken);
            var ids = positions.Keys.ToList();
            var rows = await DiagramObjects.Where(o => o.DiagramID == diagramId && ids.Contains(o.ObjectID)).ToListAsync(cancellationToken);
            foreach (var row in rows)
            {
                var p = positions[row.ObjectID];
                row.RectLeft = int.Parse(p["Left"]);
                row.RectRight = int.Parse(p["Right"]);
                row.RectTop = int.Parse(p["Top"]);
                row.RectBottom = int.Parse(p["Bottom"]);
            }
            await Context.SaveChangesAsync(UserOf(userId), cancellationToken);
        }

        /// <summary>
        /// Takes an element off a diagram (its t_diagramobjects rows); the element itself stays.
        /// </summary>
        public virtual async Task DeleteDiagramObjectAsync(string diagramGuid, string elementGuid, string userId, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            var diagramId = await Diagrams.Where(d => d.DiagramGUID == diagramGuid).Select(d => d.DiagramID).FirstOrDefaultAsync(cancellationToken);
            var objectId = await Objects.Where(o => o.ObjectGUID == elementGuid).Select(o => o.ObjectID).FirstOrDefaultAsync(cancellationToken);
            DiagramObjects.RemoveRange(await DiagramObjects.Where(o => o.DiagramID == diagramId && o.ObjectID == objectId).ToListAsync(cancellationToken));
            await Context.SaveChangesAsync(UserOf(userId), cancellationToken);
        }
    
        /// <summary>The audit reads the user's id from the NameIdentifier claim.</summary>
        private static ClaimsPrincipal UserOf(string userId) =>
            new(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, userId ?? "") }));
    }
}
