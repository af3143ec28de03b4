using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a package are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectPackage
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityObject.Name, new CshtmlInformations { TranslateLabel = ModelEntityObject.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Type, new CshtmlInformations { TranslateLabel = ModelEntityObject.Type, CshtmlType = CshtmlType.Text, IsEditable = false } },
            { ModelEntityObject.Alias, new CshtmlInformations { TranslateLabel = ModelEntityObject.Alias, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Status, new CshtmlInformations { TranslateLabel = ModelEntityObject.Status, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityObject.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Version, new CshtmlInformations { TranslateLabel = ModelEntityObject.Version, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Author, new CshtmlInformations { TranslateLabel = ModelEntityObject.Author, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityObject.Notes, new CshtmlInformations { TranslateLabel = ModelEntityObject.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
