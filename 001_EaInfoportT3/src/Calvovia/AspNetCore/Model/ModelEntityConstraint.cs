namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element constraint. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityConstraint
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Constraint
        {
            get { return "Constraint"; }
        }

        public static string ConstraintType
        {
            get { return "ConstraintType"; }
        }

        public static string Weight
        {
            get { return "Weight"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        public static string Status
        {
            get { return "Status"; }
        }
    }
}
