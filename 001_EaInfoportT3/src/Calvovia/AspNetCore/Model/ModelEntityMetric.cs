namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element metric. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityMetric
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Metric
        {
            get { return "Metric"; }
        }

        public static string MetricType
        {
            get { return "MetricType"; }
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
