using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a risk are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectRisk
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityRisk.Risk, new CshtmlInformations { TranslateLabel = ModelEntityRisk.Risk, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityRisk.RiskType, new CshtmlInformations { TranslateLabel = ModelEntityRisk.RiskType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityRisk.EValue, new CshtmlInformations { TranslateLabel = ModelEntityRisk.EValue, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityRisk.Notes, new CshtmlInformations { TranslateLabel = ModelEntityRisk.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
