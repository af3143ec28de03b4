using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a file are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectFile
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityFile.FileName, new CshtmlInformations { TranslateLabel = ModelEntityFile.FileName, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityFile.Type, new CshtmlInformations { TranslateLabel = ModelEntityFile.Type, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityFile.Notes, new CshtmlInformations { TranslateLabel = ModelEntityFile.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
