namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element risk. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityRisk
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Risk
        {
            get { return "Risk"; }
        }

        public static string RiskType
        {
            get { return "RiskType"; }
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
