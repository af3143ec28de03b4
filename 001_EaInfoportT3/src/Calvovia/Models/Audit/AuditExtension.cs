/*
 * Extension method that trims a stored Audit to the columns that really changed, by round-tripping
 * its JSON value maps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using EaInfoportT3.Extensions;

namespace EaInfoport.Audit
{
    public static class AuditExtension
    {
        /// <summary>
        /// Leaves in the old and new values only the columns whose value changed.
        /// </summary>
        public static Calvovia.Models.Audit.Audit FilterDifferences(this Calvovia.Models.Audit.Audit audit)
        {
            // ToAudit writes null for an empty map, so a row with only one side has nothing to
            // compare and is returned untouched.
            if (audit.OldValues is null || audit.NewValues is null) return audit;

            var oldValues = JsonSerializer.Deserialize<Dictionary<string, string>>(audit.OldValues, JsonDefaults.Audit);
            var newValues = JsonSerializer.Deserialize<Dictionary<string, string>>(audit.NewValues, JsonDefaults.Audit);
            // Keys are collected first because removing from a dictionary while enumerating it
            // would throw. Old {A:"1",B:"2"} and new {A:"1",B:"3"} leave {B:"2"} and {B:"3"}.
            var same = oldValues.Where(o => newValues.TryGetValue(o.Key, out var n) && n == o.Value).Select(o => o.Key).ToList();
            foreach (var key in same)
            {
                oldValues.Remove(key);
                newValues.Remove(key);
            }

            // The same instance is changed and returned, and AffectedColumns is left as it was.
            audit.OldValues = JsonSerializer.Serialize(oldValues, JsonDefaults.Audit);
            audit.NewValues = JsonSerializer.Serialize(newValues, JsonDefaults.Audit);
            return audit;
        }
    }
}
