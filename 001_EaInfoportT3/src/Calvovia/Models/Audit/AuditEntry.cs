/*
 * Holds the change of one tracked EF Core entity while a save is being prepared, then turns it
 * into an Audit row. Callers fill the key, old and new value dictionaries and the changed column
 * list before calling ToAudit. ToAudit stamps the time and serializes each collection with
 * JsonDefaults.Audit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using EaInfoportT3.Extensions;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Calvovia.Models.Audit
{
    /// <summary>
    /// The change of one tracked entity, gathered before the save and turned into an Audit.
    /// </summary>
    public class AuditEntry
    {
        public AuditEntry(EntityEntry entry)
        {
            Entry = entry;
        }

        public EntityEntry Entry { get; }
        public string UserId { get; set; }
        public int RepoId { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// Stays None unless the caller sets it; ToAudit writes the enum name into Audit.Type.
        /// </summary>
        public AuditType AuditType { get; set; } = AuditType.None;
        public Dictionary<string, object> KeyValues { get; } = new();
        public Dictionary<string, object> OldValues { get; } = new();
        public Dictionary<string, object> NewValues { get; } = new();
        public List<string> ChangedColumns { get; } = new();

        /// <summary>
        /// Values are written as JSON strings; an empty set of values gives null.
        /// </summary>
        public Audit ToAudit()
        {
            // The timestamp is local time taken when ToAudit runs, not when the change was
            // tracked. PrimaryKey is serialized even when KeyValues is empty, unlike the other
            // three collections.
            return new Audit
            {
                UserId = UserId,
                RepoId = RepoId,
                Type = AuditType.ToString(),
                TableName = TableName,
                DateTime = DateTime.Now,
                PrimaryKey = ToJson(KeyValues),
                OldValues = OldValues.Count == 0 ? null : ToJson(OldValues),
                NewValues = NewValues.Count == 0 ? null : ToJson(NewValues),
                AffectedColumns = ChangedColumns.Count == 0 ? null : JsonSerializer.Serialize(ChangedColumns, JsonDefaults.Audit)
            };
        }

        /// <summary>
        /// Each value becomes its ToString text and null stays null, so an int 5 is stored as the
        /// string "5". This is why FilterDifferences can read the maps back as string dictionaries.
        /// </summary>
        private static string ToJson(Dictionary<string, object> values) =>
            JsonSerializer.Serialize(values.ToDictionary(v => v.Key, v => v.Value?.ToString()), JsonDefaults.Audit);
    }
}
