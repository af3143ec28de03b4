using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a requirement are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectRequirement
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityRequirement.Requirement, new CshtmlInformations { TranslateLabel = ModelEntityRequirement.Requirement, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityRequirement.ReqType, new CshtmlInformations { TranslateLabel = ModelEntityRequirement.ReqType, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
