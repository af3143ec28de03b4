using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a connector are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectConnector
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityConnector.Name, new CshtmlInformations { TranslateLabel = ModelEntityConnector.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConnector.Type, new CshtmlInformations { TranslateLabel = ModelEntityConnector.Type, CshtmlType = CshtmlType.Text, IsEditable = false } },
            { ModelEntityConnector.Alias, new CshtmlInformations { TranslateLabel = ModelEntityConnector.Alias, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConnector.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityConnector.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConnector.Notes, new CshtmlInformations { TranslateLabel = ModelEntityConnector.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
