/*
 * Holds the values of a setup form in one flat object, grouped by section, and most sections pair
 * a section id string with an error message string. Each scheduled job keeps a whole cron schedule
 * string plus five separate cron parts. Those parts, and the job's other settings, start from the
 * defaults of a freshly built options object for that job. Strings, bools, ints and enums without
 * an initializer start as null, false or 0, and every list starts empty.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.Setup
{
    /// <summary>
    /// Every default below is a property initializer, so it runs on each construction before any
    /// constructor body. Each initializer that reads an options type builds its own new instance of
    /// it, so one SetupViewModel constructs dozens of options objects. An exception thrown while
    /// building one, or while indexing its schedule, surfaces from the SetupViewModel constructor
    /// itself.
    /// </summary>
    public class SetupViewModel
    {
        public string ConfigureMessage { get; set; }

        // EA server
        public string SectionEaId { get; set; }
        /// <summary>
        /// Like every section id and error message string here, this has no initializer, so it is
        /// null on a new instance until a caller assigns it.
        /// </summary>
        public string EaErrorMessage { get; set; }
        public string EaDBMS { get; set; }
        public string EaServer { get; set; }
        /// <summary>
        /// The port is kept as text, so nothing in this model checks that it is numeric or in
        /// range; HttpsRedirectionPort below is an int instead.
        /// </summary>
        public string EaPort { get; set; }
        public string EaDatabase { get; set; }
        public string EaName { get; set; }
        public string EaPassword { get; set; }
        /// <summary>
        /// The full connection string sits next to its separate server, port, database, name and
        /// password parts, and nothing in this model derives one from the other or keeps them in
        /// step.
        /// </summary>
        public string EaConnectionString { get; set; }

        // Infoport database
        public string SectionIpId { get; set; }
        public string IpErrorMessage { get; set; }
        public string IpDBMS { get; set; }
        public string IpType { get; set; }
        public string IpServer { get; set; }
        public string IpServer2 { get; set; }
        public string IpPort { get; set; }
        public string IpDatabase { get; set; }
        public string IpName { get; set; }
        public string IpPassword { get; set; }
        public string IpConnectionString { get; set; }
        public string IpPostgreSchema { get; set; }
        /// <summary>
        /// Settings that only make sense for one kind of DBMS, such as the schema, integrated
        /// security, service name and certificate flag, sit side by side; the model does not clear
        /// those that do not match IpDBMS.
        /// </summary>
        public bool IpMssqlIntegratedSecurity { get; set; }
        public string IpOracleServiceName { get; set; }
        public bool IpMssqlTrustCertificate { get; set; }
        /// <summary>
        /// These retry settings have no initializer, so a new instance reports 0 retries and a 0
        /// second delay until they are set, unlike the job settings further down, which copy their
        /// defaults from options objects.
        /// </summary>
        public int InfoportDbMaxRetryCount { get; set; }
        public int InfoportDbMaxRetryDelaySeconds { get; set; }

        //EAP
        public string SectionEapId { get; set; }
        public string EapErrorMessage { get; set; }
        public string EapPath { get; set; }
        public string EapName { get; set; }
        public string EapPassword { get; set; }
        public int MaximumDcomInstances { get; set; }
        /// <summary>
        /// Both ints start at 0 on a new instance; no bound or unit is enforced here.
        /// </summary>
        public int Timeout { get; set; }

        // Repository database
        public string SectionRepositoryDbId { get; set; }
        public string RepositoryDbErrorMessage { get; set; }
        public int RepositoryDbMaxRetryCount { get; set; }
        public int RepositoryDbMaxRetryDelaySeconds { get; set; }

        // LDAP
        public string SectionLDAPId { get; set; }
        public string LDAPErrorMessage { get; set; }
        public bool LdapActive { get; set; }
        public bool OnlyActiveDirectoryGroups { get; set; }
        public bool LdapAutomaticLogin { get; set; }
        public bool DatabasePreference { get; set; }
        public bool LdapFalseLoginAsHost { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance can be counted or iterated without a null
        /// check, unless a caller assigns null.
        /// </summary>
        public List<LdapDomainModel> LdapDomains { get; set; } = new List<LdapDomainModel>();

        // OpenID
        public string SectionOpenIDId { get; set; }
        public string OpenIDErrorMessage { get; set; }
        public bool OpenIDActive { get; set; }
        public bool OnlyOpenIdGroups { get; set; }
        public string OpenIDServerRealm { get; set; }
        public string OpenIDMetadata { get; set; }
        public string OpenIDClientId { get; set; }
        public string OpenIDRedirectUri { get; set; }
        public string OpenIDClientSecret { get; set; }
        public string OpenIDClaimToMatchToUser { get; set; }
        public string OpenIDClaimToMatchToGroup { get; set; }
        public string OpenIDEmailContains { get; set; }
        public string OpenIDGivenNameContains { get; set; }
        public string OpenIDSurNameContains { get; set; }
        public string OpenIDPortalAdminGroup { get; set; }
        public string OpenIDLogoutUri { get; set; }
        public string OpenIDPushedAuthorizationBehavior { get; set; }
        /// <summary>
        /// A List keeps duplicates and order, so the same scope entered twice stays twice.
        /// </summary>
        public List<string> OpenIDScopes { get; set; } = new List<string>();

        // Environment
        public string SectionEnvironmentId { get; set; }
        public string EnvironmentErrorMessage { get; set; }
        public string RelativePublicationPath { get; set; }
        public string RelativeCachePath { get; set; }
        public string RelativeTempPath { get; set; }
        public bool PersistImageInDatabase { get; set; }
        public bool ArtefactTooltipName { get; set; }
        public bool ArtefactTooltipNote { get; set; }
        public bool ArtefactTooltipDecorate { get; set; }

        // Urls
        public string SectionUrlsId { get; set; }
        public string UrlsErrorMessage { get; set; }
        public bool Tls12 { get; set; }
        public bool Tls13 { get; set; }
        public bool HttpsRedirection { get; set; }
        public int HttpsRedirectionPort { get; set; }
        public int MaxRequestHeadersTotalSize { get; set; }
        /// <summary>
        /// Starts empty, like the other lists; the port and header size ints above it start at 0.
        /// </summary>
        public List<SetupKestrel> Urls { get; set; } = new List<SetupKestrel>();

        // Others
        public string SectionOthersId { get; set; }
        public string OthersErrorMessage { get; set; }
        public string DataJsonPrefix { get; set; }
        public string LicenceKey { get; set; }
        public string StatisticsKey { get; set; }
        public int AutomaticLogoutMinutes { get; set; }
        public bool MultiCompanyMode { get; set; }

        // Serilog
        public string SectionSerilogId { get; set; }
        public string SerilogErrorMessage { get; set; }
        /// <summary>
        /// The enum properties have no initializer, so each starts at the enum's value 0, even
        /// where no named member has that value.
        /// </summary>
        public SerilogType LogType { get; set; }
        public LogWriteTo ServiceLogWriteTo { get; set; }
        public RollingInterval RollingInterval { get; set; }
        public string LogPath { get; set; }

        // Logging
        public bool Insights { get; set; }
        /// <summary>
        /// Every logging flag starts false, and this group has no section id or error message of
        /// its own.
        /// </summary>
        public bool Login { get; set; }
        public bool EADB { get; set; }
        public bool StatusCodes { get; set; }
        public bool Permissions { get; set; }
        public bool AccessKeys { get; set; }

        // PrefetchRepositoryCache
        public string SectionPrefetchRepositoryCacheJobId { get; set; }
        public string PrefetchRepositoryCacheJobErrorMessage { get; set; }
        /// <summary>
        /// Each of these copies its default from a separate new StartUpJobOptions, so changing that
        /// default there changes the value shown here.
        /// </summary>
        public int InitialLoadCacheDeep { get; set; } = new Services.Scheduler.StartUpJobOptions().InitialLoadCacheDeep;
        public int MaximumAutoCacheDeep { get; set; } = new Services.Scheduler.StartUpJobOptions().MaximumAutoCacheDeep;

        // CleanDcom
        public string SectionCleanDcomJobId { get; set; }
        public string CleanDcomJobErrorMessage { get; set; }
        /// <summary>
        /// The whole schedule string has no initializer and stays null on a new instance, while the
        /// five parts below are filled from the options' schedule; nothing in this model joins the
        /// parts into it or splits it into them.
        /// </summary>
        public string CDJCronSchedule { get; set; }
        /// <summary>
        /// Each part splits the options' default CronSchedule on single spaces and takes fields 1
        /// to 5; field 0 is never copied here. A schedule of "0 30 2 * * ?" gives Minute "30", Hour
        /// "2", DayInMonth "*", Month "*" and DayInWeek "?". Fewer than six fields throws
        /// IndexOutOfRangeException while this model is constructed, and a double space yields an
        /// empty field that shifts every later part by one.
        /// </summary>
        public string CDJCron1Minute { get; set; } = new Services.Scheduler.CleanDcomJobOptions().CronSchedule.Split(' ')[1];
        public string CDJCron2Hour { get; set; } = new Services.Scheduler.CleanDcomJobOptions().CronSchedule.Split(' ')[2];
        public string CDJCron3DayInMonth { get; set; } = new Services.Scheduler.CleanDcomJobOptions().CronSchedule.Split(' ')[3];
        public string CDJCron4Month { get; set; } = new Services.Scheduler.CleanDcomJobOptions().CronSchedule.Split(' ')[4];
        public string CDJCron5DayInWeek { get; set; } = new Services.Scheduler.CleanDcomJobOptions().CronSchedule.Split(' ')[5];
        public bool CleanDcomJobRunImmediately { get; set; } = new Services.Scheduler.CleanDcomJobOptions().RunImmediately;
        /// <summary>
        /// Like RunImmediately above, this is read from yet another new CleanDcomJobOptions
        /// instance.
        /// </summary>
        public int MaxDcomPerRepository { get; set; } = new Services.Scheduler.CleanDcomJobOptions().MaxDcomPerRepository;

        // CleanDiskCache
        public string SectionCleanDiskCacheJobId { get; set; }
        public string CleanDiskCacheJobErrorMessage { get; set; }
        public string CDCJCronSchedule { get; set; }
        /// <summary>
        /// The same split scheme applies here; each of the eight initializers of this section
        /// builds its own CleanDiskCacheJobOptions.
        /// </summary>
        public string CDCJCron1Minute { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().CronSchedule.Split(' ')[1];
        public string CDCJCron2Hour { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().CronSchedule.Split(' ')[2];
        public string CDCJCron3DayInMonth { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().CronSchedule.Split(' ')[3];
        public string CDCJCron4Month { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().CronSchedule.Split(' ')[4];
        public string CDCJCron5DayInWeek { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().CronSchedule.Split(' ')[5];
        public bool CleanDiskCacheJobRunImmediately { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().RunImmediately;
        public int SafetyGapSeconds { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().SafetyGapSeconds;
        /// <summary>
        /// A long rather than an int, so limits above int.MaxValue, 2147483647 bytes or about 2
        /// GiB, still fit.
        /// </summary>
        public long DiskSizeLimitBytes { get; set; } = new Services.Scheduler.CleanDiskCacheJobOptions().DiskSizeLimitBytes;

        // RegenerateExistingImage
        public string SectionRegenerateExistingImageJobId { get; set; }
        public string RegenerateExistingImageJobErrorMessage { get; set; }
        public string REIJCronSchedule { get; set; }
        /// <summary>
        /// Same split as above, here on the default schedule of RegenerateExistingImageJobOptions.
        /// </summary>
        public string REIJCron1Minute { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CronSchedule.Split(' ')[1];
        public string REIJCron2Hour { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CronSchedule.Split(' ')[2];
        public string REIJCron3DayInMonth { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CronSchedule.Split(' ')[3];
        public string REIJCron4Month { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CronSchedule.Split(' ')[4];
        public string REIJCron5DayInWeek { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CronSchedule.Split(' ')[5];
        public bool RegenerateExistingImageJobRunImmediately { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().RunImmediately;
        /// <summary>
        /// These five settings, the run flag, tree cache flag, gap and two check flags, are each
        /// copied from their own new options instance, not from the schedule.
        /// </summary>
        public bool RegenerateExistingImageJobOnlyByTreeCache { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().OnlyByTreeCache;
        public int RegenerateExistingImageJobGapMiliseconds { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().GapMiliseconds;
        public bool RegenerateExistingImageJobCheckModifiedDate { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CheckModifiedDate;
        public bool RegenerateExistingImageJobCheckHashMatching { get; set; } = new Services.Scheduler.RegenerateExistingImageJobOptions().CheckHashMatching;

        // RegenerateMissingImage
        public string SectionRegenerateMissingImageJobId { get; set; }
        public string RegenerateMissingImageJobErrorMessage { get; set; }
        public string RMIJCronSchedule { get; set; }
        /// <summary>
        /// Same split as above; this job carries no modified date or hash check settings, only the
        /// run flag, tree cache flag and gap below.
        /// </summary>
        public string RMIJCron1Minute { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().CronSchedule.Split(' ')[1];
        public string RMIJCron2Hour { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().CronSchedule.Split(' ')[2];
        public string RMIJCron3DayInMonth { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().CronSchedule.Split(' ')[3];
        public string RMIJCron4Month { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().CronSchedule.Split(' ')[4];
        public string RMIJCron5DayInWeek { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().CronSchedule.Split(' ')[5];
        public bool RegenerateMissingImageJobRunImmediately { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().RunImmediately;
        public bool RegenerateMissingImageJobOnlyByTreeCache { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().OnlyByTreeCache;
        public int RegenerateMissingImageJobGapMiliseconds { get; set; } = new Services.Scheduler.RegenerateMissingImageJobOptions().GapMiliseconds;

        // RegenerateRepositoryTree
        public string SectionRegenerateRepositoryTreeJobId { get; set; }
        public string RegenerateRepositoryTreeJobErrorMessage { get; set; }
        public string RRTJCronSchedule { get; set; }
        /// <summary>
        /// Same split as above; besides the schedule this job has only the RunImmediately flag.
        /// </summary>
        public string RRTJCron1Minute { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().CronSchedule.Split(' ')[1];
        public string RRTJCron2Hour { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().CronSchedule.Split(' ')[2];
        public string RRTJCron3DayInMonth { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().CronSchedule.Split(' ')[3];
        public string RRTJCron4Month { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().CronSchedule.Split(' ')[4];
        public string RRTJCron5DayInWeek { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().CronSchedule.Split(' ')[5];
        public bool RegenerateRepositoryTreeJobRunImmediately { get; set; } = new Services.Scheduler.RegenerateRepositoryTreeJobOptions().RunImmediately;

        // SynchronizeADUsers
        public string SectionSynchronizeADUsersJobId { get; set; }
        public string SynchronizeADUsersJobErrorMessage { get; set; }
        public string SADUJCronSchedule { get; set; }
        /// <summary>
        /// Same split as above, on the default schedule of SynchronizeADUsersJobOptions.
        /// </summary>
        public string SADUJCron1Minute { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CronSchedule.Split(' ')[1];
        public string SADUJCron2Hour { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CronSchedule.Split(' ')[2];
        public string SADUJCron3DayInMonth { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CronSchedule.Split(' ')[3];
        public string SADUJCron4Month { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CronSchedule.Split(' ')[4];
        public string SADUJCron5DayInWeek { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CronSchedule.Split(' ')[5];
        public bool SynchronizeADUsersJobRunImmediately { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().RunImmediately;
        /// <summary>
        /// Each of the six user synchronisation flags is copied from its own new
        /// SynchronizeADUsersJobOptions.
        /// </summary>
        public bool SynchronizeADUsersJobCreateUser { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().CreateUser;
        public bool SynchronizeADUsersJobUpdateUser { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().UpdateUser;
        public bool SynchronizeADUsersJobAddUserToGroup { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().AddUserToGroup;
        public bool SynchronizeADUsersJobRemoveUserFromGroup { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().RemoveUserFromGroup;
        public bool SynchronizeADUsersJobDeleteUser { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().DeleteUser;
        public bool SynchronizeADUsersJobActive { get; set; } = new Services.Scheduler.SynchronizeADUsersJobOptions().Active;

        // DatabaseMaintenance
        public string SectionDatabaseMaintenanceJobId { get; set; }
        public string DatabaseMaintenanceJobErrorMessage { get; set; }
        /// <summary>
        /// Like the other whole schedule strings, this has no initializer and is null on a new
        /// instance.
        /// </summary>
        public string DatabaseMaintenanceCronSchedule { get; set; }
        /// <summary>
        /// This options type lives in the Calvovia.Services.Scheduler namespace, unlike the other
        /// jobs; its cron parts still use fields 1 to 5.
        /// </summary>
        public string DatabaseMaintenanceCron1Minute { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CronSchedule.Split(' ')[1];
        public string DatabaseMaintenanceCron2Hour { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CronSchedule.Split(' ')[2];
        public string DatabaseMaintenanceCron3DayInMonth { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CronSchedule.Split(' ')[3];
        public string DatabaseMaintenanceCron4Month { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CronSchedule.Split(' ')[4];
        public string DatabaseMaintenanceCron5DayInWeek { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CronSchedule.Split(' ')[5];
        public bool DatabaseMaintenanceJobRunImmediately { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().RunImmediately;
        /// <summary>
        /// The day count is copied from the options default, like the run flag above it.
        /// </summary>
        public int DatabaseMaintenanceJobCleanAfterXDays { get; set; } = new Calvovia.Services.Scheduler.DatabaseMaintenanceJobOptions().CleanAfterXDays;

        // NotificationHour
        public string SectionNotificationHourJobId { get; set; }
        public string NotificationHourJobErrorMessage { get; set; }
        /// <summary>
        /// This switch has no initializer and starts false, while each notification job's
        /// RunImmediately below comes from its options.
        /// </summary>
        public bool NotificationActive { get; set; }
        public string NHCronSchedule { get; set; }
        /// <summary>
        /// The notification jobs read their options from the Services.Notification namespace, not
        /// Services.Scheduler, but split the schedule the same way, taking fields 1 to 5.
        /// </summary>
        public string NHCron1Minute { get; set; } = new Services.Notification.NotificationHourJobOptions().CronSchedule.Split(' ')[1];
        public string NHCron2Hour { get; set; } = new Services.Notification.NotificationHourJobOptions().CronSchedule.Split(' ')[2];
        public string NHCron3DayInMonth { get; set; } = new Services.Notification.NotificationHourJobOptions().CronSchedule.Split(' ')[3];
        public string NHCron4Month { get; set; } = new Services.Notification.NotificationHourJobOptions().CronSchedule.Split(' ')[4];
        public string NHCron5DayInWeek { get; set; } = new Services.Notification.NotificationHourJobOptions().CronSchedule.Split(' ')[5];
        public bool NotificationHourJobRunImmediately { get; set; } = new Services.Notification.NotificationHourJobOptions().RunImmediately;

        // NotificationDay
        public string SectionNotificationDayJobId { get; set; }
        public string NotificationDayJobErrorMessage { get; set; }
        public string NDCronSchedule { get; set; }
        /// <summary>
        /// Same split as the hourly notification job, on NotificationDayJobOptions.
        /// </summary>
        public string NDCron1Minute { get; set; } = new Services.Notification.NotificationDayJobOptions().CronSchedule.Split(' ')[1];
        public string NDCron2Hour { get; set; } = new Services.Notification.NotificationDayJobOptions().CronSchedule.Split(' ')[2];
        public string NDCron3DayInMonth { get; set; } = new Services.Notification.NotificationDayJobOptions().CronSchedule.Split(' ')[3];
        public string NDCron4Month { get; set; } = new Services.Notification.NotificationDayJobOptions().CronSchedule.Split(' ')[4];
        public string NDCron5DayInWeek { get; set; } = new Services.Notification.NotificationDayJobOptions().CronSchedule.Split(' ')[5];
        public bool NotificationDayJobRunImmediately { get; set; } = new Services.Notification.NotificationDayJobOptions().RunImmediately;

        // NotificationWeek
        public string SectionNotificationWeekJobId { get; set; }
        public string NotificationWeekJobErrorMessage { get; set; }
        public string NWCronSchedule { get; set; }
        /// <summary>
        /// Same split as the hourly notification job, on NotificationWeekJobOptions.
        /// </summary>
        public string NWCron1Minute { get; set; } = new Services.Notification.NotificationWeekJobOptions().CronSchedule.Split(' ')[1];
        public string NWCron2Hour { get; set; } = new Services.Notification.NotificationWeekJobOptions().CronSchedule.Split(' ')[2];
        public string NWCron3DayInMonth { get; set; } = new Services.Notification.NotificationWeekJobOptions().CronSchedule.Split(' ')[3];
        public string NWCron4Month { get; set; } = new Services.Notification.NotificationWeekJobOptions().CronSchedule.Split(' ')[4];
        public string NWCron5DayInWeek { get; set; } = new Services.Notification.NotificationWeekJobOptions().CronSchedule.Split(' ')[5];
        public bool NotificationWeekJobRunImmediately { get; set; } = new Services.Notification.NotificationWeekJobOptions().RunImmediately;

        // mailserver
        public string SectionMailServerId { get; set; }
        public string SectionMailServerErrorMessage { get; set; }
        public string MailAddress { get; set; }
        /// <summary>
        /// Kept as text, like the EA and Infoport ports, so no numeric check happens here.
        /// </summary>
        public string MailPort { get; set; }
        public bool MailAuthenticationActive { get; set; }
        public string MailAccount { get; set; }
        public string MailPassword { get; set; }
        public string SenderEmail { get; set; }
        public string SenderName { get; set; }

        // Diagram thumbnail
        public bool DiagramThumbnail { get; set; }

        // Redirect address
        public string RedirectAddress { get; set; }

        // XFrame
        public string SectionXFrameId { get; set; }
        public string XFrameErrorMessage { get; set; }
        public bool XFrameActive { get; set; }
        /// <summary>
        /// Starts as an empty list; XFrameActive beside it starts false.
        /// </summary>
        public List<Url> XFrameUrls { get; set; } = new List<Url>();

        // Encryption key
        public string EncryptionKey { get; set; }
    }
}
