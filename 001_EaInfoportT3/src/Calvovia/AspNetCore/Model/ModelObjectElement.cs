/*
 * Maps each element field key to its display settings through the static Entity dictionary. Of the
 * ten entries, only Type has IsEditable false, every label is the key itself and every input is
 * Text.
 */
using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of an element are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectElement
    {
        /// <summary>
        /// Keys must be distinct, because the initializer adds each pair with Add and a repeated
        /// key throws at the class's first use. This map has the diagram map's fields plus Alias
        /// and Status. MDGTechnologyType is listed here as Text, while GetAllLists puts an empty
        /// select list under ModelEntityElement.MDGTechnologyType for element forms, so that list
        /// holds no choices.
        /// </summary>
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityElement.Name, new CshtmlInformations { TranslateLabel = ModelEntityElement.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Type, new CshtmlInformations { TranslateLabel = ModelEntityElement.Type, CshtmlType = CshtmlType.Text, IsEditable = false } },
            { ModelEntityElement.Alias, new CshtmlInformations { TranslateLabel = ModelEntityElement.Alias, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Status, new CshtmlInformations { TranslateLabel = ModelEntityElement.Status, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityElement.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Version, new CshtmlInformations { TranslateLabel = ModelEntityElement.Version, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Author, new CshtmlInformations { TranslateLabel = ModelEntityElement.Author, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.Notes, new CshtmlInformations { TranslateLabel = ModelEntityElement.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.MDGTechnologyName, new CshtmlInformations { TranslateLabel = ModelEntityElement.MDGTechnologyName, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityElement.MDGTechnologyType, new CshtmlInformations { TranslateLabel = ModelEntityElement.MDGTechnologyType, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
