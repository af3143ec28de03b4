/*
 * Gives each field of a test record its key: every static property returns a string equal to its
 * own name, such as "DateRun" from ModelEntityTest.DateRun.
 */
namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element test. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityTest
    {
        /// <summary>
        /// Returns the same string as the resource, metric, risk and scenario key classes, so a
        /// value stored under it is found through any of them.
        /// </summary>
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Test
        {
            get { return "Test"; }
        }

        public static string TestClass
        {
            get { return "TestClass"; }
        }

        public static string TestType
        {
            get { return "TestType"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        public static string Status
        {
            get { return "Status"; }
        }

        public static string DateRun
        {
            get { return "DateRun"; }
        }

        public static string Results
        {
            get { return "Results"; }
        }

        public static string CheckedBy
        {
            get { return "CheckedBy"; }
        }

        public static string RunBy
        {
            get { return "RunBy"; }
        }
    }
}
