namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element effort. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityEffort
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Effort
        {
            get { return "Effort"; }
        }

        public static string EffortType
        {
            get { return "EffortType"; }
        }

        public static string EValue
        {
            get { return "EValue"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }
    }
}
