/*
 * Builds the logger sink lists and level-override sections that setup writes into configuration,
 * driven by the SetupViewModel flags. Each sink entry is a "Logger" whose nested configuration
 * carries its own sinks and filters on SourceContext. Events are routed by source to the general
 * sinks, an insights file and, when audit is on, an audit CSV. GetRightLogListByBooleans and
 * GetRightOverrideByBooleans are the public entry points. Each picks the audit variant when any of
 * Login, EADB, StatusCodes, Permissions or AccessKeys is true, and the plain variant otherwise.
 */
using EaInfoportT3.Models.Setup;

namespace EaInfoportT3.Services.Setup.Data;

public class LogItems
{

    /// <summary>
    /// Three sub-loggers split events by SourceContext. Other sources go to the sinks from
    /// SetupManager.BuildListInLogger, sources starting with 'Insights' go to the insights file,
    /// and sources containing 'Audit' go to the audit CSV.
    /// </summary>
    private static List<WriteTo> GetLogListWithAudit(SetupViewModel setupViewModel)
    {
        return
        [
            new WriteTo()
            {
                Name = "Logger",
                Args = new ArgsWithconfigure()
                    {
                        ConfigureLogger = new ConfigureLogger()
                        {
                            WriteTo = SetupManager.BuildListInLogger(setupViewModel),
                            Filter =
                            [
                                new Filter()
                                {
                                    // Both exclusions are needed here: without the Audit one,
                                    // audit events would also reach the general sinks.
                                    Name = "ByExcluding",
                                    Args = new ArgsWithexpression()
                                        {
                                            Expression = "StartsWith(SourceContext, 'Insights')"
                                        }
                                    },
                                new Filter()
                                {
                                    Name = "ByExcluding",
                                    Args = new ArgsWithexpression()
                                    {
                                        Expression = "Contains(SourceContext, 'Audit')"
                                    }
                                }
                           ]
                        }
                    }
            },
            new WriteTo()
            {
                Name = "Logger",
                Args = new ArgsWithconfigure()
                    {
                        ConfigureLogger = new ConfigureLogger()
                        {
                            WriteTo = [
                               new WriteToconfigureLogger()
                                {
                                   // The insights file sits under the chosen LogPath and rolls at
                                   // the chosen RollingInterval, written as the enum's name.
                                   Name = "File",
                                   Args = new ArgsWithpath()
                                   {
                                       Path = $"{setupViewModel.LogPath}/insights.log",
                                       RollingInterval = setupViewModel.RollingInterval.ToString(),
                                   }
                               },
                           ],
                            Filter =
                            [
                                new Filter()
                                {
                                    // The mirror of the first logger's exclusion: a source such as
                                    // 'Insights.Usage' is dropped there and kept here.
                                    Name = "ByIncludingOnly",
                                    Args = new ArgsWithexpression()
                                    {
                                        Expression = "StartsWith(SourceContext, 'Insights')"
                                    }
                                }
                            ]
                        }
                    }
            },
            new WriteTo()
            {
                Name = "Logger",
                Args = new ArgsWithconfigure()
                    {
                        ConfigureLogger = new ConfigureLogger()
                        {
                            WriteTo = [
                               new WriteToconfigureLogger()
                                {
                                   // The audit path is relative, not under LogPath. The template
                                   // writes comma-separated fields: timestamp with offset, level,
                                   // source context, message and a UserId property, with :l
                                   // rendering strings without quotes.
                                   Name = "File",
                                   Args = new ArgsWithPathAndOutputTemplate()
                                   {
                                       Path = "audit/audit-.csv",
                                       RollingInterval = setupViewModel.RollingInterval.ToString(),
                                       outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz},{Level},[{SourceContext:l}],{Message:l},{UserId:l}{NewLine}"
                                   }
                               },
                           ],
                            Filter =
                            [
                                new Filter()
                                {
                                    // Uses Contains rather than StartsWith, so a source context
                                    // with 'Audit' anywhere in it, such as a middle namespace
                                    // segment, is captured.
                                    Name = "ByIncludingOnly",
                                    Args = new ArgsWithexpression()
                                    {
                                        Expression = "Contains(SourceContext, 'Audit')"
                                    }
                                }
                            ]
                        }
                    }
            }
        ];
    }
    /// <summary>
    /// Only two sub-loggers: with no audit branch, the general logger excludes just Insights
    /// sources, so Audit-named sources stay in the general sinks.
    /// </summary>
    private static List<WriteTo> GetLogListWithoutAudit(SetupViewModel setupViewModel)
    {
        return
        [
            new WriteTo()
            {
                Name = "Logger",
                Args = new ArgsWithconfigure()
                    {
                        ConfigureLogger = new ConfigureLogger()
                        {
                            WriteTo = SetupManager.BuildListInLogger(setupViewModel),
                            Filter =
                            [
                                new Filter()
                                {
                                    Name = "ByExcluding",
                                    Args = new ArgsWithexpression()
                                        {
                                            Expression = "StartsWith(SourceContext, 'Insights')"
                                        }
                                    }
                           ]
                        }
                    }
            },
            new WriteTo()
            {
                Name = "Logger",
                Args = new ArgsWithconfigure()
                    {
                        ConfigureLogger = new ConfigureLogger()
                        {
                            WriteTo = [
                               new WriteToconfigureLogger()
                                {
                                   Name = "File",
                                   Args = new ArgsWithpath()
                                   {
                                       Path = $"{setupViewModel.LogPath}/insights.log",
                                       RollingInterval = setupViewModel.RollingInterval.ToString(),
                                   }
                               },
                           ],
                            Filter =
                            [
                                new Filter()
                                {
                                    Name = "ByIncludingOnly",
                                    Args = new ArgsWithexpression()
                                    {
                                        Expression = "StartsWith(SourceContext, 'Insights')"
                                    }
                                }
                            ]
                        }
                    }
            }
        ];
    }

    /// <summary>
    /// Any one of the five flags selects the audit list. Every branch makes the same call, so the
    /// order of the checks does not change the result. With all five false, the list without audit
    /// is returned.
    /// </summary>
    public static List<WriteTo> GetRightLogListByBooleans(SetupViewModel setupViewModel)
    {
        if (setupViewModel.Login)
        {
            return GetLogListWithAudit(setupViewModel);
        }
        if (setupViewModel.EADB)
        {
            return GetLogListWithAudit(setupViewModel);

        }
        if (setupViewModel.StatusCodes)
        {
            return GetLogListWithAudit(setupViewModel);

        }
        if (setupViewModel.Permissions)
        {
            return GetLogListWithAudit(setupViewModel);

        }
        if (setupViewModel.AccessKeys)
        {
            return GetLogListWithAudit(setupViewModel);

        }

        return GetLogListWithoutAudit(setupViewModel);
    }

    /// <summary>
    /// Framework sources are held at Warning, while CronScheduler and the app's own namespaces
    /// follow the chosen LogType. Hosting lifetime stays at Information so its startup and shutdown
    /// messages still appear.
    /// </summary>
    private static Override GetLogOverride(SetupViewModel setupViewModel)
    {
        return new Override()
        {
            System = "Warning",
            Microsoft = "Warning",
            Oracle = "Warning",
            CronScheduler = setupViewModel.LogType.ToString(),
            Calvovia = setupViewModel.LogType.ToString(),
            EaInfoportT3 = setupViewModel.LogType.ToString(),
            MicrosoftHostingLifetime = "Information"
        };
    }

    /// <summary>
    /// Unlike GetLogOverride, the app namespaces and CronScheduler stay at Warning, and only audit
    /// categories whose flag is on get LogType. Permissions turns on two categories. Example: Login
    /// true with LogType Debug gives Debug for the login category and Warning for every other audit
    /// category whose flag is off.
    /// </summary>
    private static OverrideAudit GetAuditLogOverride(SetupViewModel setupViewModel)
    {
        return new OverrideAudit()
        {
            System = "Warning",
            Microsoft = "Warning",
            Oracle = "Warning",
            CronScheduler = "Warning",
            Calvovia = "Warning",
            EaInfoportT3 = "Warning",
            MicrosoftHostingLifetime = "Information",
            EaInfoportT3AuditLogEaDb = setupViewModel.EADB ? setupViewModel.LogType.ToString() : "Warning",
            EaInfoportT3AuditLogLogin = setupViewModel.Login ? setupViewModel.LogType.ToString() : "Warning",
            EaInfoportT3AuditLogPackageAccess = setupViewModel.Permissions ? setupViewModel.LogType.ToString() : "Warning",
            EaInfoportT3AuditLogStatusCode = setupViewModel.StatusCodes ? setupViewModel.LogType.ToString() : "Warning",
            EaInfoportT3AuditLogUserGroupRoleRepo = setupViewModel.Permissions ? setupViewModel.LogType.ToString() : "Warning",
            EaInfoportT3AuditLogAccessKeys = setupViewModel.AccessKeys ? setupViewModel.LogType.ToString() : "Warning"
        };
    }

    /// <summary>
    /// Uses the same five flags as GetRightLogListByBooleans. Any one of them returns the audit
    /// override through the Override return type; otherwise the plain override is returned.
    /// </summary>
    public static Override GetRightOverrideByBooleans(SetupViewModel setupViewModel)
    {
        if (setupViewModel.Login)
        {
            return GetAuditLogOverride(setupViewModel);
        }

        if (setupViewModel.EADB)
        {
            return GetAuditLogOverride(setupViewModel);
        }

        if (setupViewModel.StatusCodes)
        {
            return GetAuditLogOverride(setupViewModel);
        }

        if (setupViewModel.Permissions)
        {
            return GetAuditLogOverride(setupViewModel);
        }

        if (setupViewModel.AccessKeys)
        {
            return GetAuditLogOverride(setupViewModel);
        }

        return GetLogOverride(setupViewModel);     
    }
}
