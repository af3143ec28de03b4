using EaInfoportT3.AuditLog;
using EaInfoportT3.AuditLog.AccessKeys;
using EaInfoportT3.AuditLog.EaDb;
using EaInfoportT3.AuditLog.HttpStatusCode;
using EaInfoportT3.AuditLog.PackageAccess;
using EaInfoportT3.AuditLog.UserGroupRoleRepo;
using EaInfoportT3.Managers.Audit;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.StartupExtensions
{
    public static class AuditExtension
    {
        /// <summary>
        /// The audit services (their lines go to the loggers of the EaInfoportT3.AuditLog
        /// namespaces, which the Serilog settings route to the audit CSV files) and the audit
        /// file list; the audited managers come with the identity registrations.
        /// </summary>
        public static IServiceCollection AddAudit(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions<AuditServiceOptions>();
            services.AddSingleton<IAuditServiceEADbChange, AuditServiceEADbChange>();
            services.AddSingleton<IAuditServiceHTTPStatusCode, AuditServiceHTTPStatusCode>();
            services.AddSingleton<IAuditServiceUserGroupRoleRepoChange, AuditServiceUserGroupRoleRepoChange>();
            services.AddSingleton<AuditServiceAccessKeys>();
            services.AddScoped<IAuditServicePackageAccess, AuditServicePackageAccess>();
            services.AddScoped<AuditManager>();
            return services;
        }
    }
}
