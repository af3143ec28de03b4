using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a constraint are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectConstraint
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityConstraint.Constraint, new CshtmlInformations { TranslateLabel = ModelEntityConstraint.Constraint, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConstraint.ConstraintType, new CshtmlInformations { TranslateLabel = ModelEntityConstraint.ConstraintType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConstraint.Weight, new CshtmlInformations { TranslateLabel = ModelEntityConstraint.Weight, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConstraint.Status, new CshtmlInformations { TranslateLabel = ModelEntityConstraint.Status, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityConstraint.Notes, new CshtmlInformations { TranslateLabel = ModelEntityConstraint.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
