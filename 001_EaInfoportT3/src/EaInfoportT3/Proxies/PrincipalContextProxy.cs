/*
 * Builds and holds one domain PrincipalContext per stored Active Directory connection.
 * RefreshPrincipalContext calls CreatePrincipalContext, which checks the LDAP active setting,
 * reads connections from the directory store, turns each path into a server name and container,
 * and keeps only contexts that report a connected server. The result replaces the public
 * PrincipalContexts list, which stays empty until a refresh finds connections.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using Calvovia.AspNetCore.AD;
using Calvovia.Extensions.ActiveDirectory.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Proxies;

/// <summary>
/// https://docs.microsoft.com/en-us/dotnet/api/system.directoryservices.accountmanagement.principalcontext?view=netcore-3.1
/// </summary>
public class PrincipalContextProxy
{
    protected readonly ILogger Logger;
    protected readonly IActiveDirectoryStore ActiveDirectoryStore;

    private readonly IConfiguration Configuration;

    /// <summary>
    /// Starts empty and is replaced as a whole by RefreshPrincipalContext, never appended to here.
    /// </summary>
    public IList<PrincipalContext> PrincipalContexts { get; set; } = new List<PrincipalContext>();

    public PrincipalContextProxy(ILogger<PrincipalContextProxy> logger, IActiveDirectoryStore activeDirectoryStore,
        IConfiguration configuration)
    {
        Logger = logger;
        ActiveDirectoryStore = activeDirectoryStore;
        Configuration = configuration;
    }

    protected virtual IQueryable<ActiveDirectory> ActiveDirectories
    {
        get
        {
            // Only a queryable store can list connections; any other store type throws
            // NotSupportedException, which also escapes RefreshPrincipalContext.
            if (ActiveDirectoryStore is not IQueryableActiveDirectoryStore store)
            {
                throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);
            }

            return store.ActiveDirectories;
        }
    }

    private IList<PrincipalContext> CreatePrincipalContext()
    {
        var principalContexts = new List<PrincipalContext>();

        // When the LDAP active setting is false or absent, GetValue yields false and an empty list
        // is returned with a warning.
        if (!Configuration.GetSection("LDAP").GetValue<bool>("active"))
        {
            Logger.LogWarning(
                "You have not activated Active Directory, configure AD in Active Directory Manager and activate AD in Configuration Manager/Appsettings.json.");

            return principalContexts;
        }

        if (!ActiveDirectories.Any())
        {
            Logger.LogWarning("You have activated Active Directory, but have not yet created a connection to it. Go to Active Directory Manager.");

            return principalContexts;
        }

        foreach (var activeDirectory in ActiveDirectories)
        {
            // Failures are caught per connection and logged, so one bad path skips only that
            // entry.
            try
            {
                var uri = new Uri(activeDirectory.Path);
                var serverPort = uri.Host
                    .Replace("LDAP://", "")
                    .Replace("LDAPS://", "")
                    .Replace("ldap://", "")
                    .Replace("ldaps://", "");

                // Container is the URI path without slashes: a path ending in /DC=corp,DC=local
                // gives DC=corp,DC=local, and an empty one is passed as null below, leaving the
                // domain default.
                var container = uri?.AbsolutePath.Replace("/", "");
                var contextOptions = ContextOptions.Negotiate;

                // Name is the host alone, or host:port when the URI carries a port, so host dc1
                // with port 636 gives dc1:636.
                var name = serverPort;

                // Assume standard ports
                if (uri.Port != -1)
                    name = serverPort + ":" + uri.Port;

                Logger.LogDebug("PrincipalContext name: {n}; host: {b}; port: {p}; container: {c};", name, serverPort, uri.Port, container);

                // Get an initial context based on the specified server name and container
                // - http://msdn.microsoft.com/en-us/library/bb341011.aspx#domain
                // Also see
                // - https://stackoverflow.com/a/2687534
                var principalContext = new PrincipalContext(ContextType.Domain, name,
                    string.IsNullOrEmpty(container) ? null : container, contextOptions,
                    activeDirectory.UserName, activeDirectory.Password);

                // Check that the context is valid 
                if (string.IsNullOrEmpty(principalContext.ConnectedServer))
                {
                    // A context with no connected server is dropped without logging.
                    continue;
                }

                principalContexts.Add(principalContext);
            }
            catch (Exception ex)
            {
                Logger.LogError("Exception: " + ex.Message);
                Logger.LogError("Path to Server: " + activeDirectory.Path);
            }
        }

        // May be empty when every connection failed or had no connected server.
        return principalContexts;
    }

    /// <summary>
    /// This call can be used to force application to connect to AD.
    /// </summary>
    public void RefreshPrincipalContext()
    {
        // With no stored connections the existing PrincipalContexts list is left as it is rather
        // than cleared.
        if (ActiveDirectories.Any())
        {
            this.PrincipalContexts = CreatePrincipalContext();
        }
    }
}
