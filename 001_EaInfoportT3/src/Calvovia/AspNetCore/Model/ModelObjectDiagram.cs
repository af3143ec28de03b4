/*
 * Maps each diagram field key to a CshtmlInformations record that holds its label, input kind and
 * editability. The label is always the key itself, every input is Text, and only Type is locked
 * against change.
 */
using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a diagram are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectDiagram
    {
        /// <summary>
        /// The collection initializer calls Add for each pair, so two entries with one key would
        /// throw when the class is first used. Readonly keeps the field's reference fixed but not
        /// the dictionary's entries, so a change made to it at run time reaches every diagram form.
        /// </summary>
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityDiagram.Name, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Name, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.Type, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Type, CshtmlType = CshtmlType.Text, IsEditable = false } },
            { ModelEntityDiagram.Stereotype, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Stereotype, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.Version, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Version, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.Author, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Author, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.Notes, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.MDGTechnologyName, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.MDGTechnologyName, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityDiagram.MDGTechnologyType, new CshtmlInformations { TranslateLabel = ModelEntityDiagram.MDGTechnologyType, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
