using System.DirectoryServices;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Services.Scheduler.AD;
using EaInfoportT3.StartupExtensions;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace EaInfoportT3.Tests.ActiveDirectory
{
    /// <summary>
    /// The portal's services as the program registers them (database, identity, AddActiveDirectory,
    /// the SynchronizeADUsers service) on a PostgreSQL database of their own, with LDAP on or off.
    /// The stand-in directory holds jnovak in "Architects" and svc in "Readers".
    /// </summary>
    public class DirectoryPortal : IDisposable
    {
        private const string Server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
        /// <summary>
        /// 'ad_' plus 32 hex digits, new for each fixture, so fixtures never share a database;
        /// Dispose drops it by this name.
        /// </summary>
        private readonly string _name = "ad_" + Guid.NewGuid().ToString("N");

        public const string DirectoryPath = "LDAP://localhost/DC=example,DC=org";

        public DirectoryPortal() : this(ldap: true)
        {
        }

        /// <summary>
        /// Protected so that DirectoryPortalLdapOff can build the same portal with LDAP off.
        /// </summary>
        protected DirectoryPortal(bool ldap)
        {
            Configuration = Settings(ldap, openId: false, Server + ";Database=" + _name);
            StandInDirectory.Configuration = Configuration;
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddMemoryCache();
            services.AddSingleton<IConfiguration>(Configuration);
            services.AddDbContextByConfig(Configuration);
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            services.AddInfoportRepositoryIdentity();
            services.AddActiveDirectory(Configuration);
            // A singleton, so tests resolve the job from the root provider without a scope.
            services.AddSingleton<SynchronizeADUsersService>();
            Services = services.BuildServiceProvider();

            using var scope = Services.CreateScope();
            scope.ServiceProvider.GetRequiredService<InfoportDbContext>().Database.Migrate();
            var roles = scope.ServiceProvider.GetRequiredService<RoleManager<ApplicationRole>>();
            // Role creation is waited on synchronously because a constructor cannot await; the
            // results are not looked at.
            foreach (var role in new[] { "AdminPortal", "Repository" })
                roles.CreateAsync(new ApplicationRole(role)).Wait();
        }

        public IConfiguration Configuration { get; }

        public ServiceProvider Services { get; }

        /// <summary>
        /// bool.ToString gives True or False, which configuration binding reads back as booleans.
        /// The users are array entries 0 and 1; svc has no names or mail.
        /// </summary>
        public static IConfiguration Settings(bool ldap, bool openId, string connection) => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:InfoportConnection_Npgsql"] = connection,
                ["LDAP:active"] = ldap.ToString(),
                ["KeyCloak:active"] = openId.ToString(),
                ["DirectoryStandIn:Server"] = "localhost",
                ["DirectoryStandIn:Users:0:SamAccountName"] = "jnovak",
                ["DirectoryStandIn:Users:0:Password"] = "novak-secret",
                ["DirectoryStandIn:Users:0:GivenName"] = "Jan",
                ["DirectoryStandIn:Users:0:Surname"] = "Novak",
                ["DirectoryStandIn:Users:0:Mail"] = "jnovak@example.org",
                ["DirectoryStandIn:Users:0:Groups:0"] = "Architects",
                ["DirectoryStandIn:Users:1:SamAccountName"] = "svc",
                ["DirectoryStandIn:Users:1:Password"] = "svc-secret",
                ["DirectoryStandIn:Users:1:Groups:0"] = "Readers",
            })
            .Build();

        public void Dispose()
        {
            // The provider goes first and the pools are cleared so no idle connection still holds
            // the database. The drop then runs from the postgres database, and WITH (FORCE) ends
            // any session left on it.
            Services.Dispose();
            NpgsqlConnection.ClearAllPools();
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{_name}\" WITH (FORCE)", connection);
            command.ExecuteNonQuery();
        }
    }

    public class DirectoryPortalLdapOff : DirectoryPortal
    {
        public DirectoryPortalLdapOff() : base(ldap: false)
        {
        }
    }
}
