/*
 * Licence settings: company name, licence key, a statistics key and a multi-company mode flag.
 */
namespace EaInfoportT3.Models.Setup
{
    public class LicenceObject
    {
        public string Company { get; set; }
        public string Key { get; set; }
        public string StatisticsKey { get; set; }
        public bool MultiCompanyMode { get; set; }
    }
}
