/*
 * Plain settings classes that mirror the shape of an appsettings JSON document, so
 * System.Text.Json can read or write it as one typed AppsettingsJson root object. Its properties
 * hold the sections, and each section class nests further classes for deeper keys. The
 * scheduled-job classes share a CronSchedule string and a RunImmediately flag, and some add
 * job-specific switches. The Serilog, Kestrel and MailKit classes follow the nesting of their
 * sections, with JsonPropertyName used where a JSON key is not a valid C# identifier. The types
 * hold only data; Http and SetupKestrel are the only ones with explicit constructors.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.Setup
{
    public class RegenerateMissingImageJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public bool OnlyByTreeCache { get; set; }
        public int GapMiliseconds { get; set; }
    }
    public class RegenerateRepositoryTreeJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
    }
    public class SynchronizeADUsersJob
    {
        public bool Active { get; set; }
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public bool CreateUser { get; set; }
        public bool UpdateUser { get; set; }
        public bool AddUserToGroup { get; set; }
        public bool RemoveUserFromGroup { get; set; }
        public bool DeleteUser { get; set; }
    }
    public class SynchronizeSparxUsersJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
    }
    public class NotificationHourJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
    }
    public class NotificationDayJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
    }
    public class NotificationWeekJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
    }
    public class DatabaseMaintenanceJob
    {
        public string CronSchedule { get; set; }
        public bool RunImmediately { get; set; }
        public int CleanAfterXDays { get; set; }
    }

    /// <summary>
    /// Root of the logging section: a default level plus per-source overrides, and a list of sinks,
    /// each of which can configure a sub-logger.
    /// </summary>
    public class Serilog
    {
        public MinimumLevel MinimumLevel { get; set; }
        public List<WriteTo> WriteTo { get; set; }
    }
    public class MinimumLevel
    {
        public string Default { get; set; }
        public Override Override { get; set; }
    }
    /// <summary>
    /// Declares OverrideAudit as a known subtype. When an OverrideAudit instance sits in a property
    /// typed Override, System.Text.Json also writes the audit keys it adds. No discriminator is
    /// given, so no type marker is written.
    /// </summary>
    [System.Text.Json.Serialization.JsonDerivedType(typeof(OverrideAudit))]
    public class Override
    {
        public string System { get; set; }

        public string Microsoft { get; set; }

        public string Oracle { get; set; }

        public string Calvovia { get; set; }

        public string EaInfoportT3 { get; set; }

        public string CronScheduler { get; set; }

        /// <summary>
        /// The JSON key contains dots, which a C# identifier cannot, so the name is mapped
        /// explicitly. Being required, it must be set in object initializers, and System.Text.Json
        /// rejects input that lacks this key.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("Microsoft.Hosting.Lifetime")]
        public required string MicrosoftHostingLifetime { get; set; }
    }
    /// <summary>
    /// Adds optional level overrides for the audit log sources. Each dotted JSON key is mapped to a
    /// flat property name, and any key left out stays null.
    /// </summary>
    public class OverrideAudit : Override
    {
        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.Login")]

        public string? EaInfoportT3AuditLogLogin { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.PackageAccess")]
        public string? EaInfoportT3AuditLogPackageAccess { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.EaDb")]
        public string? EaInfoportT3AuditLogEaDb { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.HttpStatusCode")]
        public string? EaInfoportT3AuditLogStatusCode { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.UserGroupRoleRepo")]
        public string? EaInfoportT3AuditLogUserGroupRoleRepo { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("EaInfoportT3.AuditLog.AccessKeys")]
        public string? EaInfoportT3AuditLogAccessKeys { get; set; }
    }
    public class WriteTo
    {
        public string Name { get; set; }

        /// <summary>
        /// The sink arguments are typed ArgsWithconfigure, so at this level only a nested
        /// ConfigureLogger block is modelled, not a path or filter directly.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("Args")]
        public ArgsWithconfigure Args { get; set; }

    }
    public class ArgsWithconfigure
    {
        public ConfigureLogger ConfigureLogger { get; set; }
    }
    /// <summary>
    /// Argument block for a Filter entry: the filter's expression string.
    /// </summary>
    public class ArgsWithexpression
    {
        public string Expression { get; set; }
    }
    /// <summary>
    /// Lets an ArgsWithPathAndOutputTemplate placed in an ArgsWithpath slot keep its outputTemplate
    /// value when serialized.
    /// </summary>
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ArgsWithPathAndOutputTemplate))]
    public class ArgsWithpath
    {
        public string Path { get; set; }

        public string RollingInterval { get; set; }
    }
    public class ArgsWithPathAndOutputTemplate : ArgsWithpath
    {
        /// <summary>
        /// The lower-case name is written as the JSON key unchanged, since no naming policy or
        /// JsonPropertyName is applied here.
        /// </summary>
        public string outputTemplate { get; set; }
    }
    /// <summary>
    /// Sub-logger block: its own sinks, each with file-style arguments (path and rolling interval),
    /// and a list of expression filters.
    /// </summary>
    public class ConfigureLogger
    {
        [System.Text.Json.Serialization.JsonPropertyName("WriteTo")]
        public List<WriteToconfigureLogger> WriteTo { get; set; }
        public List<Filter> Filter { get; set; }
    }

    public class WriteToconfigureLogger
    {
        public string Name { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("Args")]
        public ArgsWithpath Args { get; set; }

    }

    public class Filter
    {
        public string Name { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("Args")]
        public ArgsWithexpression Args { get; set; }

    }

    public class Insights
    {
        public bool Request { get; set; }
    }

    public class Kestrel
    {
        public Limits Limits { get; set; }
        public Https Https { get; set; }
        public EndPoints EndPoints { get; set; }
    }

    public class Limits
    {
        public int MaxRequestHeadersTotalSize { get; set; }
    }
    public class Https
    {
        public Ssl Ssl { get; set; }
    }
    public class Ssl
    {
        /// <summary>
        /// Starts as an empty list, so the property is non-null after construction unless input
        /// assigns null to it.
        /// </summary>
        public List<string> Tls { get; set; } = new List<string>();
    }

    /// <summary>
    /// Declares no members, so it serializes as an empty JSON object.
    /// </summary>
    public class EndPoints
    {
    }
    /// <summary>
    /// Pairs an endpoint Url with a Certificate. The one-argument constructor leaves Certificate
    /// null, which suits an endpoint without a certificate.
    /// </summary>
    public class Http
    {
        public Url Url { get; set; }

        public Certificate Certificate { get; set; }


        public Http(Url url)
        {
            this.Url = url;
        }
        public Http(Url url, Certificate certificate)
        {
            this.Url = url;
            this.Certificate = certificate;
        }

    }

    /// <summary>
    /// Holds two ways to name a certificate: a file Path with its Password, or a Subject looked up
    /// in a Store at a Location.
    /// </summary>
    public class Certificate
    {
        public string Path { get; set; }

        public string Password { get; set; }

        public string Subject { get; set; }

        public string Store { get; set; }

        public string Location { get; set; }
    }

    public class HttpsRedirection
    {
        public bool Active { get; set; }
        public int HttpsPort { get; set; }
    }

    public class MailKit
    {
        public SMTP SMTP { get; set; }
    }

    public class SMTP
    {
        public string Address { get; set; }

        public string Port { get; set; }

        public bool AuthenticationActive { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

        public string SenderEmail { get; set; }

        public string SenderName { get; set; }

        public bool DiagramThumbnail { get; set; }

        public string RedirectAddress { get; set; }
    }

    public class XFrame
    {
        public bool Active { get; set; }
    }
    public class Encryption
    {
        public string EncryptionKey { get; set; }
    }
    /// <summary>
    /// Each property becomes a top-level key under its C# property name. For example, Repository is
    /// read from a "Repository" key even though its type is RepositorySetup.
    /// </summary>
    public class AppsettingsJson
    {
        public LicenceObject Licence { get; set; }

        public InfoportDatabaseData InfoportDatabaseData { get; set; }

        public ConnectionStrings ConnectionStrings { get; set; }

        public LDAP LDAP { get; set; }

        public KeyCloak KeyCloak { get; set; }

        public RepositorySetup Repository { get; set; }

        public Environment Environment { get; set; }

        public Detail Detail { get; set; }

        public Publication Publication { get; set; }

        public Background Background { get; set; }

        public StartupJobs StartupJobs { get; set; }

        public SchedulerJobs SchedulerJobs { get; set; }

        public Serilog Serilog { get; set; }

        public Insights Insights { get; set; }

        public Kestrel Kestrel { get; set; }

        public HttpsRedirection HttpsRedirection { get; set; }

        public MailKit MailKit { get; set; }

        public XFrame XFrame { get; set; }
        public Encryption Encryption { get; set; }
    }


    /// <summary>
    /// The constructor creates an empty Url and Certificate, so callers can set nested fields such
    /// as Url.Port without checking for null first.
    /// </summary>
    public class SetupKestrel
    {
        public Url Url { get; set; }
        public Certificate Certificate { get; set; }

        public SetupKestrel()
        {
            this.Url = new();
            this.Certificate = new();
        }
    }
    public class Url
    {
        /// <summary>
        /// Holds the scheme as an enum, with address and port as strings. Http1 and Http2 are
        /// separate flags, so both protocols can be enabled together.
        /// </summary>
        public UrlProtocol UrlProtocol { get; set; }

        public string IpAdress { get; set; }

        public string Port { get; set; }

        public bool Http1 { get; set; }

        public bool Http2 { get; set; }
    }
    /// <summary>
    /// Carries only the file-based certificate fields, Path and Password, without the store lookup
    /// fields that Certificate has.
    /// </summary>
    public class UrlCertificate
    {
        public string Path { get; set; }

        public string Password { get; set; }
    }
}
