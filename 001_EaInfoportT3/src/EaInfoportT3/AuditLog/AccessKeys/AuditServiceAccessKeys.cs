/*
 * Writes information-level audit entries when access keys are created or deleted, through the
 * logger inherited from AuditService. Each entry carries the acting user, IP address and request
 * path as structured properties beside the key details.
 */
using System.Collections.Generic;
using EaInfoportT3.AuditLog.PackageAccess;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AuditLog.AccessKeys; 

public class AuditServiceAccessKeys : AuditService<AuditServiceAccessKeys> {
    
    public AuditServiceAccessKeys(ILogger<AuditServiceAccessKeys> logger) : base(logger) {}
    

    public void LogCreatedAccessKey(string username, string ipAddress, string path, string keyId, int repoId, string guid) {
        _logger.LogInformation("User: {username}, {ipaddress}, {path} created access key: {keyId} for guid: {guid} in repo with id: {repoId}", username, ipAddress, path, keyId, guid, repoId);
    }
    
    public void LogDeletedAccessKeys(string username, string ipAddress, string path, IEnumerable<DetailAuthorizeKey> keys) {
        // The whole key collection goes in as a single property, so how it is shown depends on the
        // logging provider's rendering of sequences.
        _logger.LogInformation("User: {username}, {ipaddress}, {path} deleted access keys {keys}", username, ipAddress, path, keys);
    }
}
