using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a tagged value are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectTaggedValue
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityTaggedValue.Property, new CshtmlInformations { TranslateLabel = ModelEntityTaggedValue.Property, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTaggedValue.Value, new CshtmlInformations { TranslateLabel = ModelEntityTaggedValue.Value, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTaggedValue.StructuralValue, new CshtmlInformations { TranslateLabel = ModelEntityTaggedValue.StructuralValue, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTaggedValue.TaggedValueEnum, new CshtmlInformations { TranslateLabel = ModelEntityTaggedValue.TaggedValueEnum, CshtmlType = CshtmlType.SelectList, IsEditable = true } },
            { ModelEntityTaggedValue.Notes, new CshtmlInformations { TranslateLabel = ModelEntityTaggedValue.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
