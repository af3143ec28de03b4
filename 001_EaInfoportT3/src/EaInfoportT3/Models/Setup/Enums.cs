/*
 * Enumerations for setup options: where logs are written, how often a log file rolls over, the
 * Serilog level, and the URL scheme.
 */
namespace EaInfoportT3.Models.Setup
{
    public enum LogWriteTo
    {
        Console,
        File,
        Both
    }

    public enum RollingInterval
    {
        Minute,
        Hour,
        Day,
        Month,
        Year,
    }

    public enum SerilogType
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }

    public enum UrlProtocol
    {
        http,
        https,
    }
}
