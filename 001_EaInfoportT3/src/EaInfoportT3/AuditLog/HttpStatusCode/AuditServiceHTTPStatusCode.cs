/*
 * Writes one information-level line for each refused or failed request through the logger handed
 * to the base class, with one method each for 404, 403 and 401, and every line names the acting
 * user, address and path.
 */
using EaInfoportT3.AuditLog.PackageAccess;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AuditLog.HttpStatusCode;

/// <summary>
/// Writes refused and failed requests to the audit log with the user, address and request path.
/// </summary>
public class AuditServiceHTTPStatusCode : AuditService<AuditServiceHTTPStatusCode>, IAuditServiceHTTPStatusCode {

    public AuditServiceHTTPStatusCode(ILogger<AuditServiceHTTPStatusCode> logger) : base(logger) {}

    /// <summary>
    /// The braces are message-template placeholders, so username, ipaddress and path become
    /// separate structured properties as well as text in the rendered message.
    /// </summary>
    public void LogNotFound(string username, string ipAddress, string path) {
        _logger.LogInformation("User: {username}, {ipaddress}, {path} got 404 Not Found", username, ipAddress, path);
    }

    public void LogForbidden(string username, string ipAddress, string path) {
        _logger.LogInformation("User: {username}, {ipaddress}, {path} got 403 Forbidden", username, ipAddress, path);
    }

    public void LogUnauthorized(string username, string ipAddress, string path) {
        _logger.LogInformation("User: {username}, {ipaddress}, {path} got 401 Unauthorized", username, ipAddress, path);
    }
}
