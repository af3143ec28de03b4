/*
 * Adds one report-exclusion key to the object, artefact and common keys.
 */
namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityPackage: ModelEntityObject
    {
        public static string ExcludeFromGeneratedReports
        {
            get { return "ExcludeFromGeneratedReports"; }
        }
    }
}
