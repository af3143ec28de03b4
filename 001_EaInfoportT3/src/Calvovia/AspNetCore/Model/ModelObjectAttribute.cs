using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of an attribute are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectAttribute
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityAttribute.Name, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.Type, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Type, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.Scope, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Scope, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.Alias, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Alias, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.InitialValue, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.InitialValue, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityAttribute.Notes, new CshtmlInformations { TranslateLabel = ModelEntityAttribute.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
