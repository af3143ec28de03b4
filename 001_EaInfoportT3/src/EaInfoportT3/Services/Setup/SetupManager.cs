/*
 * Validates the sections of the setup wizard model and then writes the application settings file.
 * Each Check method reduces its section to the first error found, or null. Result turns that into
 * a status and message pair, which the method stores on the model's fields for that section.
 * Database sections build a connection string on the model and open a real connection. Job
 * sections parse their cron fields and check numeric limits. AllGreen reads only the stored
 * statuses, so the checks must run before it. ConvertListToStringJArray serializes a settings
 * object, renames the Infoport connection key after the DBMS and replaces the Kestrel endpoints
 * before writing the file.
 */
using System.Data.Common;
using System.Net.Mail;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Cronos;
using EaInfoportT3.Models.Setup;
using Microsoft.Data.SqlClient;
using MySqlConnector;
using Npgsql;
using Oracle.ManagedDataAccess.Client;

namespace EaInfoportT3.Services.Setup
{
    /// <summary>
    /// Checks the sections of the setup wizard and writes appsettings.json. A checked section gets
    /// its Section...Id "successfully", or "unsuccessful" with the reason in its error message.
    /// </summary>
    public static class SetupManager
    {
        public const string Successfully = "successfully";
        public const string Unsuccessful = "unsuccessful";

        /// <summary>
        /// A null error means success with a null message. Any other value, an empty string
        /// included, gives Unsuccessful with that text as the message.
        /// </summary>
        private static (string, string) Result(string error) => error == null ? (Successfully, null) : (Unsuccessful, error);

        /// <summary>
        /// Returns null for a valid schedule, otherwise a message that quotes the schedule it
        /// built. The callers chain the result with ?? so that a cron error is reported before any
        /// numeric error.
        /// </summary>
        private static string Cron(string minute, string hour, string dayInMonth, string month, string dayInWeek)
        {
            // A fixed "0" seconds field comes first so the expression can be parsed with
            // IncludeSeconds. For example, minute "30", hour "2" and "*" for the other three
            // fields give "0 30 2 * * *", which fires daily at 02:30:00.
            var schedule = $"0 {minute} {hour} {dayInMonth} {month} {dayInWeek}";
            try
            {
                CronExpression.Parse(schedule, CronFormat.IncludeSeconds);
                return null;
            }
            catch (CronFormatException ex)
            {
                return $"Invalid cron schedule '{schedule}': {ex.Message}";
            }
        }

        /// <summary>
        /// Zero passes and only values below zero fail. The name is used only to build the message.
        /// </summary>
        private static string NotNegative(string name, long value) => value < 0 ? $"{name} must not be negative." : null;

        /// <summary>
        /// The text must parse as an int in 1..65535. "443" passes, while "0", "65536", "abc" and
        /// null fail.
        /// </summary>
        private static bool IsPort(string port) => int.TryParse(port, out var value) && value > 0 && value < 65536;

        // Infoport database: the connection string is built from the fields and tried.
        private static void CheckConnection(SetupViewModel model, DbConnection connection)
        {
            // Stays null when Open succeeds, which Result maps to Successfully for the Infoport
            // section.
            string error = null;
            try
            {
                // The using block disposes the connection whether Open succeeds or throws.
                using (connection)
                {
                    connection.Open();
                }
            }
            catch (Exception ex)
            {
                // Any failure from Open, such as a refused host or bad credentials, is shown to
                // the user through its exception message.
                error = ex.Message;
            }

            (model.SectionIpId, model.IpErrorMessage) = Result(error);
        }

        public static void CheckAndSetNpgsqlInModelIp(SetupViewModel model)
        {
            // The string is stored on the model before the test, so it is kept even when the
            // connection fails. The Search Path key makes the chosen schema the default for the
            // session.
            model.IpConnectionString = $"Server={model.IpServer};Port={model.IpPort};Database={model.IpDatabase};Uid={model.IpName};Pwd={model.IpPassword};Search Path={model.IpPostgreSchema}";
            CheckConnection(model, new NpgsqlConnection(model.IpConnectionString));
        }

        public static void CheckAndSetMySqlInModelIp(SetupViewModel model)
        {
            // Same keys as the PostgreSQL form, without a schema.
            model.IpConnectionString = $"Server={model.IpServer};Port={model.IpPort};Database={model.IpDatabase};Uid={model.IpName};Pwd={model.IpPassword}";
            CheckConnection(model, new MySqlConnection(model.IpConnectionString));
        }

