namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element file. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityFile
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string FileName
        {
            get { return "FileName"; }
        }

        public static string Type
        {
            get { return "Type"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }
    }
}
