namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of a tagged value. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityTaggedValue
    {
        public static string Property
        {
            get { return "Property"; }
        }

        public static string PropertyID
        {
            get { return "PropertyID"; }
        }

        public static string Value
        {
            get { return "Value"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        public static string TaggedValueEnum
        {
            get { return "TaggedValueEnum"; }
        }

        public static string EnumValues
        {
            get { return "EnumValues"; }
        }

        public static string EnumValuesDefault
        {
            get { return "EnumValuesDefault"; }
        }

        public static string StructuralValue
        {
            get { return "StructuralValue"; }
        }
    }
}
