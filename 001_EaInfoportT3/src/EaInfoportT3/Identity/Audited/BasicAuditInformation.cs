/*
 * Captures the current request's user name, IP address and path once, at construction.
 */
using Microsoft.AspNetCore.Http;

namespace EaInfoportT3.Identity.Audited;

public class BasicAuditInformation
{
    public BasicAuditInformation(HttpContext httpContext)
    {

        // Falls back to the local address; null if both are missing.
        RequestIpAddress = httpContext.Connection.RemoteIpAddress?.ToString() ?? httpContext.Connection.LocalIpAddress?.ToString();
        RequestPath = httpContext.Request.Path;
        RequestUserName = httpContext.User.Identity!.Name;
    }

    public string? RequestUserName { get; private set; }
    public string? RequestIpAddress { get; private set; }
    public string? RequestPath { get; private set; }
}
