/*
 * Holds one string setting, a prefix used for JSON data.
 */
namespace EaInfoportT3.Models.Setup
{
    public class InfoportDatabaseData
    {
        public string DataJsonPrefix { get; set; }
    }
}
