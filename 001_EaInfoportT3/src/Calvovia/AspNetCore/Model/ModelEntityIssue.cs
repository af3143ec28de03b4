/*
 * Gives the thirteen field names of an element issue as static read-only properties, each
 * returning a string equal to its own property name, so code can name an issue field's key by
 * property instead of repeating the literal.
 */
namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element issue (problem). Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityIssue
    {
        /// <summary>
        /// The same key string that ModelEntityConstraint, ModelEntityEffort and ModelEntityFile
        /// return for Object_ID.
        /// </summary>
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Problem
        {
            get { return "Problem"; }
        }

        public static string ProblemType
        {
            get { return "ProblemType"; }
        }

        public static string DateReported
        {
            get { return "DateReported"; }
        }

        public static string DateResolved
        {
            get { return "DateResolved"; }
        }

        public static string Status
        {
            get { return "Status"; }
        }

        public static string ProblemNotes
        {
            get { return "ProblemNotes"; }
        }

        /// <summary>
        /// ReporterBy and ResolverBy are spelled exactly as returned here, and the key must be used
        /// in that form.
        /// </summary>
        public static string ReporterBy
        {
            get { return "ReporterBy"; }
        }

        public static string ResolverBy
        {
            get { return "ResolverBy"; }
        }

        public static string ResolverNotes
        {
            get { return "ResolverNotes"; }
        }

        public static string Version
        {
            get { return "Version"; }
        }

        public static string Priority
        {
            get { return "Priority"; }
        }

        public static string Severity
        {
            get { return "Severity"; }
        }
    }
}
