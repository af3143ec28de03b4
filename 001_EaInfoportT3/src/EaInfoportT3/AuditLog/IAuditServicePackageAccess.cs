using Calvovia.Models.Audit;
using EaInfoportT3.Identity.Audited;

namespace EaInfoportT3.AuditLog
{
    /// <summary>
    /// Interface komponente koja služji za audit log 
    /// </summary>
    public interface IAuditServicePackageAccess
    {
        /// <summary>
        /// Writes the given audit object to the audit log together with the basic request
        /// information.
        /// </summary>
        void ParseAuditObjectToAuditLog(BasicAuditInformation information, Audit audit);
    }
}
