using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of a metric are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectMetric
    {
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityMetric.Metric, new CshtmlInformations { TranslateLabel = ModelEntityMetric.Metric, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityMetric.MetricType, new CshtmlInformations { TranslateLabel = ModelEntityMetric.MetricType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityMetric.EValue, new CshtmlInformations { TranslateLabel = ModelEntityMetric.EValue, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityMetric.Notes, new CshtmlInformations { TranslateLabel = ModelEntityMetric.Notes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