        public static void CheckAndSetMicrosoftSqlInModelIp(SetupViewModel model)
        {
            // With integrated security the name and password fields are left out entirely.
            var credentials = model.IpMssqlIntegratedSecurity ? "Integrated Security=true" : $"Uid={model.IpName};Pwd={model.IpPassword}";
            // SQL Server takes the port after a comma in Server rather than as a Port key. For
            // example, host "db" and port "1433" give "Server=db,1433".
            model.IpConnectionString = $"Server={model.IpServer},{model.IpPort};Database={model.IpDatabase};{credentials};TrustServerCertificate={model.IpMssqlTrustCertificate}";
            CheckConnection(model, new SqlConnection(model.IpConnectionString));
        }

        public static void CheckAndSetOracleInModelIp(SetupViewModel model)
        {
            // Oracle gets a full TNS descriptor built from host, port and service name, so no
            // tnsnames entry is needed.
            model.IpConnectionString = $"User Id={model.IpName};Password={model.IpPassword};Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={model.IpServer})(PORT={model.IpPort}))(CONNECT_DATA=(SERVICE_NAME={model.IpOracleServiceName})))";
            CheckConnection(model, new OracleConnection(model.IpConnectionString));
        }

        /// <summary>
        /// The retry count is checked first, so its message wins when both values are negative.
        /// </summary>
        public static void CheckRepositoryDbSection(SetupViewModel model)
        {
            (model.SectionRepositoryDbId, model.RepositoryDbErrorMessage) = Result(
                NotNegative("Max retry count", model.RepositoryDbMaxRetryCount)
                ?? NotNegative("Max retry delay", model.RepositoryDbMaxRetryDelaySeconds));
        }

        /// <summary>
        /// Both values must be at least 1. The DCOM limit is checked before the timeout.
        /// </summary>
        public static void CheckEap(SetupViewModel model)
        {
            (model.SectionEapId, model.EapErrorMessage) = Result(
                model.MaximumDcomInstances < 1 ? "Maximum DCOM instances must be at least 1."
                : model.Timeout < 1 ? "Timeout must be at least 1 second." : null);
        }

        /// <summary>
        /// The sign-in setup refuses LDAP and OpenID together, so this section does too.
        /// </summary>
        public static void CheckActiveDirectory(SetupViewModel model)
        {
            (model.SectionLDAPId, model.LDAPErrorMessage) = Result(
                !model.LdapActive ? null
                : model.OpenIDActive ? "LDAP and OpenID cannot both be active."
                : model.LdapDomains.Count == 0 || model.LdapDomains.Any(domain => string.IsNullOrWhiteSpace(domain.IP)) ? "Every LDAP domain needs its address."
                : null);
        }

        /// <summary>
        /// An inactive OpenID section passes whatever its fields hold. An active one needs all
        /// three values to be non-blank.
        /// </summary>
        public static void CheckOpenID(SetupViewModel model)
        {
            (model.SectionOpenIDId, model.OpenIDErrorMessage) = Result(
                !model.OpenIDActive ? null
                : string.IsNullOrWhiteSpace(model.OpenIDServerRealm) || string.IsNullOrWhiteSpace(model.OpenIDClientId) || string.IsNullOrWhiteSpace(model.OpenIDRedirectUri)
                    ? "Server realm, client id and redirect URI are required." : null);
        }

