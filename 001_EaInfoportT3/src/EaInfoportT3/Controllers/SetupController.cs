/*
 * Serves a settings page that loads the current configuration into one SetupViewModel, checks it
 * section by section and, on a successful save, writes out new settings and ends the process.
 * Index flattens configuration values, connection-string parts, Kestrel endpoints and six-field
 * cron expressions into view-model fields. Every POST action binds the whole model back, runs one
 * or more SetupManager checks on it and renders Index again with that same model, so the form
 * state lives only in the posted fields. Save runs every check and, when SetupManager.AllGreen
 * accepts the model, builds an AppsettingsJson tree and hands it to SetupManager before scheduling
 * the exit.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Services.Scheduler;
using EaInfoportT3.Extensions;
using EaInfoportT3.Helpers;
using EaInfoportT3.Models.Setup;
using EaInfoportT3.enums;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Scheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Environment = System.Environment;
using Microsoft.AspNetCore.Mvc;
using EaInfoportT3.Services.Setup;
using EaInfoportT3.Services.Setup.Data;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Keeps no per-request state of its own. Every value shown, checked or saved travels inside
    /// the posted SetupViewModel, so an action sees only what the form posts back.
    /// </summary>
    public class SetupController : Controller
    {
        /// <summary>
        /// Read only by Index to fill the form. Save never reads it back; its output is built
        /// entirely from the posted model.
        /// </summary>
        private readonly IConfiguration Configuration;
        /// <summary>
        /// Used by Index to create a short-lived scope from which the user manager is resolved. The
        /// scope, and what it resolved, is disposed when the using block ends.
        /// </summary>
        private readonly IServiceScopeFactory _serviceScopeFactory;

        public SetupController(
            IConfiguration configuration,
            IServiceScopeFactory serviceScopeFactory)
        {
            Configuration = configuration;
            _serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// Builds the initial view model from the running configuration. Each value falls back to a
        /// default when its key is absent, and some zero values are replaced afterwards. The result
        /// is rendered by the Index view, which every other action also renders.
        /// </summary>
        public IActionResult Index()
        {
            // The relative path is resolved against the process's current directory. When no
            // appsettings.json exists there, the sign-in and role checks below are skipped
            // entirely and the form is rendered for any caller. When the file exists, only a
            // signed-in user in the AdminPortal role gets past this block.
            if (System.IO.File.Exists("appsettings.json"))
            {
                using (IServiceScope scope = _serviceScopeFactory.CreateScope())
                {
                    ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager =
                        scope.ServiceProvider.GetService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();

                    // Maps the request's ClaimsPrincipal to a stored user. The result is null for
                    // an anonymous request, or for a principal with no matching user, and that
                    // case ends in 401. The async call is waited on synchronously through Result.
                    ApplicationUser user = userManager.GetUserAsync(User).Result;
                    if (user == null)
                    {
                        return Unauthorized();
                    }

                    // Membership in the "AdminPortal" role is the only permission that is checked.
                    // A signed-in user without it also gets 401, the same answer as an anonymous
                    // one.
                    if (!userManager.IsInRoleAsync(user, "AdminPortal").Result)
                    {
                        return Unauthorized();
                    }
                }
            }

            // The four checks run in a fixed order, and each one that finds a non-empty string
            // overwrites the previous one. If several are configured, the last one wins. For
            // example, with both InfoportConnection_MySql and InfoportConnection_Npgsql set,
            // ipDBMS ends up as "Npgsql" with port "5432". When none is set, all three values stay
            // empty and the CheckInfoportSection switch later reports "Missing DBMS!".
            var ipConnectionString = "";
            var port = "";
            var ipDBMS = "";
            if (!string.IsNullOrEmpty(Configuration.GetConnectionString("InfoportConnection_MySql")))
            {
                ipConnectionString = Configuration.GetConnectionString("InfoportConnection_MySql");
                // This port is only a fallback. IpPort below takes the connection string's own
                // "port" entry when one exists and uses this default only when that entry is
                // missing.
                port = "3306";
                ipDBMS = "MySql";
            }

            if (!string.IsNullOrEmpty(Configuration.GetConnectionString("InfoportConnection_SqlServer")))
            {
                ipConnectionString = Configuration.GetConnectionString("InfoportConnection_SqlServer");
                port = "1433";
                ipDBMS = "SqlServer";
            }

            if (!string.IsNullOrEmpty(Configuration.GetConnectionString("InfoportConnection_Oracle")))
            {
                ipConnectionString = Configuration.GetConnectionString("InfoportConnection_Oracle");
                port = "1521";
                ipDBMS = "Oracle";
            }

            if (!string.IsNullOrEmpty(Configuration.GetConnectionString("InfoportConnection_Npgsql")))
            {
                ipConnectionString = Configuration.GetConnectionString("InfoportConnection_Npgsql");
                port = "5432";
                ipDBMS = "Npgsql";
            }

            // Read through GetValue with a typed default. A missing key yields false, but a value
            // that cannot be converted to bool throws instead of falling back.
            var xFrameActive = Configuration.GetSection("XFrame").GetValue("Active", false);

            // Repository defaults apply only when the keys are absent from the "Repository"
            // section. They are shown in the form as they are and saved again only if the user
            // keeps them.
            var eapFilePath = Configuration.GetSection("Repository").GetValue("FilePath", @"c:\eap.EAP");
            var eapName = Configuration.GetSection("Repository").GetValue("Username", "root");
            var eapPassword = Configuration.GetSection("Repository").GetValue("Password", "password");

            // The defaults come from a fresh StartUpJobOptions instance rather than from literals,
            // so the form shows the same fallback the options class itself would use.
            var initialLoadCacheDeep = Configuration.GetSection("StartupJobs").GetSection("PrefetchRepositoryCacheJob").GetValue("InitialLoadCacheDeep", new StartUpJobOptions().InitialLoadCacheDeep);
            var maximumAutoCacheDeep = Configuration.GetSection("StartupJobs").GetSection("PrefetchRepositoryCacheJob").GetValue("MaximumAutoCacheDeep", new StartUpJobOptions().MaximumAutoCacheDeep);

            // Like every job schedule read below, this cron string is later split on single spaces
            // and fields 1 to 5 are picked out. It must therefore have at least six
            // space-separated fields, with the seconds field first. Otherwise the indexing in the
            // view-model initializer throws IndexOutOfRangeException.
            var databaseMaintenanceCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("DatabaseMaintenanceJob")
                .GetValue("CronSchedule", new DatabaseMaintenanceJobOptions().CronSchedule);
            var databaseMaintenanceRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("DatabaseMaintenanceJob")
                .GetValue("RunImmediately", new DatabaseMaintenanceJobOptions().RunImmediately);
            var databaseMaintenanceJobCleanAfterXDays = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("DatabaseMaintenanceJob")
                .GetValue("CleanAfterXDays", new DatabaseMaintenanceJobOptions().CleanAfterXDays);

            // Publication images default to being persisted in the database. The automatic logout
            // default of 60 minutes also stands in for an explicit 0, which the initializer maps
            // back to 60.
            var persistImageInDatabase = Configuration.GetSection("Publication").GetValue("PersistImageInDatabase", true);
            var automaticLogout = Configuration.GetSection("Background").GetValue("AutomaticLogoutMinutes", 60);

            // A configured 0 is treated like a missing value: the initializer below turns it into
            // 4. For example, MaximumDcomInstances = 0 shows as 4, while 2 shows as 2.
            var maximumDcomInstances = Configuration.GetSection("Repository").GetValue("MaximumDcomInstances", 4);

            // A timeout of 0 is turned into 60 in the initializer. The retry count and delay keep
            // 0 as a real value, because nothing maps them.
            var timeout = Configuration.GetSection("Repository").GetValue("Timeout", 60);
            var repositoryDbMaxRetryCount = Configuration.GetSection("Repository").GetValue("MaxRetryCount", 0);
            var repositoryDbMaxRetryDelaySeconds = Configuration.GetSection("Repository").GetValue("MaxRetryDelaySeconds", 0);
            // "ConnectionStrings:Resilience" uses the configuration path separator, so it reads
            // the nested Resilience object inside ConnectionStrings. It is the same as two chained
            // GetSection calls.
            var infoportDbMaxRetryCount = Configuration.GetSection("ConnectionStrings:Resilience").GetValue("MaxRetryCount", 0);
            var infoportDbMaxRetryDelaySeconds = Configuration.GetSection("ConnectionStrings:Resilience").GetValue("MaxRetryDelaySeconds", 0);
            // The lower-case keys "active", "automaticLogin" and so on still match their
            // capitalised counterparts in the JSON file. Configuration key lookup in
            // Microsoft.Extensions.Configuration ignores case.
            var ldapActive = Configuration.GetSection("LDAP").GetValue("active", false);
            var onlyActiveDirectoryGroups = Configuration.GetSection("LDAP").GetValue("OnlyActiveDirectoryGroups", false);
            var ldapAutomaticLogin = Configuration.GetSection("LDAP").GetValue("automaticLogin", false);
            var databasePreference = Configuration.GetSection("LDAP").GetValue("databasePreference", false);
            var ldapFalseLoginAsHost = Configuration.GetSection("LDAP").GetValue("falseLoginAsHost", false);
            // 32_768 bytes (32 KB) matches Kestrel's built-in default for the total request header
            // size. An unset key therefore shows the limit the server would use anyway.
            var maxRequestHeadersTotalSize = Configuration.GetSection("Kestrel:Limits").GetValue("MaxRequestHeadersTotalSize", 32_768);
            var httpsRedirection = Configuration.GetSection("HttpsRedirection").GetValue("Active", false);
            var httpsRedirectionPort = Configuration.GetSection("HttpsRedirection").GetValue("HttpsPort", 443);

            // The OpenID settings are all read from the "KeyCloak" section. Save writes them back
            // to the same section name, so the key names here and in the AppsettingsJson KeyCloak
            // object must stay in step.
            var openIDActive = Configuration.GetSection("KeyCloak").GetValue("Active", false);
            var onlyOpenIdGroups = Configuration.GetSection("KeyCloak").GetValue("OnlyOpenIdGroups", false);
            var openIDServerRealm = Configuration.GetSection("KeyCloak").GetValue("ServerRealm", string.Empty);
            var openIDMetadata = Configuration.GetSection("KeyCloak").GetValue("Metadata", string.Empty);
            var openIDClientId = Configuration.GetSection("KeyCloak").GetValue("ClientId", string.Empty);
            var openIDRedirectUri = Configuration.GetSection("KeyCloak").GetValue("RedirectUri", string.Empty);
            var openIDClientSecret = Configuration.GetSection("KeyCloak").GetValue("ClientSecret", string.Empty);
            // Get<string[]> returns null when the Scopes section is missing or has no items, and
            // then the three-scope default list is used. The result is always a mutable List,
            // which AddScopeRow and DeleteScopeRow rely on after model binding.
            List<string> openIDScopes = Configuration?.GetSection("KeyCloak").GetSection("Scopes").Get<string[]>()?.ToList() ?? new List<string> { "openid", "profile", "groups" };
            var openIDClaimToMatchToUser = Configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToUser", "preferred_username");
            var openIDClaimToMatchToGroup = Configuration.GetSection("KeyCloak").GetValue("ClaimToMatchToGroup", "groups");
            var openIDEmailContains = Configuration.GetSection("KeyCloak").GetValue("EmailContains", "emailaddress");
            var openIDGivenNameContains = Configuration.GetSection("KeyCloak").GetValue("GivenNameContains", "givenname");
            var openIDSurNameContains = Configuration.GetSection("KeyCloak").GetValue("SurNameContains", "surname");
            var openIDPortalAdminGroup = Configuration.GetSection("KeyCloak").GetValue("PortalAdminGroup", string.Empty);
            var openIDLogoutUri = Configuration.GetSection("KeyCloak").GetValue("LogoutUri", string.Empty);   
            var openIDPushedAuthorizationBehavior = Configuration.GetSection("KeyCloak").GetValue("PushedAuthorizationBehavior", "UseIfAvailable");

            // The licence, statistics and encryption keys default to empty strings.
            // GenerateStatisticsKey and GenerateEncryptionKey can fill the last two from the form.
            var licenceKey = Configuration.GetSection("Licence").GetValue("Key", "");
            var statisticsKey = Configuration.GetSection("Licence").GetValue("StatisticsKey", "");
            var encryptionKey = Configuration.GetSection("Encryption").GetValue("EncryptionKey", "");
            var multiCompanyMode = Configuration.GetSection("Licence").GetValue("MultiCompanyMode", false);

            // Every backslash is removed from the stored path, and Save appends a single trailing
            // backslash again. "cache\" round-trips as "cache" and then "cache\". An inner
            // separator is lost, though: "data\cache\" becomes "datacache". A missing key yields
            // the plain default name.
            var relativeCachePath = Configuration?.GetSection("Environment").GetValue<string>("RelativeCachePath")?.Replace(@"\", string.Empty) ?? "cache";
            var relativePublicationPath = Configuration?.GetSection("Environment").GetValue<string>("RelativePublicationPath")?.Replace(@"\", string.Empty) ?? "publication";
            var relativeTempPath = Configuration?.GetSection("Environment").GetValue<string>("RelativeTempPath")?.Replace(@"\", string.Empty) ?? "temp";

            // The variable named artefactTooltipType reads the "Note" key and is assigned to
            // ArtefactTooltipNote. All three tooltip flags default to true.
            var artefactTooltipName = Configuration.GetSection("Detail").GetSection("Diagram").GetSection("ArtefactTooltip").GetValue("Name", true);
            var artefactTooltipType = Configuration.GetSection("Detail").GetSection("Diagram").GetSection("ArtefactTooltip").GetValue("Note", true);
            var artefactTooltipDecorate = Configuration.GetSection("Detail").GetSection("Diagram").GetSection("ArtefactTooltip").GetValue("Decorate", true);

            // Get returns null when no TLS list is configured, and the ?? turns that into an empty
            // list. The next step then fills in the default.
            var tlsVersions = Configuration.GetSection("Kestrel:Https:Ssl:Tls")?.Get<List<string>>() ?? new List<string>();

            // An empty or missing list is replaced by Tls12 plus Tls13. The names come from
            // nameof, so they equal the enum member names that the Contains checks in the
            // initializer compare against.
            if (tlsVersions.Count == 0)
                tlsVersions.AddRange(new []{ nameof(TLSenum.Tls12), nameof(TLSenum.Tls13) });

            // Each child of Kestrel:EndPoints becomes one SetupKestrel row. Url parts and
            // certificate fields are flattened so the form can edit them; Save rebuilds the
            // endpoint list from these rows.
            var kestrels = new List<SetupKestrel>();
            var kestrelAppsettings = Configuration?.GetSection("Kestrel").GetSection("EndPoints").GetChildren();
            foreach (var setting in kestrelAppsettings)
            {
                // RelativeOrAbsolute accepts both kinds of URI. When parsing fails, uri stays null
                // and the branch below handles a wildcard host.
                var isCorrect = Uri.TryCreate(setting.GetValue<string>("Url", ""), UriKind.RelativeOrAbsolute, out var uri);
                var protocol = setting.GetValue<string>("Protocols", "Http1AndHttp2");
                var http1 = false;
                var http2 = false;
                // The order of the Contains checks matters. "Http1AndHttp2" also contains both
                // "Http1" and "Http2", so the combined value must be tested first. Any
                // unrecognised text falls through to enabling both protocols, which is also what
                // the "Http1AndHttp2" default gives when the key is absent.
                if (protocol.Contains("Http1AndHttp2"))
                {
                    http1 = true;
                    http2 = true;
                }
                else if (protocol.Contains("Http1"))
                {
                    http1 = true;
                    http2 = false;
                }
                else if (protocol.Contains("Http2"))
                {
                    http1 = false;
                    http2 = true;
                }
                else
                {
                    http1 = true;
                    http2 = true;
                }

                // The failure path only rebuilds a Uri when the text contains '*'.
                if (!isCorrect)
                {
                    var stringValue = setting.GetValue<string>("Url", "");
                    if (stringValue.Contains('*'))
                    {
                        stringValue = stringValue.Replace("*", "star");
                        uri = new Uri(stringValue);
                    }

                    var certificate = setting.GetSection("Certificate");
                    // Any scheme other than "http" is shown as https. A host of "star" is turned
                    // back into "*", so the form shows the wildcard the user configured.
                    kestrels.Add(new SetupKestrel()
                    {
                        Url = new Url()
                        {
                            UrlProtocol = uri.Scheme == "http" ? UrlProtocol.http : UrlProtocol.https,
                            IpAdress = uri.Host == "star" ? "*" : uri.Host,
                            Port = uri.Port.ToString(),
                            Http1 = http1,
                            Http2 = http2,
                        },
                        Certificate = new Models.Setup.Certificate()
                        {
                            Path = certificate.GetValue<string>("Path", ""),
                            Password = certificate.GetValue<string>("Password", ""),
                            Location = certificate.GetValue<string>("Location", ""),
                            Store = certificate.GetValue<string>("Store", ""),
                            Subject = certificate.GetValue<string>("Subject", ""),
                        },
                    });
                    // Skips the second Add below, so each endpoint produces exactly one row
                    // whichever path it took.
                    continue;
                }

                var certificateFalseCertificate = setting.GetSection("Certificate");
                kestrels.Add(new SetupKestrel()
                {
                    Url = new Url()
                    {
                        UrlProtocol = uri.Scheme == "http" ? UrlProtocol.http : UrlProtocol.https,
                        IpAdress = uri.Host,
                        Port = uri.Port.ToString(),
                        Http1 = http1,
                        Http2 = http2,
                    },
                    Certificate = new Models.Setup.Certificate()
                    {
                        Path = certificateFalseCertificate.GetValue<string>("Path", ""),
                        Password = certificateFalseCertificate.GetValue<string>("Password", ""),
                        Location = certificateFalseCertificate.GetValue<string>("Location", ""),
                        Store = certificateFalseCertificate.GetValue<string>("Store", ""),
                        Subject = certificateFalseCertificate.GetValue<string>("Subject", ""),
                    },
                });
            }

            // The CleanDcomJob values fall back to the defaults of a fresh CleanDcomJobOptions.
            // The cron string follows the six-field rule described for the maintenance job.
            var cleanDcomJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDcomJob")
                .GetValue("CronSchedule", new CleanDcomJobOptions().CronSchedule);
            var cleanDcomJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDcomJob")
                .GetValue("RunImmediately", new CleanDcomJobOptions().RunImmediately);
            var maxDcomPerRepository = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDcomJob")
                .GetValue("MaxDcomPerRepository", new CleanDcomJobOptions().MaxDcomPerRepository);

            // DiskSizeLimitBytes and SafetyGapSeconds keep whatever numeric type
            // CleanDiskCacheJobOptions declares, because GetValue infers it from the default
            // argument.
            var cleanDiskCacheJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDiskCacheJob")
                .GetValue("CronSchedule", new CleanDiskCacheJobOptions().CronSchedule);
            var cleanDiskCacheJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDiskCacheJob")
                .GetValue("RunImmediately", new CleanDiskCacheJobOptions().RunImmediately);
            var cleanDiskCacheJobSafetyGapSeconds = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDiskCacheJob")
                .GetValue("SafetyGapSeconds", new CleanDiskCacheJobOptions().SafetyGapSeconds);
            var cleanDiskCacheJobDiskSizeLimitByte = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("CleanDiskCacheJob")
                .GetValue("DiskSizeLimitBytes", new CleanDiskCacheJobOptions().DiskSizeLimitBytes);

            // The existing-image job has two extra switches, CheckModifiedDate and
            // CheckHashMatching, beyond the settings it shares with the missing-image job below.
            // Both are carried to the form and saved back unchanged.
            var regenerateExistingImageJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("CronSchedule", new RegenerateExistingImageJobOptions().CronSchedule);
            var regenerateExistingImageJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("RunImmediately", new RegenerateExistingImageJobOptions().RunImmediately);
            var regenerateExistingImageJobOnlyByTreeCache = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("OnlyByTreeCache", new RegenerateExistingImageJobOptions().OnlyByTreeCache);
            var regenerateExistingImageJobCheckModifiedDate = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("CheckModifiedDate", new RegenerateExistingImageJobOptions().CheckModifiedDate);
            var regenerateExistingImageJobCheckHashMatching = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("CheckHashMatching", new RegenerateExistingImageJobOptions().CheckHashMatching);
            var regenerateExistingImageJobGapMiliseconds = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateExistingImageJob")
                .GetValue("GapMiliseconds", new RegenerateExistingImageJobOptions().GapMiliseconds);

            var regenerateMissingImageJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateMissingImageJob")
                .GetValue("CronSchedule", new RegenerateMissingImageJobOptions().CronSchedule);
            var regenerateMissingImageJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateMissingImageJob")
                .GetValue("RunImmediately", new RegenerateMissingImageJobOptions().RunImmediately);
            var regenerateMissingImageJobOnlyByTreeCache = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateMissingImageJob")
                .GetValue("OnlyByTreeCache", new RegenerateMissingImageJobOptions().OnlyByTreeCache);
            var regenerateMissingImageJobGapMiliseconds = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateMissingImageJob")
                .GetValue("GapMiliseconds", new RegenerateMissingImageJobOptions().GapMiliseconds);

            // The repository tree job has only a schedule and a run-immediately flag. No other
            // setting is read for it.
            var regenerateRepositoryTreeCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateRepositoryTreeJob")
                .GetValue("CronSchedule", new RegenerateRepositoryTreeJobOptions().CronSchedule);
            var regenerateRepositoryTreeJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("RegenerateRepositoryTreeJob")
                .GetValue("RunImmediately", new RegenerateRepositoryTreeJobOptions().RunImmediately);

            // Unlike the other jobs, this one also has an Active flag plus one flag per user and
            // group operation. Save writes all of them back under SynchronizeADUsersJob.
            var synchronizeADUsersJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("CronSchedule", new SynchronizeADUsersJobOptions().CronSchedule);
            var synchronizeADUsersJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("RunImmediately", new SynchronizeADUsersJobOptions().RunImmediately);
            var synchronizeADUsersJobCreateUser = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("CreateUser", new SynchronizeADUsersJobOptions().CreateUser);
            var synchronizeADUsersJobUpdateUser = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("UpdateUser", new SynchronizeADUsersJobOptions().UpdateUser);
            var synchronizeADUsersJobAddUserToGroup = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("AddUserToGroup", new SynchronizeADUsersJobOptions().AddUserToGroup);
            var synchronizeADUsersJobRemoveUserFromGroup = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("RemoveUserFromGroup", new SynchronizeADUsersJobOptions().RemoveUserFromGroup);
            var synchronizeADUsersJobDeleteUser = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("DeleteUser", new SynchronizeADUsersJobOptions().DeleteUser);
            var synchronizeADUsersJobActive = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("SynchronizeADUsersJob")
                .GetValue("Active", new SynchronizeADUsersJobOptions().Active);

            // The three notification jobs (hourly, daily, weekly) are read in the same shape: a
            // cron string and a run-immediately flag. Their cron strings are split into five form
            // fields like the others.
            var notificationHourJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationHourJob")
                .GetValue("CronSchedule", new NotificationHourJobOptions().CronSchedule);
            var notificationHourJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationHourJob")
                .GetValue("RunImmediately", new NotificationHourJobOptions().RunImmediately);
            var notificationDayJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationDayJob")
                .GetValue("CronSchedule", new NotificationDayJobOptions().CronSchedule);
            var notificationDayJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationDayJob")
                .GetValue("RunImmediately", new NotificationDayJobOptions().RunImmediately);
            var notificationWeekJobCron = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationWeekJob")
                .GetValue("CronSchedule", new NotificationWeekJobOptions().CronSchedule);
            var notificationWeekJobRunImmediately = Configuration
                .GetSection("SchedulerJobs")
                .GetSection("NotificationWeekJob")
                .GetValue("RunImmediately", new NotificationWeekJobOptions().RunImmediately);

            // The SMTP port is read as a string, not a number, and defaults to empty.
            // Authentication defaults to on, and diagram thumbnails default to true.
            var mailkitAddress = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("Address", "");
            var mailkitPort = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("Port", "");
            var mailkitAuthentication = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("AuthenticationActive", true);
            var mailkitAccount = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("Account", "");
            var mailkitPassword = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("Password", "");
            var senderEmail = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("SenderEmail", "");
            var senderName = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("SenderName", "");
            var diagramThumbnail = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("DiagramThumbnail", true); 
            var redirectAddress = Configuration.GetSection("MailKit").GetSection("SMTP").GetValue("RedirectAddress", "");
            
            var notificationActive = Configuration.GetSection("Background").GetValue("NotificationActive", true);

            // The defaults use nameof(SerilogType.Error), so they match an enum member name. The
            // initializer parses logType with Enum.Parse, which is case-sensitive here and throws
            // on any configured level name that SerilogType does not define.
            var logType = Configuration.GetSection("Serilog:MinimumLevel").GetValue("Default", nameof(SerilogType.Error));
            // The override keys contain dots but no colons. Dots are not path separators in
            // configuration, so each name addresses one entry directly under
            // MinimumLevel:Override.
            var auditLogOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.EaDb", nameof(SerilogType.Error));
            var httpLogOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.HttpStatusCode", nameof(SerilogType.Error));
            var httpLoginOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.Login", nameof(SerilogType.Error));
            var httpPackageAccessOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.PackageAccess", nameof(SerilogType.Error));
            var httpUserGroupRoleRepoOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.UserGroupRoleRepo", nameof(SerilogType.Error));
            var httpAccessKeysOverrideLogType = Configuration.GetSection("Serilog:MinimumLevel:Override").GetValue("EaInfoportT3.AuditLog.AccessKeys", nameof(SerilogType.Error));
            
            // Each audit switch is on only when its override is exactly "Information", compared
            // with ordinal, case-sensitive Equals. Any other level, including the "Error" default,
            // makes it false.
            var eaDb = auditLogOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;
            var statusCodes = httpLogOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;
            var login = httpLoginOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;
            var permissions = httpPackageAccessOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;
            // This flag is combined with permissions in the initializer. The single Permissions
            // checkbox is on only when both the PackageAccess and the UserGroupRoleRepo overrides
            // are at Information.
            var permissionRead = httpUserGroupRoleRepoOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;
            var accessKeys = httpAccessKeysOverrideLogType.Equals(nameof(SerilogType.Information)) ? true : false;

            // The indexed path reads the rollingInterval argument of the second sink nested inside
            // the first WriteTo entry's configureLogger. It yields "" when that exact layout is
            // not present.
            var serilogRolling = Configuration.GetSection("Serilog:WriteTo:0:Args:configureLogger:WriteTo:1:Args:rollingInterval").Value ?? "";
            
            // Day is the fallback for a missing or unparsable value. The parse ignores case, so
            // "day", "Day" and "DAY" all give the same member.
            var rollingValue = RollingInterval.Day;
            if (Enum.TryParse<RollingInterval>(serilogRolling, true, out var roll))
            {
                rollingValue = roll;
            }
            
            // Holds the connection string split into key/value pairs. Lookups through
            // GetValueOrDefaultInfoport then supply each form field or its default.
            Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Oracle connection strings carry host, port and service name inside a DATA SOURCE
            // descriptor. Those parts are pulled out so they can fill the same
            // Server/port/ServiceName fields used for the other databases.
            if (ipDBMS == "Oracle")
            {
                dictionary = ipConnectionString.SplitToDictionary(';');
                var oracleAdress = dictionary.GetValueOrDefaultInfoport("DATA SOURCE", "");
                // Produces at most three pairs, with the keys "Server", "port" and "ServiceName".
                // Keys the descriptor does not contain are simply absent.
                var oracleAdressDic = GetOracleAdressDic(oracleAdress);
                // Union drops only pairs that are identical in both key and value, using ordinal
                // comparison. If the split string already has one of the three keys with another
                // value, or with different letter case, two pairs share a key under
                // OrdinalIgnoreCase and ToDictionary throws ArgumentException.
                dictionary = dictionary.Union(oracleAdressDic)
                    .ToDictionary(
                        pair => pair.Key,
                        pair => pair.Value,
                        StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                // For MySQL, SQL Server and PostgreSQL, the plain split is enough. An empty
                // ipConnectionString still goes through the split, and each field below then takes
                // its default.
                dictionary = ipConnectionString.SplitToDictionary(';');
            }

            var setupViewModel = new SetupViewModel
            {
                // InfoportDB
                IpDBMS = ipDBMS,
                IpServer = dictionary.GetValueOrDefaultInfoport("Server", "127.0.0.1"),
                IpPort = dictionary.GetValueOrDefaultInfoport("port", port),
                IpDatabase = dictionary.GetValueOrDefaultInfoport("Database", "infoport"),
                IpName = ipDBMS == "Oracle" ? dictionary.GetValueOrDefaultInfoport("USER ID", "user") : dictionary.GetValueOrDefaultInfoport("Uid", "user"),
                IpPassword = ipDBMS == "Oracle" ? dictionary.GetValueOrDefaultInfoport("PASSWORD", "password") : dictionary.GetValueOrDefaultInfoport("Pwd", "password"),
                IpPostgreSchema = dictionary.GetValueOrDefaultInfoport("Search Path", "public"),
                IpMssqlIntegratedSecurity = Convert.ToBoolean(dictionary.GetValueOrDefaultInfoport("Integrated Security", "false")),
                IpMssqlTrustCertificate = Convert.ToBoolean(dictionary.GetValueOrDefaultInfoport("TrustServerCertificate", "false")),
                IpOracleServiceName = dictionary.GetValueOrDefaultInfoport("ServiceName", ""),
                InfoportDbMaxRetryCount = infoportDbMaxRetryCount,
                InfoportDbMaxRetryDelaySeconds = infoportDbMaxRetryDelaySeconds,

                // EapDB
                EapPath = eapFilePath,
                EapName = eapName,
                EapPassword = eapPassword,
                DataJsonPrefix = "Init",

                // Other
                LicenceKey = licenceKey,
                StatisticsKey = statisticsKey,
                EncryptionKey = encryptionKey,
                
                InitialLoadCacheDeep = initialLoadCacheDeep,
                MaximumAutoCacheDeep = maximumAutoCacheDeep,
                MultiCompanyMode = multiCompanyMode,

                //Serilog:
                ServiceLogWriteTo = LogWriteTo.Both,
                LogType = (SerilogType)Enum.Parse(typeof(SerilogType), logType),
                LogPath = "logs",
                Insights = true,

                //LDAP
                LdapActive = ldapActive,
                OnlyActiveDirectoryGroups = onlyActiveDirectoryGroups,
                LdapAutomaticLogin = ldapAutomaticLogin,
                DatabasePreference = databasePreference,
                LdapFalseLoginAsHost = ldapFalseLoginAsHost,
                MaxRequestHeadersTotalSize = maxRequestHeadersTotalSize,
                HttpsRedirection = httpsRedirection,
                HttpsRedirectionPort = httpsRedirectionPort,
                
                //OpenID
                OpenIDActive = openIDActive,
                OnlyOpenIdGroups = onlyOpenIdGroups,
                OpenIDServerRealm = openIDServerRealm,
                OpenIDMetadata = openIDMetadata,
                OpenIDClientId = openIDClientId,
                OpenIDRedirectUri = openIDRedirectUri,
                OpenIDClientSecret = openIDClientSecret,
                OpenIDScopes = openIDScopes,
                OpenIDClaimToMatchToUser = openIDClaimToMatchToUser,
                OpenIDClaimToMatchToGroup = openIDClaimToMatchToGroup,
                OpenIDEmailContains = openIDEmailContains,
                OpenIDGivenNameContains = openIDGivenNameContains,
                OpenIDSurNameContains = openIDSurNameContains,
                OpenIDPortalAdminGroup = openIDPortalAdminGroup,
                OpenIDLogoutUri = openIDLogoutUri,
                OpenIDPushedAuthorizationBehavior = openIDPushedAuthorizationBehavior,

                //Repository:
                MaximumDcomInstances = maximumDcomInstances == 0 ? 4 : maximumDcomInstances,

                //Publication:
                PersistImageInDatabase = persistImageInDatabase,

                //Environment:
                RelativeCachePath = relativeCachePath,
                RelativePublicationPath = relativePublicationPath,
                RelativeTempPath = relativeTempPath,
                
                // Detail:
                ArtefactTooltipName = artefactTooltipName,
                ArtefactTooltipNote = artefactTooltipType,
                ArtefactTooltipDecorate = artefactTooltipDecorate,

                // Repository:
                Timeout = timeout == 0 ? 60 : timeout,
                RepositoryDbMaxRetryCount = repositoryDbMaxRetryCount,
                RepositoryDbMaxRetryDelaySeconds = repositoryDbMaxRetryDelaySeconds,
                
                // Serilog:
                RollingInterval = rollingValue,

                // Kestrel:
                Tls12 = tlsVersions.Contains(nameof(TLSenum.Tls12)),
                Tls13 = tlsVersions.Contains(nameof(TLSenum.Tls13)),
                Urls = kestrels,

                // Background
                AutomaticLogoutMinutes = automaticLogout == 0 ? 60 : automaticLogout,

                // CleanDcomJob
                CDJCron1Minute = cleanDcomJobCron.Split(' ')[1],
                CDJCron2Hour = cleanDcomJobCron.Split(' ')[2],
                CDJCron3DayInMonth = cleanDcomJobCron.Split(' ')[3],
                CDJCron4Month = cleanDcomJobCron.Split(' ')[4],
                CDJCron5DayInWeek = cleanDcomJobCron.Split(' ')[5],
                CleanDcomJobRunImmediately = cleanDcomJobRunImmediately,
                MaxDcomPerRepository = maxDcomPerRepository,
                
                // CleanDiskCacheJob
                CDCJCron1Minute = cleanDiskCacheJobCron.Split(' ')[1],
                CDCJCron2Hour = cleanDiskCacheJobCron.Split(' ')[2],
                CDCJCron3DayInMonth = cleanDiskCacheJobCron.Split(' ')[3],
                CDCJCron4Month = cleanDiskCacheJobCron.Split(' ')[4],
                CDCJCron5DayInWeek = cleanDiskCacheJobCron.Split(' ')[5],
                CleanDiskCacheJobRunImmediately = cleanDiskCacheJobRunImmediately,
                SafetyGapSeconds = cleanDiskCacheJobSafetyGapSeconds,
                DiskSizeLimitBytes = cleanDiskCacheJobDiskSizeLimitByte,

                // RegenerateExistingImageJob:
                REIJCron1Minute = regenerateExistingImageJobCron.Split(' ')[1],
                REIJCron2Hour = regenerateExistingImageJobCron.Split(' ')[2],
                REIJCron3DayInMonth = regenerateExistingImageJobCron.Split(' ')[3],
                REIJCron4Month = regenerateExistingImageJobCron.Split(' ')[4],
                REIJCron5DayInWeek = regenerateExistingImageJobCron.Split(' ')[5],
                RegenerateExistingImageJobRunImmediately = regenerateExistingImageJobRunImmediately,
                RegenerateExistingImageJobOnlyByTreeCache = regenerateExistingImageJobOnlyByTreeCache,
                RegenerateExistingImageJobCheckModifiedDate = regenerateExistingImageJobCheckModifiedDate,
                RegenerateExistingImageJobCheckHashMatching = regenerateExistingImageJobCheckHashMatching,
                RegenerateExistingImageJobGapMiliseconds = regenerateExistingImageJobGapMiliseconds,

                // RegenerateMissingImageJob:
                RMIJCron1Minute = regenerateMissingImageJobCron.Split(' ')[1],
                RMIJCron2Hour = regenerateMissingImageJobCron.Split(' ')[2],
                RMIJCron3DayInMonth = regenerateMissingImageJobCron.Split(' ')[3],
                RMIJCron4Month = regenerateMissingImageJobCron.Split(' ')[4],
                RMIJCron5DayInWeek = regenerateMissingImageJobCron.Split(' ')[5],
                RegenerateMissingImageJobRunImmediately = regenerateMissingImageJobRunImmediately,
                RegenerateMissingImageJobOnlyByTreeCache = regenerateMissingImageJobOnlyByTreeCache,
                RegenerateMissingImageJobGapMiliseconds = regenerateMissingImageJobGapMiliseconds,

                // RegenerateRepositoryTreeJob:
                RRTJCron1Minute = regenerateRepositoryTreeCron.Split(' ')[1],
                RRTJCron2Hour = regenerateRepositoryTreeCron.Split(' ')[2],
                RRTJCron3DayInMonth = regenerateRepositoryTreeCron.Split(' ')[3],
                RRTJCron4Month = regenerateRepositoryTreeCron.Split(' ')[4],
                RRTJCron5DayInWeek = regenerateRepositoryTreeCron.Split(' ')[5],
                RegenerateRepositoryTreeJobRunImmediately = regenerateRepositoryTreeJobRunImmediately,

                // SynchronizeADUsersJob:
                SADUJCron1Minute = synchronizeADUsersJobCron.Split(' ')[1],
                SADUJCron2Hour = synchronizeADUsersJobCron.Split(' ')[2],
                SADUJCron3DayInMonth = synchronizeADUsersJobCron.Split(' ')[3],
                SADUJCron4Month = synchronizeADUsersJobCron.Split(' ')[4],
                SADUJCron5DayInWeek = synchronizeADUsersJobCron.Split(' ')[5],
                SynchronizeADUsersJobRunImmediately = synchronizeADUsersJobRunImmediately,
                SynchronizeADUsersJobCreateUser = synchronizeADUsersJobCreateUser,
                SynchronizeADUsersJobUpdateUser = synchronizeADUsersJobUpdateUser,
                SynchronizeADUsersJobAddUserToGroup = synchronizeADUsersJobAddUserToGroup,
                SynchronizeADUsersJobRemoveUserFromGroup = synchronizeADUsersJobRemoveUserFromGroup,
                SynchronizeADUsersJobDeleteUser = synchronizeADUsersJobDeleteUser,
                SynchronizeADUsersJobActive = synchronizeADUsersJobActive,
                    
                // NotificationHourJob:
                NHCron1Minute = notificationHourJobCron.Split(' ')[1],
                NHCron2Hour = notificationHourJobCron.Split(' ')[2],
                NHCron3DayInMonth = notificationHourJobCron.Split(' ')[3],
                NHCron4Month = notificationHourJobCron.Split(' ')[4],
                NHCron5DayInWeek = notificationHourJobCron.Split(' ')[5],
                NotificationHourJobRunImmediately = notificationHourJobRunImmediately,

                // NotificationDayJob:
                NDCron1Minute = notificationDayJobCron.Split(' ')[1],
                NDCron2Hour = notificationDayJobCron.Split(' ')[2],
                NDCron3DayInMonth = notificationDayJobCron.Split(' ')[3],
                NDCron4Month = notificationDayJobCron.Split(' ')[4],
                NDCron5DayInWeek = notificationDayJobCron.Split(' ')[5],
                NotificationDayJobRunImmediately = notificationDayJobRunImmediately,

                // NotificationWeekJob:
                NWCron1Minute = notificationWeekJobCron.Split(' ')[1],
                NWCron2Hour = notificationWeekJobCron.Split(' ')[2],
                NWCron3DayInMonth = notificationWeekJobCron.Split(' ')[3],
                NWCron4Month = notificationWeekJobCron.Split(' ')[4],
                NWCron5DayInWeek = notificationWeekJobCron.Split(' ')[5],
                NotificationActive = notificationActive,
                NotificationWeekJobRunImmediately = notificationWeekJobRunImmediately,
                
                //Mailkit
                MailAddress = mailkitAddress,
                MailPort = mailkitPort,
                MailAuthenticationActive = mailkitAuthentication,
                MailAccount = mailkitAccount,
                MailPassword = mailkitPassword,
                SenderEmail = senderEmail,
                SenderName = senderName,
                DiagramThumbnail = diagramThumbnail,
                RedirectAddress = redirectAddress,
                
                // DatabaseMaintenanceJob:
                DatabaseMaintenanceJobRunImmediately = databaseMaintenanceRunImmediately,
                DatabaseMaintenanceCron1Minute = databaseMaintenanceCron.Split(' ')[1],
                DatabaseMaintenanceCron2Hour = databaseMaintenanceCron.Split(' ')[2],
                DatabaseMaintenanceCron3DayInMonth = databaseMaintenanceCron.Split(' ')[3],
                DatabaseMaintenanceCron4Month = databaseMaintenanceCron.Split(' ')[4],
                DatabaseMaintenanceCron5DayInWeek = databaseMaintenanceCron.Split(' ')[5],
                DatabaseMaintenanceJobCleanAfterXDays = databaseMaintenanceJobCleanAfterXDays,

                StatusCodes = statusCodes,
                EADB= eaDb,
                Login = login,
                Permissions = permissions && permissionRead,
                AccessKeys = accessKeys,
                XFrameActive = xFrameActive,
            };

            // The default Index view is rendered here. Every POST action below names "Index"
            // explicitly, because their own action names have no views.
            return View(setupViewModel);
        }

        /// <summary>
        /// The switch needs IpDBMS to be exactly one of the four names Index produces, compared
        /// case-sensitively. Anything else, including an empty value from a configuration with no
        /// connection string, only sets the error message and runs no check.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckInfoportSection(SetupViewModel setupViewModel)
        {
            switch (setupViewModel.IpDBMS)
            {
                case "MySql":
                    SetupManager.CheckAndSetMySqlInModelIp(setupViewModel);
                    break;
                case "SqlServer":
                    SetupManager.CheckAndSetMicrosoftSqlInModelIp(setupViewModel);
                    break;
                case "Oracle":
                    SetupManager.CheckAndSetOracleInModelIp(setupViewModel);
                    break;
                case "Npgsql":
                    SetupManager.CheckAndSetNpgsqlInModelIp(setupViewModel);
                    break;
                default:
                    setupViewModel.IpErrorMessage = "Missing DBMS!";
                    break;
            }
            
            // The bound model is returned as-is, with whatever status and error fields the check
            // set on it. The page shows those results, and the next post carries them along.
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// The repository, EAP and later single-section actions follow the same round trip. They
        /// run exactly one SetupManager check on the bound model and render Index, with no saving
        /// and no redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckRepositoryDbSection(SetupViewModel setupViewModel)
        {
            SetupManager.CheckRepositoryDbSection(setupViewModel);
            
            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckEapSection(SetupViewModel setupViewModel)
        {
            SetupManager.CheckEap(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckActiveDirectory(SetupViewModel setupViewModel)
        {
            SetupManager.CheckActiveDirectory(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckOpenId(SetupViewModel setupViewModel)
        {
            SetupManager.CheckOpenID(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckEnvironment(SetupViewModel setupViewModel)
        {
            SetupManager.CheckEnvironment(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckUrls(SetupViewModel setupViewModel)
        {
            SetupManager.CheckUrls(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckOthers(SetupViewModel setupViewModel)
        {
            SetupManager.CheckOthers(setupViewModel);

            return View("Index", setupViewModel);
        }
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckXFrame(SetupViewModel setupViewModel)
        {
            SetupManager.CheckXFrame(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckSerilog(SetupViewModel setupViewModel)
        {
            SetupManager.CheckSerilog(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckPrefetchRepositoryCacheJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckPrefetchRepositoryCacheJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckCleanDcomJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckCleanDcomJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckCleanDiskCacheJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckCleanDiskCacheJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckRegenerateExistingImageJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckRegenerateExistingImageJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckRegenerateMissingImageJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckRegenerateMissingImageJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckRegenerateRepositoryTreeJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckRegenerateRepositoryTreeJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckSynchronizeADUsersJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckSynchronizeADUsersJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckDatabaseMaintenanceJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckDatabaseMaintenanceJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckNotificationHourJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckNotificationHourJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        public IActionResult CheckNotificationDayJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckNotificationDayJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        public IActionResult CheckNotificationWeekJob(SetupViewModel setupViewModel)
        {
            SetupManager.CheckNotificationWeekJob(setupViewModel);

            return View("Index", setupViewModel);
        }

        public IActionResult CheckMailServer(SetupViewModel setupViewModel)
        {
            SetupManager.CheckMailServer(setupViewModel);

            return View("Index", setupViewModel);
        }

        /// <summary>
        /// ModelState.Clear is needed because the form helpers render posted values from ModelState
        /// before model values. Without it, after a row is added or removed, the inputs would show
        /// the old posted values at each index rather than the changed list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AddLdapRow(SetupViewModel setupViewModel)
        {
            setupViewModel.LdapDomains.Add(new LdapDomainModel());
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// id is a zero-based position in the posted LdapDomains list. A value outside 0 to Count −
        /// 1 makes RemoveAt throw ArgumentOutOfRangeException.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteLdapRow(SetupViewModel setupViewModel, int id)
        {
            setupViewModel.LdapDomains.RemoveAt(id);
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// The new row has a default Url and Certificate, as SetupKestrel's constructor leaves
        /// them. Save later chooses the Http constructor by whether Certificate is null.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AddUrlRow(SetupViewModel setupViewModel)
        {
            setupViewModel.Urls.Add(new SetupKestrel());
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// Removing index 1 from three rows leaves the old rows 0 and 2 at indexes 0 and 1. The
        /// ModelState.Clear after it makes the form render them at those new positions.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteUrlRow(SetupViewModel setupViewModel, int id)
        {
            setupViewModel.Urls.RemoveAt(id);
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AddScopeRow(SetupViewModel setupViewModel)
        {
            // Adds an empty string so the form shows one blank scope input to fill in. If it is
            // left blank, it is saved as an empty scope entry.
            setupViewModel.OpenIDScopes.Add(string.Empty);
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteScopeRow(SetupViewModel setupViewModel, int id)
        {
            setupViewModel.OpenIDScopes.RemoveAt(id);
            ModelState.Clear();
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// A fresh random GUID in the default "D" format, 36 characters with hyphens. It replaces
        /// any key the user had typed, and only reaches configuration through Save.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult GenerateStatisticsKey(SetupViewModel setupViewModel)
        {
            setupViewModel.StatisticsKey = Guid.NewGuid().ToString();

            return View("Index", setupViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult GenerateEncryptionKey(SetupViewModel setupViewModel)
        {
            // The generated value replaces the model's EncryptionKey. Save later writes it under
            // the Encryption section.
            setupViewModel.EncryptionKey = SecurityHelper.GenerateXor64String(40);

            return View("Index", setupViewModel);
        }

        /// <summary>
        /// Runs every section check without saving, so the user sees each section's status in one
        /// round trip.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckAll(SetupViewModel setupViewModel)
        {
            switch (setupViewModel.IpDBMS)
            {
                case "MySql":
                    SetupManager.CheckAndSetMySqlInModelIp(setupViewModel);
                    break;
                case "SqlServer":
                    SetupManager.CheckAndSetMicrosoftSqlInModelIp(setupViewModel);
                    break;
                case "Oracle":
                    SetupManager.CheckAndSetOracleInModelIp(setupViewModel);
                    break;
                case "Npgsql":
                    SetupManager.CheckAndSetNpgsqlInModelIp(setupViewModel);
                    break;
                default:
                    setupViewModel.IpErrorMessage = "Missing DBMS!";
                    break;
            }

            // The checks run one after another with no early exit. A failing database section does
            // not stop the others from setting their own status and error fields.
            SetupManager.CheckActiveDirectory(setupViewModel);
            SetupManager.CheckOpenID(setupViewModel);
            SetupManager.CheckEap(setupViewModel);
            SetupManager.CheckEnvironment(setupViewModel);
            SetupManager.CheckUrls(setupViewModel);
            SetupManager.CheckOthers(setupViewModel);
            SetupManager.CheckRepositoryDbSection(setupViewModel);
            SetupManager.CheckSerilog(setupViewModel);
            SetupManager.CheckPrefetchRepositoryCacheJob(setupViewModel);
            SetupManager.CheckCleanDcomJob(setupViewModel);
            SetupManager.CheckCleanDiskCacheJob(setupViewModel);
            SetupManager.CheckRegenerateExistingImageJob(setupViewModel);
            SetupManager.CheckRegenerateMissingImageJob(setupViewModel);
            SetupManager.CheckRegenerateRepositoryTreeJob(setupViewModel);
            SetupManager.CheckSynchronizeADUsersJob(setupViewModel);
            SetupManager.CheckDatabaseMaintenanceJob(setupViewModel);
            SetupManager.CheckNotificationHourJob(setupViewModel);
            SetupManager.CheckNotificationDayJob(setupViewModel);
            SetupManager.CheckNotificationWeekJob(setupViewModel);
            SetupManager.CheckMailServer(setupViewModel);
            SetupManager.CheckXFrame(setupViewModel);
            
            return View("Index", setupViewModel);
        }

        /// <summary>
        /// Validates everything like CheckAll. Only if SetupManager.AllGreen accepts the model does
        /// it build and write the new settings and start the restart; otherwise it returns the form
        /// with a summary of what failed.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Save(SetupViewModel setupViewModel)
        {
            switch (setupViewModel.IpDBMS)
            {
                case "MySql":
                    SetupManager.CheckAndSetMySqlInModelIp(setupViewModel);
                    break;
                case "SqlServer":
                    SetupManager.CheckAndSetMicrosoftSqlInModelIp(setupViewModel);
                    break;
                case "Oracle":
                    SetupManager.CheckAndSetOracleInModelIp(setupViewModel);
                    break;
                case "Npgsql":
                    SetupManager.CheckAndSetNpgsqlInModelIp(setupViewModel);
                    break;
                default:
                    setupViewModel.IpErrorMessage = "Missing DBMS!";
                    break;
            }

            SetupManager.CheckActiveDirectory(setupViewModel);
            SetupManager.CheckOpenID(setupViewModel);
            SetupManager.CheckEap(setupViewModel);
            SetupManager.CheckEnvironment(setupViewModel);
            SetupManager.CheckUrls(setupViewModel);
            SetupManager.CheckOthers(setupViewModel);
            SetupManager.CheckSerilog(setupViewModel);
            SetupManager.CheckRepositoryDbSection(setupViewModel);
            SetupManager.CheckPrefetchRepositoryCacheJob(setupViewModel);
            SetupManager.CheckCleanDcomJob(setupViewModel);
            SetupManager.CheckCleanDiskCacheJob(setupViewModel);
            SetupManager.CheckRegenerateExistingImageJob(setupViewModel);
            SetupManager.CheckRegenerateMissingImageJob(setupViewModel);
            SetupManager.CheckRegenerateRepositoryTreeJob(setupViewModel);
            SetupManager.CheckSynchronizeADUsersJob(setupViewModel);
            SetupManager.CheckDatabaseMaintenanceJob(setupViewModel);
            SetupManager.CheckNotificationHourJob(setupViewModel);
            SetupManager.CheckNotificationDayJob(setupViewModel);
            SetupManager.CheckNotificationWeekJob(setupViewModel);
            SetupManager.CheckMailServer(setupViewModel);
            SetupManager.CheckXFrame(setupViewModel);
            
            // Everything from here to the redirect depends on this gate. When it fails, nothing is
            // written and the process keeps running.
            if (SetupManager.AllGreen(setupViewModel))
            {
                // Each schedule is rebuilt with a fixed "0" seconds field in front of the five
                // edited fields, the reverse of the split in Index. For example, minute "15", hour
                // "3", day "*", month "*", weekday "?" gives "0 15 3 * * ?".
                setupViewModel.CDJCronSchedule = "0 " + setupViewModel.CDJCron1Minute + " " + setupViewModel.CDJCron2Hour + " " + setupViewModel.CDJCron3DayInMonth + " " + setupViewModel.CDJCron4Month + " " + setupViewModel.CDJCron5DayInWeek;
                setupViewModel.CDCJCronSchedule = "0 " + setupViewModel.CDCJCron1Minute + " " + setupViewModel.CDCJCron2Hour + " " + setupViewModel.CDCJCron3DayInMonth + " " + setupViewModel.CDCJCron4Month + " " + setupViewModel.CDCJCron5DayInWeek;
                setupViewModel.REIJCronSchedule = "0 " + setupViewModel.REIJCron1Minute + " " + setupViewModel.REIJCron2Hour + " " + setupViewModel.REIJCron3DayInMonth + " " + setupViewModel.REIJCron4Month + " " + setupViewModel.REIJCron5DayInWeek;
                setupViewModel.RMIJCronSchedule = "0 " + setupViewModel.RMIJCron1Minute + " " + setupViewModel.RMIJCron2Hour + " " + setupViewModel.RMIJCron3DayInMonth + " " + setupViewModel.RMIJCron4Month + " " + setupViewModel.RMIJCron5DayInWeek;
                setupViewModel.RRTJCronSchedule = "0 " + setupViewModel.RRTJCron1Minute + " " + setupViewModel.RRTJCron2Hour + " " + setupViewModel.RRTJCron3DayInMonth + " " + setupViewModel.RRTJCron4Month + " " + setupViewModel.RRTJCron5DayInWeek;
                setupViewModel.SADUJCronSchedule = "0 " + setupViewModel.SADUJCron1Minute + " " + setupViewModel.SADUJCron2Hour + " " + setupViewModel.SADUJCron3DayInMonth + " " + setupViewModel.SADUJCron4Month + " " + setupViewModel.SADUJCron5DayInWeek;
                setupViewModel.DatabaseMaintenanceCronSchedule = "0 " + setupViewModel.DatabaseMaintenanceCron1Minute + " " + setupViewModel.DatabaseMaintenanceCron2Hour + " " + setupViewModel.DatabaseMaintenanceCron3DayInMonth + " " + setupViewModel.DatabaseMaintenanceCron4Month + " " + setupViewModel.DatabaseMaintenanceCron5DayInWeek;

                // The settings tree is assembled from the checked model. InfoportConnection_ takes
                // IpConnectionString as it stands after the database check earlier in this action.
                // A blank PushedAuthorizationBehavior is saved as "UseIfAvailable", the same
                // default Index uses. Environment paths get their trailing backslash back. The
                // Kestrel TLS list and EndPoints start empty and are filled just below.
                var appsettingsJsonObject = new AppsettingsJson
                {
                    Licence = new LicenceObject
                    {
                        Key = setupViewModel.LicenceKey,
                        StatisticsKey = setupViewModel.StatisticsKey, 
                        MultiCompanyMode = setupViewModel.MultiCompanyMode,
                    },
                    InfoportDatabaseData = new InfoportDatabaseData
                    {
                        DataJsonPrefix = "Init",
                    },
                    ConnectionStrings = new ConnectionStrings
                    {
                        InfoportConnection_ = setupViewModel.IpConnectionString, 
                        Resilience = new Resilience
                        {
                            MaxRetryCount = setupViewModel.InfoportDbMaxRetryCount,
                            MaxRetryDelaySeconds = setupViewModel.InfoportDbMaxRetryDelaySeconds,
                        },
                    },
                    LDAP = new LDAP
                    {
                        Active = setupViewModel.LdapActive,
                        OnlyActiveDirectoryGroups = setupViewModel.OnlyActiveDirectoryGroups,
                        AutomaticLogin = setupViewModel.LdapAutomaticLogin,
                        DatabasePreference = setupViewModel.DatabasePreference,
                        FalseLoginAsHost = setupViewModel.LdapFalseLoginAsHost,
                    },
                    KeyCloak = new KeyCloak
                    {
                        Active = setupViewModel.OpenIDActive,
                        OnlyOpenIdGroups = setupViewModel.OnlyOpenIdGroups,
                        ServerRealm = setupViewModel.OpenIDServerRealm,
                        Metadata = setupViewModel.OpenIDMetadata,
                        ClientId = setupViewModel.OpenIDClientId,
                        RedirectUri = setupViewModel.OpenIDRedirectUri,
                        ClientSecret = setupViewModel.OpenIDClientSecret,
                        Scopes = setupViewModel.OpenIDScopes,
                        ClaimToMatchToUser = setupViewModel.OpenIDClaimToMatchToUser,
                        ClaimToMatchToGroup = setupViewModel.OpenIDClaimToMatchToGroup,
                        EmailContains = setupViewModel.OpenIDEmailContains,
                        GivenNameContains = setupViewModel.OpenIDGivenNameContains,
                        SurNameContains = setupViewModel.OpenIDSurNameContains,
                        LogoutUri = setupViewModel.OpenIDLogoutUri,
                        PushedAuthorizationBehavior = string.IsNullOrWhiteSpace(setupViewModel.OpenIDPushedAuthorizationBehavior)
                            ? "UseIfAvailable" : setupViewModel.OpenIDPushedAuthorizationBehavior,
                        PortalAdminGroup = setupViewModel.OpenIDPortalAdminGroup,
                    },
                    Repository = new RepositorySetup
                    {
                        Timeout = setupViewModel.Timeout,
                        MaxRetryCount = setupViewModel.RepositoryDbMaxRetryCount,
                        MaxRetryDelaySeconds = setupViewModel.RepositoryDbMaxRetryDelaySeconds,
                    },
                    Background = new Background
                    {
                        AutomaticLogoutMinutes = setupViewModel.AutomaticLogoutMinutes,
                        NotificationActive = setupViewModel.NotificationActive,
                    },
                    Environment = new Models.Setup.Environment
                    {
                        RelativeCachePath = setupViewModel.RelativeCachePath + @"\",
                        RelativePublicationPath = setupViewModel.RelativePublicationPath + @"\",
                        RelativeTempPath = setupViewModel.RelativeTempPath + @"\",
                    },
                    Detail = new Detail
                    {
                        Diagram = new Diagram
                        {
                            ArtefactTooltip = new ArtefactTooltip
                            {
                                Name = setupViewModel.ArtefactTooltipName,
                                Note = setupViewModel.ArtefactTooltipNote,
                                Decorate = setupViewModel.ArtefactTooltipDecorate,
                            },
                        },
                    },
                    Publication = new Publication
                    {
                        PersistImageInDatabase = setupViewModel.PersistImageInDatabase,
                    },
                    StartupJobs = new Models.Setup.StartupJobs
                    {
                        PrefetchRepositoryCacheJob = new PrefetchRepositoryCacheJob()
                        {
                            InitialLoadCacheDeep = setupViewModel.InitialLoadCacheDeep,
                            MaximumAutoCacheDeep = setupViewModel.MaximumAutoCacheDeep,
                        },
                    },
                    SchedulerJobs = new SchedulerJobs
                    {
                        CleanDcomJob = new Models.Setup.CleanDcomJob()
                        {
                            CronSchedule = setupViewModel.CDJCronSchedule,
                            RunImmediately = setupViewModel.CleanDcomJobRunImmediately,
                            MaxDcomPerRepository = setupViewModel.MaxDcomPerRepository,
                        },
                        CleanDiskCacheJob = new Models.Setup.CleanDiskCacheJob()
                        {
                            CronSchedule = setupViewModel.CDCJCronSchedule,
                            RunImmediately = setupViewModel.CleanDiskCacheJobRunImmediately,
                            SafetyGapSeconds = setupViewModel.SafetyGapSeconds,
                            DiskSizeLimitBytes = setupViewModel.DiskSizeLimitBytes,
                        },
                        RegenerateExistingImageJob = new Models.Setup.RegenerateExistingImageJob()
                        {
                            CronSchedule = setupViewModel.REIJCronSchedule,
                            RunImmediately = setupViewModel.RegenerateExistingImageJobRunImmediately,
                            OnlyByTreeCache = setupViewModel.RegenerateExistingImageJobOnlyByTreeCache,
                            GapMiliseconds = setupViewModel.RegenerateExistingImageJobGapMiliseconds,
                            CheckModifiedDate = setupViewModel.RegenerateExistingImageJobCheckModifiedDate,
                            CheckHashMatching = setupViewModel.RegenerateExistingImageJobCheckHashMatching,
                        },
                        RegenerateMissingImageJob = new Models.Setup.RegenerateMissingImageJob()
                        {
                            CronSchedule = setupViewModel.RMIJCronSchedule,
                            RunImmediately = setupViewModel.RegenerateMissingImageJobRunImmediately,
                            OnlyByTreeCache = setupViewModel.RegenerateMissingImageJobOnlyByTreeCache,
                            GapMiliseconds = setupViewModel.RegenerateMissingImageJobGapMiliseconds,
                        },
                        RegenerateRepositoryTreeJob = new Models.Setup.RegenerateRepositoryTreeJob()
                        {
                            CronSchedule = setupViewModel.RRTJCronSchedule,
                            RunImmediately = setupViewModel.RegenerateRepositoryTreeJobRunImmediately,
                        },
                        SynchronizeADUsersJob = new Models.Setup.SynchronizeADUsersJob()
                        {
                            Active = setupViewModel.SynchronizeADUsersJobActive,
                            CronSchedule = setupViewModel.SADUJCronSchedule,
                            RunImmediately = setupViewModel.SynchronizeADUsersJobRunImmediately,
                            CreateUser = setupViewModel.SynchronizeADUsersJobCreateUser,
                            UpdateUser = setupViewModel.SynchronizeADUsersJobUpdateUser,
                            AddUserToGroup = setupViewModel.SynchronizeADUsersJobAddUserToGroup,
                            RemoveUserFromGroup = setupViewModel.SynchronizeADUsersJobRemoveUserFromGroup,
                            DeleteUser = setupViewModel.SynchronizeADUsersJobDeleteUser,
                        },
                        NotificationHourJob = new Models.Setup.NotificationHourJob()
                        {
                            CronSchedule = setupViewModel.NHCronSchedule,
                            RunImmediately = setupViewModel.NotificationHourJobRunImmediately,
                        },
                        NotificationDayJob = new Models.Setup.NotificationDayJob()
                        {
                            CronSchedule = setupViewModel.NDCronSchedule,
                            RunImmediately = setupViewModel.NotificationDayJobRunImmediately,
                        },
                        NotificationWeekJob = new Models.Setup.NotificationWeekJob()
                        {
                            CronSchedule = setupViewModel.NWCronSchedule,
                            RunImmediately = setupViewModel.NotificationWeekJobRunImmediately,
                        },
                        DatabaseMaintenanceJob = new Models.Setup.DatabaseMaintenanceJob()
                        {
                            CronSchedule = setupViewModel.DatabaseMaintenanceCronSchedule,
                            RunImmediately = setupViewModel.DatabaseMaintenanceJobRunImmediately,
                            CleanAfterXDays = setupViewModel.DatabaseMaintenanceJobCleanAfterXDays,
                        },
                    },
                    Serilog = new Models.Setup.Serilog
                    {
                        MinimumLevel = new MinimumLevel
                        {
                            Default = setupViewModel.LogType.ToString(),
                            Override = LogItems.GetRightOverrideByBooleans(setupViewModel)
                        },
                        WriteTo = LogItems.GetRightLogListByBooleans(setupViewModel),
                    },
                    Insights = new Insights()
                    {
                        Request = setupViewModel.Insights,
                    },
                    Kestrel = new Models.Setup.Kestrel
                    {
                        Limits = new Limits()
                        {
                            MaxRequestHeadersTotalSize = setupViewModel.MaxRequestHeadersTotalSize,
                        },
                        Https = new Https
                        {
                            Ssl = new Ssl
                            {
                                Tls = new List<string>()
                            },
                        },
                        EndPoints = new EndPoints(),
                    },
                    HttpsRedirection = new HttpsRedirection()
                    {
                        Active = setupViewModel.HttpsRedirection,
                        HttpsPort = setupViewModel.HttpsRedirectionPort,
                    },
                    MailKit = new Models.Setup.MailKit
                    {
                        SMTP = new SMTP
                        {
                            Address = setupViewModel.MailAddress,
                            Port = setupViewModel.MailPort,
                            AuthenticationActive = setupViewModel.MailAuthenticationActive,
                            Account = setupViewModel.MailAccount,
                            Password = setupViewModel.MailPassword,
                            SenderEmail = setupViewModel.SenderEmail,
                            SenderName = setupViewModel.SenderName,
                            DiagramThumbnail = setupViewModel.DiagramThumbnail,
                            RedirectAddress = setupViewModel.RedirectAddress,
                        },
                    },
                    XFrame = new XFrame
                    {
                        Active = setupViewModel.XFrameActive,
                    },
                    Encryption = new Encryption
                    {
                        EncryptionKey = setupViewModel.EncryptionKey,
                    },
                };
                // Collects one Http entry per form URL row. It is passed separately from the
                // settings tree, whose EndPoints object stays empty.
                List<Http> listForm = new List<Http>();

                // Tls is rebuilt only from the two checkboxes. With both unchecked, an empty list
                // is saved, and Index would then show the Tls12 plus Tls13 default on the next
                // load.
                if (setupViewModel.Tls12)
                {
                    appsettingsJsonObject.Kestrel.Https.Ssl.Tls.Add(nameof(TLSenum.Tls12));
                }

                if (setupViewModel.Tls13)
                {
                    appsettingsJsonObject.Kestrel.Https.Ssl.Tls.Add(nameof(TLSenum.Tls13));
                }

                foreach (SetupKestrel urlInfo in setupViewModel.Urls)
                {
                    // A row with no certificate uses the one-argument Http constructor. Otherwise
                    // the certificate fields are passed along too.
                    if (urlInfo.Certificate == null)
                    {
                        listForm.Add(new Http(urlInfo.Url));
                    }
                    else
                    {
                        listForm.Add(new Http(urlInfo.Url, urlInfo.Certificate));
                    }
                }
                
                // Receives the settings tree, the endpoint list and both DBMS names together. The
                // process exit is scheduled only after this call returns without throwing.
                SetupManager.ConvertListToStringJArray(appsettingsJsonObject, listForm, setupViewModel.EaDBMS, setupViewModel.IpDBMS);

                // The exit runs on a thread-pool task after a 1.5-second delay, so this action can
                // still return its redirect and the browser can reach the Restarting page before
                // the process ends. Nothing awaits the task.
                Task.Run(async () =>
                {
                    await Task.Delay(1500);
                    // Environment is aliased to System.Environment at the top of the file because
                    // Models.Setup also defines an Environment type, used in the settings tree
                    // above. Exit code 0 ends the whole process.
                    Environment.Exit(0);
                });

                // The redirect is served while the exit timer is still running. It points to a
                // page that does not depend on the process staying alive.
                return RedirectToAction("Restarting");
            }
            else
            {
                // Replaces any earlier message with a list of the sections that failed.
                setupViewModel.ConfigureMessage = BuildSetupValidationSummary(setupViewModel);
            }

            return View("Index", setupViewModel);
        }

        /// <summary>
        /// Turns the per-section status ids and error messages into a single line for
        /// ConfigureMessage.
        /// </summary>
        private static string BuildSetupValidationSummary(SetupViewModel model)
        {
            var failedSections = new List<string>();

            // A section counts as failed when its id equals "unsuccessful" (ignoring case), or
            // when its error message has non-whitespace text. Either condition alone is enough.
            void AddIfFailed(string sectionName, string sectionId, string errorMessage)
            {
                var sectionUnsuccessful = string.Equals(sectionId, "unsuccessful", StringComparison.OrdinalIgnoreCase);
                var sectionHasError = !string.IsNullOrWhiteSpace(errorMessage);
                if (sectionUnsuccessful || sectionHasError)
                {
                    // For example, LDAP with id "unsuccessful" and no message adds "LDAP", while
                    // URLs with the message "Port missing" adds "URLs: Port missing".
                    failedSections.Add(string.IsNullOrWhiteSpace(errorMessage) ? sectionName : $"{sectionName}: {errorMessage}");
                }
            }

            // The sections are listed in a fixed order, and that order is the order of the items
            // in the summary.
            AddIfFailed("Infoport database", model.SectionIpId, model.IpErrorMessage);
            AddIfFailed("LDAP", model.SectionLDAPId, model.LDAPErrorMessage);
            AddIfFailed("OpenID", model.SectionOpenIDId, model.OpenIDErrorMessage);
            AddIfFailed("Environment", model.SectionEnvironmentId, model.EnvironmentErrorMessage);
            AddIfFailed("URLs", model.SectionUrlsId, model.UrlsErrorMessage);
            AddIfFailed("Others", model.SectionOthersId, model.OthersErrorMessage);
            AddIfFailed("Serilog", model.SectionSerilogId, model.SerilogErrorMessage);
            AddIfFailed("Repository DB", model.SectionRepositoryDbId, model.RepositoryDbErrorMessage);
            AddIfFailed("PrefetchRepositoryCacheJob", model.SectionPrefetchRepositoryCacheJobId, model.PrefetchRepositoryCacheJobErrorMessage);
            AddIfFailed("CleanDcomJob", model.SectionCleanDcomJobId, model.CleanDcomJobErrorMessage);
            AddIfFailed("CleanDiskCacheJob", model.SectionCleanDiskCacheJobId, model.CleanDiskCacheJobErrorMessage);
            AddIfFailed("RegenerateExistingImageJob", model.SectionRegenerateExistingImageJobId, model.RegenerateExistingImageJobErrorMessage);
            AddIfFailed("RegenerateMissingImageJob", model.SectionRegenerateMissingImageJobId, model.RegenerateMissingImageJobErrorMessage);
            AddIfFailed("RegenerateRepositoryTreeJob", model.SectionRegenerateRepositoryTreeJobId, model.RegenerateRepositoryTreeJobErrorMessage);
            AddIfFailed("SynchronizeADUsersJob", model.SectionSynchronizeADUsersJobId, model.SynchronizeADUsersJobErrorMessage);
            AddIfFailed("NotificationHourJob", model.SectionNotificationHourJobId, model.NotificationHourJobErrorMessage);
            AddIfFailed("NotificationDayJob", model.SectionNotificationDayJobId, model.NotificationDayJobErrorMessage);
            AddIfFailed("NotificationWeekJob", model.SectionNotificationWeekJobId, model.NotificationWeekJobErrorMessage);
            // The mail server section reads SectionMailServerErrorMessage, which is named
            // differently from the other sections' error properties.
            AddIfFailed("Mail server", model.SectionMailServerId, model.SectionMailServerErrorMessage);
            AddIfFailed("XFrame", model.SectionXFrameId, model.XFrameErrorMessage);

            // With the two examples above, the result is "Fix these items: LDAP | URLs: Port
            // missing". If AllGreen rejected the model but none of these sections shows a failure,
            // only the generic sentence is returned.
            return failedSections.Count == 0
                ? "Configuration validation failed."
                : $"Fix these items: {string.Join(" | ", failedSections)}";
        }

        /// <summary>
        /// Returns a static HTML page instead of a view, so the response is complete while the
        /// process is about to exit.
        /// </summary>
        [HttpGet]
        public IActionResult Restarting()
        {
            // "~/" resolves to the application's base path, for example "/" at the site root or
            // "/portal/" under a path base. That is the address the page polls.
            var baseUrl = Url.Content("~/");
            return Content(BuildRestartingRedirectPage(baseUrl), "text/html");
        }

        /// <summary>
        /// Pulls HOST, PORT and SERVICE_NAME out of an Oracle descriptor string. Only the first
        /// match of each is used. For example,
        /// "(ADDRESS=(HOST=db1)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=orcl))" gives Server "db1",
        /// port "1521" and ServiceName "orcl".
        /// </summary>
        private Dictionary<string, string> GetOracleAdressDic(string adressString)
        {
            // [^)]+ captures up to the next closing parenthesis, so spaces stay part of the value.
            // The patterns are case-sensitive, so "host=" in lower case does not match. PORT only
            // matches digits.
            var hostPattern = new Regex(@"HOST=([^)]+)");
            var portPattern = new Regex(@"PORT=(\d+)");
            var serviceNamePattern = new Regex(@"SERVICE_NAME=([^)]+)");

            var hostMatch = hostPattern.Match(adressString);
            var portMatch = portPattern.Match(adressString);
            var serviceNameMatch = serviceNamePattern.Match(adressString);

            // Uses the default ordinal comparer. Its keys are spelled exactly as the lookups in
            // Index spell them, so the merged dictionary serves the Oracle fields the same way as
            // the other databases.
            var dict = new Dictionary<string, string>();
            
            if (hostMatch.Success)
                dict["Server"] = hostMatch.Groups[1].Value;
            if (portMatch.Success)
                dict["port"] = portMatch.Groups[1].Value;
            if (serviceNameMatch.Success)
                dict["ServiceName"] = serviceNameMatch.Groups[1].Value;

            return dict;
        }
        
        /// <summary>
        /// The script waits 2 seconds, then sends a HEAD request to the base URL every second.
        /// fetch rejects only on network failure, so any HTTP response, even an error status,
        /// counts as the server being back and triggers navigation.
        /// </summary>
        private static string BuildRestartingRedirectPage(string baseUrl)
        {
            // WebUtility.HtmlEncode escapes quotes, angle brackets and ampersands in the base path
            // before it is placed inside the single-quoted JavaScript string in the page.
            var href = System.Net.WebUtility.HtmlEncode(baseUrl);
            return @"<!DOCTYPE html>
<html>
<head>
    <meta charset=""utf-8"" />
    <title>Restarting...</title>
</head>
<body>
    <p>Configuration saved. The application server is restarting, please wait (1 minute)...</p>
    <script>
        var targetUrl = '" + href + @"';
        function tryRedirect() {
            fetch(targetUrl, { method: 'HEAD', cache: 'no-store' })
                .then(function () { window.location.href = targetUrl; })
                .catch(function () { setTimeout(tryRedirect, 1000); });
        }
        setTimeout(tryRedirect, 2000);
    </script>
</body>
</html>";
        }
    }
}
