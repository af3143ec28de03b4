/*
 * Registers the notification services at startup: the subscription store and manager, the mail
 * sender, and two option sets. The option sets are built from the MailKit:SMTP section, the
 * Background section and the licence, and the notification services receive them through IOptions.
 * Out of setup mode it also adds the scheduler service.
 */
using EaInfoportT3.Services;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Scheduler;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.StartupExtensions
{
    public static class NotificationExtension
    {
        /// <summary>
        /// Subscriptions, the mail sender on the MailKit:SMTP settings and, out of setup mode, the
        /// scheduled jobs (the notification runs among them).
        /// </summary>
        public static IServiceCollection AddNotifications(this IServiceCollection services, IConfiguration configuration, bool setup)
        {
            services.AddScoped<INotificationStore, NotificationStore>();
            services.AddScoped<NotificationManager>();
            services.AddTransient<IEmailSender, EmailSender>();

            var smtp = configuration.GetSection("MailKit").GetSection("SMTP");
            services.Configure<EmailSenderOptions>(options =>
            {
                options.Host_Address = smtp.GetValue("Address", "");
                // A missing or non-numeric Port keeps EmailSenderOptions' own default port, while
                // "587" gives 587.
                options.Host_Port = int.TryParse(smtp.GetValue("Port", ""), out var port) ? port : options.Host_Port;
                // With AuthenticationActive false the username stays empty. The setting defaults
                // to true, so a missing key still sends the Account.
                options.Host_Username = smtp.GetValue("AuthenticationActive", true) ? smtp.GetValue("Account", "") : "";
                options.Host_Password = smtp.GetValue("Password", "");
                options.Sender_EMail = smtp.GetValue("SenderEmail", "");
                options.Sender_Name = smtp.GetValue("SenderName", "");
            });
            // The Licence service is resolved when these options are first built. Unset keys leave
            // notifications switched on but the licence feature off.
            services.AddOptions<NotificationServiceOptions>().Configure<Licence>((options, licence) =>
            {
                options.NotificationActive = configuration.GetSection("Background").GetValue("NotificationActive", true);
                options.IsConfiguredEmailServer = !string.IsNullOrEmpty(smtp.GetValue("Address", ""));
                options.HasNotificationLicence = licence.GetSection("Features").GetValue("Notification", false);
                options.DiagramThumbnail = smtp.GetValue("DiagramThumbnail", true);
                options.RedirectAddress = smtp.GetValue("RedirectAddress", "");
            });

            // In setup mode the scheduler service is not registered here.
            if (!setup)
            {
                services.AddSchedulerService();
            }

            return services;
        }
    }
}
