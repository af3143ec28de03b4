/*
 * Maps each resource field key to the label key, input kind and editability that the model forms
 * use for it. Every listed field, the dates, hours and percentage included, is an editable text
 * input.
 */
using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a resource are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectResource
    {
        /// <summary>
        /// Each entry is added through the collection initializer's Add, so two entries with the
        /// same key would make the type initializer throw and leave the class unusable. The label
        /// key of every entry equals its field key. The one static dictionary is shared by every
        /// form that reads it, so a change made at run time shows on all of them.
        /// </summary>
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityResource.Resource, new CshtmlInformations { TranslateLabel = ModelEntityResource.Resource, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.Role, new CshtmlInformations { TranslateLabel = ModelEntityResource.Role, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.Time, new CshtmlInformations { TranslateLabel = ModelEntityResource.Time, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.PercentComplete, new CshtmlInformations { TranslateLabel = ModelEntityResource.PercentComplete, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.DateStart, new CshtmlInformations { TranslateLabel = ModelEntityResource.DateStart, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.DateEnd, new CshtmlInformations { TranslateLabel = ModelEntityResource.DateEnd, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.ExpectedHours, new CshtmlInformations { TranslateLabel = ModelEntityResource.ExpectedHours, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.ActualHours, new CshtmlInformations { TranslateLabel = ModelEntityResource.ActualHours, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.History, new CshtmlInformations { TranslateLabel = ModelEntityResource.History, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityResource.Notes, new CshtmlInformations { TranslateLabel = ModelEntityResource.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
