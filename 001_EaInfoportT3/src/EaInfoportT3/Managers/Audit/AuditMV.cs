/*
 * View models for audit listings: AuditMV describes one file, and PaggedAuditMV carries a page of
 * them with table setup, a message and page flags.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Models.Paging;
using System.Text.Json.Serialization;

namespace EaInfoportT3.Managers.Audit
{
    public class AuditMV
    {
        [JsonPropertyName("FilePath")]
        public string FilePath { get; set; }

        [JsonPropertyName("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Only the time of day is kept for the last write and only the date for creation, each
        /// under its fixed JSON name.
        /// </summary>
        [JsonPropertyName("LastWriteTime")]
        public TimeOnly LastWriteTime { get; set; }

        [JsonPropertyName("CreationTime")]
        public DateOnly CreationTime { get; set; }
    }

    public class PaggedAuditMV
    {
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();

        public PagedResult<AuditMV> DataAudits { get; set; }

        public CshtmlMessages Message { get; set; }

        public int BackButton { get; set; }

        public bool CanEditPassword { get; set; }

    }
}
