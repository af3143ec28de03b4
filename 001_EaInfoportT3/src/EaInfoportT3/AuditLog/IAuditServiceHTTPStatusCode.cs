/*
 * Logs 404, 403 and 401 events, each with username, IP address and path.
 */
namespace EaInfoportT3.AuditLog
{
    public interface IAuditServiceHTTPStatusCode
    {
        void LogNotFound(string username, string ipAddress, string path);
        void LogForbidden(string username, string ipAddress, string path);
        void LogUnauthorized(string username, string ipAddress, string path);
    }
}
