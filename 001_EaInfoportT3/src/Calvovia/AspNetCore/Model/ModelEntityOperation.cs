namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an operation; Return is its return type. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityOperation: ModelEntity
    {
        public static string Return
        {
            get { return "Return"; }
        }
    }
}