        /// <summary>
        /// The cache, publication and temp paths are all checked.
        /// </summary>
        public static void CheckEnvironment(SetupViewModel model)
        {
            // A path fails when it is blank or contains a character from Path.GetInvalidPathChars.
            // Both cases give the same message.
            var paths = new[] { model.RelativeCachePath, model.RelativePublicationPath, model.RelativeTempPath };
            (model.SectionEnvironmentId, model.EnvironmentErrorMessage) = Result(
                paths.Any(path => string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    ? "Cache, publication and temp paths are required." : null);
        }

        /// <summary>
        /// An empty URL list passes this section.
        /// </summary>
        public static void CheckUrls(SetupViewModel model)
        {
            // Each later failure overwrites this value, so the message shown is the last one
            // found.
            string error = null;
            foreach (var url in model.Urls)
            {
                // A URL fails when its address is blank or its port is outside 1..65535.
                if (string.IsNullOrWhiteSpace(url.Url.IpAdress) || !IsPort(url.Url.Port))
                {
                    error = "Every URL needs an address and a port between 1 and 65535.";
                }
                else if (url.Url.UrlProtocol == UrlProtocol.https && string.IsNullOrWhiteSpace(url.Certificate?.Path) && string.IsNullOrWhiteSpace(url.Certificate?.Subject))
                {
                    error = $"The https URL {url.Url.IpAdress}:{url.Url.Port} needs a certificate.";
                }
            }

            // The number is turned into text so the same 1..65535 rule applies. This check runs
            // last, so its message replaces any URL error.
            if (model.HttpsRedirection && !IsPort(model.HttpsRedirectionPort.ToString()))
            {
                error = "The https redirection port must be between 1 and 65535.";
            }

            (model.SectionUrlsId, model.UrlsErrorMessage) = Result(error);
        }

        /// <summary>
        /// Only the automatic logout time is checked, and it must be at least one minute.
        /// </summary>
        public static void CheckOthers(SetupViewModel model)
        {
            (model.SectionOthersId, model.OthersErrorMessage) = Result(
                model.AutomaticLogoutMinutes < 1 ? "Automatic logout must be at least 1 minute." : null);
        }

        /// <summary>
        /// Any setting other than Console writes to a file, so it needs a log path.
        /// </summary>
        public static void CheckSerilog(SetupViewModel model)
        {
            (model.SectionSerilogId, model.SerilogErrorMessage) = Result(
                model.ServiceLogWriteTo != LogWriteTo.Console && string.IsNullOrWhiteSpace(model.LogPath)
                    ? "A log path is required when logging to a file." : null);
        }

        /// <summary>
        /// Both depth values may be zero. The initial load value is checked first.
        /// </summary>
        public static void CheckPrefetchRepositoryCacheJob(SetupViewModel model)
        {
            (model.SectionPrefetchRepositoryCacheJobId, model.PrefetchRepositoryCacheJobErrorMessage) = Result(
                NotNegative("Initial load cache deep", model.InitialLoadCacheDeep)
                ?? NotNegative("Maximum auto cache deep", model.MaximumAutoCacheDeep));
        }

        /// <summary>
        /// The cron fields are checked first, then the per-repository DCOM limit.
        /// </summary>
        public static void CheckCleanDcomJob(SetupViewModel model)
        {
            (model.SectionCleanDcomJobId, model.CleanDcomJobErrorMessage) = Result(
                Cron(model.CDJCron1Minute, model.CDJCron2Hour, model.CDJCron3DayInMonth, model.CDJCron4Month, model.CDJCron5DayInWeek)
                ?? NotNegative("Max DCOM per repository", model.MaxDcomPerRepository));
        }

        /// <summary>
        /// Checks run in order: cron, safety gap, disk size limit. The first failure is the one
        /// reported.
        /// </summary>
        public static void CheckCleanDiskCacheJob(SetupViewModel model)
        {
            (model.SectionCleanDiskCacheJobId, model.CleanDiskCacheJobErrorMessage) = Result(
                Cron(model.CDCJCron1Minute, model.CDCJCron2Hour, model.CDCJCron3DayInMonth, model.CDCJCron4Month, model.CDCJCron5DayInWeek)
                ?? NotNegative("Safety gap", model.SafetyGapSeconds)
                ?? NotNegative("Disk size limit", model.DiskSizeLimitBytes));
        }

        /// <summary>
        /// Cron is checked first, then the gap in milliseconds.
        /// </summary>
        public static void CheckRegenerateExistingImageJob(SetupViewModel model)
        {
            (model.SectionRegenerateExistingImageJobId, model.RegenerateExistingImageJobErrorMessage) = Result(
                Cron(model.REIJCron1Minute, model.REIJCron2Hour, model.REIJCron3DayInMonth, model.REIJCron4Month, model.REIJCron5DayInWeek)
                ?? NotNegative("Gap", model.RegenerateExistingImageJobGapMiliseconds));
        }

        /// <summary>
        /// Same order as the existing image job, using this job's own fields.
        /// </summary>
        public static void CheckRegenerateMissingImageJob(SetupViewModel model)
        {
            (model.SectionRegenerateMissingImageJobId, model.RegenerateMissingImageJobErrorMessage) = Result(
                Cron(model.RMIJCron1Minute, model.RMIJCron2Hour, model.RMIJCron3DayInMonth, model.RMIJCron4Month, model.RMIJCron5DayInWeek)
                ?? NotNegative("Gap", model.RegenerateMissingImageJobGapMiliseconds));
        }

        /// <summary>
        /// Only the cron fields are checked for this job.
        /// </summary>
        public static void CheckRegenerateRepositoryTreeJob(SetupViewModel model)
        {
            (model.SectionRegenerateRepositoryTreeJobId, model.RegenerateRepositoryTreeJobErrorMessage) = Result(
                Cron(model.RRTJCron1Minute, model.RRTJCron2Hour, model.RRTJCron3DayInMonth, model.RRTJCron4Month, model.RRTJCron5DayInWeek));
        }

        public static void CheckSynchronizeADUsersJob(SetupViewModel model)
        {
            (model.SectionSynchronizeADUsersJobId, model.SynchronizeADUsersJobErrorMessage) = Result(
                Cron(model.SADUJCron1Minute, model.SADUJCron2Hour, model.SADUJCron3DayInMonth, model.SADUJCron4Month, model.SADUJCron5DayInWeek));
        }

        /// <summary>
        /// A cleanup age of zero days passes.
        /// </summary>
        public static void CheckDatabaseMaintenanceJob(SetupViewModel model)
        {
            (model.SectionDatabaseMaintenanceJobId, model.DatabaseMaintenanceJobErrorMessage) = Result(
                Cron(model.DatabaseMaintenanceCron1Minute, model.DatabaseMaintenanceCron2Hour, model.DatabaseMaintenanceCron3DayInMonth, model.DatabaseMaintenanceCron4Month, model.DatabaseMaintenanceCron5DayInWeek)
                ?? NotNegative("Clean after days", model.DatabaseMaintenanceJobCleanAfterXDays));
        }

        /// <summary>
        /// Only the cron fields are checked, as for the day and week notification jobs below.
        /// </summary>
        public static void CheckNotificationHourJob(SetupViewModel model)
        {
            (model.SectionNotificationHourJobId, model.NotificationHourJobErrorMessage) = Result(
                Cron(model.NHCron1Minute, model.NHCron2Hour, model.NHCron3DayInMonth, model.NHCron4Month, model.NHCron5DayInWeek));
        }

        public static void CheckNotificationDayJob(SetupViewModel model)
        {
            (model.SectionNotificationDayJobId, model.NotificationDayJobErrorMessage) = Result(
                Cron(model.NDCron1Minute, model.NDCron2Hour, model.NDCron3DayInMonth, model.NDCron4Month, model.NDCron5DayInWeek));
        }

        public static void CheckNotificationWeekJob(SetupViewModel model)
        {
            (model.SectionNotificationWeekJobId, model.NotificationWeekJobErrorMessage) = Result(
                Cron(model.NWCron1Minute, model.NWCron2Hour, model.NWCron3DayInMonth, model.NWCron4Month, model.NWCron5DayInWeek));
        }

        /// <summary>
        /// No mail server is fine; a given one needs a port and a valid sender address.
        /// </summary>
        public static void CheckMailServer(SetupViewModel model)
        {
            string error = null;
            // A blank server address skips every other mail check, and the section passes.
            if (!string.IsNullOrWhiteSpace(model.MailAddress))
            {
                // Checks run in order: port, then sender address, then account. Only the first
                // failure is kept.
                if (!IsPort(model.MailPort))
                {
                    error = "The mail port must be between 1 and 65535.";
                }
                else if (!MailAddress.TryCreate(model.SenderEmail, out _))
                {
                    error = "The sender e-mail is not a valid address.";
                }
                else if (model.MailAuthenticationActive && string.IsNullOrWhiteSpace(model.MailAccount))
                {
                    error = "An account is required when authentication is active.";
                }
            }

            (model.SectionMailServerId, model.SectionMailServerErrorMessage) = Result(error);
        }

        /// <summary>
        /// The section fails when XFrame is active and no URL uses https. With an empty URL list,
        /// All returns true, so an active XFrame fails.
        /// </summary>
        public static void CheckXFrame(SetupViewModel model)
        {
            (model.SectionXFrameId, model.XFrameErrorMessage) = Result(
                model.XFrameActive && model.Urls.All(url => url.Url.UrlProtocol != UrlProtocol.https)
                    ? "XFrame needs an https URL." : null);
        }

        /// <summary>
        /// True when every section that Save checks came out successfully.
        /// </summary>
        public static bool AllGreen(SetupViewModel model)
        {
            // Twenty-two statuses are compared with Successfully. A status left null or set to
            // Unsuccessful makes the result false.
            return new[]
            {
                model.SectionIpId, model.SectionLDAPId, model.SectionOpenIDId, model.SectionEapId, model.SectionEnvironmentId,
                model.SectionUrlsId, model.SectionOthersId, model.SectionSerilogId, model.SectionRepositoryDbId,
                model.SectionPrefetchRepositoryCacheJobId, model.SectionCleanDcomJobId, model.SectionCleanDiskCacheJobId,
                model.SectionRegenerateExistingImageJobId, model.SectionRegenerateMissingImageJobId,
                model.SectionRegenerateRepositoryTreeJobId, model.SectionSynchronizeADUsersJobId, model.SectionDatabaseMaintenanceJobId,
                model.SectionNotificationHourJobId, model.SectionNotificationDayJobId, model.SectionNotificationWeekJobId,
                model.SectionMailServerId, model.SectionXFrameId,
            }.All(id => id == Successfully);
        }

        /// <summary>
        /// The sinks of the main logger: the console, a rolling file under LogPath, or both.
        /// </summary>
        public static List<WriteToconfigureLogger> BuildListInLogger(SetupViewModel model)
        {
            // A list of zero, one or two sinks in console-then-file order.
            var sinks = new List<WriteToconfigureLogger>();
            // Every setting except File adds the console sink.
            if (model.ServiceLogWriteTo != LogWriteTo.File)
            {
                sinks.Add(new WriteToconfigureLogger { Name = "Console" });
            }

            // Every setting except Console adds the file sink, so a setting that is neither adds
            // both sinks.
            if (model.ServiceLogWriteTo != LogWriteTo.Console)
            {
                // The rolling interval is written as its enum name. The file name base is log-.txt
                // under LogPath.
                sinks.Add(new WriteToconfigureLogger
                {
                    Name = "File",
                    Args = new ArgsWithpath { Path = $"{model.LogPath}/log-.txt", RollingInterval = model.RollingInterval.ToString() },
                });
            }

            return sinks;
        }

        /// <summary>
        /// Writes appsettings.json: the Infoport connection string under the key of its DBMS
        /// (InfoportConnection_Npgsql, ...) and the URLs as Kestrel endpoints.
        /// </summary>
        public static void ConvertListToStringJArray(AppsettingsJson appsettingsJson, List<Http> listForm, string eaDbms, string ipDbms)
        {
            // Null properties are left out of the written JSON. The same options indent the
            // output.
            var options = new JsonSerializerOptions { WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            var json = JsonSerializer.SerializeToNode(appsettingsJson, options)!.AsObject();

            // The serialized settings hold the Infoport connection under the bare key
            // "InfoportConnection_".
            var connectionStrings = json["ConnectionStrings"]!.AsObject();
            var connection = connectionStrings["InfoportConnection_"];
            connectionStrings.Remove("InfoportConnection_");
            // The value moves to a key with the DBMS appended. For example, ipDbms "Npgsql" gives
            // "InfoportConnection_Npgsql", and the bare key is gone.
            connectionStrings["InfoportConnection_" + ipDbms] = connection;

            // Built fresh from the form list, so endpoints from the serialized settings are not
            // kept.
            var endPoints = new JsonArray();
            foreach (var http in listForm)
            {
                var endPoint = new JsonObject
                {
                    ["Url"] = $"{http.Url.UrlProtocol}://{http.Url.IpAdress}:{http.Url.Port}",
                    ["Protocols"] = http.Url.Http1 && http.Url.Http2 ? "Http1AndHttp2" : http.Url.Http2 ? "Http2" : "Http1",
                };
                if (http.Certificate != null)
                {
                    // The certificate is serialized with the same options, so null fields are
                    // already missing here.
                    var certificate = JsonSerializer.SerializeToNode(http.Certificate, options)!.AsObject();
                    // Removes fields whose string value is empty or null. ToList copies the keys
                    // first because the object cannot be changed while it is being enumerated.
                    foreach (var empty in certificate.Where(field => string.IsNullOrEmpty((string)field.Value)).Select(field => field.Key).ToList())
                    {
                        certificate.Remove(empty);
                    }

                    // A certificate with no fields left adds no Certificate key to the endpoint.
                    if (certificate.Count > 0)
                    {
                        endPoint["Certificate"] = certificate;
                    }
                }

                endPoints.Add(endPoint);
            }

            // Replaces the EndPoints node under the Kestrel object of the serialized settings.
            json["Kestrel"]!["EndPoints"] = endPoints;
            // The relative path resolves against the process's current directory, and the write
            // replaces any existing file.
            File.WriteAllText("appsettings.json", json.ToJsonString(options));
        }
    }
}
