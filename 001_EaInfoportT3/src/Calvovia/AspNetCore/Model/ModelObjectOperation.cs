using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of an operation are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectOperation
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityOperation.Name, new CshtmlInformations { TranslateLabel = ModelEntityOperation.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityOperation.Return, new CshtmlInformations { TranslateLabel = ModelEntityOperation.Return, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityOperation.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityOperation.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityOperation.Notes, new CshtmlInformations { TranslateLabel = ModelEntityOperation.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
