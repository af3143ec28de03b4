namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element requirement. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityRequirement
    {
        public static string ReqID
        {
            get { return "ReqID"; }
        }

        public static string Requirement
        {
            get { return "Requirement"; }
        }

        public static string ReqType
        {
            get { return "ReqType"; }
        }
    }
}
