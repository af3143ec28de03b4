using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Entity.Diagram;
using Calvovia.EntArch.Repository.Entity.Element;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Extensions.Element
{
    public static class EntArchElementExtensions
    {
        // Connector kinds (type or stereotype) by which an element supports the one at their end,
        // and those along which something flows from their start to their end.
        private static readonly string[] SupportKinds = { "Realisation", "Realization", "Usage", "ArchiMate_Serving", "ArchiMate_Realization" };
        private static readonly string[] FlowKinds = { "InformationFlow", "ControlFlow", "ObjectFlow", "ArchiMate_Flow", "ArchiMate_Triggering" };

        /// <summary>
        /// The elements at the other end of the element's connectors, each in one group: those it
        /// supports (the ends of its serving, realisation and usage connectors), its input and
        /// output (the other ends of the flows that end or start at it), and the elements it
        /// references (the other end of any other connector).
        /// </summary>
        public static async Task<(IList<EntArchElement> Supported, IList<EntArchElement> Input, IList<EntArchElement> Referenced, IList<EntArchElement> Output)> GetDecoratedElementsAsync(this EntArchElement element)
        {
            var context = element.Context;
            var connectors = await context.TConnectors.AsNoTracking()
                .Where(c => c.Start_ObjectID == element.Id || c.End_ObjectID == element.Id).OrderBy(c => c.ConnectorId).ToListAsync();
            var ends = connectors.Select(c => c.Start_ObjectID == element.Id ? c.End_ObjectID : c.Start_ObjectID).Distinct().ToList();
            var rows = await context.TObject.AsNoTracking().Where(o => ends.Contains(o.ObjectID)).ToDictionaryAsync(o => o.ObjectID);

            var groups = (Supported: new List<EntArchElement>(), Input: new List<EntArchElement>(), Referenced: new List<EntArchElement>(), Output: new List<EntArchElement>());
            foreach (var connector in connectors)
            {
                var outgoing = connector.Start_ObjectID == element.Id;
                if (!rows.TryGetValue(outgoing ? connector.End_ObjectID : connector.Start_ObjectID, out var row)) continue;
                bool Is(string[] kinds) => kinds.Contains(connector.Connector_Type) || kinds.Contains(connector.Stereotype);
                var group = Is(SupportKinds) && outgoing ? groups.Supported
                    : Is(FlowKinds) ? (outgoing ? groups.Output : groups.Input)
                    : groups.Referenced;
                if (group.All(e => e.Id != row.ObjectID)) group.Add(new EntArchElement(context, row));
            }

            return (groups.Supported, groups.Input, groups.Referenced, groups.Output);
        }

        /// <summary>The element's name, with " :" and its classifier's name where it has one ("Order :Entity").</summary>
        public static async Task<string> GetNameWithClassifier(this EntArchElement element)
        {
            if (string.IsNullOrEmpty(element.ClassifierGuid)) return element.Name;
            var classifier = await element.Context.TObject.AsNoTracking()
                .Where(o => o.ObjectGUID == element.ClassifierGuid).Select(o => o.Name).FirstOrDefaultAsync();
            return classifier == null ? element.Name : element.Name + " :" + classifier;
        }
    }
}

namespace Calvovia.EntArch.Repository.Extensions
{
    public static class EntArchRepoExtensions
    {
        /// <summary>The element's place on the diagram; null when it has none there.</summary>
        public static async Task<EntArchDiagramObject> TryGetDiagramObjectOnDiagramAsync(this IEntArchRepo repo, EntArchElement element, EntArchDiagram diagram) =>
            diagram == null ? null : (await diagram.GetDiagramObjectsAsync()).FirstOrDefault(o => o.ObjectID == element.Id);
    }
}
