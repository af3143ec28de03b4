/*
 * Base for audit services that holds the logger typed by the derived class.
 */
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AuditLog.PackageAccess; 

public abstract class AuditService<T> {
    protected readonly ILogger<T> _logger;
    protected AuditService(ILogger<T> logger) {
        _logger = logger;
    }
}
