/*
 * Holds three relative paths as strings: cache, publications and temporary files.
 */
namespace EaInfoportT3.Models.Setup
{
    public class Environment
    {
        public string RelativeCachePath { get; set; }
        public string RelativePublicationPath { get; set; }
        public string RelativeTempPath { get; set; }
    }
}
