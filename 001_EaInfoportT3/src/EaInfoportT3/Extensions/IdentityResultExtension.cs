using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Extensions
{
    public static class IdentityResultExtension
    {
        /// <summary>
        /// Logs each error of a failed result as a warning.
        /// </summary>
        public static void IfErrorsLog(this IdentityResult result, ILogger logger)
        {
            foreach (var error in result.Errors)
            {
                logger.LogWarning("{code}: {description}", error.Code, error.Description);
            }
        }
    }
}
