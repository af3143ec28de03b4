using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a scenario are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectScenario
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityScenario.Scenario, new CshtmlInformations { TranslateLabel = ModelEntityScenario.Scenario, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityScenario.ScenarioType, new CshtmlInformations { TranslateLabel = ModelEntityScenario.ScenarioType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityScenario.Notes, new CshtmlInformations { TranslateLabel = ModelEntityScenario.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
