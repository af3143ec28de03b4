/*
 * Maps each test field key to the label key, input kind and editability that the model forms use.
 * All fields are text inputs, and TestClass is the only listed field that cannot be edited.
 */
using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a test are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectTest
    {
        /// <summary>
        /// Entries go in through Add, so a repeated key would make the type initializer throw. Each
        /// label key equals its field key. This one static instance is shared by every form that
        /// reads it, so changing an entry changes them all.
        /// </summary>
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityTest.Test, new CshtmlInformations { TranslateLabel = ModelEntityTest.Test, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.TestClass, new CshtmlInformations { TranslateLabel = ModelEntityTest.TestClass, CshtmlType = CshtmlType.Text, IsEditable = false } },
            { ModelEntityTest.TestType, new CshtmlInformations { TranslateLabel = ModelEntityTest.TestType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.Status, new CshtmlInformations { TranslateLabel = ModelEntityTest.Status, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.DateRun, new CshtmlInformations { TranslateLabel = ModelEntityTest.DateRun, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.RunBy, new CshtmlInformations { TranslateLabel = ModelEntityTest.RunBy, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.CheckedBy, new CshtmlInformations { TranslateLabel = ModelEntityTest.CheckedBy, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.Results, new CshtmlInformations { TranslateLabel = ModelEntityTest.Results, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityTest.Notes, new CshtmlInformations { TranslateLabel = ModelEntityTest.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
