/*
 * Gives each field of a resource record its key: every read-only static property returns its own
 * name as a string, so ModelEntityResource.PercentComplete yields "PercentComplete".
 */
namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element resource. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityResource
    {
        /// <summary>
        /// Returns the same "Object_ID" string as the metric, risk, scenario and test key classes,
        /// so a value stored under it is found through any of them.
        /// </summary>
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Resource
        {
            get { return "Resource"; }
        }

        public static string Role
        {
            get { return "Role"; }
        }

        public static string Time
        {
            get { return "Time"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        public static string PercentComplete
        {
            get { return "PercentComplete"; }
        }

        public static string DateStart
        {
            get { return "DateStart"; }
        }

        public static string DateEnd
        {
            get { return "DateEnd"; }
        }

        public static string History
        {
            get { return "History"; }
        }

        /// <summary>
        /// ExpectedHours and ActualHours are separate keys, and nothing in this class links or
        /// totals them.
        /// </summary>
        public static string ExpectedHours
        {
            get { return "ExpectedHours"; }
        }

        public static string ActualHours
        {
            get { return "ActualHours"; }
        }
    }
}
