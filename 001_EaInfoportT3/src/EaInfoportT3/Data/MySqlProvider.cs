namespace EaInfoportT3.Data;

/// <summary>
/// Shared detection and connection-handling rules for all supported MySQL EF Core providers.
/// </summary>
public static class MySqlProvider
{
    public const string MicrotingProviderName = "Microting.EntityFrameworkCore.MySql";
    public const string PomeloProviderName = "Pomelo.EntityFrameworkCore.MySql";

    /// <summary>
    /// Exact, case-sensitive match against either provider name; any other string returns false.
    /// </summary>
    public static bool IsMySql(string providerName)
    {
        return providerName == MicrotingProviderName || providerName == PomeloProviderName;
    }
}
