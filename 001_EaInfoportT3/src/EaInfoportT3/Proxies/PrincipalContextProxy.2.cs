/*
 * Builds one PrincipalContext for each stored Active Directory connection and keeps the list for
 * other code to query. RefreshPrincipalContext replaces the list only when the store holds at
 * least one directory. CreatePrincipalContext first checks the LDAP "active" configuration flag.
 * It then parses each stored path as a URI into host, optional port and container, and opens a
 * domain context with the stored user name and password. Connections that throw or report no
 * connected server are skipped, so the list may hold fewer contexts than stored directories.
 */
using Calvovia.AspNetCore.AD;
using Calvovia.Extensions.ActiveDirectory.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;

namespace EaInfoportT3.Proxies
{
    public class PrincipalContextProxy
    {
        public IList<PrincipalContext> PrincipalContexts { get; set; } = new List<PrincipalContext>();
        protected readonly ILogger Logger;
        protected readonly IActiveDirectoryStore ActiveDirectoryStore;
        private readonly IConfiguration Configuration;

        public PrincipalContextProxy(ILogger<PrincipalContextProxy> logger, IActiveDirectoryStore activeDirectoryStore, IConfiguration configuration)
        {
            Logger = logger;
            ActiveDirectoryStore = activeDirectoryStore;
            this.Configuration = configuration;
        }

        /// <summary>
        /// Throws NotSupportedException when the store is not queryable, so every method that reads
        /// directories fails the same way.
        /// </summary>
        protected virtual IQueryable<ActiveDirectory> ActiveDirectories =>
           (ActiveDirectoryStore as IQueryableActiveDirectoryStore)?.ActiveDirectories ??
           throw new NotSupportedException(ActiveDirectoryResources.StoreNotIQueryableActiveDirectoryStore);

        private IList<PrincipalContext> CreatePrincipalContext()
        {
            var newPrincipalContext = new List<PrincipalContext>();

            if (!Configuration.GetSection("LDAP").GetValue<bool>("active"))
            {
                Logger.LogWarning("You have not activated Active Directory, configure AD in Active Directory Manager and activate AD in Configuration Manager/Appsettings.json.");
                return newPrincipalContext;
            }

            if (!ActiveDirectories.Any())
            {
                Logger.LogWarning("You have activated Active Directory, but have not yet created a connection to it. Go to Active Directory Manager.");
                return newPrincipalContext;
            }

            foreach (var ad in ActiveDirectories)
            {
                try
                {
                    var uri = new Uri(ad.Path);
                    var adHost = (uri.Host).Replace("LDAP://", "").Replace("LDAPS://", "").Replace("ldap://", "").Replace("ldaps://", "");
                    var adContainer = uri?.AbsolutePath.Replace("/", "");

                    ContextOptions adContextOptions = ContextOptions.Negotiate;
                    var namePlusPort = (adHost);
                    // Uri.Port is -1 when no port can be found; only then is the bare host passed.
                    if (uri.Port != -1)
                    {
                        namePlusPort = adHost + ":" + uri.Port;
                    }

                    Logger.LogDebug("PrincipalContext name: {n}; host: {b}; port: {p}; container: {c};", namePlusPort, adHost, uri.Port, adContainer);

                    // An empty container is passed as null, so the context uses the domain's
                    // default container.
                    var context = new PrincipalContext(ContextType.Domain, namePlusPort, string.IsNullOrEmpty(adContainer) ? null : adContainer, adContextOptions, ad.UserName, ad.Password);
                    // A context with no connected server is dropped without a log entry.
                    if (string.IsNullOrEmpty(context.ConnectedServer)) continue;
                    newPrincipalContext.Add(context);
                }
                catch (Exception e)
                {
                    // The error and the server path are logged, and the loop goes on with the next
                    // directory.
                    Logger.LogError("Exception: " + e.Message);
                    Logger.LogError("Path to Server: " + ad.Path);
                }

            }

            return newPrincipalContext;
        }



        public void RefreshPrincipalContext()
        {
            // With no stored directories, the old list is kept rather than emptied.
            if (ActiveDirectories.Any())
                PrincipalContexts = CreatePrincipalContext();
        }
    }
}
