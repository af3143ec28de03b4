/*
 * Maps each issue field key to its display settings. All twelve entries are editable Text inputs
 * labelled by their own key, so the dates, priority and severity take text, and GetAllLists
 * supplies select lists only for tagged values, elements and diagrams.
 */
using System.Collections.Generic;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the fields of an issue are shown on the model forms: label, input kind and whether it
    /// may be changed. A field that is not listed is shown read-only.
    /// </summary>
    public static class ModelObjectIssue
    {
        /// <summary>
        /// Unlike the element and diagram maps, this one has no locked Type field: the problem, its
        /// type, both dates, status, priority, severity and version, who reported and who resolved
        /// it, and the two note fields may all be changed. A repeated key would make the
        /// initializer's Add throw on the class's first use. Readonly fixes only the reference, so
        /// entries changed at run time affect every issue form.
        /// </summary>
        public static readonly Dictionary<string, CshtmlInformations> Entity = new Dictionary<string, CshtmlInformations>
        {
            { ModelEntityIssue.Problem, new CshtmlInformations { TranslateLabel = ModelEntityIssue.Problem, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.ProblemType, new CshtmlInformations { TranslateLabel = ModelEntityIssue.ProblemType, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.DateReported, new CshtmlInformations { TranslateLabel = ModelEntityIssue.DateReported, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.DateResolved, new CshtmlInformations { TranslateLabel = ModelEntityIssue.DateResolved, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.Status, new CshtmlInformations { TranslateLabel = ModelEntityIssue.Status, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.Priority, new CshtmlInformations { TranslateLabel = ModelEntityIssue.Priority, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.Severity, new CshtmlInformations { TranslateLabel = ModelEntityIssue.Severity, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.Version, new CshtmlInformations { TranslateLabel = ModelEntityIssue.Version, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.ReporterBy, new CshtmlInformations { TranslateLabel = ModelEntityIssue.ReporterBy, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.ResolverBy, new CshtmlInformations { TranslateLabel = ModelEntityIssue.ResolverBy, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.ProblemNotes, new CshtmlInformations { TranslateLabel = ModelEntityIssue.ProblemNotes, CshtmlType = CshtmlType.Text, IsEditable = true } },
            { ModelEntityIssue.ResolverNotes, new CshtmlInformations { TranslateLabel = ModelEntityIssue.ResolverNotes, CshtmlType = CshtmlType.Text, IsEditable = true } },
        };
    }
}
