using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of an effort are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectEffort
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityEffort.Effort, new CshtmlInformations { TranslateLabel = ModelEntityEffort.Effort, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityEffort.EffortType, new CshtmlInformations { TranslateLabel = ModelEntityEffort.EffortType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityEffort.EValue, new CshtmlInformations { TranslateLabel = ModelEntityEffort.EValue, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityEffort.Notes, new CshtmlInformations { TranslateLabel = ModelEntityEffort.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
