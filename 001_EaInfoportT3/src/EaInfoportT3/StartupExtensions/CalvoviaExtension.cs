/*
 * Always adds the EF Core database developer exception filter. HTTP request and response logging
 * is configured only when Background:HttpLogs is true.
 */
using Microsoft.AspNetCore.HttpLogging;

namespace EaInfoportT3.StartupExtensions
{
    public static class CalvoviaExtension
    {
        public static IServiceCollection AddCalvoviaExtensions(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddDatabaseDeveloperPageExceptionFilter();

            // A missing section or key reads as false, so logging stays off unless it is switched
            // on in configuration.
            if (configuration.GetSection("Background").GetValue<bool>("HttpLogs", false))
            {
                services.AddHttpLogging(logging =>
                {
                    // All includes request and response bodies. Bodies are captured only for text
                    // media types, which is why application/javascript is added below. Each body
                    // is cut at 4096 bytes.
                    logging.LoggingFields = HttpLoggingFields.All;
                    // Header values are logged only for names in these lists; other headers are
                    // redacted.
                    logging.RequestHeaders.Add("My-Request-Header");
                    logging.ResponseHeaders.Add("My-Response-Header");
                    logging.MediaTypeOptions.AddText("application/javascript");
                    logging.RequestBodyLogLimit = 4096;
                    logging.ResponseBodyLogLimit = 4096;
                    logging.RequestHeaders.Add("Upgrade-Insecure-Requests");
                    logging.RequestHeaders.Add("Sec-Fetch-User");
                    logging.ResponseHeaders.Add("WWW-Authenticate");
                });
            }

            return services;
        }
    }
}
