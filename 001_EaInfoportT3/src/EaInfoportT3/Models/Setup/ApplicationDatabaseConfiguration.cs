/*
 * Two settings holders: licence details with a multi-company switch, and the prefix used for data
 * JSON.
 */
namespace EaInfoportT3.Models.Setup;

public class LicenceObject
{
    public string Company { get; set; }
    public string Key { get; set; }
    public string StatisticsKey { get; set; }
    public bool MultiCompanyMode { get; set; }
}

public class InfoportDatabaseData
{
    public string DataJsonPrefix { get; set; }
}
