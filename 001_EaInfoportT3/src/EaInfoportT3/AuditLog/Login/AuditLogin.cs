/*
 * Watches the login and logout endpoints and writes audit entries after the rest of the pipeline
 * has handled the request. A login POST answered with a 302 redirect is logged as a success and
 * any other status as a warning, with the user name read back from the posted form. A logout GET
 * answered with 302 is logged with the signed-in user's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AuditLog.Login; 

/// <summary>
/// Middleware that logs login attempts and successful logouts, reading the user name from the
/// posted form for logins and from the signed-in user for logouts.
/// </summary>
public class AuditLogin {
    private readonly RequestDelegate _next;
    private readonly ILogger<AuditLogin> _logger;

    public AuditLogin(RequestDelegate next, ILogger<AuditLogin> logger) {
        _next = next;
        _logger = logger;
    }

    public async Task Invoke(HttpContext context) {
        if (context.Request.Path == "/Account/Login" || context.Request.Path == "/Account/Logout") {
            // Buffering must be switched on before the pipeline runs so that FormatRequest can
            // rewind the body after form binding has read it.
            context.Request.EnableBuffering();
        }

        await _next(context);

        if (context.Request.Path == "/Account/Login" && context.Request.Method == "POST") {
            if (context.Response.StatusCode == 302) {
                var requestBody = await FormatRequest(context.Request);
                _logger.LogInformation("Successful login for user: {username}, {ipaddress}, {path}",
                    requestBody, context.Connection.RemoteIpAddress ?? context.Connection.LocalIpAddress,
                    context.Request.Path);
            }
            else {
                var requestBody = await FormatRequest(context.Request);
                _logger.LogWarning("Unsuccessful login for user: {username}, {ipaddress}, {path}",
                    requestBody, context.Connection.RemoteIpAddress ?? context.Connection.LocalIpAddress,
                    context.Request.Path);
            }
        }

        if (context.Request.Path == "/Account/Logout" && context.Request.Method == "GET" && context.Response.StatusCode == 302) {
            // The name comes from the principal, not from a form; with no user set, an empty name
            // is logged.
            var requestBody = context.User?.Identity?.Name ?? "";
            _logger.LogInformation("Successful logout for user: {username}, {ipaddress}, {path}",
                requestBody, context.Connection.RemoteIpAddress ?? context.Connection.LocalIpAddress,
                context.Request.Path);
        }
    }
    
    private static async Task<string> FormatRequest(HttpRequest request) {
        
        request.EnableBuffering();
        request.Body.Position = 0;
        string bodyAsText;
        // The final true leaves the request body open when the reader is disposed. The position is
        // reset before the read and again after it, so later readers see the whole body.
        using (var reader = new StreamReader(request.Body, Encoding.UTF8, false, -1, true)) {
            bodyAsText = await reader.ReadToEndAsync();
        }
        request.Body.Position = 0;
        if (request.Path == "/Account/Login" || request.Path == "/Account/Logout") {
            // The form body is split on & and only the UserName value is kept, so the password
            // does not reach the log. A missing field gives an empty string.
            return bodyAsText.SplitToDictionary('&').GetValueOrDefault("UserName", "") ?? "";
        }
            
        
        return $"{request.Scheme} {request.Host}{request.Path} {request.QueryString} {bodyAsText}";
    }
}
